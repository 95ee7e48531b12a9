/*
 * Runs an external-shop data exchange inside a wizard page, shows its progress and then its
 * result. StartExchange reads the connector settings into mode fields and builds a new exchange
 * client control and connector. It then starts one of two runs: a download from the server, for an
 * export that synchronises first, or the connector exchange directly. Each run is asynchronous,
 * and its completion handler either starts the next run or swaps the panel to the result control,
 * unlocks the wizard and raises ExchangeCompleted. The chain is download, then connector exchange,
 * then an optional upload after import. The exchangeActive flag and the _runningPhase string are
 * shared across these steps to block closing and to label fatal results.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;
using DCLib = Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using System.IO;
using Quaretix.InShop.DataConnectors.Log.File;
using DC = Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.ExternalShopConnectors;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.EShopRychle
{
    /// <summary>
    /// The host wizard must be a WizardExternalShop. Its Accessories hold the connector manager and
    /// the infrastructure, and the DataWereChanged flag that this page sets.
    /// </summary>
    public class ViewRunning : UserControl, WizardModule.IWizardPageExtend, DCLib.IESExecutorControl<DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager>
    {
        /// <summary>
        /// Set through the Wizard property. Shown, StartExchange and most helpers dereference it,
        /// so the wizard must be assigned before the page is shown.
        /// </summary>
        private WizardExternalShop _wizard = null;
        /// <summary>
        /// Path of the schema generated by LoadESExchange. LogManager_LogFinish copies that file
        /// into the log folder, and skips the copy while this is null or empty.
        /// </summary>
        private string esConnectorTemplatePath;

        public ViewRunning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Also disposes clientControl, which StartExchange creates in code and which is not held
        /// by components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (clientControl != null) clientControl.Dispose();
            }
            base.Dispose(disposing);
        }

        private DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager GetConnectorManager()
        {
            return _wizard.Accessories.ConnectorManager as DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager;
        }

        private bool _eventsEnabled = true;
        private bool _firstShow = true;
        /// <summary>
        /// True for import, false for export. The Import and Export properties are two views of
        /// this one flag, which selects the schema, the exchange method and the follow-up step.
        /// </summary>
        private bool import = true;

        /// <summary>
        /// Mode fields start at None and are filled by GetOptions. None keeps the matching
        /// synchronisation flag off in LoadDataFromServer and UpdateDataToServer.
        /// </summary>
        private DC.Mode importAccounts = DC.Mode.None;
        private DC.Mode importOrders = DC.Mode.None;
        private DC.Mode importProducts = DC.Mode.None;
        /// <summary>
        /// Set only when the store option is on. importProducts then stays None, and the upload
        /// switches to the filtered log method.
        /// </summary>
        private DC.Mode importStore = DC.Mode.None;
        /// <summary>
        /// When true after an import, the connector exchange is followed by UpdateDataToServer.
        /// </summary>
        private bool afterImportSendToServer = false;
        /// <summary>
        /// Decides whether the connector step marks the wizard's data as changed. The store option
        /// needs no separate check because GetOptions reads it only when ImportProducts is set.
        /// </summary>
        private bool getWasImportSelected()
        {
            return import && (ConnectorManager.Settings.ImportAccounts || ConnectorManager.Settings.ImportOrders || ConnectorManager.Settings.ImportProducts);
        }

        private DC.Mode exportAccounts = DC.Mode.None;
        private DC.Mode exportOrders = DC.Mode.None;
        /// <summary>
        /// When true in export mode, StartExchange first downloads from the server and starts the
        /// connector exchange only after that download succeeds.
        /// </summary>
        private bool beforeExportDownloadFromServer = false;

        /// <summary>
        /// Translates the boolean settings into modes, and an entity whose setting is off keeps its
        /// current value. For products the store option wins outright. Otherwise the checks run in
        /// order, so Mirror overrides Changes, which overrides the plain mode. For example,
        /// ImportImages on, Changes on and Mirror off gives OnlyChangeWithFiles, while Changes and
        /// Mirror both on with images off gives AllMirror.
        /// </summary>
        private void GetOptions()
        {
            if (ConnectorManager.Settings.ImportAccounts)
                importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? DC.Mode.OnlyChange : DC.Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                importOrders = ConnectorManager.Settings.ImportOrdersChanges ? DC.Mode.OnlyChange : DC.Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                // A store-only import leaves importProducts at None, so WithFiles is false in the
                // later steps.
                if (ConnectorManager.Settings.ImportStore)
                {
                    importStore = DC.Mode.OnlyChange;
                }
                else
                {
                    importProducts = ConnectorManager.Settings.ImportImages ? DC.Mode.AllWithFiles : DC.Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        importProducts = ConnectorManager.Settings.ImportImages ? DC.Mode.OnlyChangeWithFiles : DC.Mode.OnlyChange;
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        importProducts = ConnectorManager.Settings.ImportImages ? DC.Mode.AllWithFilesMirror : DC.Mode.AllMirror;
                }
            }
            // Read on every call, unlike the entity modes, so these two flags always match the
            // current settings.
            afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;

            beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;

            if (ConnectorManager.Settings.ExportAccounts)
                exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? DC.Mode.OnlyChange : DC.Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? DC.Mode.OnlyChange : DC.Mode.All;
        }

        #region IWizardPage Members

        public string HelpKeyword
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Static so other code can refer to this page's key without an instance. The key is the
        /// enum member's name.
        /// </summary>
        public static string Key
        {
            get { return WizardPageKeys.ViewRunning.ToString(); }
        }

        public string PageKey
        {
            get { return Key; }
        }

        public string PageCaption
        {
            get { return string.Empty; }
        }

        public string NavigatorCaption
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns this page's own key, so the next-page key points back to this page.
        /// </summary>
        public string MainNextPageKey
        {
            get { return WizardPageKeys.ViewRunning.ToString(); }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        /// <summary>
        /// The setter casts to WizardExternalShop, so assigning any other DefaultWizard type throws
        /// InvalidCastException. Assigning null is allowed.
        /// </summary>
        public WizardModule.DefaultWizard Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                _wizard = (WizardExternalShop)value;
            }
        }

        /// <summary>
        /// Performs no checks and returns a new result, which ValidAndSave passes back unchanged.
        /// </summary>
        public WizardModule.ValidationResult Validate()
        {
            WizardModule.ValidationResult result = new WizardModule.ValidationResult();

            return result;
        }

        public WizardModule.ValidationResult ValidAndSave()
        {
            WizardModule.ValidationResult validateResult = Validate();
            if (validateResult.Result)
            {
                
            }

            return validateResult;
        }
        #endregion

        /// <summary>
        /// Always starts a non-silent exchange. Silent mode is reached only by calling
        /// StartExchange(true) directly.
        /// </summary>
        public void Shown()
        {
            StartExchange(false);
            
        }

        public bool CanClose { get { return true; } }

        /// <summary>
        /// While a run is active, closing is refused and the client control's cancel handler is
        /// invoked instead. The page can close once a completion handler clears exchangeActive.
        /// This applies even in the connector step, where the cancel button itself is hidden.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            if (exchangeActive)
            {
                clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;
            }
        }

        public bool CallSaveOnNextPage { get { return true; } }

        public bool NotCallSaveOnCloseWizard { get { return true; } }

        /// <summary>
        /// True from just before RunActionAsync until a completion handler runs. It is reset at
        /// once if starting the run throws.
        /// </summary>
        bool exchangeActive = false;
        /// <summary>
        /// Label of the current step. It holds a Preparing value while a run is configured and the
        /// step name once the run is launched, and completion handlers copy it into Phase of fatal
        /// results.
        /// </summary>
        string _runningPhase = "initialization";

        private void ViewRunning_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
        }

        #region IESExecutorControl<ExternalShopConnectorManager> Members

        private DC.ExchangeInvokeInfo _InvokeInfo;
        public DC.ExchangeInvokeInfo InvokeInfo
        {
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }

        /// <summary>
        /// Falls back to a new default ExchangeInvokeInfo without storing it, so IsScheduled and
        /// Debug still treat the run as not scheduled.
        /// </summary>
        DC.ExchangeInvokeInfo getInvokeInfo()
        {
            if (_InvokeInfo != null)
                return InvokeInfo;
            else
                return new DC.ExchangeInvokeInfo();
        }

        /// <summary>
        /// Both accessors go through _wizard. The getter yields null if the stored infrastructure
        /// is not a DesignerInfrastructure.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return _wizard.Accessories.Infrastructure as DesignerInfrastructure;
            }
            set
            {
                _wizard.Accessories.Infrastructure = value;
            }
        }

        public int IDTaskRun { get; set; }

        public DataExchange.DataConnectors.ExternalShop.ExternalShopConnectorManager ConnectorManager
        {
            get
            {
                return _wizard.Accessories.ConnectorManager;
            }
            set
            {
                _wizard.Accessories.ConnectorManager = value;
            }
        }

        /// <summary>
        /// Recreated on every StartExchange and reused for all chained runs of that exchange. Each
        /// run method re-points its OnCompletedAction at the handler for its own step.
        /// </summary>
        private DataExchange.ExchangeClientControl clientControl;

        /// <summary>
        /// Raised by the step that ends an exchange, or by the error paths with a Fatal result.
        /// </summary>
        public event DataExchange.ExchangeClientControl.CompletedAction ExchangeCompleted;

        public event System.EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged;
        

        public event EventHandler<DataExchange.MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;

        public event EventHandler<DataExchange.MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;

        private ExternalShopConnector _connector;

        
        /// <summary>
        /// Sets the Full flag, plus Shoppers when orders are exported and Customers when accounts
        /// are exported. A PreExchange object prepares the templates and settings, which are copied
        /// onto clientControl. The outcome arrives in clientControl_OnCompletedDownloadAction.
        /// </summary>
        private void LoadDataFromServer()
        {
            _runningPhase = "Preparing LoadDataFromServer";
            PreExchange exchange = new PreExchange();
            exchange.ExchangeMethod = DataExchange.EnumExchangeMethod.JustDownloadData;
            exchange.SyncAgend += (int) DataExchange.SynchronizationFlags.Full;
            if (exportOrders != DC.Mode.None)
                exchange.SyncAgend += (int)DataExchange.SynchronizationFlags.Shoppers;
            if (exportAccounts != DC.Mode.None)
                exchange.SyncAgend += (int)DataExchange.SynchronizationFlags.Customers;
            exchange.ExchangeMode = 1;
            // Exchange files live under the application root's ExchangeClient folder;
            // UpdateDataToServer uses the same folder.
            exchange.ExchangeDir = System.IO.Path.Combine(_wizard.Accessories.Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            exchange.PrepareExchange();

            // The configuration file is Config/config.xml under the designer's config path. Each
            // InitCore here is paired with a DeInitCore in the completion handler of its step.
            clientControl.InitCore(System.IO.Path.Combine(_wizard.Accessories.Infrastructure.DesignerPaths.Config, System.IO.Path.Combine("Config", "config.xml")),
                _wizard.Accessories.Infrastructure.BusinessCore.UserSession.IDSession,
                _wizard.Accessories.Infrastructure.WarehouseIndex.ToString(),
                "EshopRychle.LoadDataFromServer");
            clientControl.ImportXmlSchema = exchange.ImportTemplate;
            clientControl.ExportXmlSchema = exchange.ExportTemplate;
            clientControl.ExchangeMethod = exchange.ExchangeMethod;
            clientControl.ExchangeMode = exchange.ExchangeMode;
            clientControl.ExchangeType = exchange.ExchangeType;
            clientControl.ExchangeTypeNum = exchange.ExchangeTypeNum;
            clientControl.WithFiles = exchange.WithFiles;
            clientControl.Exchanger.UserData.IsExchangeEncryption = false;

            // Detaches the connector-exchange handler before attaching the download handler, so
            // only the download step reacts when this run completes.
            clientControl.OnCompletedAction -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);
            clientControl.OnCompletedAction += new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.Dock = DockStyle.Fill;
            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();
            exchangeActive = true;
            _runningPhase = "LoadDataFromServer";
            // If starting the run throws, the flag is cleared so WizardClosing stops blocking, and
            // the exception propagates to StartExchange's catch.
            try
            {
                clientControl.RunActionAsync();
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Scheduled only when an invoke info was supplied and it marks a scheduled call. Debug
        /// checks the same condition inline.
        /// </summary>
        private bool IsScheduled { get { return _InvokeInfo != null && _InvokeInfo.InvokeType == Quaretix.InShop.DataConnectors.EnumExchangeInvokeType.SCHEDULED; } }
        /// <summary>
        /// Returns null for runs that are not scheduled and the warehouse index as text for
        /// scheduled ones. StartExchange passes the value into the connector's configuration path
        /// lookup.
        /// </summary>
        private string getWarehouseSubdir()
        {
            string result = null;
            if (IsScheduled)
                result = Infrastructure.WarehouseIndex.ToString();
            return result;
        }

        /// <summary>
        /// Creates the local user folder on demand and returns the same ExchangeProtocol.xml path
        /// for every step. That path is also handed to resultControl.
        /// </summary>
        private string getProtocolPath()
        {
            var l = _wizard.Accessories.Infrastructure.DesignerPaths.LocalUser;
            if (!Directory.Exists(l))
                Directory.CreateDirectory(l);
            return Path.Combine(l, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// Runs after the connector import ends, whatever its result, when AfterImportSendToServer
        /// is set. Flags start from Full: orders add Shoppers, accounts add Customers and any
        /// product mode adds one. The store mode adds ProductsAvailability and switches the method
        /// to JustUploadFilteredLogData.
        /// </summary>
        private void UpdateDataToServer()
        {
            _runningPhase = "Preparing UpdateDataToServer";
            PreExchange exchange = new PreExchange();
            exchange.ExchangeMethod = DataExchange.EnumExchangeMethod.JustUploadData;
            exchange.SyncAgend = (int)DataExchange.SynchronizationFlags.Full;
            if (importOrders != DC.Mode.None)
                exchange.SyncAgend += (int)DataExchange.SynchronizationFlags.Shoppers;
            if (importAccounts != DC.Mode.None)
                exchange.SyncAgend += (int)DataExchange.SynchronizationFlags.Customers;
            if (importProducts != DC.Mode.None)
                exchange.SyncAgend++;
            if (importStore != DC.Mode.None)
            {
                exchange.SyncAgend += (int)DataExchange.SynchronizationFlags.ProductsAvailability;
                exchange.ExchangeMethod = DataExchange.EnumExchangeMethod.JustUploadFilteredLogData;
            }
            exchange.ExchangeMode = 1;
            // Enum name test: AllWithFiles, OnlyChangeWithFiles and AllWithFilesMirror give true;
            // All, OnlyChange, AllMirror and None give false.
            exchange.WithFiles = importProducts.ToString().Contains("WithFiles");
            exchange.ExchangeDir = System.IO.Path.Combine(_wizard.Accessories.Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            exchange.PrepareExchange();

            // Only this step assigns ConfigManager before InitCore.
            clientControl.ConfigManager = _wizard.Accessories.Infrastructure.ConfigManager;
            clientControl.InitCore(System.IO.Path.Combine(_wizard.Accessories.Infrastructure.DesignerPaths.Config, System.IO.Path.Combine("Config", "config.xml")),
                _wizard.Accessories.Infrastructure.BusinessCore.UserSession.IDSession,
                _wizard.Accessories.Infrastructure.WarehouseIndex.ToString(),
                "EshopRychle.UpdateDataToServer");
            clientControl.ImportXmlSchema = exchange.ImportTemplate;
            clientControl.ExportXmlSchema = exchange.ExportTemplate;
            clientControl.ExchangeMethod = exchange.ExchangeMethod;
            clientControl.ExchangeMode = exchange.ExchangeMode;
            clientControl.ExchangeType = exchange.ExchangeType;
            clientControl.ExchangeTypeNum = exchange.ExchangeTypeNum;
            clientControl.WithFiles = exchange.WithFiles;
            clientControl.Exchanger.UserData.IsExchangeEncryption = false;

            // Both earlier handlers are detached, so only the upload handler reacts to this run's
            // completion.
            clientControl.OnCompletedAction -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);
            clientControl.OnCompletedAction -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.OnCompletedAction += new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);
            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();
            // The connector step's handler does not unlock navigation on this path, so it stays
            // locked until the upload handler enables Next.
            if (Wizard != null)
            {
                Wizard.DisableMoveToNextStep();
                Wizard.DisableMoveToBackStep();
            }
            exchangeActive = true;
            _runningPhase = "UpdateDataToServer";
            try
            {
                clientControl.RunActionAsync();
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }        

        /// <summary>
        /// Runs the shop connector itself. It copies the modes into the connector and generates an
        /// import or export schema file for the direction set by import. It also points
        /// clientControl at the connector's import and export locations, and the run completes in
        /// clientControl_OnCompletedESAction.
        /// </summary>
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";
            // Subscribed on each run; the handler unsubscribes itself on the first LogFinish it
            // receives.
            LogManager.LogFinish += new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            DC.DataConnector connector = _connector;
            connector.ImportCustomer = importAccounts;
            connector.ImportOrder = importOrders;
            connector.ImportProduct = importProducts;
            connector.ExportCustomer = exportAccounts;
            connector.ExportOrder = exportOrders;

            // The cancel button is hidden and its confirmation turned off for this step.
            // WizardClosing still calls the cancel handler directly.
            clientControl.VisibleCancelButton = false;
            clientControl.DisabledConfirmCancel = true;
            clientControl.Dock = DockStyle.Fill;
            

            clientControl.InitCore(System.IO.Path.Combine(_wizard.Accessories.Infrastructure.DesignerPaths.Config, System.IO.Path.Combine("Config", "config.xml")),
                _wizard.Accessories.Infrastructure.BusinessCore.UserSession.IDSession,
                _wizard.Accessories.Infrastructure.WarehouseIndex.ToString(),
                "EshopRychle.LoadESExchange");
            clientControl.ESConnector = connector;
            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.IDSelectedlanguage = Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            clientControl.ForcedImportType = (DataExchange.EnumImportMode) (-1);
            clientControl.ExchangeMethod = import
                                               ? DataExchange.EnumExchangeMethod.JustCreateImportData
                                               : DataExchange.EnumExchangeMethod.JustCreateExportData;
            // Both are enabled only for the WithFiles product modes, and ImportFileInfoPath points
            // at importfileinfo.xml in the temp folder.
            clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
            clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");
            clientControl.ImportFileInfoPath = System.IO.Path.Combine(Infrastructure.DesignerPaths.Temp,
                                                                      "importfileinfo.xml");
            // The connector's import target folder becomes both the client's input and the root
            // for import files. Its export source folder becomes the client's destination.
            clientControl.InputDir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = connector.Configuration.Channels.Export.Locations.SourceDataLocation;
            clientControl.ImportFileRootDir = clientControl.InputDir;
            clientControl.ExportTypeFile = DataExchange.EnumExchangeFile.SourceExport;
            clientControl.ProtocolPath = getProtocolPath();

            clientControl.OnCompletedAction -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.OnCompletedAction -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);
            clientControl.OnCompletedAction += new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);

            // The same temp file is overwritten by each run. Its path is also stored in the
            // matching channel of the connector configuration.
            esConnectorTemplatePath = Path.Combine(Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");
            // Import builds the import schema from the three import modes with DC.Mode.None as the
            // last argument. Export builds the export schema from the account and order modes.
            if (import)
            {
                ((DataExchange.DataConnectors.DataConnectorManager)this.ConnectorManager).GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, DC.Mode.None);
                clientControl.ImportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }
            else
            {
                ((DataExchange.DataConnectors.DataConnectorManager)this.ConnectorManager).GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                clientControl.ExportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }
            exchangeActive = true;
            _runningPhase = "ESExchange";
            try
            {
                clientControl.RunActionAsync();
            }
            catch
            {
                exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Builds the data store description from the warehouse's database server, database and
        /// shop names.
        /// </summary>
        DataStoreInfo getDataStore()
        {
            return new DataStoreInfo(_wizard.Accessories.Infrastructure.WarehouseInfo.DBServerName, _wizard.Accessories.Infrastructure.WarehouseInfo.DBName, _wizard.Accessories.Infrastructure.WarehouseInfo.ShopName);
        }

        #endregion

        #region Debug()
        private bool _debugEnabled = true;
        /// <summary>
        /// Sends the message through OnProgressChanged with percentage 0 and a "Debug: " prefix.
        /// This happens only for scheduled runs with listeners attached; other runs send nothing.
        /// </summary>
        private void Debug(string msg)
        {
            if (_InvokeInfo != null && _InvokeInfo.InvokeType == DC.EnumExchangeInvokeType.SCHEDULED && _debugEnabled && OnProgressChanged != null)
            {
                ProgressChangedEventArgs e = new ProgressChangedEventArgs(0, "Debug: " + msg);
                OnProgressChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Completion of the pre-export download. On success the connector exchange starts at once
        /// and ExchangeCompleted is left for its handler. If starting it throws, the result control
        /// is shown and a Fatal result carries the exception and _runningPhase. That phase reads
        /// "Preparing ESExchange" if setup failed, or "ESExchange" if the launch itself failed. On
        /// failure the download result is shown and forwarded.
        /// </summary>
        private void clientControl_OnCompletedDownloadAction(DataExchange.ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("EshopRychle.ViewRunning_OnCOmpletedDownloadAction");
            // Set regardless of the download result.
            _wizard.Accessories.DataWereChanged = true;

            if (args.Result == DataExchange.EnumFinishState.Suceed)
            {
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
                    {
                        Wizard.EnableMoveToNextStep();
                        Wizard.DisableCancelButton();
                    }
                    if (ExchangeCompleted != null)
                    {
                        DataExchange.ResultData result = new DataExchange.ResultData();
                        result.Result = DataExchange.EnumFinishState.Fatal;
                        result.Phase = _runningPhase;
                        result.Error = ex;
                        ExchangeCompleted(result);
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
                resultControl.ProtocolPath = clientControl.ProtocolPath;
                resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
                
                resultControl.Dock = DockStyle.Fill;

                if (Wizard != null)
                {
                    Wizard.EnableMoveToNextStep();
                    Wizard.DisableCancelButton();
                }
                if (ExchangeCompleted != null)
                {
                    Debug("clientControl_OnCompletedDownloadAction: calling ExchangeCompleted");
                    // Only fatal results get the phase label; other states keep whatever Phase
                    // they arrived with.
                    if (args.Result == DataExchange.EnumFinishState.Fatal)
                        args.Phase = _runningPhase;
                    ExchangeCompleted(args);
                    Debug("clientControl_OnCompletedDownloadAction: after ExchangeCompleted");
                }
            }
        }

        /// <summary>
        /// Completion of the upload after import, the last step on that path; it always shows the
        /// result control.
        /// </summary>
        private void clientControl_OnCompletedUploadAction(DataExchange.ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("EshopRychle.ViewRunning_OnCOmpletedUploadAction");
            _wizard.Accessories.DataWereChanged = true;

            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(resultControl);
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");
            resultControl.Dock = DockStyle.Fill;

            bool raiseExchangeCompletedOnUploadSuccess = true;

            if (raiseExchangeCompletedOnUploadSuccess)
            {
                if (ExchangeCompleted != null)
                {
                    if (args.Result == DataExchange.EnumFinishState.Fatal)
                        args.Phase = _runningPhase;
                    // If the connector step ended Fatal or Warning but the upload succeeded, the
                    // connector's result is reported. For example, ES Warning plus upload Suceed
                    // raises ExchangeCompleted with Warning, while an upload Fatal is reported
                    // unchanged.
                    if ((ESActionResult == DataExchange.EnumFinishState.Fatal || ESActionResult == DataExchange.EnumFinishState.Warning)
                        && args.Result == DataExchange.EnumFinishState.Suceed)
                    {
                        //esexchange changes result in some situations, so show its result instead
                        args.Result = ESActionResult;
                    }
                    ExchangeCompleted(args);
                }
                if (Wizard != null)
                {
                    Wizard.EnableMoveToNextStep();
                    Wizard.DisableCancelButton();
                }
            }
        }

        /// <summary>
        /// Result of the last connector step, kept for the upload handler; only
        /// clientControl_OnCompletedESAction assigns it.
        /// </summary>
        DataExchange.EnumFinishState ESActionResult;
        /// <summary>
        /// Completion of the connector step. It records the result and shows it in resultControl.
        /// It then either chains the upload, when an import should be sent to the server, or clears
        /// progress, shows the result, unlocks Next and raises ExchangeCompleted. DataWereChanged
        /// is set only when an import entity was selected.
        /// </summary>
        private void clientControl_OnCompletedESAction(DataExchange.ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("EshopRychle.ViewRunning_OnCOmpletedESAction");
            if (getWasImportSelected())
            {
                _wizard.Accessories.DataWereChanged = true;
            }
            // resultControl.LogFolder was set in StartExchange. LogManager_LogFinish may have
            // replaced it if that event fired before this point.
            LogFolder = resultControl.LogFolder;
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
            ESActionResult = args.Result;
            

            // The upload follows regardless of the connector's result. The upload handler then
            // folds a Fatal or Warning connector result into what it reports.
            if (import && afterImportSendToServer)
            {
                UpdateDataToServer();
            }
            else
            {
                clientControl.ClearProgress();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;


                bool raiseExchangeCompletedOnESActionSuccess = true;

                if (raiseExchangeCompletedOnESActionSuccess)
                {
                    if (Wizard != null)
                    {
                        Wizard.EnableMoveToNextStep();
                        Wizard.DisableCancelButton();
                    }
                    if (ExchangeCompleted != null)
                    {
                        if (args.Result == DataExchange.EnumFinishState.Fatal)
                            args.Phase = _runningPhase;
                        ExchangeCompleted(args);
                    }
                }
            }
        }

        #region LogManager.LogFinish
        /// <summary>
        /// Fires when logging ends. It detaches itself, points resultControl at the folder actually
        /// used and copies the generated schema into that folder's System backup subfolder. Copy
        /// failures, such as an existing target file or a missing folder, are ignored so they do
        /// not interrupt the exchange.
        /// </summary>
        void LogManager_LogFinish(LogManagerEventArgs e)
        {
            LogManager.LogFinish -= new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            resultControl.LogFolder = e.LogFolder;

            try
            {
                if (!string.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, System.IO.Path.Combine(System.IO.Path.Combine(e.LogFolder, BackupFolder.System.ToString()), new System.IO.FileInfo(esConnectorTemplatePath).Name));
            }
            catch (System.Exception) { }
        }
        #endregion LogManager.LogFinish

        /// <summary>
        /// Copied from resultControl when the connector step completes.
        /// </summary>
        public string LogFolder { get; set; }

        public bool Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
            }
        }

        /// <summary>
        /// Setting Export to true is the same as setting Import to false.
        /// </summary>
        public bool Export
        {
            get
            {
                return !import;
            }
            set
            {
                import = !value;
            }
        }

        #region Exchange
        private Panel pControlHolder;
        /// <summary>
        /// Created once with the page and reused for every run; StartExchange resets its log folder
        /// and silent mode each time.
        /// </summary>
        private DCLib.ActionResult resultControl = new DCLib.ActionResult(InstanceInfo.Infrastructure);

        /// <summary>
        /// Entry point for a run, and order matters: GetOptions must fill the modes before the
        /// connector, clientControl and first run are set up. Any exception from setup or from
        /// launching the first run is logged through ProtocolSender, and resultControl takes the
        /// panel. A Fatal result with phase "initialization" is raised only when no run is marked
        /// active.
        /// </summary>
        public void StartExchange(bool silentMode) {
            try
            {
                GetOptions();
                clientControl = new DataExchange.ExchangeClientControl();
                // The connector's configuration path depends on the wizard's instance name and,
                // for scheduled runs, the warehouse subfolder. Its relation store uses the
                // designer's database engine with the name EShopConnector.
                _connector = new ExternalShopConnector(
                    DataExchange.DataConnectors.DataConnectorDeployer.GetConfigPath(typeof(ExternalShopConnector),
                                                                                         _wizard.Accessories.SpecificInstanceName,
                                                                                         getWarehouseSubdir()), 
                    new DataExchange.DataConnectors.DataConnectorRelationDatabase(_wizard.Accessories.Infrastructure.DbEngine, "EShopConnector"), getDataStore());
                DC.Log.LogService l = _connector.Configuration.LogService;
                // An empty log folder, or one equal to the base folder, gets a new timestamped
                // subfolder named day-month-year-hour-minute-second. A CurrentFolder that already
                // differs from the base is kept.
                if (l.CurrentFolder == l.Folder || String.IsNullOrEmpty(l.CurrentFolder))
                    l.CurrentFolder = System.IO.Path.Combine(l.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                resultControl.LogFolder = l.CurrentFolder;
                clientControl.Silent = silentMode;
                resultControl.SilentMode = silentMode;

                // The new control's progress, action-list and maximum-value events are re-raised
                // by this page with itself as sender.
                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnActionsCreated += new EventHandler<DataExchange.MainExchanger.ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<DataExchange.MainExchanger.MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);

                // The client control replaces whatever the panel held, such as the previous result
                // view.
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);
                
                if (Wizard != null)
                {
                    Wizard.DisableMoveToNextStep();
                    Wizard.DisableMoveToBackStep();
                }
                
                // Only an export with synchronisation first goes through the download; every other
                // case starts the connector exchange directly.
                if (!import && beforeExportDownloadFromServer)
                    LoadDataFromServer();
                else
                    LoadESExchange();
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, _wizard.Accessories.Infrastructure);
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    DataExchange.ResultData result = new DataExchange.ResultData();
                    result.Result = DataExchange.EnumFinishState.Fatal;
                    result.Phase = "initialization";
                    result.Error = ex;
                    ExchangeCompleted(result);
                }
            }
        }



        /// <summary>
        /// Does nothing before the first StartExchange; otherwise asks the current client control
        /// to stop.
        /// </summary>
        public void StopExchange()
        {
            if (clientControl != null)
                clientControl.StopExchange();
        }


        private void clientControl_OnMaxActionValueSet(object sender, DataExchange.MainExchanger.MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
            {
                OnMaxActionValueSet(this, e);
            }
        }

        private void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        private void clientControl_OnActionsCreated(object sender, DataExchange.MainExchanger.ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }
        #endregion Exchange

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-generated layout: a single panel filling the page, whose content is swapped
        /// between the client control and the result control.
        /// </summary>
        private void InitializeComponent()
        {
            this.pControlHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pControlHolder
            // 
            this.pControlHolder.Dock = DockStyle.Fill;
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
    }
}
