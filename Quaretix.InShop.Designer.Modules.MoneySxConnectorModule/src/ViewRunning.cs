/*
 * Runs one Money S4/S5 connector exchange as a chain of asynchronous steps on a single
 * ExchangeClientControl. StartExchange reads the connector settings into Mode fields and builds
 * the connector. It then starts either a server download, for an export with pre-sync enabled, or
 * the connector exchange straight away. Each step is chained by changing which completion handler
 * is attached to the client control's OnCompletedAction: the download handler starts the connector
 * exchange, the connector handler may start the upload after an import, and the last handler in
 * the chain raises ExchangeCompleted. The steps share three fields: exchangeActive decides who
 * reports a failure, _runningPhase labels ErrorInApp results, and ESActionResult carries the
 * connector outcome into the upload handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.MoneySx;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.MoneySxConnectors;

namespace Quaretix.InShop.Designer.Modules.MoneySxConnectorModule
{
    /// <summary>
    /// Page that runs one exchange with the Money S4/S5 connector: an optional download from the shop server before
    /// export, the connector exchange itself, and an optional upload to the server after import. The scheduler's
    /// exchange task runs it without a window; completion is reported through ExchangeCompleted.
    /// </summary>
    public class ViewRunning : UserControl, IESExecutorControl<MoneySxConnectorManager>
    {
        /// <summary>
        /// The result control is created by its field initializer from InstanceInfo.Infrastructure
        /// before this constructor body runs; the constructor builds the panel and sets the
        /// exchange name the result view shows.
        /// </summary>
        public ViewRunning()
        {
            this.InitializeComponent();
            this.resultControl.EsName = "Money S4/S5";
        }

        #region Variables
        /// <summary>
        /// Set by LoadESExchange to the generated template file; LogManager_LogFinish copies that
        /// file into the log's export backup folder and skips the copy while the path is null or
        /// empty.
        /// </summary>
        private string esConnectorTemplatePath;

        /// <summary>
        /// A single flag holds the direction: true for an import, false for an export. Import and
        /// Export are two views of it, so setting either one overrides the other.
        /// </summary>
        private bool import = false;
        /// <summary>
        /// The Mode fields start at None and are filled by GetOptions. None means the entity is not
        /// exchanged, and it also keeps that entity's sync flag out of the server download or
        /// upload.
        /// </summary>
        private Mode importAccounts = Mode.None;
        private Mode importOrders = Mode.None;
        private Mode importProducts = Mode.None;
        private Mode importStore = Mode.None;
        /// <summary>
        /// Copied from the settings by GetOptions; the upload after an import and the download
        /// before an export each run only when their flag is true.
        /// </summary>
        private bool afterImportSendToServer = false;
        private Mode exportAccounts = Mode.None;
        private Mode exportOrders = Mode.None;
        private bool beforeExportDownloadFromServer = false;
        /// <summary>
        /// True from the moment an asynchronous server or connector step is started until its
        /// completion handler runs. If starting the step throws, the flag is reset to false before
        /// the exception propagates.
        /// </summary>
        private bool exchangeActive = false;
        /// <summary>
        /// Label of the step in progress: "Preparing …" values mark setup, while the caller name or
        /// "ESExchange" marks a started transfer. RaiseExchangeCompleted copies it into Phase of
        /// ErrorInApp results.
        /// </summary>
        private string _runningPhase = "initialization";

        /// <summary>
        /// Created anew by each StartExchange and reused for the download, the connector exchange
        /// and the upload; Dispose disposes it together with this control.
        /// </summary>
        private ExchangeClientControl clientControl;
        /// <summary>
        /// Connector outcome as a States value, stored by clientControl_OnCompletedESAction and
        /// read by the upload handler; it stays Running until the connector exchange completes.
        /// </summary>
        private States ESActionResult = States.Running;
        private ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);
        /// <summary>
        /// When left null, the Infrastructure property falls back to the static
        /// InstanceInfo.Infrastructure.
        /// </summary>
        private DesignerInfrastructure _Infrastructure;
        private MoneySxConnectorManager _ConnectorManager;
        private MoneySxConnector _connector;
        private ExchangeInvokeInfo _InvokeInfo;
        #endregion

        /// <summary>
        /// Uvolní prostředky a vazby na konektor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal is the client control disposed and are the references to
            // the infrastructure, manager and connector dropped.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (clientControl != null) clientControl.Dispose();
                _Infrastructure = null;
                _ConnectorManager = null;
                _connector = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fields only move away from None. Mirroring beats changes-only, which beats full data; stock import takes
        /// precedence over products.
        /// </summary>
        private void GetOptions()
        {
            if (ConnectorManager.Settings.ImportAccounts)
                this.importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                this.importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                // With ImportStore set, products stay None and only stock is imported in change
                // mode, so the image, changes and mirror product settings have no effect.
                if (ConnectorManager.Settings.ImportStore)
                {
                    this.importStore = Mode.OnlyChange;
                }
                else
                {
                    // Each later check overwrites the earlier value. Example: ImportImages true,
                    // ImportProductsChanges true and ImportProductsMirror true give
                    // OnlyChangeWithFiles first, then AllWithFilesMirror.
                    this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFiles : Mode.All;
                    if (ConnectorManager.Settings.ImportProductsChanges)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
                    if (ConnectorManager.Settings.ImportProductsMirror)
                        this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFilesMirror : Mode.AllMirror;
                }
            }
            // Unlike the Mode fields, these two flags are assigned without a condition, so false
            // from the settings is written too.
            this.afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            this.beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;
            if (ConnectorManager.Settings.ExportAccounts)
                this.exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                this.exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;
        }

        #region IESExecutorControl<MoneySxConnectorManager> Members

        /// <summary>
        /// Raised through RaiseExchangeCompleted, or directly from StartExchange's catch with Phase
        /// "initialization"; subscribers get the final ResultData.
        /// </summary>
        public event ExchangeClientControl.CompletedAction ExchangeCompleted;

        /// <summary>
        /// The three progress events below are re-raised from the client control's events with this
        /// control as sender.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;

        public event EventHandler<MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;

        public event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;

        /// <summary>
        /// Kontroluje, zda je aktuální operace importní.
        /// </summary>
        public bool Import
        {
            get { return import; }
            set { import = value; }
        }

        /// <summary>
        /// Kontroluje, zda je aktuální operace exportní.
        /// </summary>
        public bool Export
        {
            // Setting Export to false makes the run an import.
            get { return !import; }
            set { import = !value; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                // A value set through the setter takes precedence over the shared static one.
                if (this._Infrastructure != null) return this._Infrastructure;
                else return InstanceInfo.Infrastructure;
            }
            set { this._Infrastructure = value; }
        }

        /// <summary>
        /// Manažér konektoru Money S4/S5.
        /// </summary>
        public MoneySxConnectorManager ConnectorManager
        {
            get { return _ConnectorManager; }
            set { _ConnectorManager = value; }
        }

        /// <summary>
        /// Informace o tom, jakým způsobem je aktuální ES iniciována.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo
        {
            get { return _InvokeInfo; }
            set { _InvokeInfo = value; }
        }

        public int IDTaskRun { get; set; }

        /// <summary>
        /// Copied from the result control's LogFolder when the connector exchange completes.
        /// </summary>
        public string LogFolder { get; set; }

        /// <summary>
        /// Zahájí ES: před exportem případně stažení dat ze serveru, jinak rovnou výměnu s konektorem.
        /// Any exception is caught; callers learn of a failure only through ExchangeCompleted.
        /// </summary>
        public void StartExchange(bool silentMode)
        {
            try
            {
                // Options must be read before any step starts, because LoadDataFromServer,
                // UpdateDataToServer and LoadESExchange all read the Mode fields.
                GetOptions();
                // The config path gets the warehouse subfolder only in scheduled runs. The data
                // store comes from the manager when one is set, otherwise from the warehouse info.
                _connector = new MoneySxConnector(DataConnectorDeployer.GetConfigPath(typeof(MoneySxConnector), null, getWarehouseSubdir()), new DataConnectorRelationDatabase(this.Infrastructure.DbEngine, "MoneySxConnector"), this.getDataStore());

                LogService log = _connector.Configuration.LogService;
                // A fresh timestamped subfolder ("05-03-2024-14-07-09") is made when the log still points at its root
                // folder or has no current folder.
                if ((log.CurrentFolder == log.Folder) || string.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                // The result control shows this folder until LogManager_LogFinish replaces it with
                // the folder passed in the log-finish event.
                resultControl.LogFolder = log.CurrentFolder;
                clientControl = new ExchangeClientControl();

                // Silent mode stops the client control from showing error messages. It also tells
                // the result control to leave the client control on the panel at the end of the
                // connector exchange.
                if (silentMode)
                {
                    clientControl.SuppressErrorMessage = true;
                }
                resultControl.SilentMode = silentMode;

                // Subscribed on the new client control so the wrapper handlers can forward
                // progress to this control's own events.
                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnActionsCreated += new EventHandler<MainExchanger.ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<MainExchanger.MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);
                // The panel is cleared so that only the client control is shown while the run is
                // active.
                pControlHolder.Controls.Clear();
                this.pControlHolder.Controls.Add(this.clientControl);

                // The download's completion handler starts the connector exchange on success.
                if (!import && this.beforeExportDownloadFromServer) LoadDataFromServer();
                else LoadESExchange();
            }
            catch (Exception ex)
            {
                // In silent mode the exception is not sent to ProtocolSender; it can still reach
                // subscribers through ExchangeCompleted.
                if (!silentMode)
                    ProtocolSender.Instance.LogException(ex, this.Infrastructure);
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(this.resultControl);

                // If an exchange has already started, its own completion handler reports the result.
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    // RaiseExchangeCompleted is bypassed here, so the phase is fixed to
                    // "initialization" instead of taken from _runningPhase.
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
            // Does nothing before StartExchange has created the client control; otherwise the stop
            // is forwarded to whichever step is running on it.
            if (clientControl != null) clientControl.StopExchange();
        }

        #endregion

        #region exchangeClientWrapper
        /// <summary>
        /// The three wrappers forward the client control's events only when this control has
        /// subscribers, passing the original event arguments unchanged.
        /// </summary>
        private void clientControl_OnMaxActionValueSet(object sender, MainExchanger.MaxActionValueSetEventArgs e)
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

        private void clientControl_OnActionsCreated(object sender, MainExchanger.ActionsCreatedEventArgs e)
        {
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }
        #endregion

        #region Paths

        bool IsScheduled
        {
            // False when no invoke info was set, so a view without InvokeInfo is treated as an
            // interactive run.
            get { return (this._InvokeInfo != null && this._InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED); }
        }

        /// <summary>
        /// A warehouse subfolder is used only for scheduled runs, so parallel scheduled warehouses do not share config
        /// or temp files. Interactive runs use null.
        /// </summary>
        private string getWarehouseSubdir()
        {
            // Example: a scheduled run at warehouse index 2 gives the subfolder "2".
            return this.IsScheduled ? Infrastructure.WarehouseIndex.ToString() : null;
        }

        /// <summary>
        /// The directory is created on demand. Scheduled runs get one protocol file per warehouse index.
        /// </summary>
        private string getProtocolPath()
        {
            // Example: a scheduled run at index 2 gives LocalUser\2\ExchangeProtocol.xml, and an
            // interactive run gives LocalUser\ExchangeProtocol.xml.
            string localUser = Infrastructure.DesignerPaths.LocalUser;
            if (this.IsScheduled) localUser = Path.Combine(localUser, getWarehouseSubdir());
            if (!Directory.Exists(localUser)) Directory.CreateDirectory(localUser);

            return Path.Combine(localUser, "ExchangeProtocol.xml");
        }

        /// <summary>
        /// A default invoke info is returned when none was supplied, so the client control never receives null.
        /// </summary>
        private ExchangeInvokeInfo getInvokeInfo()
        {
            // The default is not stored back, so each call returns a new object when InvokeInfo
            // was never set.
            return this._InvokeInfo ?? new ExchangeInvokeInfo();
        }

        private DataStoreInfo getDataStore()
        {
            // The manager's data store is preferred; otherwise one is built from the current
            // warehouse's DB server name, DB name and shop name.
            if (_ConnectorManager != null) return _ConnectorManager.getDataStore();
            return new DataStoreInfo(Infrastructure.WarehouseInfo.DBServerName, Infrastructure.WarehouseInfo.DBName, Infrastructure.WarehouseInfo.ShopName);
        }
        #endregion

        #region Data from and to server

        /// <summary>
        /// Exchange of the shop server prepared by PreExchange (ExchangeClient of the application root) on the client
        /// control: the download before an export or the upload after an import, each completed by its own handler
        /// alone.
        /// </summary>
        private void RunServerExchange(PreExchange preEx, bool upload)
        {
            // The caller name serves as the InitCore tag and becomes the running phase once the
            // transfer starts.
            string caller = upload ? "UpdateDataToServer" : "LoadDataFromServer";
            // Server transfers are always run in Complete mode, whatever mode the connector
            // entities use.
            preEx.ExchangeMode = (int)EnumExchangeMode.Complete;
            preEx.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            // PrepareExchange gets the warehouse subfolder, which is null for interactive runs,
            // and runs before the template, method, type, file and encryption values are copied
            // from preEx below.
            preEx.PrepareExchange(this.getWarehouseSubdir());

            // Only the upload passes the config manager to the client control.
            if (upload) clientControl.ConfigManager = this.Infrastructure.ConfigManager;
            // Example: Config\Config\config.xml under the Designer config path, with the current
            // session ID and the warehouse index as text.
            this.clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                this.Infrastructure.BusinessCore.UserSession.IDSession,
                this.Infrastructure.WarehouseIndex.ToString(),
                "MoneySxConnectorModule.ViewRunning." + caller);

            this.clientControl.ImportXmlSchema = preEx.ImportTemplate;
            this.clientControl.ExportXmlSchema = preEx.ExportTemplate;
            this.clientControl.ExchangeMethod = preEx.ExchangeMethod;
            this.clientControl.ExchangeMode = preEx.ExchangeMode;
            this.clientControl.ExchangeType = preEx.ExchangeType;
            this.clientControl.ExchangeTypeNum = preEx.ExchangeTypeNum;
            this.clientControl.WithFiles = preEx.WithFiles;
            this.clientControl.IsExchangeEncryption = preEx.IsEncryption;

            // When the global setting is absent, only changed files are uploaded by default.
            if (upload)
            {
                if (Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
                    this.clientControl.OnlyChangedFiles = Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
                else this.clientControl.OnlyChangedFiles = true;
            }

            // Both the connector and download handlers are removed before the new one is added.
            // For an upload this detaches the connector handler that is calling this method, so a
            // later completion is handled only by the upload handler.
            this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedESAction);
            this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
            if (upload) this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedUploadAction);
            else this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
            clientControl.ProtocolPath = getProtocolPath();
            clientControl.InvokeInfo = getInvokeInfo();
            // The flag is set before the asynchronous start; if RunActionAsync throws, it is reset
            // and the exception goes back to the caller.
            this.exchangeActive = true;
            this._runningPhase = caller;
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
        /// Download before an export: settings are always synchronised, while orders and customers
        /// are synchronised only when the export covers them. Example: exportOrders OnlyChange and
        /// exportAccounts None give SyncSettings plus SyncOrder.
        /// </summary>
        private void LoadDataFromServer()
        {
            this._runningPhase = "Preparing LoadDataFromServer";
            PreExchange preEx = new PreExchange();
            preEx.ExchangeMethod = EnumExchangeMethod.FullDownload;
            preEx.SyncAgend += (int)Sync.SyncSettings;
            if (this.exportOrders != Mode.None) preEx.SyncAgend += (int)Sync.SyncOrder;
            if (this.exportAccounts != Mode.None) preEx.SyncAgend += (int)Sync.SyncCustomer;
            RunServerExchange(preEx, false);
        }

        /// <summary>
        /// Upload after an import: any store import switches the method to StockUpload. Example:
        /// importStore OnlyChange with the other modes None gives SyncSettings plus SyncStore.
        /// </summary>
        private void UpdateDataToServer()
        {
            this._runningPhase = "Preparing UpdateDataToServer";
            PreExchange preEx = new PreExchange();
            preEx.ExchangeMethod = EnumExchangeMethod.FullUpload;
            preEx.SyncAgend = (int)Sync.SyncSettings;
            if (this.importOrders != Mode.None) preEx.SyncAgend += (int)Sync.SyncOrder;
            if (this.importAccounts != Mode.None) preEx.SyncAgend += (int)Sync.SyncCustomer;
            if (this.importProducts != Mode.None) preEx.SyncAgend += (int)Sync.SyncProduct;
            if (this.importStore != Mode.None)
            {
                preEx.SyncAgend += (int)Sync.SyncStore;
                preEx.ExchangeMethod = EnumExchangeMethod.StockUpload;
            }
            // Files are sent only when the product mode name contains "WithFiles", that is
            // AllWithFiles, OnlyChangeWithFiles or AllWithFilesMirror.
            preEx.WithFiles = this.importProducts.ToString().Contains("WithFiles");
            RunServerExchange(preEx, true);
        }
        #endregion

        #region LoadESExchange
        private void LoadESExchange()
        {
            _runningPhase = "Preparing ESExchange";
            try
            {
                // The log-finish handler removes itself on its first call.
                LogManager.LogFinish += LogManager_LogFinish;

                // The Mode fields chosen in GetOptions are copied onto the connector before the
                // run.
                DataConnector data = this._connector;
                data.ImportCustomer = this.importAccounts;
                data.ImportOrder = this.importOrders;
                data.ImportProduct = this.importProducts;
                data.ImportStore = this.importStore;
                data.ExportCustomer = exportAccounts;
                data.ExportOrder = exportOrders;

                this.clientControl.VisibleCancelButton = false;
                this.clientControl.DisabledConfirmCancel = true;
                this.clientControl.Dock = DockStyle.Fill;

                this.clientControl.InitCore(Path.Combine(this.Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), this.Infrastructure.BusinessCore.UserSession.IDSession, this.Infrastructure.WarehouseIndex.ToString(), "MoneySxConnectorModule.ViewRunning.LoadESExchange");
                this.clientControl.ESConnector = data;
                this.clientControl.InvokeInfo = this.getInvokeInfo();
                // The connector and the client control share the same invoke info object,
                // including the default one created when none was supplied.
                data.InvokeInfo = this.clientControl.InvokeInfo;
                this.clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;

                this.clientControl.ForcedImportType = EnumImportMode.None;
                this.clientControl.ExchangeMethod = import ? EnumExchangeMethod.ESImport : EnumExchangeMethod.ESExport;
                // Both file flags follow the product mode. A store import leaves them false,
                // because importProducts stays None in that case.
                this.clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
                this.clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");
                this.clientControl.ImportFileInfoPath = Path.Combine(this.Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");
                // Directories come from the connector's channel configuration: the input directory
                // is the import target location, and the destination directory is the export
                // source location.
                this.clientControl.InputDir = data.Configuration.Channels.Import.Locations.TargetDataLocation;
                this.clientControl.DestDir = data.Configuration.Channels.Export.Locations.SourceDataLocation;
                this.clientControl.ImportFileRootDir = data.Configuration.Channels.Import.Locations.SourceFileLocationFromDB;
                this.clientControl.ExportTypeFile = EnumExchangeFile.Custom;
                this.clientControl.ProtocolPath = getProtocolPath();

                // A download that chained here is still attached and must not run again. The transfer starts are
                // written (LastTransferModifyDate) before the completion handler rewires the handlers.
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedDownloadAction);
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedUploadAction);
                this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_LastTransferModifyDate);
                this.clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(this.clientControl_OnCompletedESAction);

                // Scheduled runs keep the generated template in a per-warehouse temp subfolder.
                string destDir = this.Infrastructure.DesignerPaths.Temp;
                if (this.IsScheduled) destDir = Path.Combine(destDir, getWarehouseSubdir());
                if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);
                esConnectorTemplatePath = Path.Combine(destDir, "esconnectortemplate.xml");

                // The generated template is stored only on the side of the current direction, and
                // the client control gets it as either its import or its export schema.
                if (import)
                {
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
                // The phase becomes "ESExchange" only after the template has been generated, so a
                // failure before this point carries "Preparing ESExchange".
                this.exchangeActive = true;
                this._runningPhase = "ESExchange";
                clientControl.RunActionAsync();
            }
            catch (Exception)
            {
                // The flag is reset before rethrowing. When this is the first step,
                // StartExchange's catch reports the failure; when it follows a download, the
                // download handler's catch reports it.
                this.exchangeActive = false;
                throw;
            }
        }
        #endregion

        #region Event for gets result - end of transfers

        /// <summary>
        /// Volá se po doběhnutí stažení dat ze serveru: při úspěchu spustí ES, jinak ohlásí konec.
        /// </summary>
        private void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            // The download step is closed first: the flag is cleared and the client core is
            // deinitialised, and LoadESExchange initialises it again.
            this.exchangeActive = false;
            this.clientControl.DeInitCore("MoneySxConnectorModule.ViewRunning.clientControl_OnCompletedDownloadAction");

            this.resultControl.ProtocolPath = clientControl.ProtocolPath;
            this.resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");
            if (args.Result == EnumFinishState.Success)
            {
                try
                {
                    this.LoadESExchange();
                }
                catch (Exception ex)
                {
                    this.pControlHolder.Controls.Clear();
                    this.pControlHolder.Controls.Add(this.resultControl);
                    // Phase is left unset here; RaiseExchangeCompleted fills it from
                    // _runningPhase, for example "Preparing ESExchange" when setup failed.
                    ResultData rd = new ResultData();
                    rd.Result = EnumFinishState.ErrorInApp;
                    rd.Error = ex;
                    this.RaiseExchangeCompleted(rd);
                }
            }
            else
            {
                // After a failed or stopped download the connector exchange does not run, and the
                // download result is reported unchanged.
                this.pControlHolder.Controls.Clear();
                this.pControlHolder.Controls.Add(this.resultControl);
                this.RaiseExchangeCompleted(args);
            }
        }

        /// <summary>
        /// Volá se po doběhnutí nahrání dat na server, posledního kroku importu.
        /// </summary>
        private void clientControl_OnCompletedUploadAction(ResultData args)
        {
            this.exchangeActive = false;
            this.clientControl.DeInitCore("MoneySxConnectorModule.ViewRunning.clientControl_OnCompletedUploadAction");
            this.pControlHolder.Controls.Clear();
            this.pControlHolder.Controls.Add(this.resultControl);
            this.resultControl.ProtocolPath = clientControl.ProtocolPath;
            this.resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");

            // A successful upload must not hide a connector exchange that ended with malformed entries or a network
            // error.
            if ((this.ESActionResult == States.MalformedEntries || this.ESActionResult == States.NetworkError) && args.Result == EnumFinishState.Success)
            {
                // Example: the connector ended with ErrorInApp, stored as MalformedEntries, and
                // the upload succeeded, so the reported result is ErrorInApp.
                args.Result = convertToFinishState(this.ESActionResult);
            }
            this.RaiseExchangeCompleted(args);
        }

        /// <summary>
        /// Maps a States value back to a finish state; in this code it is called only for
        /// MalformedEntries and NetworkError, which give ErrorInApp and ErrorInNetwork.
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
                default:
                    return EnumFinishState.Error;
            }
        }

        /// <summary>
        /// After a successful import the starts of the transfers become the entities' last transfers; the handler
        /// removes itself.
        /// </summary>
        private void clientControl_LastTransferModifyDate(ResultData args)
        {
            // Only a successful import writes transfer starts; after an export or a failed import
            // nothing is written.
            if (import && args.Result == EnumFinishState.Success)
            {
                this.clientControl.OnCompletedAction -= new ExchangeClientControl.CompletedAction(this.clientControl_LastTransferModifyDate);

                MoneySxConnector connector = this.clientControl.ESConnector as MoneySxConnector;
                // Written only when the handler's connector is a MoneySxConnector with recorded
                // entity names.
                if (connector != null && connector.LastTransferEntitiesName != null)
                {
                    connector.WriteEntityTransferStarts();
                }
            }
        }

        /// <summary>
        /// Volá se po doběhnutí ES: po importu případně spustí nahrání dat na server, jinak ohlásí konec.
        /// </summary>
        private void clientControl_OnCompletedESAction(ResultData args)
        {
            try
            {
                // Example: EnumFinishState.Error maps to Running, which is neither
                // MalformedEntries nor NetworkError, so a later successful upload does not change
                // the reported result.
                States finishState = convertState(args.Result);
                this.ESActionResult = finishState;
                // The connector log is finished with the converted state before the client core is
                // deinitialised and the result view is updated.
                LogManager.Finish(finishState, null);

                this.exchangeActive = false;
                this.clientControl.DeInitCore("MoneySxConnectorModule.ViewRunning.clientControl_OnCompletedESAction");
                this.resultControl.ProtocolPath = clientControl.ProtocolPath;
                this.resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");
                this.LogFolder = this.resultControl.LogFolder;
                // The upload after import is skipped only when the exchange was stopped.
                if (args.Result != EnumFinishState.Stopped && this.import && this.afterImportSendToServer)
                {
                    // The upload handler reports the final result; the result is raised from
                    // there, not here.
                    UpdateDataToServer();
                }
                else
                {
                    // In silent mode the panel keeps showing the client control.
                    if (!this.resultControl.SilentMode)
                    {
                        this.clientControl.ClearProgress();
                        this.pControlHolder.Controls.Clear();
                        this.pControlHolder.Controls.Add(this.resultControl);
                    }
                    this.RaiseExchangeCompleted(args);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a failed start of the upload, is reported as
                // ErrorInApp with the current _runningPhase.
                this.exchangeActive = false;
                args.Error = ex;
                args.Result = EnumFinishState.ErrorInApp;
                this.RaiseExchangeCompleted(args);
            }
        }

        /// <summary>
        /// Without subscribers nothing is raised and the phase is not set.
        /// </summary>
        private void RaiseExchangeCompleted(ResultData args)
        {
            if (this.ExchangeCompleted != null)
            {
                // Only ErrorInApp results get the phase label of the step that failed.
                if (args.Result == EnumFinishState.ErrorInApp) args.Phase = this._runningPhase;
                this.ExchangeCompleted(args);
            }
        }

        /// <summary>
        /// Finish states without a case, such as Stopped or ErrorInDB, become Failed.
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
                default:
                    return States.Failed;
            }
        }

        #endregion

        /// <summary>
        /// Example target: &lt;LogFolder&gt;\Export\esconnectortemplate.xml, the Export backup
        /// subfolder of the finished log folder.
        /// </summary>
        private void LogManager_LogFinish(LogManagerEventArgs e)
        {
            // finish jen pri prvnim volani
            LogManager.LogFinish -= new LogManager.LogManagerEventHandler(LogManager_LogFinish);
            this.resultControl.LogFolder = e.LogFolder;
            // zkopirovat sablonu do exportu; a failed copy is ignored so it cannot break completion reporting
            try
            {
                if (!String.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, BackupFolder.Export.ToString()), new FileInfo(esConnectorTemplatePath).Name));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the single docked panel whose content is switched between the client control and
        /// the result control.
        /// </summary>
        private void InitializeComponent()
        {
            this.pControlHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.pControlHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pControlHolder.Name = "pControlHolder";
            this.Controls.Add(this.pControlHolder);
            this.Name = "ViewRunning";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds either the client control during a run or the result control afterwards.
        /// </summary>
        private System.Windows.Forms.Panel pControlHolder;

        /// <summary>
        /// Stays null in this code; Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
