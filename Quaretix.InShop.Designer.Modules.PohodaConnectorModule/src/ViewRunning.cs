/*
 * Runs one Pohoda data exchange, either as a wizard page or as a scheduled task, by chaining up to
 * three asynchronous stages on one ExchangeClientControl. StartExchange turns the connector
 * settings into mode fields and builds the client control and the PohodaConnector. It then starts
 * either a download from the server (an export with prior synchronization) or the connector
 * exchange directly. Each stage swaps the control's OnCompletedAction handlers so that its
 * completion handler starts the next stage: the download leads to the connector exchange, which
 * may lead to an upload to the server. The last handler, or any failure path, shows the result
 * view and raises ExchangeCompleted, while exchangeActive, _runningPhase and esResultData carry
 * state between the stages.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.ErrorLog;
using Quaretix.InShop.Designer.Languages;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

using DataConnectorSettings = Quaretix.InShop.DataExchange.DataConnectors.DataConnectorSettings;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.ConfDefs;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Wizard page and executor control with a single panel. The panel shows the running exchange
    /// client and, once a run ends, the result view; caption texts are looked up through the
    /// language manager.
    /// </summary>
    [Localisation(ControlName = "PohodaViewRunning", TableName = "ESTextTable")]
    public class ViewRunning : System.Windows.Forms.UserControl, IWizardPage, IESExecutorControl<PohodaConnectorManager>
    {
        #region kod komponenty

        /// <summary>
        /// Path of the schema generated for the connector exchange. LogManager_LogFinish copies
        /// this file into the log backup folder, and skips the copy while the path is still null.
        /// </summary>
        private string esConnectorTemplatePath;
        /// <summary>
        /// Created anew by StartExchange and reused by every stage of one run. Each stage calls
        /// InitCore on it, and each completion handler calls DeInitCore before reading its results.
        /// </summary>
        private ExchangeClientControl clientControl;

        /// <summary>
        /// Fallback manager, used only when no ExchangeWizard is attached; GetConnectorManager
        /// prefers the wizard's manager.
        /// </summary>
        private PohodaConnectorManager _ConnectorManager;
        private PohodaConnectors.PohodaConnector _connector;

        /// <summary>
        /// Direction of the run; the Import and Export properties are two views of this one flag.
        /// </summary>
        private bool import;

        /// <summary>
        /// Set by GetOptions only when the matching setting is on; otherwise each keeps its
        /// previous value. The stages compare these against Mode.None to decide which agendas to
        /// sync.
        /// </summary>
        private Mode importAccounts;
        private Mode importOrders;
        private Mode importProducts;
        private Mode importStore;

        /// <summary>
        /// When set, an import continues with UpdateDataToServer after the connector exchange has
        /// finished.
        /// </summary>
        private bool afterImportSendToServer;

        private Mode exportAccounts;
        private Mode exportOrders;

        private bool joinDifferentStore;

        private string _runningPhase = "initialization"; // po kazde phase exchangeru se nastavi na aktualni nazev, na konci se pouzije pri chybe do ExchangeCompleted

        /// <summary>
        /// When set, an export first runs LoadDataFromServer and only then the connector exchange.
        /// </summary>
        private bool beforeExportDownloadFromServer;

        private DefaultWizard _wizard;

        /// <summary>
        /// Result of the connector exchange, kept for the upload handler. That handler reports it
        /// instead of the upload result when it is neither OK nor OK with warning.
        /// </summary>
        private ResultData esResultData;

        // pohoda pro jistotu pouziva separatni prekrytý schema pro import objednávek,
        // aby nedochazelo k rozpadu obecneho schematu na poli a konicku
        private ConfigurationItemModify configurationModify = new ConfigurationItemModify();
        /// <summary>
        /// Orders import schema path saved by GetOptions before the full-connection schema is
        /// swapped in. A non-empty value makes the ES completion handler restore it.
        /// </summary>
        private string _ordersImportSchemaPath = string.Empty;

        /// <summary>
        /// indikace že probíhá exchange - aby se neprovádělo más co není třeba
        /// </summary>
        private bool exchangeActive = false;

        /// <summary>
        /// Instance třídy Infrastructure
        /// </summary>
        private DesignerInfrastructure _Infrastructure = null;

        /// <summary>
        /// pro zobrazeni vysledku
        /// </summary>
        private ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);

        // experimentalne aktuvujeme debug messages jen pri scheduled tasku, uvidi se to dobre v send to support
        private bool _debugEnabled = true;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the panel and labels the result view with the Pohoda name for the outcome
        /// display.
        /// </summary>
        public ViewRunning()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            resultControl.EsName = "Pohoda";
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the designer controls exist before the
        /// direction is fixed.
        /// </summary>
        public ViewRunning(bool import)
            : this()
        {
            this.import = import;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The exchange client is created in code rather than registered in components, so it
            // is disposed separately here. Connector, manager and infrastructure references are
            // only dropped on explicit disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Test needed because sub form can be destroyed before the parent form
                if (clientControl != null)
                {
                    clientControl.Dispose();
                }
                _Infrastructure = null;

                _ConnectorManager = null;
                _connector = null;

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the wizard's manager when this page belongs to an ExchangeWizard, otherwise the
        /// one stored through the ConnectorManager setter. While a wizard is attached, setting the
        /// property therefore has no visible effect.
        /// </summary>
        private PohodaConnectorManager GetConnectorManager()
        {
            if (ExchangeWizard != null)
                return ExchangeWizard.ConnectorManager;
            return _ConnectorManager;
        }

        /// <summary>
        /// True only for import runs that have accounts, orders or products enabled. The ES
        /// completion handler uses it to decide whether to mark the wizard's data as changed.
        /// </summary>
        private bool getWasImportSelected()
        {
            return (import && ((ConnectorManager.Settings.ImportAccounts || ConnectorManager.Settings.ImportOrders) || ConnectorManager.Settings.ImportProducts));
        }


        /// <summary>
        /// Direct cast: it yields null when no wizard is set and throws InvalidCastException if the
        /// assigned wizard is some other DefaultWizard type.
        /// </summary>
        ExchangeWizard ExchangeWizard { get { return (ExchangeWizard)Wizard; } }

        /// <summary>
        /// Turns the boolean settings into Mode fields and queues the order configuration
        /// overrides. For products the later checks win. With ImportImages on,
        /// ImportProductsChanges on and ImportProductsMirror off, the mode goes AllWithFiles, then
        /// OnlyChangeWithFiles; with Mirror also on, it ends at AllWithFilesMirror. When
        /// ImportStore is on, only importStore is set and importProducts is not touched.
        /// </summary>
        private void GetOptions()
        {
            // prevest nastaveni na promenne
            if (ConnectorManager.Settings.ImportAccounts)
                this.importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                this.importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                if (ConnectorManager.Settings.ImportStore)
                {
                    this.importStore = Mode.OnlyChange;
                }
                else
                {
                    this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFiles : Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFilesMirror : Mode.AllMirror;
                }
            }
            // Unlike the modes, these two flags are copied unconditionally, so they always reflect
            // the current settings.
            this.afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            this.beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;
            if (ConnectorManager.Settings.ExportAccounts)
                this.exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                this.exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;
            //zobrazit vsechny objednavky misto jen tech, co jsou na tomhle obchode - u secondary obchodu by se neměly
            if (ConnectorManager.Settings.OrderFullConnection)
            {
                // Full connection adds extra routes to the OrderT1 transfer of the ImportOrder
                // entity in the import channel. The routes are only queued here; they take effect
                // when LoadESExchange applies configurationModify to the connector configuration.
                Route r = new Route("OrderAllImportDataTemplate.xslt", "Order.xml");
                r.DefaultRelationTable = "Orders";

                r.IsEnable = true;

                configurationModify.addModification(
                    new ConfigurationItemModifyAction(
                        new IConfigurationItemTypeParam[] {
                            new IConfigurationItemTypeParam(ConfigurationItemType.Channels),
                            new IConfigurationItemTypeParam(ChannelsItemType.Import),
                            new IConfigurationItemTypeParam(ChannelItemType.EntitesByName, "ImportOrder"),
                            new IConfigurationItemTypeParam(ExchangeEntityItemType.TransfersById, "OrderT1"),
                            new IConfigurationItemTypeParam(TransformItemType.Routes) },
                        ConfigurationItemModifyActionType.Add,
                        r
                    ));

                // The second route, for ordered products, goes under the same configuration path
                // as the orders route.
                Route r2 = new Route("OrderedProductAllImportDataTemplate.xslt", "OrderedProduct.xml");
                r2.DefaultRelationTable = "Orders";
                r2.IsEnable = true;

                configurationModify.addModification(
                    new ConfigurationItemModifyAction(
                        new IConfigurationItemTypeParam[] {
                            new IConfigurationItemTypeParam(ConfigurationItemType.Channels),
                            new IConfigurationItemTypeParam(ChannelsItemType.Import),
                            new IConfigurationItemTypeParam(ChannelItemType.EntitesByName, "ImportOrder"),
                            new IConfigurationItemTypeParam(ExchangeEntityItemType.TransfersById, "OrderT1"),
                            new IConfigurationItemTypeParam(TransformItemType.Routes) },
                        ConfigurationItemModifyActionType.Add,
                        r2
                    ));

                // Skipped when no manager exists. _ordersImportSchemaPath then stays empty, and
                // the ES completion handler restores nothing.
                if (this.ConnectorManager != null)
                {
                    // ulozit puvodni cestu pro obnoveni
                    _ordersImportSchemaPath = ConnectorManager.OrdersImportSchemaPath;
                    // The replacement schema sits in the ExchangeClient folder under the
                    // application root, giving
                    // <ApplicationRoot>\ExchangeClient\orders_pohoda_all.xml.
                    ConnectorManager.OrdersImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient"), "orders_pohoda_all.xml");
                }
            }
            // Copied unconditionally. LoadESExchange passes it to the connector and, on import,
            // into the special product import data.
            this.joinDifferentStore = ConnectorManager.Settings.JoinDifferentStore;
        }

        #endregion

        #region Public properties and methods

        /// <summary>
        /// Unikalni klic modulu (stranky)
        /// Implementace interfacu
        /// </summary>
        public static string Key
        {
            // The same key serves as page key and next-page key, so the next step resolves to this
            // page.
            get { return "ViewRunning"; }
        }

        /// <summary>
        /// Unikalni klic Page
        /// </summary>
        public string PageKey
        {
            get { return Key; }
        }

        /// <summary>
        /// Caption pro Navigator. 
        /// Implementace interfacu
        /// </summary>
        public string PageCaption
        {
            // Goes through the Infrastructure property, so an injected infrastructure supplies the
            // language manager; the text key follows the direction flag.
            get { return Infrastructure.LanguageManager.GetString(this, (import ? "Import" : "Export")); }
        }

        public string NavigatorCaption
        {
            get
            {
                // Unlike PageCaption, this always uses the shared InstanceInfo infrastructure.
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this, (import ? "ImportRunning" : "ExportRunning"));
            }
        }


        /// <summary>
        /// Page key pro naslaedujici kontrolu
        /// </summary>
        public string MainNextPageKey
        {
            get { return Key; }
        }

        /// <summary>
        /// Page key pro naslaedujici kontrolu.
        /// Implementace interfacu
        /// </summary>
        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                _wizard = value;
            }
        }

        /// <summary>
        /// The page stores nothing, so saving reduces to validation, and validation always returns
        /// a fresh ValidationResult.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        public ValidationResult Validate()
        {
            // all naxt pages are valid
            return new ValidationResult();
        }

        public string HelpKeyword
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// V této kontrole je volána metoda RunActionAsync po jejím zobrazení
        /// </summary>
        public void Shown()
        {
            // Showing the page starts the run at once in non-silent mode, so start errors are also
            // passed to ProtocolSender.
            StartExchange(false);
        }

        /// <summary>
        /// Flag indikující, zda je možno provádět uzavření průvodce.
        /// </summary>
        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Event Closing Formu celého průvodce
        /// Implementace interfacu
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            // While a stage runs the wizard may not close. The client's cancel is triggered and
            // this close request is refused, so the user must close again once the stage has
            // ended.
            if (exchangeActive)
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;
            }
        }

        #endregion

        #region Private methods
        private void ViewRunning_Load(object sender, EventArgs e)
        {
            // Makes the page fill the host area of the wizard once it is loaded.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Never returns null: the client control gets a fresh default ExchangeInvokeInfo when none
        /// was set. _InvokeInfo itself stays null, so IsScheduled and Debug still treat the run as
        /// unscheduled.
        /// </summary>
        ExchangeInvokeInfo getInvokeInfo()
        {
            if (_InvokeInfo != null) {
                return InvokeInfo;
            }
            return new ExchangeInvokeInfo();
        }

        #region Actions

        /// <summary>
        /// First stage of an export with SynchronizeBeforeExport; it downloads shop data from the
        /// server. PreExchange prepares templates and exchange parameters in the ExchangeClient
        /// folder, and these are copied onto the client control. Completion goes to
        /// clientControl_OnCompletedDownloadAction, which starts the connector exchange on success.
        /// </summary>
        private void LoadDataFromServer()
        {
            this._runningPhase = "Preparing LoadDataFromServer";

            Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange = new Quaretix.InShop.Designer.Modules.Exchange.PreExchange();
            preExchange.ExchangeMethod = EnumExchangeMethod.ExchangeDataImport;
            // Sync flags are combined by addition, so each flag may be added at most once.
            // Products are always synchronized; orders and customers only when they are exported.
            preExchange.SyncAgend += (int)Sync.SyncProduct;

            if (exportOrders != Mode.None) preExchange.SyncAgend += (int)Sync.SyncOrder;
            if (exportAccounts != Mode.None) preExchange.SyncAgend += (int)Sync.SyncCustomer;
            
            preExchange.ExchangeMode = 1;
            preExchange.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            // For scheduled runs the warehouse index is passed to PrepareExchange as a
            // subdirectory; interactive runs pass null.
            preExchange.PrepareExchange(getWarehouseSubdir());

            // The string argument names the calling method, just as the DeInitCore calls in the
            // completion handlers name theirs.
            clientControl.InitCore(
                Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                Infrastructure.BusinessCore.UserSession.IDSession,
                Infrastructure.WarehouseIndex.ToString(), "PohodaConnectorModule.ViewRunning.LoadDataToServer");
            
            clientControl.ImportXmlSchema = preExchange.ImportTemplate;
            clientControl.ExportXmlSchema = preExchange.ExportTemplate;

            clientControl.ExchangeMethod = preExchange.ExchangeMethod;
            clientControl.ExchangeMode = preExchange.ExchangeMode;
            clientControl.ExchangeType = preExchange.ExchangeType;
            clientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
            clientControl.WithFiles = preExchange.WithFiles;

            clientControl.IsExchangeEncryption = preExchange.IsEncryption;

            // Swaps the completion handler so that an ES handler left from an earlier run does not
            // fire for the download.
            clientControl.OnCompletedAction -= clientControl_OnCompletedESAction;
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.Dock = DockStyle.Fill;
            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();
            // Set before RunActionAsync so that a close request during the start is refused. It is
            // reset if the start throws, which lets StartExchange's error path raise
            // ExchangeCompleted.
            exchangeActive = true;
            _runningPhase = "LoadDataFromServer";
            try
            {
                // The client control is placed into the panel only after the asynchronous start
                // has returned without throwing.
                clientControl.RunActionAsync();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }
        
        /// <summary>
        /// A run counts as scheduled only when InvokeInfo was assigned with the SCHEDULED type.
        /// This gates debug output and the per-warehouse folders.
        /// </summary>
        bool IsScheduled
        {
            get { return _InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED; }
        }

        /// <summary>
        /// Returns the warehouse index as text for scheduled runs and null otherwise; callers pass
        /// it on as an optional subdirectory.
        /// </summary>
        string getWarehouseSubdir()
        {
            string warehouseSubdir = null;
            if (IsScheduled)
                warehouseSubdir = Infrastructure.WarehouseIndex.ToString();

            return warehouseSubdir;
        }

        /// <summary>
        /// Builds the protocol file path and creates its folder when missing. A scheduled run for
        /// warehouse index 3 gets &lt;LocalUser&gt;\3\ExchangeProtocol.xml; an interactive run gets
        /// &lt;LocalUser&gt;\ExchangeProtocol.xml, so scheduled warehouses keep separate protocols.
        /// </summary>
        string getProtocolPath()
        {
            string warehouseSubdir = null;
            if (IsScheduled)
                warehouseSubdir = Infrastructure.WarehouseIndex.ToString();

            string localUserPath = Infrastructure.DesignerPaths.LocalUser;
            if (IsScheduled) {
                localUserPath = Path.Combine(localUserPath, warehouseSubdir);
            }
            if (!Directory.Exists(localUserPath))
                Directory.CreateDirectory(localUserPath);
            return Path.Combine(localUserPath, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// Last stage of an import with AfterImportSendToServer; it uploads the imported data to
        /// the server. It is started from the ES completion handler, and its completion goes to
        /// clientControl_OnCompletedUploadAction.
        /// </summary>
        private void UpdateDataToServer()
        {
            this._runningPhase = "Preparing UpdateDataToServer";
            Debug("UpdateDataToServer start");
            Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange = new Quaretix.InShop.Designer.Modules.Exchange.PreExchange();
            preExchange.ExchangeMethod = EnumExchangeMethod.ExchangeDataExport;
            // Assigned rather than added, so flags from an earlier stage are not carried over.
            // CopyImages is included whenever a products mode is set.
            preExchange.SyncAgend = (int)Sync.SyncProduct;
            if (importOrders != Mode.None) preExchange.SyncAgend += (int)Sync.SyncOrder;
            if (importAccounts != Mode.None) preExchange.SyncAgend += (int)Sync.SyncCustomer;
            if (importProducts != Mode.None) preExchange.SyncAgend += (int)Sync.CopyImages;
            preExchange.ExchangeMode = 1;
            // Files travel only with a products mode whose name contains WithFiles. For example,
            // OnlyChangeWithFiles gives true and AllMirror gives false.
            preExchange.WithFiles = importProducts.ToString().Contains("WithFiles");
            preExchange.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            preExchange.PrepareExchange(getWarehouseSubdir());
            
            clientControl.ConfigManager = Infrastructure.ConfigManager;
            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                Infrastructure.BusinessCore.UserSession.IDSession,
                Infrastructure.WarehouseIndex.ToString(), "PohodaConnectorModule.ViewRunning.UpdateDataToServer");

            clientControl.ImportXmlSchema = preExchange.ImportTemplate;
            clientControl.ExportXmlSchema = preExchange.ExportTemplate;

            clientControl.ExchangeMethod = preExchange.ExchangeMethod;
            clientControl.ExchangeMode = preExchange.ExchangeMode;
            clientControl.ExchangeType = preExchange.ExchangeType;
            clientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
            clientControl.WithFiles = preExchange.WithFiles;

            clientControl.IsExchangeEncryption = preExchange.IsEncryption;

            //EXT/FOTKY-IMAGES
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
                clientControl.OnlyChangedFiles = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
            else // bez explicitnoho nastaveni defaultne uploadujeme jen zmenene soubory
                clientControl.OnlyChangedFiles = true;

            // remove all handlers
            clientControl.OnCompletedAction -= clientControl_OnCompletedESAction;
            // Both other completion handlers are removed before the upload handler is added, so
            // only clientControl_OnCompletedUploadAction ends this stage.
            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);

            clientControl.ProtocolPath = getProtocolPath();
            clientControl.InvokeInfo = getInvokeInfo();

            exchangeActive = true;
            _runningPhase = "UpdateDataToServer";
            // Without a wizard there is no navigation to lock.
            if (Wizard != null)
            {
                Wizard.DisableMoveToNextStep();
                Wizard.DisableMoveToBackStep();
            }
            exchangeActive = true;
            // A failed start clears exchangeActive and rethrows to the ES completion handler,
            // which reports the failure as a local error.
            try
            {
                this.clientControl.RunActionAsync();
            }
            catch {
                exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Identifies the shop database for the connector from the current warehouse: server name,
        /// database name and shop name.
        /// </summary>
        public DataStoreInfo getDataStore()
        {
            String server = Infrastructure.WarehouseInfo.DBServerName;
            String dataBase = Infrastructure.WarehouseInfo.DBName;
            string shop = Infrastructure.WarehouseInfo.ShopName;
            return new DataStoreInfo(server, dataBase, shop);
        }


        /// <summary>
        /// Reads the products codebook's thumbnail resize preference, stored per machine and user
        /// name. The mode defaults to 2 and the size to 800 x 800. Only mode 1 returns true with
        /// the stored size; for example, mode 1 with a stored width of 1024 and no stored height
        /// gives 1024 x 800. Any other mode returns false with a 0 x 0 size.
        /// </summary>
        private bool getResizeBigProductThumbsSetting(out System.Drawing.Size maxSize)
        {
            int _SettingResizeModeIsResize = 2;
            int maxWidth = 800;
            int maxHeight = 800;
            string section = "Modules.GUI.Codebooks.ProductsCodebook";

            string mode = string.Format("ThumbResizeMode.{0}.{1}", Environment.MachineName, Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, mode))
                _SettingResizeModeIsResize = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, mode);

            mode = string.Format("MaxThumbWidth.{0}.{1}", Environment.MachineName, Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, mode))
                maxWidth = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, mode);

            mode = string.Format("MaxThumbHeight.{0}.{1}", Environment.MachineName, Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, mode))
                maxHeight = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, mode);

            if (_SettingResizeModeIsResize == 1)
            {
                maxSize = new System.Drawing.Size(maxWidth, maxHeight);
                return true;
            }
            maxSize = new System.Drawing.Size(0, 0);
            return false;
        }

        /// <summary>
        /// Runs the connector exchange, either as the first stage or after a successful download.
        /// It copies the modes onto the connector, points the client control at the connector's
        /// data folders, generates the shop schema for the chosen direction and starts the
        /// exchange. Its completion runs clientControl_LastTransferModifyDate and then
        /// clientControl_OnCompletedESAction.
        /// </summary>
        private void LoadESExchange()
        {
            this._runningPhase = "Preparing ESExchange";
            Debug("LoadESExchange: start");

            // Subscribed once per run. LogManager_LogFinish removes itself when it fires, so the
            // log folder and schema backup are handled only once.
            LogManager.LogFinish += new LogManager.LogManagerEventHandler(LogManager_LogFinish);

            DataConnector connector = this._connector;


            // nastavit import,export options
            connector.ImportCustomer = importAccounts;
            connector.ImportOrder = importOrders;
            connector.ImportProduct = importProducts;

            connector.ExportCustomer = exportAccounts;
            connector.ExportOrder = exportOrders;

            connector.JoinDifferentStore = joinDifferentStore;

            clientControl.VisibleCancelButton = false;
            // pri prvotni inicializaci kdy encyklopedie samy stahuje v ramci svleho exchangeru produkty nechceme shodne tlacitko aon cancel zrusit
            clientControl.DisabledConfirmCancel = true;
            clientControl.Dock = DockStyle.Fill;

            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), Infrastructure.BusinessCore.UserSession.IDSession, Infrastructure.WarehouseIndex.ToString(), "PohodaConnectorModule.ViewRunning.LoadESExchange");

            clientControl.ESConnector = connector;
            clientControl.InvokeInfo = getInvokeInfo();

            // A language chosen in the Pohoda preferences is used only when that option is on and
            // its ID is not -1; otherwise the shop's active language is used.
            PohodaConnectors.PohodaPreferenceWraper preference = new PohodaConnectors.PohodaPreferenceWraper(this._connector.Configuration.PreferenceSection);
            if (preference.ImportWithSelectedLanguague && preference.ImportWithSelectedLanguagueID != -1)
            {
                clientControl.IDSelectedlanguage = preference.ImportWithSelectedLanguagueID;
            }
            else
            {

                clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;

            }
            clientControl.ForcedImportType = EnumImportMode.dataMode_NotDefined;

            clientControl.ExchangeMethod = import ? EnumExchangeMethod.ExchangeDataExternalImport : EnumExchangeMethod.ExchangeDataExternalExport;
            // Both flags come from the products mode name, as in UpdateDataToServer.
            clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
            clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");

            clientControl.ImportFileInfoPath = Path.Combine(Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");


            // Import reads from the import channel's target data location and export writes to the
            // export channel's source data location. Imported files are resolved under the input
            // folder.
            clientControl.InputDir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = connector.Configuration.Channels.Export.Locations.SourceDataLocation; 
            

            clientControl.ImportFileRootDir = clientControl.InputDir;
            
            clientControl.ExportTypeFile = EnumExchangeFile.ExchangeFileStandard;
            clientControl.ProtocolPath = getProtocolPath();

            clientControl.IsExchangeEncryption = false;
            Size size;
            // When resizing is off the size is 0 x 0, and those zeros are passed on as the
            // maximums.
            clientControl.ResizeBigProductThumbs = this.getResizeBigProductThumbsSetting(out size);
            clientControl.MaxThumbWidth = size.Width;
            clientControl.MaxThumbHeight = size.Height;


            // Order matters: the last-transfer handler is added before the ES handler, so it runs
            // first and settles the stored transfer dates before the run is reported.
            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            clientControl.OnCompletedAction -= clientControl_OnCompletedUploadAction;
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_LastTransferModifyDate);
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);


            // Scheduled runs keep the generated schema in a per-warehouse Temp subfolder, created
            // if missing; interactive runs share one file directly in Temp.
            if (IsScheduled)
            {
                string esDir = Path.Combine(Infrastructure.DesignerPaths.Temp,getWarehouseSubdir());
                if (!Directory.Exists(esDir))
                    Directory.CreateDirectory(esDir);
                esConnectorTemplatePath = Path.Combine(esDir,"esconnectortemplate.xml");
            }
            else
                esConnectorTemplatePath = Path.Combine(Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");
            // Applies the order routes queued by GetOptions; with OrderFullConnection off, nothing
            // was queued.
            configurationModify.ApplyModifycations(connector.Configuration);

            if (import)
            {
                // SpecialImportData is created only when missing, so an instance already on the
                // control keeps its other values.
                if (joinDifferentStore)
                {
                    if (clientControl.SpecialImportData == null)
                        clientControl.SpecialImportData = new Quaretix.InShop.DataTransfer.SpecialImportProduct();
                    clientControl.SpecialImportData.JoinDifferentStorerooms = true;
                }
                // vytvor schema a naset ho do exchangeclienta 
                ConnectorManager.GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, Mode.None);
                clientControl.ImportXmlSchema = esConnectorTemplatePath;

                // uloz jej i do konfigurace pohody pro dalsi pouziti - tim padem se promeni i soubor, ale nepufruje se nam to
                connector.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;

            }
            else
            {
                // vytvor schema a naset ho do exchangeclienta 
                ConnectorManager.GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                clientControl.ExportXmlSchema = esConnectorTemplatePath;

                // uloz jej i do konfigurace pohody pro dalsi pouziti - tim padem se promeni i soubor, ale nepufruje se nam to
                connector.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }

            // _runningPhase becomes ESExchange only after preparation, so a failure while
            // preparing is reported under the preparing phase name.
            exchangeActive = true;
            _runningPhase = "ESExchange";
            Debug("LoadESExchange: calling ClientControl.RunActionAsync");
            try
            {
                this.clientControl.RunActionAsync();
            }
            catch (Exception)
            {
                exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Forwards connector debug messages into the debug output of scheduled runs.
        /// </summary>
        private void connector_DebugEvent(object sender, Quaretix.InShop.DataConnectors.DebugEventArgs e)
        {
            Debug(e.Message);
        }

        /// <summary>
        /// Ends the download stage. On FSTAT_OK it starts the connector exchange. If that start
        /// throws, or the download failed, it shows the result view, re-enables the wizard and
        /// raises ExchangeCompleted.
        /// </summary>
        private void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            Debug("clientControl_OnCompletedDownloadAction");
            exchangeActive = false;
            clientControl.DeInitCore("PohodaConnectorModule.ViewRunning.clientControl_OnCompletedDownloadAction");
            Debug("clientControl_OnCompletedDownloadAction: after clientControl.DeInitCore");

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedDownloadAction: calling resultControl.UpdateGuiData");
            // The last argument labels this stage in the result view; the ES and upload handlers
            // pass ES and UPLOAD.
            resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
            Debug("clientControl_OnCompletedDownloadAction: after UpdateGuiData");

            if (ExchangeWizard != null)
                ExchangeWizard.DataWereChanged = true;

            if (args.Result == EnumFinishState.FSTAT_OK)
            {
                Debug("clientControl_OnCompletedDownloadAction: calling LoadESExchange");
                try
                {
                    LoadESExchange();
                }
                catch (Exception ex)
                {
                    Debug("Error in LoadESExchange: " + ex.Message);
                    pControlHolder.Controls.Clear();
                    pControlHolder.Controls.Add(resultControl);
                    resultControl.Dock = DockStyle.Fill;

                    if (Wizard != null)
                        Wizard.EnableMoveToNextStep();

                    if (ExchangeCompleted != null)
                    {
                        // A new result is built because the download itself succeeded; the
                        // LoadESExchange error and the current phase are reported instead.
                        ResultData data = new ResultData();
                        data.Result = EnumFinishState.FSTAT_ErrorLocal;
                        data.Phase = _runningPhase;
                        data.Error = ex;
                        ExchangeCompleted(data);
                    }
                }
            }
            else
            {
                Debug("clientControl_OnCompletedDownloadAction: download failed?");
                if (args.Error != null)
                    Debug("  error " + args.Error.GetType().Name + ": " + args.Error.Message);

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;

                if (Wizard != null)
                    Wizard.EnableMoveToNextStep();

                if (ExchangeCompleted != null)
                {
                    Debug("clientControl_OnCompletedDownloadAction: calling ExchangeCompleted");

                    // Only local errors are stamped with the phase name; other results keep what
                    // the client set.
                    if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                        args.Phase = _runningPhase;

                    ExchangeCompleted(args); // notify order manager
                    Debug("clientControl_OnCompletedDownloadAction: after ExchangeCompleted");
                }
            }
        }

        /// <summary>
        /// Ends the upload stage and with it the whole run. The upload's result is reported unless
        /// the connector exchange failed; in that case esResultData is reported, changed to
        /// FSTAT_ErrorLocal if the upload also ended with a local error. Example: ES ended in some
        /// non-OK state other than a local error and the upload ended FSTAT_ErrorLocal, so callers
        /// receive the ES data marked FSTAT_ErrorLocal.
        /// </summary>
        private void clientControl_OnCompletedUploadAction(ResultData args)
        {
            Debug("clientControl_OnCompletedUploadAction");
            exchangeActive = false;
            clientControl.DeInitCore("PohodaConnectorModule.ViewRunning.clientControl_OnCompletedUploadAction");

            if (ExchangeWizard != null)
                ExchangeWizard.DataWereChanged = true;

            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(resultControl);

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedUploadAction: clientControl.ProtocolPath=" + clientControl.ProtocolPath);
            
            Debug("clientControl_OnCompletedUploadAction: calling UpdateGuiData, resultControl.LogFolder=" + resultControl.LogFolder);
            resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");
            Debug("clientControl_OnCompletedUploadAction: after UpdateGuiData");

            resultControl.Dock = DockStyle.Fill;

            if (args.Error != null)
                Debug("  error " + args.Error.GetType().Name + ": " + args.Error.Message);

            bool next = true;
            if (next)
            {
                if (ExchangeCompleted != null)
                {
                    ResultData returnArgs = args;
                    // returnArgs refers to the same object as esResultData, so the result change
                    // below also shows through that field.
                    if (esResultData != null && esResultData.Result != EnumFinishState.FSTAT_OK && esResultData.Result != EnumFinishState.FSTAT_OKWithWarning)
                    {
                        returnArgs = esResultData;
                        // zmenit vysledek, pokud doslo k fatalni chybe v uploadu
                        if (returnArgs.Result != EnumFinishState.FSTAT_ErrorLocal && args.Result == EnumFinishState.FSTAT_ErrorLocal)
                            returnArgs.Result = EnumFinishState.FSTAT_ErrorLocal;
                    }
                    else
                        if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                        args.Phase = _runningPhase;
                    Debug("clientControl_OnCompletedUploadAction: calling ExchangeCompleted");
                    ExchangeCompleted(returnArgs); // notify order manager
                    Debug("clientControl_OnCompletedUploadAction: after ExchangeCompleted");
                }
                if (Wizard != null)
                    Wizard.EnableMoveToNextStep();
            }
        }

#region LastTransferModifyDate
        /// <summary>
        /// Runs once after the connector exchange, before the ES handler, and unsubscribes itself.
        /// On import, each entity's new transfer date waits under the entity name plus Temp. A
        /// successful run copies a non-empty Temp date to the entity name; any outcome resets the
        /// Temp entries to SqlDateTime.MinValue. A failed run therefore keeps the previous
        /// committed date for the next run. Exports change nothing here.
        /// </summary>
        private void clientControl_LastTransferModifyDate(ResultData args)
        {
                            
            clientControl.OnCompletedAction -= clientControl_LastTransferModifyDate;

            if (import && args.Result == EnumFinishState.FSTAT_OK)
            {
                foreach (ExchangeEntity entity in clientControl.ESConnector.CurrentChannel.Entites)
                {
                    SqlDateTime sqlDate = DBLastTransfer.getLastTransfer(Infrastructure.DbEngine, "PohodaConnector",
                        entity.Name + "Temp");
                    // MinValue marks an empty Temp entry, which is skipped so that the committed
                    // date is not overwritten.
                    if (sqlDate != SqlDateTime.MinValue)
                    {
                        DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector", entity.Name, sqlDate);
                        // reset Last Transfer - pokud by prenos skoncil s chybou, bude se moci nastavit novy puvodni
                        DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector",
                        entity.Name + "Temp", SqlDateTime.MinValue);
                    }
                }
            }
            else if (import && args.Result != EnumFinishState.FSTAT_OK)
            {
                // reset Last Transfer - pokud by prenos skoncil s chybou, bude se moci nastavit novy puvodni
                foreach (ExchangeEntity entity in clientControl.ESConnector.CurrentChannel.Entites)
                {
                    DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, "PohodaConnector",
                        entity.Name + "Temp", SqlDateTime.MinValue);
                }
            }
        }
#endregion addEventHandler

        /// <summary>
        /// Ends the connector exchange. It restores the orders schema path, stores the result for
        /// the upload handler, releases the client and updates the result view. It then either
        /// starts the upload (an import with AfterImportSendToServer) or finishes the run by
        /// showing the result and raising ExchangeCompleted.
        /// </summary>
        private void clientControl_OnCompletedESAction(ResultData args)
        {
            if (!String.IsNullOrEmpty(_ordersImportSchemaPath) && this.ConnectorManager != null)
            {
                // obnovit
                ConnectorManager.OrdersImportSchemaPath = _ordersImportSchemaPath;
            }

            Debug("clientCotrol_OnCompletedESAction, Result=" + args.Result.ToString());
            // Kept so that clientControl_OnCompletedUploadAction can still report a connector
            // failure when the upload succeeds.
            esResultData = args;
            exchangeActive = false;

            Debug("clientControl_OnCompletedESAction: calling clientControl.DeInitCore");
            clientControl.DeInitCore("PohodaConnectorModule.ViewRunning.clientControl_OnCompletedESAction");
            Debug("clientControl_OnCompletedESAction: after clientControl.DeInitCore");

            if (getWasImportSelected())
            {
                if (ExchangeWizard != null)
                    ExchangeWizard.DataWereChanged = true;
            }

            // Takes the log folder that LogManager_LogFinish gave the result view, or the one set
            // in StartExchange if that event has not fired.
            LogFolder = resultControl.LogFolder;
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            Debug("clientControl_OnCompletedESAction: calling resultControl.UpdateGuiData, protocolPath=" + clientControl.ProtocolPath);

            resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
            Debug("clientControl_OnCompletedESAction: after resultControl.UpdateGuiData");

            // The upload starts even when the connector exchange failed; the upload handler then
            // reports the ES result.
            if (import && afterImportSendToServer)
            {
                Debug("clientControl_OnCompletedESAction: calling UpdateDataToServer()");
                try
                {
                    UpdateDataToServer();
                }
                catch (Exception ex)
                {
                    // The upload did not start, so no upload handler ends the run: its failure is
                    // the run's result.
                    args.Result = EnumFinishState.FSTAT_ErrorLocal;
                    args.Phase = _runningPhase;
                    args.Error = ex;
                    if (ExchangeCompleted != null)
                        ExchangeCompleted(args);
                }
            }
            else
            {
                Debug("clientControl_OnCompletedESAction: finishing");
                // Progress of the finished stage is cleared before the result view replaces the
                // client control.
                clientControl.ClearProgress();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                resultControl.Dock = DockStyle.Fill;

                bool next = true;
                if (next)
                {
                    if (Wizard != null)
                        Wizard.EnableMoveToNextStep();

                    if (ExchangeCompleted != null)
                    {
                        if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                            args.Phase = _runningPhase;
                        ExchangeCompleted(args);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// - odebrani event handleru na zpracovani zaznamu v logu
        /// - nacteni ESResult
        /// </summary>
        /// <param name="e"></param>
        private void LogManager_LogFinish(LogManagerEventArgs e)
        {
            // we need removed handlers because
            // by default connector connects handlers and when some
            // gui app connects its own usualy forgot remove connected own handlers
            LogManager.LogFinish -= LogManager_LogFinish;
            // The folder reported by the log manager replaces the one set in StartExchange.
            resultControl.LogFolder = e.LogFolder;

            // zalohovani importniho schematu ve formatu spravnym pro import do onlineadmina

            try
            {
                Debug(string.Format("LogManager_LogFinish, action: {0}, result: {1}", e.Action, e.CompleteState));
                Debug("LogManager_LogFinish: zalohovani importniho schematu");
                // Copies the generated schema into the Data backup subfolder of the log folder.
                // Any failure here, such as an existing target file or a missing folder, is
                // ignored, so the log finish still completes.
                if (!String.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, BackupFolder.Data.ToString()), new FileInfo(esConnectorTemplatePath).Name));
                Debug("LogManager_LogFinish: after zalohovani importniho schematu");
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Public events

        /// <summary>
        /// Raised when a run ends, from a completion handler or from StartExchange's error path,
        /// with the final ResultData. The other events re-raise the client control's events with
        /// this page as sender.
        /// </summary>
        public event ExchangeClientControl.CompletedAction ExchangeCompleted;
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
        public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;
        #endregion

        /// <summary>
        /// Set by the caller before StartExchange; null means an interactive run. It is handed on
        /// to the connector and decides IsScheduled.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo
        {
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }
         
        private ExchangeInvokeInfo _InvokeInfo;

        public int IDTaskRun { get; set; }

        /// <summary>
        /// Reads go through GetConnectorManager; writes only store the fallback manager.
        /// </summary>
        public Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaConnectorManager ConnectorManager
        {
            get { return GetConnectorManager(); }
            set { _ConnectorManager = value; }
        }

        /// <summary>
        /// Obsahuje jmeno spouštěného konektoru
        /// </summary>
        public String LogFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Nastaví modul do importního módu (EConnector se načtou data)
        /// </summary>
        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        /// <summary>
        /// Nastaví modul do exportního módu (akceptuje aktuální data)
        /// </summary>
        public bool Export
        {
            // Negation of the same flag, so setting either property overwrites the other.
            get { return !import; }
            set { import = !value; }
        }

        /// <summary>
        /// Instance třídy Infrastructure, pokud byla nastavena načte se z ní, jinak je vrácena zabudovaná instance infrastructure.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get 
            {
                if (_Infrastructure != null)
                    return _Infrastructure;
                return InstanceInfo.Infrastructure;
            }
            set 
            {
                _Infrastructure = value;
            }
        }
       
        /// <summary>
        /// Emits debug text as a progress event with value 0 and the prefix Debug:. This happens
        /// only for scheduled runs with _debugEnabled set and a subscriber present; otherwise
        /// messages are dropped.
        /// </summary>
        private void Debug(String msg)
        {
            if (_InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED && _debugEnabled && OnProgressChanged != null)
            {
                ProgressChangedEventArgs args = new ProgressChangedEventArgs(0, "Debug: " + msg);
                OnProgressChanged(this, args);
            }
        }

        /// <summary>
        /// Starts a run. silentMode reaches the client and result views and suppresses
        /// ProtocolSender logging of errors. Any exception during setup or a stage start lands in
        /// the catch, which shows the result view. The catch raises ExchangeCompleted with phase
        /// initialization only while exchangeActive is false.
        /// </summary>
        public void StartExchange(bool silentMode)
        {
            try
            {
                Debug("StartExchange");
                GetOptions();

                clientControl = new ExchangeClientControl();

                // The connector reads its configuration from the deployed config path, in a
                // per-warehouse subfolder for scheduled runs. It keeps relation data in the
                // database under PohodaConnector, the same name used for last-transfer dates.
                _connector = new PohodaConnectors.PohodaConnector(DataConnectorDeployer.GetConfigPath(typeof(PohodaConnectors.PohodaConnector), null, getWarehouseSubdir()),
                    new DataConnectorRelationDatabase(Infrastructure.DbEngine, "PohodaConnector"), getDataStore());
                _connector.InvokeInfo = _InvokeInfo;

                Debug("PohodaConnector.ConfigPath=" + _connector.Configuration.Path);

                _connector.DebugEvent += connector_DebugEvent;

                LogService log = _connector.Configuration.LogService;

                // When no run folder has been chosen yet, a new subfolder of the log folder is
                // named with the current time in day-month-year-hour-minute-second order.
                if (log.CurrentFolder == log.Folder || String.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));

                // if this line is first in this method, then all process failed
                resultControl.LogFolder = log.CurrentFolder;

                resultControl.SilentMode = silentMode;

                clientControl.Silent = silentMode;

                // These events are subscribed on the freshly created control and re-raised by this
                // page through the wrapper handlers below.
                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnDebug += new EventHandler<Quaretix.InShop.DataConnectors.DebugEventArgs>(clientControl_OnDebug);

                clientControl.OnActionsCreated += new EventHandler<Quaretix.InShop.DataExchange.MainExchanger.ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<Quaretix.InShop.DataExchange.MainExchanger.MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);

                // The client view is shown from the start; LoadDataFromServer places it into the
                // panel again.
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);

                // stazeni dat pri exportu (pokud nejsou stazeny, tak se provede pred spustenim stazení z eshopu)
                if (!import && beforeExportDownloadFromServer)
                {
                    LoadDataFromServer();
                }
                else
                    LoadESExchange();

                // The lock is applied only after a stage has started; an exception skips it.
                if (Wizard != null)
                {                    
                    Wizard.DisableMoveToNextStep();
                    Wizard.DisableMoveToBackStep();
                }
            }
            catch (Exception ex)
            {
                // vystup exceptionu, pokud justze silent mode nedelame
                Debug("Error in StartExchange: " + ex.Message);
                if (silentMode == false)
                    ProtocolSender.Instance.LogException(ex,Infrastructure);

                // pokud chyba nastala pred tim, nez doslo k zapojeni resultControl, zobrazit informace o chybe v nem
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;

                // pokud vznikla chyba pred spustenim exchangezrunner a event uvolneni rozhrani
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    // The phase is reported as initialization regardless of _runningPhase.
                    ResultData data = new ResultData();
                    data.Result = EnumFinishState.FSTAT_ErrorLocal;
                    data.Phase = "initialization";
                    data.Error = ex;
                    ExchangeCompleted(data);
                }

            }
        }

        /// <summary>
        /// Does nothing before StartExchange has created the client control.
        /// </summary>
        public void StopExchange()
        {
            if (clientControl != null)
                clientControl.StopExchange();
        }

        #region exchangeClientWrapper
        /// <summary>
        /// Each wrapper re-raises with this page as sender, and only when something has subscribed.
        /// </summary>
        private void clientControl_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
            {
                OnMaxActionValueSet(this, e);
            }
        }

        private void clientControl_OnDebug(object sender, Quaretix.InShop.DataConnectors.DebugEventArgs e)
        {
            Debug(e.Message);
        }

        private void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        private void clientControl_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pControlHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pControlHolder
            // 
            this.pControlHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pControlHolder.Location = new System.Drawing.Point(0, 0);
            this.pControlHolder.Name = "pControlHolder";
            this.pControlHolder.Size = new System.Drawing.Size(535, 378);
            this.pControlHolder.TabIndex = 0;
            // 
            // ViewRunning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pControlHolder);
            this.Name = "ViewRunning";
            this.Size = new System.Drawing.Size(535, 378);
            this.Load += new System.EventHandler(this.ViewRunning_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Host panel whose single child is swapped between the exchange client control and the
        /// result view.
        /// </summary>
        private System.Windows.Forms.Panel pControlHolder;
    }
}
