using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.UniversalXML;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.UniversalXMLConnectors;

namespace Quaretix.InShop.Designer.Modules.UniversalXMLConnectorModule
{
    /// <summary>
    /// Page that runs one exchange with the universal XML connector: an optional download from the shop server before
    /// export, the connector exchange (its files fetched or pushed and transformed) with the exchange engine, and an
    /// optional upload to the server after import. The scheduler's exchange task runs it without a window; completion
    /// is reported through ExchangeCompleted.
    /// </summary>
    public class ViewRunning : UserControl, IESExecutorControl<UniversalXMLConnectorManager>
    {
        /// <summary>
        /// Jmeno, pod kterym si sablony konektoru (LastImportExchange) vedou casy posledniho prenosu entit.
        /// </summary>
        private const string LastTransferConnectorName = "UniXMLConnector";

        private string esConnectorTemplatePath;
        private ExchangeClientControl clientControl;

        private UniversalXMLConnectorManager _ConnectorManager;
        private UniversalXMLConnector _connector;

        private bool import;

        private Mode importAccounts;
        private Mode importOrders;
        private Mode importProducts;

        private bool afterImportSendToServer;

        private Mode exportAccounts;
        private Mode exportOrders;

        private bool beforeExportDownloadFromServer;

        /// <summary>
        /// Reported as Phase in ExchangeCompleted only for FSTAT_ErrorLocal results.
        /// </summary>
        private string _runningPhase = "initialization";

        private ResultData esResultData;

        /// <summary>
        /// indikace že probíhá exchange
        /// </summary>
        private bool exchangeActive = false;

        private DesignerInfrastructure _Infrastructure = null;

        /// <summary>
        /// pro zobrazeni vysledku
        /// </summary>
        private ActionResult resultControl = new ActionResult(InstanceInfo.Infrastructure);

        private System.ComponentModel.IContainer components = null;

        public ViewRunning()
        {
            InitializeComponent();
            resultControl.EsName = "Universal XML";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
        /// Copies settings into Mode fields. The later checks override the earlier ones: Mirror wins over Changes,
        /// which wins over Full; ImportImages picks the WithFiles variant of each.
        /// </summary>
        private void GetOptions()
        {
            if (ConnectorManager.Settings.ImportAccounts)
                this.importAccounts = ConnectorManager.Settings.ImportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportOrders)
                this.importOrders = ConnectorManager.Settings.ImportOrdersChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ImportProducts)
            {
                this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFiles : Mode.All;
                if (ConnectorManager.Settings.ImportProductsChanges)
                    this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.OnlyChangeWithFiles : Mode.OnlyChange;
                if (ConnectorManager.Settings.ImportProductsMirror)
                    this.importProducts = ConnectorManager.Settings.ImportImages ? Mode.AllWithFilesMirror : Mode.AllMirror;
            }
            this.afterImportSendToServer = ConnectorManager.Settings.AfterImportSendToServer;
            this.beforeExportDownloadFromServer = ConnectorManager.Settings.SynchronizeBeforeExport;
            if (ConnectorManager.Settings.ExportAccounts)
                this.exportAccounts = ConnectorManager.Settings.ExportAccountsChanges ? Mode.OnlyChange : Mode.All;
            if (ConnectorManager.Settings.ExportOrders)
                this.exportOrders = ConnectorManager.Settings.ExportOrdersChanges ? Mode.OnlyChange : Mode.All;
        }

        #region IESExecutorControl<UniversalXMLConnectorManager> Members

        public event ExchangeClientControl.CompletedAction ExchangeCompleted;
        public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
        public event EventHandler<MainExchanger.MaxActionValueSetEventArgs> OnMaxActionValueSet;
        public event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;

        public ExchangeInvokeInfo InvokeInfo { get; set; }

        public int IDTaskRun { get; set; }

        public UniversalXMLConnectorManager ConnectorManager
        {
            get { return _ConnectorManager; }
            set { _ConnectorManager = value; }
        }

        /// <summary>
        /// Adresar logu posledniho behu konektoru.
        /// </summary>
        public String LogFolder { get; set; }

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
            set { _Infrastructure = value; }
        }

        /// <summary>
        /// Entry point for one run: a fresh client control and connector each time, then either a download followed by
        /// the connector exchange (export with pre-sync) or the connector exchange, optionally followed by an upload.
        /// Any exception is caught; callers learn of a failure only through ExchangeCompleted.
        /// </summary>
        public void StartExchange(bool silentMode)
        {
            try
            {
                GetOptions();

                clientControl = new ExchangeClientControl();

                _connector = new UniversalXMLConnector(DataConnectorDeployer.GetConfigPath(typeof(UniversalXMLConnector), null, getWarehouseSubdir()),
                    new DataConnectorRelationDatabase(Infrastructure.DbEngine, "UniversalXMLConnector"), ConnectorManager.getDataStore());
                _connector.InvokeInfo = InvokeInfo;

                LogService log = _connector.Configuration.LogService;
                // A fresh timestamped subfolder ("...\Log\05-03-2024-14-07-09") when the current folder is unset or
                // still the base folder.
                if (log.CurrentFolder == log.Folder || String.IsNullOrEmpty(log.CurrentFolder))
                    log.CurrentFolder = Path.Combine(log.Folder, DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
                resultControl.LogFolder = log.CurrentFolder;

                resultControl.SilentMode = silentMode;
                clientControl.Silent = silentMode;

                clientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(clientControl_OnProgressChanged);
                clientControl.OnActionsCreated += new EventHandler<MainExchanger.ActionsCreatedEventArgs>(clientControl_OnActionsCreated);
                clientControl.OnMaxActionValueSet += new EventHandler<MainExchanger.MaxActionValueSetEventArgs>(clientControl_OnMaxActionValueSet);

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(clientControl);

                // stazeni dat pri exportu (pred spustenim stazeni z eshopu)
                if (!import && beforeExportDownloadFromServer)
                    RunServerExchange(false);
                else
                    LoadESExchange();
            }
            catch (Exception ex)
            {
                if (silentMode == false)
                    ProtocolSender.Instance.LogException(ex, Infrastructure);

                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                // Raised here only when no async action was started; a started one raises it from its own handler.
                if (!exchangeActive && ExchangeCompleted != null)
                {
                    ResultData data = new ResultData();
                    data.Result = EnumFinishState.FSTAT_ErrorLocal;
                    data.Phase = "initialization";
                    data.Error = ex;
                    ExchangeCompleted(data);
                }
            }
        }

        /// <summary>
        /// Has no effect before StartExchange has created the client control.
        /// </summary>
        public void StopExchange()
        {
            if (clientControl != null)
                clientControl.StopExchange();
        }

        #endregion

        #region Paths

        bool IsScheduled
        {
            get { return InvokeInfo != null && InvokeInfo.InvokeType == EnumExchangeInvokeType.SCHEDULED; }
        }

        /// <summary>
        /// null for interactive runs, meaning the shared, non-warehouse-specific location.
        /// </summary>
        string getWarehouseSubdir()
        {
            return IsScheduled ? Infrastructure.WarehouseIndex.ToString() : null;
        }

        /// <summary>
        /// Scheduled runs keep their protocol under LocalUser\&lt;warehouse index&gt;. The directory is created when it
        /// is missing.
        /// </summary>
        string getProtocolPath()
        {
            string localUserPath = Infrastructure.DesignerPaths.LocalUser;
            if (IsScheduled)
                localUserPath = Path.Combine(localUserPath, getWarehouseSubdir());
            if (!Directory.Exists(localUserPath))
                Directory.CreateDirectory(localUserPath);
            return Path.Combine(localUserPath, "ExchangeProtocol.xml");
        }

        #endregion

        #region Actions

        /// <summary>
        /// Exchange of the shop server prepared by PreExchange (ExchangeClient of the application root): the download
        /// before an export (products always, orders and customers when exported) or the upload after an import
        /// (products always, with what was imported), each completed by its own handler alone.
        /// </summary>
        private void RunServerExchange(bool upload)
        {
            string caller = upload ? "UpdateDataToServer" : "LoadDataFromServer";
            this._runningPhase = "Preparing " + caller;
            PreExchange preExchange = new PreExchange();
            preExchange.SyncAgend = (int)Sync.SyncProduct;
            if (upload)
            {
                preExchange.ExchangeMethod = EnumExchangeMethod.ExchangeDataExport;
                if (importOrders != Mode.None) preExchange.SyncAgend += (int)Sync.SyncOrder;
                if (importAccounts != Mode.None) preExchange.SyncAgend += (int)Sync.SyncCustomer;
                if (importProducts != Mode.None) preExchange.SyncAgend += (int)Sync.CopyImages;
                preExchange.WithFiles = importProducts.ToString().Contains("WithFiles");
                clientControl.ConfigManager = Infrastructure.ConfigManager;
            }
            else
            {
                preExchange.ExchangeMethod = EnumExchangeMethod.ExchangeDataImport;
                if (exportOrders != Mode.None) preExchange.SyncAgend += (int)Sync.SyncOrder;
                if (exportAccounts != Mode.None) preExchange.SyncAgend += (int)Sync.SyncCustomer;
            }
            preExchange.ExchangeMode = 1;
            preExchange.ExchangeDir = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            preExchange.PrepareExchange(getWarehouseSubdir());

            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")),
                Infrastructure.BusinessCore.UserSession.IDSession,
                Infrastructure.WarehouseIndex.ToString(), "UniversalXMLConnectorModule.ViewRunning." + caller);

            clientControl.ImportXmlSchema = preExchange.ImportTemplate;
            clientControl.ExportXmlSchema = preExchange.ExportTemplate;
            clientControl.ExchangeMethod = preExchange.ExchangeMethod;
            clientControl.ExchangeMode = preExchange.ExchangeMode;
            clientControl.ExchangeType = preExchange.ExchangeType;
            clientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
            clientControl.WithFiles = preExchange.WithFiles;
            clientControl.IsExchangeEncryption = preExchange.IsEncryption;

            if (upload)
            {
                // bez explicitniho nastaveni defaultne uploadujeme jen zmenene soubory
                if (Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode))
                    clientControl.OnlyChangedFiles = Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UploadOnlyChangedFilesInChangeMode);
                else
                    clientControl.OnlyChangedFiles = true;
            }

            clientControl.OnCompletedAction -= clientControl_OnCompletedESAction;
            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            if (upload)
                clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedUploadAction);
            else
                clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedDownloadAction);
            clientControl.ProtocolPath = getProtocolPath();
            clientControl.InvokeInfo = InvokeInfo ?? new ExchangeInvokeInfo();

            exchangeActive = true;
            _runningPhase = caller;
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

        private void LoadESExchange()
        {
            this._runningPhase = "Preparing ESExchange";

            // LogManager_LogFinish unsubscribes itself, so each exchange run subscribes it afresh.
            LogManager.LogFinish += new LogManager.LogManagerEventHandler(LogManager_LogFinish);

            DataConnector connector = this._connector;

            // nastavit import,export options
            connector.ImportCustomer = importAccounts;
            connector.ImportOrder = importOrders;
            connector.ImportProduct = importProducts;

            connector.ExportCustomer = exportAccounts;
            connector.ExportOrder = exportOrders;

            clientControl.VisibleCancelButton = false;
            clientControl.DisabledConfirmCancel = true;
            clientControl.Dock = DockStyle.Fill;

            clientControl.InitCore(Path.Combine(Infrastructure.DesignerPaths.Config, Path.Combine("Config", "config.xml")), Infrastructure.BusinessCore.UserSession.IDSession, Infrastructure.WarehouseIndex.ToString(), "UniversalXMLConnectorModule.ViewRunning.LoadESExchange");

            clientControl.ESConnector = connector;
            clientControl.InvokeInfo = InvokeInfo ?? new ExchangeInvokeInfo();

            UniversalXMLPreferenceWraper preference = new UniversalXMLPreferenceWraper(this._connector.Configuration.PreferenceSection);
            // An ID of -1 means no language is stored, so the active session language is used.
            if (preference.ImportWithSelectedLanguague && preference.ImportWithSelectedLanguagueID != -1)
                clientControl.IDSelectedlanguage = preference.ImportWithSelectedLanguagueID;
            else
                clientControl.IDSelectedlanguage = this.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage;
            clientControl.ForcedImportType = EnumImportMode.dataMode_NotDefined;

            clientControl.ExchangeMethod = import ? EnumExchangeMethod.ExchangeDataExternalImport : EnumExchangeMethod.ExchangeDataExternalExport;
            clientControl.WithFiles = importProducts.ToString().Contains("WithFiles");
            clientControl.CreateImportFileList = importProducts.ToString().Contains("WithFiles");

            clientControl.ImportFileInfoPath = Path.Combine(Infrastructure.DesignerPaths.Temp, "importfileinfo.xml");

            clientControl.InputDir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
            clientControl.DestDir = connector.Configuration.Channels.Export.Locations.SourceDataLocation;
            clientControl.ImportFileRootDir = clientControl.InputDir;

            clientControl.ExportTypeFile = EnumExchangeFile.ExchangeFileStandard;
            clientControl.ProtocolPath = getProtocolPath();
            clientControl.IsExchangeEncryption = false;

            // The last-transfer handler is added before the ES handler because handlers run in subscription order.
            clientControl.OnCompletedAction -= clientControl_OnCompletedDownloadAction;
            clientControl.OnCompletedAction -= clientControl_OnCompletedUploadAction;
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_LastTransferModifyDate);
            clientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(clientControl_OnCompletedESAction);

            // Scheduled runs use a per-warehouse temp subfolder for the template file.
            string esDir = Infrastructure.DesignerPaths.Temp;
            if (IsScheduled)
                esDir = Path.Combine(esDir, getWarehouseSubdir());
            if (!Directory.Exists(esDir))
                Directory.CreateDirectory(esDir);
            esConnectorTemplatePath = Path.Combine(esDir, "esconnectortemplate.xml");

            if (import)
            {
                // vytvor schema a naset ho do exchangeclienta
                ConnectorManager.GenerateInShopImportSchema(esConnectorTemplatePath, importAccounts, importOrders, importProducts, Mode.None);
                clientControl.ImportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Import.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }
            else
            {
                ConnectorManager.GenerateInShopExportSchema(esConnectorTemplatePath, exportAccounts, exportOrders);
                clientControl.ExportXmlSchema = esConnectorTemplatePath;
                connector.Configuration.Channels.Export.Locations.ESConnectorTemplatePath = esConnectorTemplatePath;
            }

            exchangeActive = true;
            _runningPhase = "ESExchange";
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
        /// Completion of the pre-export download. On FSTAT_OK it chains into the connector exchange; on any other
        /// result the download result is the final result.
        /// </summary>
        private void clientControl_OnCompletedDownloadAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("UniversalXMLConnectorModule.ViewRunning.clientControl_OnCompletedDownloadAction");

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "DOWNLOAD");

            if (args.Result == EnumFinishState.FSTAT_OK)
            {
                try
                {
                    LoadESExchange();
                }
                catch (Exception ex)
                {
                    pControlHolder.Controls.Clear();
                    pControlHolder.Controls.Add(resultControl);

                    if (ExchangeCompleted != null)
                    {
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
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                if (ExchangeCompleted != null)
                {
                    if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                        args.Phase = _runningPhase;
                    ExchangeCompleted(args);
                }
            }
        }

        /// <summary>
        /// Completion of the post-import upload, the last step of an import. A failed connector exchange result takes
        /// precedence over the upload result, but a local upload error still upgrades it to FSTAT_ErrorLocal.
        /// </summary>
        private void clientControl_OnCompletedUploadAction(ResultData args)
        {
            exchangeActive = false;
            clientControl.DeInitCore("UniversalXMLConnectorModule.ViewRunning.clientControl_OnCompletedUploadAction");

            pControlHolder.Controls.Clear();
            pControlHolder.Controls.Add(resultControl);

            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "UPLOAD");

            if (ExchangeCompleted != null)
            {
                ResultData returnArgs = args;
                if (esResultData != null && esResultData.Result != EnumFinishState.FSTAT_OK && esResultData.Result != EnumFinishState.FSTAT_OKWithWarning)
                {
                    returnArgs = esResultData;
                    if (returnArgs.Result != EnumFinishState.FSTAT_ErrorLocal && args.Result == EnumFinishState.FSTAT_ErrorLocal)
                        returnArgs.Result = EnumFinishState.FSTAT_ErrorLocal;
                }
                else if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                    args.Phase = _runningPhase;
                ExchangeCompleted(returnArgs);
            }
        }

        /// <summary>
        /// Each entity's "&lt;name&gt;Temp" row holds the date the connector's templates recorded during this run. Only a
        /// fully OK import promotes it to the real last-transfer row; the Temp row is then reset to
        /// SqlDateTime.MinValue, which means "nothing pending". Runs once per exchange (unsubscribes itself).
        /// </summary>
        private void clientControl_LastTransferModifyDate(ResultData args)
        {
            clientControl.OnCompletedAction -= clientControl_LastTransferModifyDate;

            if (!import)
                return;
            foreach (ExchangeEntity entity in clientControl.ESConnector.CurrentChannel.Entites)
            {
                SqlDateTime sqlDate = DBLastTransfer.getLastTransfer(Infrastructure.DbEngine, LastTransferConnectorName, entity.Name + "Temp");
                if (args.Result == EnumFinishState.FSTAT_OK && sqlDate != SqlDateTime.MinValue)
                    DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, LastTransferConnectorName, entity.Name, sqlDate);
                // reset Last Transfer - pokud by prenos skoncil s chybou, bude se moci nastavit novy puvodni
                if (args.Result != EnumFinishState.FSTAT_OK || sqlDate != SqlDateTime.MinValue)
                    DBLastTransfer.setLastTransfer(Infrastructure.DbEngine, LastTransferConnectorName, entity.Name + "Temp", SqlDateTime.MinValue);
            }
        }

        /// <summary>
        /// Completion of the connector exchange: chains the upload (import with AfterImportSendToServer) or finishes
        /// the run. When the upload is chained, ExchangeCompleted is raised later by the upload handler.
        /// </summary>
        private void clientControl_OnCompletedESAction(ResultData args)
        {
            // Kept so the upload step can report this result if it is worse than the upload's own.
            esResultData = args;
            exchangeActive = false;

            clientControl.DeInitCore("UniversalXMLConnectorModule.ViewRunning.clientControl_OnCompletedESAction");

            LogFolder = resultControl.LogFolder;
            resultControl.ProtocolPath = clientControl.ProtocolPath;
            resultControl.UpdateGuiData((int)args.Result, args.Error, "ES");

            if (import && afterImportSendToServer)
            {
                try
                {
                    RunServerExchange(true);
                }
                catch (Exception ex)
                {
                    // The upload did not start, so no upload handler ends the run: its failure is the run's result.
                    args.Result = EnumFinishState.FSTAT_ErrorLocal;
                    args.Phase = _runningPhase;
                    args.Error = ex;
                    if (ExchangeCompleted != null)
                        ExchangeCompleted(args);
                }
            }
            else
            {
                clientControl.ClearProgress();
                pControlHolder.Controls.Clear();
                pControlHolder.Controls.Add(resultControl);

                if (ExchangeCompleted != null)
                {
                    if (args.Result == EnumFinishState.FSTAT_ErrorLocal)
                        args.Phase = _runningPhase;
                    ExchangeCompleted(args);
                }
            }
        }

        /// <summary>
        /// Removes itself (the connector connects its own handler by default) and keeps the run's log folder; the
        /// generated import schema is backed up into the log's Data folder, a failed backup never affecting the run.
        /// </summary>
        private void LogManager_LogFinish(LogManagerEventArgs e)
        {
            LogManager.LogFinish -= LogManager_LogFinish;
            resultControl.LogFolder = e.LogFolder;
            try
            {
                if (!String.IsNullOrEmpty(esConnectorTemplatePath))
                    File.Copy(esConnectorTemplatePath, Path.Combine(Path.Combine(e.LogFolder, BackupFolder.Data.ToString()), new FileInfo(esConnectorTemplatePath).Name));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region exchangeClientWrapper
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

        private System.Windows.Forms.Panel pControlHolder;
    }
}
