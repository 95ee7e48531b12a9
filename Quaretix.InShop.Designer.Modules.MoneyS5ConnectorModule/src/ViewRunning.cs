/*
 * Runs a Money S5 data exchange as a wizard page, or headless when no wizard is attached, and
 * shows the outcome. StartExchange reads the connector settings into per-agenda Mode fields,
 * builds a MoneyS5Connector, and hosts a new ExchangeClientControl in a panel. It then starts
 * either a server download, for an export that needs synchronizing first, or the ES exchange
 * directly. Each phase's completion handler starts the next one: download leads to the ES
 * exchange, and ES may lead to an upload to the server. Before each start the handlers on
 * OnCompletedAction are swapped so only the matching continuation runs. exchangeActive marks a
 * transfer in progress, _runningPhase labels application errors, and the final result goes to the
 * ActionResult control and the ExchangeCompleted event.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.XMLDataSerializerLib;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Log.Protocol;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.XMLDataStoreLib;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.ConfigManager;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.MoneyS5Connectors;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    /// <summary>
    /// Implements both the wizard page contract and the executor contract, so the same instance can
    /// run inside ExchangeWizard or be driven directly through StartExchange and the forwarded
    /// events.
    /// </summary>
    public class ViewRunning : UserControl, IWizardPage, IESExecutorControl<MoneyS5ConnectorManager>
    {

        /// <summary>
        /// A direct cast: it yields null when Wizard is null and throws InvalidCastException when
        /// Wizard is some other DefaultWizard.
        /// </summary>
        public ExchangeWizard ExchangeWizard { get { return (ExchangeWizard)Wizard; } }
        public ViewRunning()
        {
            this.InitializeComponent();
            // resultControl already exists from its field initializer, so it can be labelled
            // before any exchange has started.
            this.resultControl.EsName = "Money S5";
        }
        public ViewRunning(bool import)
            : this()
        {
            // Chains to the parameterless constructor first, so components exist before the
            // direction flag is set.
            this.import = import;
        }

        #region Variables
        /// <summary>
        /// Set by LoadESExchange to the generated schema file, and later read by
        /// LogManager_LogFinish to copy that file into the log's export folder.
        /// </summary>
        private string esConnectorTemplatePath;

        /// <summary>
        /// True means data flows from the ES into the shop; the Export property is simply its
        /// negation.
        /// </summary>
        private bool import = false;
        /// <summary>
        /// The Mode fields are filled by GetOptions from ConnectorManager.Settings; Mode.None means
        /// the agenda takes no part in the exchange or in the server sync agendas.
        /// </summary>
        private Mode importAccounts = Mode.None;
        private Mode importOrders = Mode.None;
        private Mode importProducts = Mode.None;
        private Mode importStore = Mode.None;
        /// <summary>
        /// When set, a successful or failed (but not stopped) import is followed by
        /// UpdateDataToServer.
        /// </summary>
        private bool afterImportSendToServer = false;
        private Mode exportAccounts = Mode.None;
        private Mode exportOrders = Mode.None;
        /// <summary>
        /// When set, an export first runs LoadDataFromServer and only starts the ES exchange after
        /// that download succeeds.
        /// </summary>
        private bool beforeExportDownloadFromServer = false;
        /// <summary>
        /// True from just before RunActionAsync until the matching completion handler runs, and
        /// reset when launching throws; WizardClosing and StartExchange's error path both depend on
        /// it.
        /// </summary>
        private bool exchangeActive = false;
        /// <summary>
        /// Copied into ResultData.Phase by RaiseExchangeCompleted whenever the result is
        /// ErrorInApp, so it must be updated before each step that can fail.
        /// </summary>
        private string _runningPhase = "initialization";

        /// <summary>
        /// Recreated on every StartExchange and reused for the download, ES and upload phases of
        /// that run.
        /// </summary>
        private ExchangeClientControl clientControl;
        /// <summary>
        /// Holds the ES phase outcome, converted by convertState, so the later upload handler can
        /// still report an ES failure.
        /// </summary>
        private States ESActionResult = States.Running;
        /// <summary>
        /// Built from InstanceInfo.Infrastructure at field initialization, not from the
        /// Infrastructure property.
        /// </summary>
        private ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);
        private DesignerInfrastructure _Infrastructure;
        private MoneyS5ConnectorManager _ConnectorManager;
        private MoneyS5Connector _connector;
        private ExchangeInvokeInfo _InvokeInfo;
        #endregion

        #region WizardInfo

        /// <summary>
        /// Uvolní prostředky a vazby na konektor.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup only; the finalizer path (disposing false) goes straight to the base
            // class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Controls.Clear in WinForms removes a control without disposing it, and
                // clientControl may already have been replaced in the panel by resultControl, so
                // it is disposed explicitly.
                if (clientControl != null) clientControl.Dispose();
                // Dropping these references releases the connector and managers even if the
                // control object itself is kept alive.
                _Infrastructure = null;
                _ConnectorManager = null;
                _connector = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Získá Connector Managera.
        /// </summary>
        /// <returns>Manažér konektoru.</returns>
        private MoneyS5ConnectorManager GetConnectorManager()
        {
            // The wizard's manager takes precedence; the value given through the ConnectorManager
            // setter is used only when there is no ExchangeWizard.
            if (this.ExchangeWizard != null) return this.ExchangeWizard.ConnectorManager;
            else return this._ConnectorManager;
        }

        private bool getWasImportSelected()
        {
            // Store import is not counted, so a store-only import does not mark the wizard's data
            // as changed in clientControl_OnCompletedESAction.
            return this.import && (ConnectorManager.Settings.ImportAccounts || ConnectorManager.Settings.ImportOrders || ConnectorManager.Settings.ImportProducts);
        }
        /// <summary>
        /// Translates boolean settings into Modes. Example: products on, store off, images on,
        /// changes on, mirror off gives AllWithFiles, which is then overwritten to
        /// OnlyChangeWithFiles. Adding mirror on overwrites it again to AllWithFilesMirror.
        /// </summary>
        private void GetOptions()
        {
            if (ConnectorManager.Settings.ImportAccounts)
                this.importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                this.importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                // A store import replaces the product import entirely: importProducts stays
                // unchanged and only importStore becomes OnlyChange.
                if (ConnectorManager.Settings.ImportStore)
                {
                    this.importStore = Mode.OnlyChange;
                }
                else
                {
                    this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFiles : Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
                    // Checked last, so mirror wins over the changes-only setting.
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFilesMirror : Mode.AllMirror;
                }
            }
            // These two flags are copied unconditionally, unlike the Mode fields, which are only
            // assigned when their agenda is enabled.
            this.afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            this.beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;
            if (ConnectorManager.Settings.ExportAccounts)
                this.exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                this.exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;

        }
        #endregion

        #region IWizardPage Members

        /// <summary>
        /// No help topic is tied to this page.
        /// </summary>
        public string HelpKeyword
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Static so that other pages and the wizard can refer to this page's key without an
        /// instance.
        /// </summary>
        public static string Key
        {
            get
            {
                return "ViewRunning";
            }
        }
        public string PageKey
        {
            get
            {
                return ViewRunning.Key;
            }
        }

        public string PageCaption
        {
            get 
            {
                // Picks one of two language string IDs by direction, resolved through the
                // Infrastructure property with its fallback.
                return this.Infrastructure.LanguageManager.GetString(this.import ? 3928 : 3929);
            }
        }

        public string NavigatorCaption
        {
            get
            {
                // Unlike PageCaption, this goes straight to InstanceInfo.Infrastructure and
                // ignores an Infrastructure set on this instance.
                return InstanceInfo.Infrastructure.LanguageManager.GetString(this.import ? 4524 : 4525);
            }
        }

        /// <summary>
        /// Returns this page's own key rather than that of another page.
        /// </summary>
        public string MainNextPageKey
        {
            get { return ViewRunning.Key; }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        /// <summary>
        /// Gets or sets the wizard.
        /// </summary>
        /// <value>The wizard.</value>
        public DefaultWizard Wizard
        {
            // Stays null when the control is driven outside a wizard, which is why every use below
            // checks it first.
            get;
            set;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>info o tom, že se uložení povedlo</returns>    
        public ValidationResult ValidAndSave()
        {
            // Nothing is saved here; it only forwards to Validate.
            return this.Validate();
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>Info o tom, že se ověření povedlo</returns>
        public ValidationResult Validate()
        {
            // A fresh ValidationResult with its default state, since the page has no user input to
            // check.
            return new ValidationResult();
        }
        /// <summary>
        /// Zavolá start uploadu / downloadu.
        /// </summary>
        public void Shown()
        {
            // Showing the page starts the exchange immediately, with error messages and the result
            // view enabled.
            StartExchange(false);
        }
        /// <summary>
        /// Je control ochoten se uzavřít?
        /// </summary>
        public bool CanClose
        {
            get
            {
                // Closing is not blocked here; a running exchange is handled in WizardClosing
                // instead.
                return true;
            }
        }

        /// <summary>
        /// While a transfer runs, it asks the client control to cancel and vetoes the form close,
        /// so the user has to close again once a completion handler has cleared exchangeActive.
        /// </summary>
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
            if (exchangeActive)
            {
                this.clientControl.btnCancel_Click(EventArgs.Empty);
                e.Cancel = true;
            }
        }

        #endregion

        #region IESExecutorControl<MoneyS5ConnectorManager> Members

        /// <summary>
        /// Raised once per run with the final ResultData, through RaiseExchangeCompleted or
        /// directly from StartExchange's catch.
        /// </summary>
        public event ExchangeClientControl.CompletedAction ExchangeCompleted;

        /// <summary>
        /// These three events are re-raised from clientControl's events with this control as
        /// sender.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;

        public event EventHandler<DataExchange.MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;

        public event EventHandler<DataExchange.MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;

        #endregion

        #region Event handlers

        private void ViewRunning_Load(object sender, EventArgs e)
        {
            // Filling the host container is applied on Load rather than in the constructor.
            this.Dock = DockStyle.Fill;
        }

        #endregion

        #region IESExecutorControl<MoneyS5ConnectorManager> Members

        /// <summary>
        /// Kontroluje, zda je aktuální operace importní.
        /// </summary>
        public bool Import
        {
            // Import and Export share the single import field, so setting either one also flips
            // the other.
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
        /// Kontroluje, zda je aktuální operace exportní.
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

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                // Falls back to the global infrastructure unless one was assigned to this
                // instance.
                if (this._Infrastructure != null) return this._Infrastructure;
                else return InstanceInfo.Infrastructure;
            }
            set { this._Infrastructure = value; }
        }

        /// <summary>
        /// Manažér serverové části ES.
        /// </summary>
        public MoneyS5ConnectorManager ConnectorManager
        {
            get
            {
                // Reads go through GetConnectorManager, so a value set here is hidden while an
                // ExchangeWizard is attached.
                return GetConnectorManager();
            }
            set
            {
                _ConnectorManager = value;
            }
        }

        /// <summary>
        /// Informace o tom, jakým způsobem je aktuální ES iniciována.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo
        {
            // May stay null; getInvokeInfo then supplies a default instance, and IsScheduled
            // treats null as not scheduled.
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        public int IDTaskRun { get; set; }

        /// <summary>
        /// Filled after the ES phase with resultControl.LogFolder, which LogManager_LogFinish may
        /// already have updated.
        /// </summary>
        public string LogFolder { get; set; }

        #endregion

        #region IESExecutorControl<MoneyS5ConnectorManager> Members

        /// <summary>
        /// Zahájí serverovou část exportu.
        /// Spouští i stažení dat ze serveru, je-li před exportem požadována synchronizace.
        /// </summary>
        public void StartExchange(bool silentMode)
        {
            // Any exception up to the first RunActionAsync is caught below and turned into an
            // ErrorInApp result.
            try
            {
                // Must run before LoadDataFromServer or LoadESExchange, since both read the Mode
                // fields and flags it sets.
                GetOptions();
                // The configuration path gets a warehouse subfolder only for scheduled runs; the
                // relation database is keyed by the connector name, and the data store comes from
                // getDataStore.
                _connector = new MoneyS5Connector(DataConnectorDeployer.GetConfigPath(typeof(MoneyS5Connector), null, getWarehouseSubdir()), new DataConnectorRelationDatabase(this.Infrastructure.DbEngine, "MoneyS5Connector"), this.getDataStore());

                LogService log = _connector.Configuration.LogService;
                // A new timestamped subfolder (dd-MM-yyyy-HH-mm-ss) is created only when no
                // run-specific folder is set yet. When LoadESExchange repeats this check later, it
                // finds the folder already set and keeps it, so both use the same log folder.
                if ((log.CurrentFolder == log.Folder) || string.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                resultControl.LogFolder = log.CurrentFolder;
                // A fresh client control per run, so handlers added in an earlier run are not
                // attached to it.
                clientControl = new ExchangeClientControl();

                if (silentMode)
                {
                    // Silent mode suppresses the client's error dialogs, and resultControl keeps
                    // the progress view in place at the end of the run.
                    clientControl.SuppressErrorMessage = true;
                }
                resultControl.SilentMode = silentMode;

                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnActionsCreated += new EventHandler<DataExchange.MainExchanger.ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<DataExchange.MainExchanger.MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);
                // The panel shows the progress control during the run; completion handlers swap
                // resultControl in.
                pControlHolder.Controls.Clear();
                this.pControlHolder.Controls.Add(this.clientControl);

                // Only an export with the synchronize setting goes through the download first;
                // every other case starts the ES exchange directly.
                if (!import && this.beforeExportDownloadFromServer) LoadDataFromServer();
                else LoadESExchange();

                if (Wizard != null)
                {
                    // Navigation stays disabled until a completion handler re-enables it.
                    this.Wizard.DisableMoveToNextStep();
                    this.Wizard.DisableMoveToBackStep();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, and the result view replaces whatever the panel was
                // showing.
                ProtocolSender.Instance.LogException(ex, this.Infrastructure);
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(this.resultControl);
                this.resultControl.Dock = DockStyle.Fill;

                // The launch methods reset exchangeActive before rethrowing, so a failure to start
                // still reports ErrorInApp. Its Phase is fixed to "initialization" here and does
                // not come from _runningPhase.
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    ResultData rd = new ResultData();
                    rd.Result = EnumFinishState.ErrorInApp;
                    rd.Phase = "initialization";
                    rd.Error = ex;
                    ExchangeCompleted(rd);
                }
            }
        }

        /// <summary>
        /// Zastaví proces ES.
        /// </summary>
        public void StopExchange()
        {
            // Does nothing when no exchange was ever started.
            if (clientControl != null) clientControl.StopExchange();
        }

        private void clientControl_OnMaxActionValueSet(object sender, DataExchange.MainExchanger.MaxActionValueSetEventArgs e)
        {
            if (OnMaxActionValueSet != null)
            {
                OnMaxActionValueSet(this, e);
            }
        }

        void clientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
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

        #endregion

        #region Debug

        bool IsScheduled
        {
            get
            {
                // Scheduled runs use per-warehouse subfolders for config, protocol and template
                // files.
                return (this._InvokeInfo != null && this._InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED);
            }
        }
        private string getWarehouseSubdir()
        {
            // Null when not scheduled; callers must only combine it into paths when IsScheduled is
            // true.
            string warehouseSubdir = null;
            if (this.IsScheduled) warehouseSubdir = Infrastructure.WarehouseIndex.ToString();
            return warehouseSubdir;
        }
        /// <summary>
        /// Example: LocalUser "U" and warehouse index 3 give U\3\ExchangeProtocol.xml for a
        /// scheduled run and U\ExchangeProtocol.xml otherwise; the folder is created if it is
        /// missing.
        /// </summary>
        private string getProtocolPath()
        {
            string warehouseSubdir = null;
            if (this.IsScheduled) warehouseSubdir = Infrastructure.WarehouseIndex.ToString();

            string localUser = Infrastructure.DesignerPaths.LocalUser;
            if (this.IsScheduled) localUser = Path.Combine(localUser, warehouseSubdir);
            if (!Directory.Exists(localUser)) Directory.CreateDirectory(localUser);

            return Path.Combine(localUser, "ExchangeProtocol.xml");
        }
        bool _debugEnabled = false;
        /// <summary>
        /// Sends the message as a progress event with percentage 0 and a "Debug: " prefix, only for
        /// scheduled runs with _debugEnabled set.
        /// </summary>
        private void Debug(string msg)
        {
            if (this._InvokeInfo != null && this._InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED && _debugEnabled)
            {
                ProgressChangedEventArgs e = new ProgressChangedEventArgs(0, "Debug: " + msg);
                this.OnProgressChanged(this, e);
            }
        }
        #endregion

        #region Data from server

        /// <summary>
        /// Downloads server data before an export so the ES export works on current data.
        /// </summary>
        private void LoadDataFromServer()
        {
            this._runningPhase = "Preparing LoadDataFromServer";
            PreExchange preEx = new PreExchange();

            preEx.ExchangeMethod = EnumExchangeMethod.FullDownload;
            // The settings agenda is always included, and orders and customers are added only for
            // agendas being exported. Example: exportOrders All and exportAccounts None give
            // SyncSettings plus SyncOrder.
            preEx.SyncAgend += (int)Sync.SyncSettings;
            if (this.exportOrders != Mode.None) preEx.SyncAgend += (int)Sync.SyncOrder;
            if (this.exportAccounts != Mode.None) preEx.SyncAgend += (int)Sync.SyncCustomer;
            preEx.ExchangeMode = (int)EnumExchangeMode.Complete;

            preEx.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            // PrepareExchange produces the templates, type, files and encryption values that are
            // copied onto the client control below.
            preEx.PrepareExchange(this.getWarehouseSubdir());

            // The last argument names the caller; each completion handler passes its own name to
            // DeInitCore.
            this.clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                this.Infrastructure.BusinessCore.UserSession.IDSession,
                this.Infrastructure.WarehouseIndex.ToString(),
                "MoneyS5ConnectorModule.ViewRunning.LoadDataFromServer");

            this.clientControl.ImportXmlSchema = preEx.ImportTemplate;
            this.clientControl.ExportXmlSchema = preEx.ExportTemplate;
            this.clientControl.ExchangeMethod = preEx.ExchangeMethod;
            this.clientControl.ExchangeMode = preEx.ExchangeMode;
            this.clientControl.ExchangeType = preEx.ExchangeType;
            this.clientControl.ExchangeTypeNum = preEx.ExchangeTypeNum;
            this.clientControl.WithFiles = preEx.WithFiles;
            this.clientControl.IsExchangeEncryption = preEx.IsEncryption;

            // Removing the ES handler keeps ES completion logic from firing on the download's
            // completion. Removal with a new delegate works because delegates compare by target
            // and method.
            this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedESAction);
            this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
            this.clientControl.Dock = DockStyle.Fill;
            clientControl.ProtocolPath = getProtocolPath();
            clientControl.InvokeInfo = getInvokeInfo();
            // Set before starting so a close request during the run is intercepted; the catch
            // undoes it if the start throws.
            this.exchangeActive = true;
            this._runningPhase = "LoadDataFromServer";
            try
            {
                clientControl.RunActionAsync();
            }
            catch
            {
                this.exchangeActive = false;
                throw;
            }
        }

        /// <summary>
        /// Uploads imported data to the server after an ES import.
        /// </summary>
        private void UpdateDataToServer()
        {
            try
            {
                this._runningPhase = "Preparing UpdateDataToServer";
                PreExchange preEx = new PreExchange();

                preEx.ExchangeMethod = EnumExchangeMethod.FullUpload;
                // Starts from the settings agenda and adds each imported agenda. A store import
                // also switches the method to StockUpload. Example: a store-only import gives
                // SyncSettings plus SyncStore with StockUpload.
                preEx.SyncAgend = (int)Sync.SyncSettings;
                if (this.importOrders != Mode.None) preEx.SyncAgend += (int)Sync.SyncOrder;
                if (this.importAccounts != Mode.None) preEx.SyncAgend += (int)Sync.SyncCustomer;
                if (this.importProducts != Mode.None) preEx.SyncAgend += (int)Sync.SyncProduct;
                if (this.importStore != Mode.None)
                {
                    preEx.SyncAgend += (int)Sync.SyncStore;
                    preEx.ExchangeMethod = EnumExchangeMethod.StockUpload;
                }
                preEx.ExchangeMode = (int)EnumExchangeMode.Complete;
                // True for AllWithFiles, OnlyChangeWithFiles and AllWithFilesMirror, because it
                // tests the enum member name.
                preEx.WithFiles = this.importProducts.ToString().Contains("WithFiles");

                preEx.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
                preEx.PrepareExchange(this.getWarehouseSubdir());

                clientControl.ConfigManager = this.Infrastructure.ConfigManager;
                this.clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), this.Infrastructure.BusinessCore.UserSession.IDSession, this.Infrastructure.WarehouseIndex.ToString(), "MoneyS5ConnectorModule.ViewRunning.UpdateDataToServer");

                this.clientControl.ImportXmlSchema = preEx.ImportTemplate;
                this.clientControl.ExportXmlSchema = preEx.ExportTemplate;
                this.clientControl.ExchangeMethod = preEx.ExchangeMethod;
                this.clientControl.ExchangeMode = preEx.ExchangeMode;
                this.clientControl.ExchangeType = preEx.ExchangeType;
                this.clientControl.ExchangeTypeNum = preEx.ExchangeTypeNum;
                this.clientControl.WithFiles = preEx.WithFiles;
                this.clientControl.IsExchangeEncryption = preEx.IsEncryption;

                // Reads the global SQL setting when present and defaults to uploading only changed
                // files when it is absent.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
                    this.clientControl.OnlyChangedFiles = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
                else this.clientControl.OnlyChangedFiles = true;

                // Both earlier continuations are detached so only the upload handler reacts to
                // this transfer's completion.
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedESAction);
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
                this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedUploadAction);
                this.clientControl.InvokeInfo = getInvokeInfo();
                clientControl.ProtocolPath = getProtocolPath();

                // Navigation stays disabled through the chained upload, since the ES handler did
                // not re-enable it on this path.
                if (Wizard != null)
                {
                    this.Wizard.DisableMoveToNextStep();
                    this.Wizard.DisableMoveToBackStep();
                }
                this.exchangeActive = true;
                this._runningPhase = "UpdateDataToServer";
                clientControl.RunActionAsync();
            }
            catch (Exception)
            {
                this.exchangeActive = false;
                throw;
            }
        }


        /// <summary>
        /// Returns a new default instance on each call when none was assigned, so callers that need
        /// the same instance must read it back from where they stored it.
        /// </summary>
        private ExchangeInvokeInfo getInvokeInfo()
        {
            if (this._InvokeInfo != null)
            {
                return this.InvokeInfo;
            }
            else
                return new ExchangeInvokeInfo();
        }
        #endregion

        #region LoadESExchange
        /// <summary>
        /// Configures the connector on the client control and starts the ES import or export.
        /// </summary>
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";
            try
            {
                // LogManager is static, so this subscription outlives the control until
                // LogManager_LogFinish removes it on its first call.
                LogManager.LogFinish += LogManager_LogFinish;

                // Uses the connector built by StartExchange; calling this without StartExchange
                // first fails here.
                DataConnector data = this._connector;
                LogService log = data.Configuration.LogService;
                if ((log.CurrentFolder == log.Folder) || string.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));

                // The connector receives all six Modes regardless of direction; the schema
                // generated below depends on the direction.
                data.ImportCustomer = this.importAccounts;
                data.ImportOrder = this.importOrders;
                data.ImportProduct = this.importProducts;
                data.ImportStore = this.importStore;
                data.ExportCustomer = exportAccounts;
                data.ExportOrder = exportOrders;

                // The cancel button is hidden and cancel confirmation disabled for this phase;
                // WizardClosing can still trigger cancellation.
                this.clientControl.VisibleCancelButton = false;
                this.clientControl.DisabledConfirmCancel = true;
                this.clientControl.Dock = DockStyle.Fill;

                this.clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), this.Infrastructure.BusinessCore.UserSession.IDSession, this.Infrastructure.WarehouseIndex.ToString(), "MoneyS5ConnectorModule.ViewRunning.LoadESExchange");
                this.clientControl.ESConnector = data;
                this.clientControl.InvokeInfo = this.getInvokeInfo();
                // Reading the value back from the client control makes the connector share the
                // same instance, even when getInvokeInfo created a new one.
                data.InvokeInfo = this.clientControl.InvokeInfo;
                this.clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;

                this.clientControl.ForcedImportType = EnumImportMode.None;
                this.clientControl.ExchangeMethod = import ? EnumExchangeMethod.ESImport : EnumExchangeMethod.ESExport;
                // Image transfer and the import file list depend only on whether the product Mode
                // name contains "WithFiles".
                this.clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
                this.clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");
                this.clientControl.ImportFileInfoPath = Path.Combine(this.Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");
                this.clientControl.InputDir = data.Configuration.Channels.Import.Locations.TargetDataLocation;
                this.clientControl.DestDir = data.Configuration.Channels.Export.Locations.SourceDataLocation;
                this.clientControl.ImportFileRootDir = data.Configuration.Channels.Import.Locations.SourceFileLocationFromDB;
                this.clientControl.ExportTypeFile = EnumExchangeFile.Custom;
                this.clientControl.ProtocolPath = getProtocolPath();

                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedUploadAction);
                // Multicast delegates run in subscription order, so the transfer-date handler runs
                // before the ES completion handler deinitializes the client core.
                this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_LastTransferModifyDate);
                this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedESAction);
                if (this.IsScheduled)
                {
                    // Scheduled runs put the template in a per-warehouse temp subfolder; here
                    // getWarehouseSubdir is non-null because IsScheduled holds.
                    string destDir = Path.Combine(this.Infrastructure.DesignerPaths.Temp, getWarehouseSubdir());
                    if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);
                    esConnectorTemplatePath = Path.Combine(destDir, "esconnectortemplate.xml");
                }
                else
                    esConnectorTemplatePath = Path.Combine(this.Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");

                if (import)
                {
                    // The generated schema is written to the template path, which is then given to
                    // both the client control and the connector's channel configuration.
                    this.ConnectorManager.GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, importStore);
                    this.clientControl.ImportXmlSchema = esConnectorTemplatePath;
                    data.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
                }
                else
                {
                    this.ConnectorManager.GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                    this.clientControl.ExportXmlSchema = esConnectorTemplatePath;
                    data.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
                }
                // Set only after all preparation succeeded, immediately before the asynchronous
                // start.
                this.exchangeActive = true;
                this._runningPhase = "ESExchange";
                clientControl.RunActionAsync();
            }
            catch (Exception)
            {
                this.exchangeActive = false;
                throw;
            }
        }

        private DataStoreInfo getDataStore()
        {
            // Reads the field, not the ConnectorManager property, so a manager supplied only
            // through the wizard is ignored here. Without one, the store is built from the current
            // warehouse's server, database and shop names.
            if (_ConnectorManager != null) return _ConnectorManager.getDataStore();
            else
            {
                string dbServerName = Infrastructure.WarehouseInfo.DBServerName;
                string databaseName = Infrastructure.WarehouseInfo.DBName;
                string shop = Infrastructure.WarehouseInfo.ShopName;
                return new DataStoreInfo(dbServerName, databaseName, shop);
            }
        }
        #endregion

        #region Event for gets result - end of transfers

        /// <summary>
        /// Volá se po doběhnutí talku stahujícího z db serveru update data.
        /// Při úspěchu spustí ES, jinak vyhodí protokol s výsledkem a povolí dostat se na další krok wizardu.
        /// </summary>
        /// <param name="args"></param>
        private void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            // The transfer has ended, so closing is allowed again and the client core is released
            // before any next phase reinitializes it.
            this.exchangeActive = false;
            this.clientControl.DeInitCore("MoneyS5ConnectorModule.ViewRunning.clientControl_OnCompletedDownloadAction");

            if (this.ExchangeWizard != null) this.ExchangeWizard.DataWereChanged = true;

            this.resultControl.ProtocolPath = clientControl.ProtocolPath;
            // The result view records the download outcome even when the ES phase follows.
            this.resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
            if (args.Result == EnumFinishState.Success)
            {
                try
                {
                    // Starts the ES phase in the same client control; a failure to start it is
                    // reported here instead of through StartExchange's catch.
                    this.LoadESExchange();
                }
                catch (Exception ex)
                {
                    this.pControlHolder.Controls.Clear();
                    this.pControlHolder.Controls.Add(this.resultControl);
                    this.resultControl.Dock = DockStyle.Fill;
                    ResultData rd = new ResultData();
                    rd.Result = EnumFinishState.ErrorInApp;
                    rd.Error = ex;
                    // Phase is taken from _runningPhase, at this point "Preparing ESExchange" or
                    // "ESExchange".
                    this.RaiseExchangeCompleted(rd);
                    if (this.Wizard != null) this.Wizard.EnableMoveToNextStep();
                }
            }
            else
            {
                // A failed or stopped download skips the ES phase and reports the download's own
                // result.
                this.pControlHolder.Controls.Clear();
                this.pControlHolder.Controls.Add(this.resultControl);
                this.resultControl.Dock = DockStyle.Fill;
                bool afterExecutorUploadData = true;
                if (afterExecutorUploadData)
                {
                    this.RaiseExchangeCompleted(args);
                    if (this.Wizard != null) this.Wizard.EnableMoveToNextStep();
                }
            }
        }

        /// <summary>
        /// Volá se po doběhnutí talku nahrávajícího data na DB server 
        /// Vyhodí protokol s výsledkem a povolí dostat se na další krok wizardu
        /// </summary>
        /// <param name="args"></param>
        private void clientControl_OnCompletedUploadAction(ResultData args)
        {
            // The wizard's data is marked changed regardless of the upload's outcome.
            if (this.ExchangeWizard != null) this.ExchangeWizard.DataWereChanged = true;
            this.exchangeActive = false;
            this.clientControl.DeInitCore("MoneyS5ConnectorModule.ViewRunning.clientControl_OnCompletedUploadAction");
            this.pControlHolder.Controls.Clear();
            this.pControlHolder.Controls.Add(this.resultControl);
            this.resultControl.ProtocolPath = clientControl.ProtocolPath;
            this.resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");
            this.resultControl.Dock = DockStyle.Fill;

            bool afterExecutorUploadData = true;
            if (afterExecutorUploadData)
            {
                // A successful upload cannot hide a failed ES phase. Example: ES returned
                // ErrorInApp, which convertState turns into MalformedEntries; the upload succeeds,
                // and the result becomes ErrorInApp again with Phase set to "UpdateDataToServer".
                if ((this.ESActionResult == States.MalformedEntries || this.ESActionResult == States.NetworkError) && args.Result == EnumFinishState.Success)
                {
                    args.Result = convertToFinishState(this.ESActionResult);
                }
                this.RaiseExchangeCompleted(args);
                if (this.Wizard != null) this.Wizard.EnableMoveToNextStep();
            }
        }

        /// <summary>
        /// Maps ES states back to finish states; Running and any unlisted state both become Error.
        /// </summary>
        private EnumFinishState convertToFinishState(States state)
        {
            switch (state)
            {
                case States.Success:
                    return EnumFinishState.Success;
                case States.DatabaseError:
                    return EnumFinishState.ErrorInDB;
                case States.MalformedEntries:
                    return EnumFinishState.ErrorInApp;
                case States.NetworkError:
                    return EnumFinishState.ErrorInNetwork;
                case States.Cancelled:
                    return EnumFinishState.Stopped;
                case States.Running:
                    return EnumFinishState.Error;
                default:
                    return EnumFinishState.Error;
            }
        }

        private void clientControl_LastTransferModifyDate(ResultData args)
        {
            // Runs only after a successful import. It unsubscribes itself, so the transfer start
            // time is written once per subscription.
            if (import && args.Result == EnumFinishState.Success)
            {
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_LastTransferModifyDate);

                MoneyS5Connector connector = this.clientControl.ESConnector as MoneyS5Connector;
                if (connector != null && connector.LastTransferEntitiesName != null)
                {
                    // Called only when the connector has a recorded entity name to write for.
                    connector.WriteEntityTransferStarts();
                }
            }
        }

        /// <summary>
        /// Volá se po doběhnutí ES talku.
        /// Vyhodí protokol s výsledkem a povolí dostat se na další krok wizardu, případně spustí nahrání dat na server.
        /// </summary>
        /// <param name="args"></param>
        private void clientControl_OnCompletedESAction(ResultData args)
        {
            try
            {
                // The converted state is stored for the upload handler and also closes the log
                // below.
                States finishState = convertState(args.Result);
                this.ESActionResult = finishState;
                if (this.getWasImportSelected())
                {
                    if (this.ExchangeWizard != null) this.ExchangeWizard.DataWereChanged = true;
                }
                LogManager.Finish(finishState, null);

                this.exchangeActive = false;
                this.clientControl.DeInitCore("MoneyS5ConnectorModule.ViewRunning.clientControl_OnCompletedESAction");
                this.resultControl.ProtocolPath = clientControl.ProtocolPath;
                this.resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
                this.LogFolder = this.resultControl.LogFolder;
                // Chains to the upload unless the exchange was stopped. The result view and the
                // completion event then wait for the upload handler.
                if (args.Result != EnumFinishState.Stopped && this.import && this.afterImportSendToServer)
                {
                    UpdateDataToServer();
                }
                else
                {
                    // In silent mode the progress control stays in the panel and only the event
                    // reports the outcome.
                    if (!this.resultControl.SilentMode)
                    {
                        this.clientControl.ClearProgress();
                        this.pControlHolder.Controls.Clear();
                        this.pControlHolder.Controls.Add(this.resultControl);
                        this.resultControl.Dock = DockStyle.Fill;
                    }
                    if (true)
                    {
                        // Navigation is re-enabled before listeners hear about completion.
                        if (this.Wizard != null) this.Wizard.EnableMoveToNextStep();
                        this.RaiseExchangeCompleted(args);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while finishing, including in preparing the upload, is reported as
                // ErrorInApp; RaiseExchangeCompleted then stamps the current _runningPhase.
                this.exchangeActive = false;
                args.Error = ex;
                args.Result = EnumFinishState.ErrorInApp;
                this.RaiseExchangeCompleted(args);
            }
        }

        private void RaiseExchangeCompleted(ResultData args)
        {
            // With no listener nothing is raised, and Phase is left unchanged.
            if (this.ExchangeCompleted != null)
            {
                // Only application errors are labelled with the phase; other results keep whatever
                // Phase they carry.
                if (args.Result == EnumFinishState.ErrorInApp) args.Phase = this._runningPhase;
                this.ExchangeCompleted(args);
            }
        }

        /// <summary>
        /// Stopped and unlisted results become Failed. Only ErrorInApp and ErrorInNetwork produce
        /// the two states that the upload handler checks.
        /// </summary>
        private States convertState(EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.Error:
                    return States.Running;
                case EnumFinishState.Success:
                    return States.Success;
                case EnumFinishState.ErrorInApp:
                    return States.MalformedEntries;
                case EnumFinishState.ErrorInNetwork:
                    return States.NetworkError;
                case EnumFinishState.Stopped:
                    return States.Failed;
                default:
                    return States.Failed;
            }
        }

        #endregion

        private void LogManager_LogFinish(LogManagerEventArgs e)
        {
            // finish jen pri prvnim volani, jinak dochazi ke zbytecnym operacim souboroveho systemu
            LogManager.LogFinish -= new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            // The folder reported by the log replaces the one set at start, so the result view
            // points at the actual log location.
            this.resultControl.LogFolder = e.LogFolder;
            // zkopirovat sablonu do exportu

            try
            {
                // The copy goes to <log folder>\Export\<template file name>. Any failure, such as
                // a missing folder or an existing target file, is swallowed so it cannot change
                // the exchange result.
                if (!String.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, BackupFolder.Export.ToString()), new FileInfo(esConnectorTemplatePath).Name));
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Designer layout: one panel fills the control, and Load is wired to ViewRunning_Load.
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

        /// <summary>
        /// Hosts either clientControl or resultControl; they are exchanged with Controls.Clear
        /// followed by Controls.Add.
        /// </summary>
        private System.Windows.Forms.Panel pControlHolder;

        /// <summary>
        /// Stays null unless components are added, so Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
