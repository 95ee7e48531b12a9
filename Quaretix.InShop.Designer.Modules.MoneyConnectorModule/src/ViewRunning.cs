/*
 * Runs one Money S3 data exchange, either as a page inside a wizard or as an executor driven from
 * outside, and shows its progress and result in the panel. StartExchange reads the connector
 * settings into Mode fields, creates a fresh ExchangeClientControl and MoneyConnector, and starts
 * either a server download (an export with prior sync) or the connector exchange itself. Each
 * phase subscribes its own OnCompletedAction handler and unsubscribes the others, so completion
 * chains download to connector exchange and, for an import with upload enabled, connector exchange
 * to server upload. The handlers share exchangeActive, _runningPhase and ESActionResult, and end
 * the run by showing resultControl and raising ExchangeCompleted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.InfrastructureLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.MoneyConnectors;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.ComponentModel;
using System.IO.Compression;

using static Quaretix.InShop.DataExchange.ExchangeClientControl;
using static Quaretix.InShop.DataExchange.MainExchanger;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    [Localisation(ControlName = "MoneyS3ViewRunning", TableName = "ESTextTable")]
    public partial class ViewRunning : UserControl, IWizardPage, IESExecutorControl<MoneyConnectorManager>
    {
        #region variables

        /// <summary>
        /// Generated XML template path for the connector exchange; set by LoadESExchange and later
        /// copied into the log folder by LogManager_LogFinish.
        /// </summary>
        private string esConnectorTemplatePath = null;
        /// <summary>
        /// Replaced by a new instance on every StartExchange and reused by every phase of that run;
        /// which completion handler is attached decides what happens next.
        /// </summary>
        private ExchangeClientControl clientControl;
        /// <summary>
        /// Fallback manager, read only when ExchangeWizard is null.
        /// </summary>
        private MoneyConnectorManager _ConnectorManager;

        /// <summary>
        /// Built in StartExchange and configured with the import and export modes in
        /// LoadESExchange.
        /// </summary>
        private MoneyConnector _connector = null;
        private DefaultWizard _wizard;
        /// <summary>
        /// Null means an interactive run; a SCHEDULED invoke type switches paths to per-warehouse
        /// subfolders and enables Debug output.
        /// </summary>
        private ExchangeInvokeInfo _InvokeInfo = null;
        /// <summary>
        /// True from just before RunActionAsync until a completion handler runs; WizardClosing and
        /// the catch in StartExchange both depend on it.
        /// </summary>
        private bool exchangeActive = false;

        /// <summary>
        /// Label copied into ResultData.Phase on COMMAND_FAILURE; it reads "Preparing X" while a
        /// phase is being set up and "X" once it has been started.
        /// </summary>
        private string _runningPhase = "initialization";

        /// <summary>
        /// When null, the Infrastructure property falls back to InstanceInfo.Infrastructure.
        /// </summary>
        private DesignerInfrastructure _Infrastructure = null;

        /// <summary>
        /// The cast throws InvalidCastException if Wizard holds a DefaultWizard that is not an
        /// ExchangeWizard; a null Wizard gives null.
        /// </summary>
        public ExchangeWizard ExchangeWizard { get { return (ExchangeWizard)Wizard; } }

        #endregion

        #region data
        /// <summary>
        /// True runs an import into the shop, false an export; it also selects the captions and the
        /// schema that is generated.
        /// </summary>
        private bool import = false;
        /// <summary>
        /// Mode.None means the entity takes no part in the exchange; GetOptions fills these four
        /// import modes.
        /// </summary>
        private Mode importAccounts = Mode.None;
        private Mode importOrders = Mode.None;
        private Mode importProducts = Mode.None;
        private Mode importStore = Mode.None;

        /// <summary>
        /// When set, a successful start of the import is followed by UpdateDataToServer from the
        /// connector-exchange completion handler.
        /// </summary>
        private bool afterImportSendToServer = false;

        /// <summary>
        /// Export modes also feed the sync flags of LoadDataFromServer.
        /// </summary>
        private Mode exportAccounts = Mode.None;
        private Mode exportOrders = Mode.None;

        /// <summary>
        /// When importing, this makes LoadESExchange ask the import to join different storerooms.
        /// </summary>
        private bool joinDifferentStore = false;
        /// <summary>
        /// When exporting, this makes StartExchange download from the server before the connector
        /// exchange.
        /// </summary>
        private bool beforeExportDownloadFromServer = false;

        /// <summary>
        /// Result of the connector exchange, kept so the upload handler can report an earlier
        /// failure or cancel.
        /// </summary>
        private EnumFinishState ESActionResult = EnumFinishState.Unknown;
        /// <summary>
        /// Created once per control and shown in the panel when a run ends; its log folder and
        /// protocol path are updated on every run.
        /// </summary>
        private ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);
        #endregion

        /// <summary>
        /// Together with a scheduled invoke, gates the Debug messages.
        /// </summary>
        private bool _debugEnabled = true;

        /// <summary>
        /// The designer layout must exist before the page is used; the result control is labelled
        /// with the accounting system name.
        /// </summary>
        public ViewRunning()
        {
            InitializeComponent();

            resultControl.EsName = "Money S3";
        }

        /// <summary>
        /// Chains to the default constructor, then fixes the direction.
        /// </summary>
        public ViewRunning(bool import)
            : this()
        {
            this.import = import;
        }

        /// <summary>
        /// Releases the client control as well, since it is created in code and is not tracked by
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                if (clientControl != null) clientControl.Dispose();

                _Infrastructure = null;
                _ConnectorManager = null;
                _connector = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Prefers the wizard's manager, so a manager assigned through ConnectorManager is only
        /// used when the page runs without an ExchangeWizard.
        /// </summary>
        private MoneyConnectorManager GetConnectorManager()
        {
            if (ExchangeWizard != null)
                return ExchangeWizard.ConnectorManager;
            return _ConnectorManager;
        }

        /// <summary>
        /// True only for an import with accounts, orders or products selected; the store-only
        /// option does not count. The connector-exchange handler uses it to decide whether to flag
        /// the wizard data as changed.
        /// </summary>
        private bool getWasImportSelected()
        {
            return import && (ConnectorManager.Settings.ImportAccounts || ConnectorManager.Settings.ImportOrders || ConnectorManager.Settings.ImportProducts);
        }

        /// <summary>
        /// Maps the boolean settings to Mode values; a switched-off option leaves its field
        /// unchanged, which is None on a fresh instance. For products, ImportStore wins and leaves
        /// importProducts at None. Otherwise the later checks override the earlier ones, so mirror
        /// beats changes-only, which beats full. For example, with ImportProductsChanges,
        /// ImportProductsMirror and ImportImages all on, the result is AllWithFilesMirror.
        /// </summary>
        private void GetOptions()
        {
            if (ConnectorManager.Settings.ImportAccounts)
                importAccounts = ConnectorManager.Settings.ImportAccountsChanges
                    ? Mode.OnlyChange
                    : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                importOrders = ConnectorManager.Settings.ImportOrdersChanges
                    ? Mode.OnlyChange
                    : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                if (ConnectorManager.Settings.ImportStore)
                {
                    importStore = Mode.OnlyChange;
                }
                else
                {
                    importProducts = ConnectorManager.Settings.ImportImages
                        ? Mode.AllWithFiles
                        : Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        importProducts = ConnectorManager.Settings.ImportImages
                             ? Mode.OnlyChangeWithFiles
                             : Mode.OnlyChange;
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        importProducts = ConnectorManager.Settings.ImportImages
                             ? Mode.AllWithFilesMirror
                             : Mode.AllMirror;
                }
            }

            // These two flags decide, in StartExchange and the ES completion handler, whether a
            // server transfer is chained before or after the connector exchange.
            afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;

            if (ConnectorManager.Settings.ExportAccounts)
                exportAccounts = ConnectorManager.Settings.ExportAccountsChanges
                    ? Mode.OnlyChange
                    : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                exportOrders = ConnectorManager.Settings.ExportOrdersChanges
                    ? Mode.OnlyChange
                    : Mode.All;
            joinDifferentStore = ConnectorManager.Settings.JoinDifferentStore;
        }

        #region iwizardpage
        /// <summary>
        /// An empty keyword gives this page no help topic.
        /// </summary>
        public string HelpKeyword
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// PageKey, MainNextPageKey and NextPageKey all return this key, so the page names itself
        /// as its next page.
        /// </summary>
        public static string Key
        {
            get { return "ViewRunning"; }
        }

        public string PageKey
        {
            get { return Key; }
        }
        /// <summary>
        /// Resolved through the Infrastructure property, while NavigatorCaption goes straight to
        /// InstanceInfo.Infrastructure.
        /// </summary>
        public string PageCaption
        {
            get { return Infrastructure.LanguageManager.GetString(this, import ? "Import" : "Export"); }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, import ? "ImportRun" : "ExportRun"); }
        }
        public string MainNextPageKey
        {
            get { return Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// Nothing is saved; it only returns the result of Validate.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            return Validate();
        }

        /// <summary>
        /// Performs no checks and returns a fresh ValidationResult.
        /// </summary>
        public ValidationResult Validate()
        {
            return new ValidationResult();
        }

        /// <summary>
        /// Showing the page starts the exchange immediately, in non-silent mode.
        /// </summary>
        public void Shown()
        {
            StartExchange(false);
        }

        /// <summary>
        /// Closing is always allowed here; an exchange that is running is handled by WizardClosing
        /// instead.
        /// </summary>
        public bool CanClose
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// While a phase is running, this triggers the client control's cancel and vetoes the
        /// close, so the user must close again after the run has ended.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            if (exchangeActive)
            {
                // zastavit export
                clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fills the wizard area; the designer sets only the inner panel to Fill.
        /// </summary>
        private void ViewRunning_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Never hands the client control a null: without stored invoke info it gets a default
        /// ExchangeInvokeInfo.
        /// </summary>
        private ExchangeInvokeInfo getInvokeInfo()
        {
            if (_InvokeInfo != null)
            {
                return this.InvokeInfo;
            }
            return new ExchangeInvokeInfo();
        }

        /// <summary>
        /// The only test for scheduled runs; warehouse subfolders, protocol paths and Debug output
        /// all depend on it.
        /// </summary>
        private bool IsScheduled
        {
            get
            {
                return _InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED;
            }
        }

        #region "prezivky" pro precerpnani dat ze ServerExchangeManageru
        /// <summary>
        /// First phase of an export with prior sync: it prepares a download through PreExchange,
        /// copies its settings into the client control, makes the download handler the completion
        /// target and starts asynchronously.
        /// </summary>
        private void LoadDataFromServer()
        {
            _runningPhase = "Preparing LoadDataFromServer";
            PreExchange pe = new PreExchange();
            // Touto volbou ridime, co stahovat, bude volano ServerExchangeManagerem
            pe.ExchangeMethod = EnumExchangeMethod.DownloadFromWWW;
            // Adds to whatever PreExchange starts with; with both orders and accounts exported, 8
            // + 16 + 2 = 26 is added.
            pe.SyncAgend += 8;
            if (exportOrders != Mode.None)
                pe.SyncAgend += 16;
            if (exportAccounts != Mode.None)
                pe.SyncAgend += 2;
            pe.ExchangeMode = 1;
            // PreExchange works in the ExchangeClient folder under the application root, which is
            // split per warehouse for scheduled runs.
            pe.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            pe.PrepareExchange(getWarehouseSubdir());

            // Tagged with the caller's name; the matching DeInitCore is made in the completion
            // handler.
            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), Infrastructure.BusinessCore.UserSession.IDSession, Infrastructure.WarehouseIndex.ToString(),
                "MoneyConnectorModule.ViewRunning.LoadDataFromServer");
            clientControl.ImportXmlSchema = pe.ImportTemplate;
            clientControl.ExportXmlSchema = pe.ExportTemplate;
            clientControl.ExchangeMethod = pe.ExchangeMethod;
            clientControl.ExchangeMode = pe.ExchangeMode;
            clientControl.IsExchangeEncryption = pe.IsEncryption;
            clientControl.ExchangeType = pe.ExchangeType;
            clientControl.ExchangeTypeNum = pe.ExchangeTypeNum;
            clientControl.WithFiles = pe.WithFiles;

            // Makes the download handler the completion target, so only that handler decides
            // whether LoadESExchange follows.
            clientControl.OnCompletedAction -= clientControl_OnCompletedESAction;
            clientControl.OnCompletedAction += clientControl_OnCompletedDownloadAction;
            clientControl.Dock = DockStyle.Fill;

            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();

            // Set before starting, so a synchronous failure can reset it; the rethrow reaches
            // StartExchange, whose catch reports the failure because the flag is false again.
            exchangeActive = true;
            _runningPhase = "LoadDataFromServer";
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
        /// Returns the warehouse index as text for scheduled runs and null otherwise, so scheduled
        /// runs for different warehouses use separate folders.
        /// </summary>
        private string getWarehouseSubdir()
        {
            string result = null;
            if (IsScheduled)
                result = Infrastructure.WarehouseIndex.ToString();
            return result;
        }

        /// <summary>
        /// Creates the folder if needed. For a scheduled run on warehouse 3 this gives
        /// LocalUser\3\ExchangeProtocol.xml, and interactively LocalUser\ExchangeProtocol.xml.
        /// </summary>
        private string getProtocolPath()
        {
            string result = null;
            if (IsScheduled)
                result = Infrastructure.WarehouseIndex.ToString();
            string path = Infrastructure.DesignerPaths.LocalUser;
            if (IsScheduled)
                path = Path.Combine(path, result);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return Path.Combine(path, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// Last phase of an import with upload enabled, started from the connector-exchange
        /// handler; it mirrors LoadDataFromServer but uploads the imported entities.
        /// </summary>
        private void UpdateDataToServer()
        {
            _runningPhase = "Preparing UpdateDataToServer";
            PreExchange pe = new PreExchange();
            pe.ExchangeMethod = EnumExchangeMethod.UploadToWWW;
            // Assigned rather than added, then raised per imported entity; orders and products
            // imported give 8 + 16 + 1 = 25.
            pe.SyncAgend = 8;
            if (importOrders != Mode.None)
                pe.SyncAgend += 16;
            if (importAccounts != Mode.None)
                pe.SyncAgend += 2;
            if (importProducts != Mode.None)
                pe.SyncAgend += 1;
            // Importing the store also switches the transfer method, not only the flags.
            if (importStore != Mode.None)
            {
                pe.SyncAgend += 32;
                pe.ExchangeMethod = EnumExchangeMethod.SendMagazzinoToServerShop;
            }
            pe.ExchangeMode = 1;
            // True for AllWithFiles, OnlyChangeWithFiles and AllWithFilesMirror, the modes whose
            // names contain that text.
            pe.WithFiles = importProducts.ToString().Contains("WithFiles");

            pe.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            pe.PrepareExchange(getWarehouseSubdir());
            // Only the upload phase assigns the config manager before InitCore.
            clientControl.ConfigManager = Infrastructure.ConfigManager;
            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), Infrastructure.BusinessCore.UserSession.IDSession, Infrastructure.WarehouseIndex.ToString(),
                "MoneyConnectorModule.ViewRunning.UpdateDataToServer");
            clientControl.ImportXmlSchema = pe.ImportTemplate;
            clientControl.ExportXmlSchema = pe.ExportTemplate;
            clientControl.ExchangeMethod = pe.ExchangeMethod;
            clientControl.ExchangeMode = pe.ExchangeMode;
            clientControl.ExchangeType = pe.ExchangeType;
            clientControl.ExchangeTypeNum = pe.ExchangeTypeNum;
            clientControl.WithFiles = pe.WithFiles;
            clientControl.IsExchangeEncryption = pe.IsEncryption;

            // Defaults to uploading only changed files when the global setting is missing.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
                clientControl.OnlyChangedFiles = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
            else
                clientControl.OnlyChangedFiles = true;

            // Both other handlers are removed because this phase can follow either the download or
            // the connector exchange on the same client control.
            clientControl.OnCompletedAction -= clientControl_OnCompletedESAction;
            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            clientControl.OnCompletedAction += clientControl_OnCompletedUploadAction;
            clientControl.InvokeInfo = getInvokeInfo();
            clientControl.ProtocolPath = getProtocolPath();

            // Navigation stays blocked until the upload handler enables Next again.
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
        /// Reads the thumbnail settings stored for the current machine and user under keys such as
        /// ThumbResizeMode.&lt;machine&gt;.&lt;user&gt;. Only resize mode 1 returns true with the
        /// configured sizes; any other mode, including the default 2, returns false with 0 by 0.
        /// The 800 defaults apply only when mode 1 is stored without sizes.
        /// </summary>
        private bool getResizeBigProductThumbsSetting(out Size maxSize)
        {
            int resizeMode = 2;
            int maxThumbWidth = 800;
            int maxThumbHeight = 800;

            string section = "Modules.GUI.Codebooks.ProductsCodebook";

            string key = string.Format("ThumbResizeMode.{0}.{1}", System.Environment.MachineName, System.Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, key))
                resizeMode = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, key);
            key = string.Format("MaxThumbWidth.{0}.{1}", System.Environment.MachineName, System.Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, key))
                maxThumbWidth = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, key);
            key = string.Format("MaxThumbHeight.{0}.{1}", System.Environment.MachineName, System.Environment.UserName);
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, key))
                maxThumbHeight = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, key);

            if (resizeMode == 1)
            {
                maxSize = new Size(maxThumbWidth, maxThumbHeight);
                return true;
            }
            else
            {
                maxSize = new Size(0, 0);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// The connector exchange itself, reached from StartExchange or after a download that
        /// changed data: it configures the connector and client control, generates the XML schema
        /// for the chosen direction and starts the run asynchronously.
        /// </summary>
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";
            // The handler unsubscribes itself on its first call, so the log folder is taken from
            // the next log that finishes.
            LogManager.LogFinish += LogManager_LogFinish;
            DataConnector dataConnector = _connector;
            dataConnector.ImportCustomer = importAccounts;
            dataConnector.ImportOrder = importOrders;
            dataConnector.ImportProduct = importProducts;
            dataConnector.ExportCustomer = exportAccounts;
            dataConnector.ExportOrder = exportOrders;
            dataConnector.JoinDifferentStore = joinDifferentStore;

            // The connector exchange runs without a user cancel button or cancel confirmation.
            clientControl.VisibleCancelButton = false;
            clientControl.DisabledConfirmCancel = true;
            clientControl.Dock = DockStyle.Fill;
            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), Infrastructure.BusinessCore.UserSession.IDSession, Infrastructure.WarehouseIndex.ToString(),
                "MoneyConnectorModule.ViewRunning.LoadESExchange");

            clientControl.ESConnector = dataConnector;
            clientControl.InvokeInfo = getInvokeInfo();

            // The preferred import language applies only when enabled and set to a real ID (not
            // -1); otherwise the designer's active language is used.
            MoneyPreferenceWraper prefs = new MoneyPreferenceWraper(_connector.Configuration.PreferenceSection);
            if (prefs.ImportWithSelectedLanguague && prefs.ImportWithSelectedLanguagueID != -1)
            {
                clientControl.IDSelectedlanguage = prefs.ImportWithSelectedLanguagueID;
            }
            else
            {
                clientControl.IDSelectedlanguage = Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            }
            clientControl.ForcedImportType = EnumImportMode.Forced;
            clientControl.ExchangeMethod = import ? EnumExchangeMethod.ImportToShop : EnumExchangeMethod.ExportFromShop;
            clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
            clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");
            // Import file info is written to the shared temp folder, even for scheduled runs.
            clientControl.ImportFileInfoPath = Path.Combine(Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");
            // The connector's import target folder is the client's input, and its export source
            // folder is the client's destination.
            clientControl.InputDir = dataConnector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = dataConnector.Configuration.Channels.Export.Locations.SourceDataLocation;
            clientControl.ImportFileRootDir = dataConnector.Configuration.Channels.Import.Locations.SourceFileLocation;

            clientControl.ExportTypeFile = EnumExchangeFile.SimpleXml;

            clientControl.ProtocolPath = getProtocolPath();
            clientControl.IsExchangeEncryption = false;

            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            clientControl.OnCompletedAction -= clientControl_OnCompletedUploadAction;
            clientControl.OnCompletedAction += clientControl_OnCompletedESAction;

            // A maximum size of 0 by 0 is passed when resizing is off.
            Size maxSize;
            clientControl.ResizeBigProductThumbs = getResizeBigProductThumbsSetting(out maxSize);
            clientControl.MaxThumbWidth = maxSize.Width;
            clientControl.MaxThumbHeight = maxSize.Height;

            // Scheduled runs write the template into a per-warehouse temp subfolder, so runs for
            // different warehouses keep separate templates.
            if (IsScheduled)
            {
                string tempWhDir = Path.Combine(Infrastructure.DesignerPaths.Temp, getWarehouseSubdir());
                if (!Directory.Exists(tempWhDir))
                    Directory.CreateDirectory(tempWhDir);
                esConnectorTemplatePath = Path.Combine(tempWhDir, "esconnectortemplate.xml");
            }
            else
                esConnectorTemplatePath = Path.Combine(Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");

            // The template is written to disk first, then passed both to the client control and to
            // the connector channel, so the two sides read the same file.
            if (import)
            {
                // The special import data is created only when missing, so existing settings on it
                // are kept.
                if (joinDifferentStore)
                {
                    if (clientControl.SpecialImportData == null)
                        clientControl.SpecialImportData = new Quaretix.InShop.DataTransfer.SpecialImportProduct();
                    clientControl.SpecialImportData.JoinDifferentStorerooms = true;
                }
                // The final mode argument is always Mode.None here, so importStore plays no part
                // in the schema.
                ConnectorManager.GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, Mode.None);
                clientControl.ImportXmlSchema = esConnectorTemplatePath;
                dataConnector.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }
            else
            {
                ConnectorManager.GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                clientControl.ExportXmlSchema = esConnectorTemplatePath;
                dataConnector.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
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

        #region "Export/Import"
        /// <summary>
        /// Identifies the current warehouse database and shop for the connector's relation data.
        /// </summary>
        private DataStoreInfo getDataStore()
        {
            return new DataStoreInfo(
                            Infrastructure.WarehouseInfo.DBServerName,
                            Infrastructure.WarehouseInfo.DBName,
                            Infrastructure.WarehouseInfo.ShopName);
        }
        #endregion

        /// <summary>
        /// Writes only for scheduled runs with debugging enabled, as a progress message at 0
        /// percent on OnProgressChanged.
        /// </summary>
        private void Debug(string msg)
        {
            if (_InvokeInfo != null && _InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED && _debugEnabled)
            {
                ProgressChangedEventArgs e = new ProgressChangedEventArgs(0, "Debug: " + msg);
                OnProgressChanged(this, e);
            }
        }

        #region eventy
        /// <summary>
        /// Raised with the final ResultData when the run ends, whether it succeeded, failed or was
        /// cancelled.
        /// </summary>
        public event CompletedAction ExchangeCompleted;
        public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgressChanged;
        public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        /// <summary>
        /// Ends the download phase. SOMETHING_CHANGED continues with the connector exchange; any
        /// other result ends the run and shows that result.
        /// </summary>
        private void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("MoneyConnectorModule.ViewRunning.clientControl_OnCompletedDownloadAction");
            if (this.ExchangeWizard != null)
                this.ExchangeWizard.DataWereChanged = true;

            if (args.Result == EnumFinishState.SOMETHING_CHANGED)
            {
                try
                {
                    LoadESExchange();
                }
                catch (Exception exc)
                {
                    Debug("Error in LoadESExchange: " + exc.Message);
                    // Here the result control is shown without UpdateGuiData, and the failure is
                    // reported with a new ResultData carrying the exception.
                    pControlHolder.Controls.Clear();
                    pControlHolder.Controls.Add(resultControl);
                    resultControl.Dock = DockStyle.Fill;

                    if (Wizard != null)
                        Wizard.EnableMoveToNextStep();
                    if (ExchangeCompleted != null)
                    {
                        ResultData failed = new ResultData();
                        failed.Result = EnumFinishState.COMMAND_FAILURE;
                        failed.Phase = _runningPhase;
                        failed.Error = exc;
                        ExchangeCompleted(failed);
                    }
                }
            }
            else
            {
                Debug("clientControl_OnCompletedDownloadAction: download failed?");
                if (args.Error != null)
                    Debug("  error " + args.Error.GetType().Name + ": " + args.Error.Message);
                // Shows the download outcome in place of the progress control.
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.ProtocolPath = clientControl.ProtocolPath;
                resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
                resultControl.Dock = DockStyle.Fill;

                if (Wizard != null)
                    Wizard.EnableMoveToNextStep();
                if (ExchangeCompleted != null)
                {
                    Debug("clientControl_OnCompletedDownloadAction: calling ExchangeCompleted");
                    // Only failures get the phase label; other results pass through as received.
                    if (args.Result == EnumFinishState.COMMAND_FAILURE)
                        args.Phase = _runningPhase;
                    ExchangeCompleted(args);
                    Debug("clientControl_OnCompletedDownloadAction: after ExchangeCompleted");
                }
            }
        }

        /// <summary>
        /// Ends the upload phase and the whole import run, marking wizard data as changed and
        /// showing the upload result.
        /// </summary>
        private void clientControl_OnCompletedUploadAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("MoneyConnectorModule.ViewRunning.clientControl_OnCompletedUploadAction");
            if (this.ExchangeWizard != null)
                this.ExchangeWizard.DataWereChanged = true;
            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(resultControl);
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");
            resultControl.Dock = DockStyle.Fill;

            bool visible = true;
            if (visible)
            {
                if (ExchangeCompleted != null)
                {
                    if (args.Result == EnumFinishState.COMMAND_FAILURE)
                        args.Phase = _runningPhase;
                    // An upload reporting SOMETHING_CHANGED must not hide an earlier connector
                    // failure or cancel; for example, a failed connector exchange followed by a
                    // changed upload is reported as COMMAND_FAILURE.
                    if ((ESActionResult == EnumFinishState.COMMAND_FAILURE || ESActionResult == EnumFinishState.CANCELED)
                        && args.Result == EnumFinishState.SOMETHING_CHANGED)
                    {
                        args.Result = ESActionResult;
                    }
                    ExchangeCompleted(args);
                }
                if (Wizard != null)
                    Wizard.EnableMoveToNextStep();
            }
        }

        /// <summary>
        /// Ends the connector-exchange phase: it records the result and either chains the upload or
        /// finishes the run.
        /// </summary>
        private void clientControl_OnCompletedESAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("MoneyConnectorModule.ViewRunning.clientControl_OnCompletedESAction");

            // Only an import of accounts, orders or products marks wizard data as changed; an
            // export does not.
            if (getWasImportSelected())
                if (this.ExchangeWizard != null)
                    this.ExchangeWizard.DataWereChanged = true;

            // Exposes the folder set by StartExchange or, if the log finished first, by
            // LogManager_LogFinish.
            LogFolder = resultControl.LogFolder;
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
            // Kept for the upload handler, which may override its own result with this one.
            ESActionResult = args.Result;

            // The upload runs even when the connector exchange failed; only then does the upload
            // handler combine the two results.
            if (import && afterImportSendToServer)
            {
                try
                {
                    UpdateDataToServer();
                }
                catch (Exception exc)
                {
                    // The upload did not start, so no upload handler ends the run: its failure is
                    // the run's result.
                    args.Result = EnumFinishState.COMMAND_FAILURE;
                    args.Phase = _runningPhase;
                    args.Error = exc;
                    if (ExchangeCompleted != null)
                        ExchangeCompleted(args);
                }
            }
            else
            {
                // Clears the progress display before the result control replaces the client
                // control in the panel.
                clientControl.ClearProgress();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;

                bool visible = true;
                if (visible)
                {
                    if (Wizard != null)
                        Wizard.EnableMoveToNextStep();
                    if (ExchangeCompleted != null)
                    {
                        if (args.Result == EnumFinishState.COMMAND_FAILURE)
                            args.Phase = _runningPhase;
                        ExchangeCompleted(args);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes before doing anything, so it acts once per subscription made in
        /// LoadESExchange.
        /// </summary>
        private void LogManager_LogFinish(LogManagerEventArgs e)
        {
            LogManager.LogFinish -= LogManager_LogFinish;

            resultControl.LogFolder = e.LogFolder;
            try
            {
                // Keeps a copy of the generated template in the run's log, under the Data backup
                // folder; a failed copy is swallowed and the run goes on.
                if (!string.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, BackupFolder.Data.ToString()), new FileInfo(esConnectorTemplatePath).Name));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Set before StartExchange, which passes it to the new connector and, through
        /// getInvokeInfo, to each phase.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo
        {
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }

        /// <summary>
        /// An assigned infrastructure overrides the global one; assigning null restores the
        /// fallback.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get
            {
                if (_Infrastructure != null)
                    return _Infrastructure;
                else
                    return InstanceInfo.Infrastructure;
            }
            set { _Infrastructure = value; }
        }

        public int IDTaskRun { get; set; }
        /// <summary>
        /// Reads through GetConnectorManager, so a value set here is ignored while an
        /// ExchangeWizard is attached.
        /// </summary>
        public MoneyConnectorManager ConnectorManager
        {
            get { return GetConnectorManager(); }
            set { _ConnectorManager = value; }
        }
        /// <summary>
        /// Filled by the connector-exchange handler from the result control.
        /// </summary>
        public string LogFolder { get; set; }

        /// <summary>
        /// Import and Export are inverse views of the same flag; setting either one sets both.
        /// </summary>
        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        public bool Export
        {
            get { return !import; }
            set { import = !value; }
        }

        #region IESExecutor Members

        /// <summary>
        /// Order matters: GetOptions fills the modes that pick the first phase, and the connector
        /// must exist before LoadESExchange configures it. The first phase starts asynchronously,
        /// so the wizard navigation is disabled after the start while the run is still going.
        /// </summary>
        public void StartExchange(bool silentMode)
        {
            try
            {
                GetOptions();
                clientControl = new ExchangeClientControl();
                clientControl.Silent = silentMode;
                // The config path is split per warehouse for scheduled runs through
                // getWarehouseSubdir.
                _connector = new MoneyConnector(DataConnectorDeployer.GetConfigPath(typeof(MoneyConnector), null, getWarehouseSubdir()), new DataConnectorRelationDatabase(Infrastructure.DbEngine, "MoneyConnector"), getDataStore());
                _connector.InvokeInfo = _InvokeInfo;
                LogService log = _connector.Configuration.LogService;
                // An existing run folder is reused; otherwise a new one named by the current
                // day-month-year-hour-minute-second is created under the base log folder.
                if (log.CurrentFolder == log.Folder || string.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                resultControl.LogFolder = log.CurrentFolder;
                resultControl.SilentMode = silentMode;
                clientControl.OnProgressChanged += clientControl_OnProgressChanged;
                clientControl.OnActionsCreated += clientControl_OnActionsCreated;
                clientControl.OnMaxActionValueSet += clientControl_OnMaxActionValueSet;

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);
                // An export with prior sync starts with the server download; every other run goes
                // straight to the connector exchange.
                if (!import && beforeExportDownloadFromServer)
                    LoadDataFromServer();
                else
                    LoadESExchange();
                if (Wizard != null)
                {
                    Wizard.DisableMoveToNextStep();
                    Wizard.DisableMoveToBackStep();
                }
            }
            catch (Exception exc)
            {
                // Silent runs skip sending the exception protocol but still report the failure
                // through ExchangeCompleted.
                if (!silentMode)
                    ProtocolSender.Instance.LogException(exc, Infrastructure);
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);
                resultControl.Dock = DockStyle.Fill;
                // When a phase is still marked active, its completion handler reports the result
                // instead; otherwise the run ends here with phase "initialization".
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    ResultData args = new ResultData();
                    args.Result = EnumFinishState.COMMAND_FAILURE;
                    args.Phase = "initialization";
                    args.Error = exc;
                    ExchangeCompleted(args);
                }
            }
        }

        /// <summary>
        /// Does nothing before the first StartExchange, when no client control exists yet.
        /// </summary>
        public void StopExchange()
        {
            if (clientControl != null)
                clientControl.StopExchange();
        }
        #endregion

        /// <summary>
        /// Forwards the client's event with this control as sender, so subscribers see the executor
        /// rather than the inner control.
        /// </summary>
        private void clientControl_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
            {
                OnMaxActionValueSet(this, e);
            }
        }


        /// <summary>
        /// Subscribed anew in StartExchange on each new client control.
        /// </summary>
        private void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forward the event
            if (OnProgressChanged != null)
            {
                OnProgressChanged(this, e);
            }
        }

        /// <summary>
        /// Forwarded unchanged apart from the sender.
        /// </summary>
        private void clientControl_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }
    }
}
