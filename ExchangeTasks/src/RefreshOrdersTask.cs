/*
 * Runs one data exchange as a scheduled task and turns its outcome into a task result. Run builds
 * a PreExchange, and StartExchange creates an exchange form, attaches its completion, error,
 * progress and action-list events to this class, and starts the exchange asynchronously. Run then
 * pumps the message loop until the _ExchangeRunning flag drops. ExchangeCompleted records the
 * finish state and protocol path, disposes the form and the shared InstanceInfo.Infrastructure,
 * sets status and clears the flag. Run then copies the protocol file into a per-user documents
 * folder under a timestamped name and maps status through getTaskResult.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Threading;

using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Shared;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Codebooks.Catalogue;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.Modules.Scheduler;

using Quaretix.InShop.DataExchange.ExchangeModules;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Holds the state of one exchange in plain instance fields (form, flag, status, last error and
    /// phase), which the next run overwrites.
    /// </summary>
    public class RefreshOrdersTask : IExchangeTask, ITask
    {

        private TaskInfrastructure infrastructure;
        /// <summary>
        /// Read by Run after its wait loop; it starts as expectationStarting, becomes running in
        /// StartExchange, and gets its final value in ExchangeCompleted, ExchangeError or a failed
        /// start.
        /// </summary>
        TransferStatus status = TransferStatus.expectationStarting;
        /// <summary>
        /// Holds the completion outcome while ExchangeCompleted disposes the form; it is copied
        /// into status only afterwards.
        /// </summary>
        TransferStatus lastTransferStatus = TransferStatus.none;
        Exchange.ExchangeForm exchangeForm = null;
        /// <summary>
        /// The flag Run's wait loop polls: ExchangeInit sets it, and ExchangeCompleted or a failed
        /// start clears it; while it stays true, Run does not return.
        /// </summary>
        bool _ExchangeRunning = false;
        const string WWW_ADDRESS = "WWWAddress";
        bool _Visible = false;
        string brokenRestrictions = string.Empty;
        /// <summary>
        /// Finish state copied from the form before disposal, so it stays readable after
        /// exchangeForm is null.
        /// </summary>
        EnumFinishState exchangeFormfinishState;
        DataTable _errorTable = null;
        System.Exception _lastError = null; // posledni vyvolana vyjimka
        string _lastMessage = string.Empty; // posledni zprava
        string _lastPhase = "initialization"; // posledni cinnost
        /// <summary>
        /// Set only in ExchangeCompleted from the form's ProtocolPath; while it is null, Run skips
        /// the copy because File.Exists returns false for null.
        /// </summary>
        string _ProtocolPath = null; // cesta k aktualnimu zaznamu vymeny pro stazeni k uzivateli
        /// <summary>
        /// Action list from OnActionsCreated, used to turn raw progress reports into named actions;
        /// it is null until that event arrives.
        /// </summary>
        ActionInfoList _ExchangerActions = null;

        public TransferStatus Status
        {
            get { return status; }
        }

        public bool ExchangeRunning
        {
            get { return _ExchangeRunning; }
            set { _ExchangeRunning = value; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        public string Message
        {
            get { return _lastMessage; }
        }

        public string LastPhase
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        /// <summary>
        /// File name only, not the full path, of the protocol copy made by Run; it is left
        /// unchanged when there is no protocol file.
        /// </summary>
        public String ResultContext { get; set; }

        public System.Exception LastException
        {
            get { return _lastError; }
        }

        public RefreshOrdersTask()
        {
        }

        /// <summary>
        /// The infrastructure is stored even when unusable; only the return value says whether it
        /// and its BusinessCore are present, and PrepareExchangeForm later dereferences it without
        /// checks.
        /// </summary>
        public bool Init(TaskInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            return infrastructure != null && infrastructure.BusinessCore != null;
        }

        public TaskRunResultEnum Run(string taskName, Quaretix.InShop.Modules.Scheduler.TaskBase task)
        {
            // Delegates with RunID 0 and no scheduled task.
            return Run(taskName, task, 0, null);
        }

        public TaskRunResultEnum Run(string taskName, Quaretix.InShop.Modules.Scheduler.TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange = new Quaretix.InShop.Designer.Modules.Exchange.PreExchange();
            // ReadSettingForAutoSync assigns this same value again before preparing the exchange.
            preExchange.SyncAgend = 18;
            StartExchange(preExchange);

            // RunActionAsync returns at once and completion arrives through form events, so this
            // loop sleeps 100 ms and calls DoEvents to let them be dispatched. If the settings
            // check failed, the flag was never set and the loop is skipped.
            while (ExchangeRunning)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            // _ProtocolPath is known only after a completed exchange.
            if (File.Exists(_ProtocolPath))
            {
                // Target is an InShop4 subfolder under the user's Personal (documents) folder,
                // created on first use.
                String protocolDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InShop4" + Path.DirectorySeparatorChar + "Datové výměny");
                if (!Directory.Exists(protocolDir))
                {
                    Directory.CreateDirectory(protocolDir);
                }

                String fileTimeStamp = getTimeStamp();
                String fixit = String.Empty;
                int ii = 0;
                // The name is the protocol's base name, a dash, the timestamp and ".xml"; fixit
                // starts empty.
                String protocolFileName = Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" +
                                          fileTimeStamp + fixit + ".xml";
                String protocolFile = Path.Combine(protocolDir, protocolFileName);
                // Two runs within one second share a timestamp, so each clash appends "-1", "-2"
                // and so on; for example, if ExchangeProtocol-<stamp>.xml is taken,
                // ExchangeProtocol-<stamp>-1.xml is tried next.
                while (File.Exists(protocolFile))
                {
                    ii++;
                    fixit = "-" + ii;
                    protocolFileName = Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" + fileTimeStamp + fixit + ".xml";
                    protocolFile = Path.Combine(protocolDir, protocolFileName);
                }

                // The copy does not collide with an existing file, because the loop above found an
                // unused name.
                File.Copy(_ProtocolPath, protocolFile);
                this.ResultContext = protocolFileName;
            }

            return getTaskResult(Status);
        }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        /// <summary>
        /// Acts only while a form exists; the result still arrives through ExchangeCompleted, which
        /// ends Run's wait.
        /// </summary>
        public void Stop()
        {
            if (exchangeForm != null) exchangeForm.ExchangeClientControl.StopExchange();
        }

        private String getTimeStamp()
        {
            // Uses local time with second resolution, and hyphens only, so the value fits in a
            // file name.
            return DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss");
        }

        private void StartExchange( Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange )
        {
            // The running flag has not been set yet, so Run skips its wait and getTaskResult
            // reports FAILED.
            if (!CheckCommunicationSettings())
            {
                status = TransferStatus.finishedWithError; // slouzi pro updateMessages
                return;
            }

            status = TransferStatus.running;
            try
            {
                // It is true here, so the form is minimised, error dialogs are suppressed, and
                // PrepareExchangeForm takes its settings from ReadSettingForAutoSync.
                bool AutoSync = true;
                _lastPhase = "PrepareExchangeForm";
                PrepareExchangeForm(AutoSync, preExchange);

                try
                {
                    // Sets the flag before the exchange starts; the catch blocks below reset it,
                    // otherwise Run's loop would keep waiting.
                    ExchangeInit();
                    if (AutoSync)
                    {
                        exchangeForm.WindowState = FormWindowState.Minimized;
                        exchangeForm.ExchangeClientControl.SuppressErrorMessage = true;
                    }
                    else
                    {
                        exchangeForm.WindowState = FormWindowState.Normal;
                        exchangeForm.ExchangeClientControl.Dock = DockStyle.Fill;
                        exchangeForm.Refresh();
                    }

                    exchangeForm.ExchangeClientControl.ConfigManager = infrastructure.ConfigManager;

                    if (_Visible) exchangeForm.Show();
                    // The event handlers were attached in PrepareExchangeForm before this start,
                    // so completion and errors reach this class.
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning rERunning)
                {
                    // Another exchange is reported as running remotely: the form is torn down and
                    // the flag cleared, so Run stops waiting and reports FAILED.
                    DisposeExchangeForm();

                    _ExchangeRunning = false;
                    _lastError = rERunning;
                    status = TransferStatus.finishedWithError; // slouzi pro updateMessages
                }
            }
            catch (ELocalExchangeRunning lERunning)
            {
                // Same cleanup for a local clash, which can also come from PrepareExchangeForm
                // before ExchangeInit set the flag.
                DisposeExchangeForm();
                _ExchangeRunning = false;
                _lastError = lERunning;
                status = TransferStatus.finishedWithError; // slouzi pro updateMessages
            }
        }

        public bool CheckCommunicationSettings()
        {
            // The value is true here, and StartExchange reads true as the settings being usable.
            bool brokenRestriction = true;

            return brokenRestriction;
        }

        /// <summary>
        /// A successful run is stored as willRestart, so it maps to SUCCESS; a run with warnings
        /// counts as FAILED, the same as an error.
        /// </summary>
        private static TaskRunResultEnum getTaskResult(TransferStatus status)
        {
            // Statuses without a case, such as running or communicationInterruptedByUser (set on a
            // user cancel), fall to NOT_SET.
            switch (status)
            {
                case TransferStatus.willRestart: return TaskRunResultEnum.SUCCESS;
                case TransferStatus.finishedWithError: return TaskRunResultEnum.FAILED;
                case TransferStatus.cancelled: return TaskRunResultEnum.CANCELLED;
                case TransferStatus.none: return TaskRunResultEnum.NOT_SET;
                case TransferStatus.expectationStarting: return TaskRunResultEnum.UNKNOWN;
                case TransferStatus.finishedWithWarnings: return TaskRunResultEnum.FAILED;
                case TransferStatus.serverMaintenanceInterruptedByUser: return TaskRunResultEnum.CANCELLED;
                default: return TaskRunResultEnum.NOT_SET;
            }
        }


        private void PrepareExchangeForm(bool AutoSync, Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange)
        {
            // InstanceInfo.Infrastructure is static shared state; DisposeExchangeForm disposes it
            // and sets it to null.
            DesignerInfrastructure designerInfrastructure = this.infrastructure.createDesignerInfrastructure();
            InstanceInfo.Infrastructure = designerInfrastructure;
            exchangeForm = new Exchange.ExchangeForm(designerInfrastructure);
            exchangeForm.Infrastructure = designerInfrastructure;
            // Completion, import errors, progress and the action list arrive through these
            // handlers.
            exchangeForm.ExchangeClientControl.OnCompletedAction += ExchangeCompleted;
            exchangeForm.ExchangeClientControl.OnSyncImportError += ExchangeError;
            exchangeForm.ExchangeClientControl.OnProgressChanged += ExchangeClientControl_OnProgressChanged;
            exchangeForm.ExchangeClientControl.OnActionsCreated += ExchangeClientControl_OnActionsCreated;

            String exchangeRootDir = Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "config");
            // Per-warehouse folder under LocalUser, created if missing; the control writes
            // ExchangeProtocol.xml there, and Run copies it later.
            String protocolDir = Path.Combine(infrastructure.DesignerPaths.LocalUser, infrastructure.WarehouseId.ToString());
            if (!System.IO.Directory.Exists(protocolDir)) System.IO.Directory.CreateDirectory(protocolDir);
            exchangeForm.ExchangeClientControl.ProtocolPath = System.IO.Path.Combine(protocolDir, "ExchangeProtocol.xml");
            // Both branches set ExchangeDir to ApplicationRoot\ExchangeClient; they differ only in
            // which prepare call fills the PreExchange.
            if (AutoSync)
                preExchange = ReadSettingForAutoSync(preExchange);
            else
            {
                preExchange.ExchangeDir = Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
                preExchange.PrepareExchange( infrastructure.WarehouseId.ToString() );
            }
            exchangeForm.ExchangeClientControl.SendNewsLetter = false;
            exchangeForm.ExchangeClientControl.ShowMailingPreview = false;

            // Templates, method, mode and type are read from the PreExchange after it was prepared
            // above.
            exchangeForm.ExchangeClientControl.ImportXmlSchema = preExchange.ImportTemplate;
            exchangeForm.ExchangeClientControl.ExportXmlSchema = preExchange.ExportTemplate;
            exchangeForm.ExchangeClientControl.ExchangeMethod = preExchange.ExchangeMethod;
            exchangeForm.ExchangeClientControl.ExchangeMode = preExchange.ExchangeMode;
            exchangeForm.ExchangeClientControl.ExchangeType = preExchange.ExchangeType;
            exchangeForm.ExchangeClientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
            exchangeForm.ExchangeClientControl.WithFiles = false;

            switch (preExchange.ExchangeMethod)
            {
                case EnumExchangeMethod.FTPmethod:
                    break;
                case EnumExchangeMethod.FTPSxmethod:
                    break;
                case EnumExchangeMethod.ZoneresOLinemethod:
                    break;
            }
        }

        void ExchangeClientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // With no subscriber, nothing is forwarded and _lastPhase keeps its earlier value.
            if (OnProgress != null)
            {
                if (_ExchangerActions != null)
                {
                    // A match needs the action list from OnActionsCreated; without a list, or with
                    // no match, the original arguments are passed through unchanged.
                    Quaretix.InShop.DataExchange.MainExchanger.ActionInfo ai = ActionsHelper.findActionInfo(_ExchangerActions, e);
                    if (ai != null)
                    {
                        // jeste mam raw cislo akce
                        ActionInfo info = ActionsHelper.getActionInfo(_ExchangerActions, ai);
                        // takze si prevedu na nazev
                        if (info != null) _lastPhase = info.Name;
                        // With a NextActionArgs state, the phase becomes "Name.Action", the
                        // action's name joined to the NextActionArgs action by a dot.
                        if (e.UserState is NextActionArgs) _lastPhase = _lastPhase + "." + (e.UserState as NextActionArgs).Action;

                        // Subscribers receive the resolved ActionInfo as UserState instead of the
                        // original state; if the lookup returned null, they get null and
                        // _lastPhase keeps its earlier value.
                        ProgressChangedEventArgs EAde = new ProgressChangedEventArgs(e.ProgressPercentage, info);
                        OnProgress(this, EAde);
                        return;
                    }
                    // asi provadim verify po siti -> posilam normalne
                }
                OnProgress(this, e);
            }
        }

        void ExchangeClientControl_OnActionsCreated(object sender, Quaretix.InShop.DataExchange.MainExchanger.ActionsCreatedEventArgs e)
        {
            // Stored before forwarding, and even when nobody listens, so later progress reports
            // can still be resolved.
            _ExchangerActions = e.Actions;
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }

        private void ExchangeError(DataTable ErrorTable)
        {
            // ExchangeCompleted later assigns status from its own result, so this value holds only
            // until completion.
            _errorTable = ErrorTable;
            status = TransferStatus.finishedWithError; // slouzi pro updateMessages
        }

        private void DisposeExchangeForm()
        {
            if (exchangeForm != null)
            {
                // save state
                exchangeFormfinishState = exchangeForm.finishState; // toto nastavim v exchangeCompleted

                // A form whose action is still running is kept unless it finished as cancelled;
                // exchangeForm then stays set.
                if ((exchangeForm.ExchangeClientControl.ActionRunning) && (exchangeForm.finishState != EnumFinishState.cancelled))
                {
                    // do not dispose yet
                }
                else
                {
                    try
                    {
                        // Errors from DeInitCore or Close are swallowed; the finally block still
                        // detaches the infrastructure, disposes the form and clears the field.
                        try
                        {
                            exchangeForm.ExchangeClientControl.DeInitCore("ExchangeTasks.RefreshOrdersTask.DisposeExchangeForm");
                            exchangeForm.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    finally
                    {
                        exchangeForm.Infrastructure = null;
                        exchangeForm.Dispose();
                        exchangeForm = null;
                    }
                }
            }
            // Runs even when the form is kept, disposing the shared infrastructure created in
            // PrepareExchangeForm.
            if (InstanceInfo.Infrastructure != null) InstanceInfo.Infrastructure.Dispose();
            InstanceInfo.Infrastructure = null;
        }

        private Quaretix.InShop.Designer.Modules.Exchange.PreExchange ReadSettingForAutoSync(Quaretix.InShop.Designer.Modules.Exchange.PreExchange preExchange)
        {
            string sectionName = string.Format( "Modules.{0}", "Settings" );
            // Returns the same object it was given, after preparing it for automatic sync with the
            // warehouse id.
            preExchange.SyncAgend = 18;
            preExchange.ExchangeDir = Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "ExchangeClient");
            preExchange.PrepareExchangeForAutoSync(infrastructure.WarehouseId.ToString());
            return preExchange;
        }

        // **********************************************************************
        private void ExchangeCompleted(ResultData Args)
        {
            // Args.Result chooses the status: success gives willRestart, then SUCCESS;
            // successWithErrors gives finishedWithWarnings, then FAILED; verifyFailed gives
            // cancelled, then CANCELLED.
            _lastError = Args.Error;
            _lastPhase = Args.Phase; // pri neocekavane chybe je zde nejaka hodnota
            // If the form is already gone, nothing is recorded and the running flag keeps its
            // value.
            if (exchangeForm != null)
            {
                // DisposeExchangeForm tests finishState, so it must be set first; cancelled lets
                // the form be disposed even while an action is still running.
                exchangeForm.finishState = Args.Result; // set formstate before dispose

                // save state
                exchangeFormfinishState = exchangeForm.finishState;
                // Read now, because the form is disposed below.
                _ProtocolPath = exchangeForm.ExchangeClientControl.ProtocolPath;
                EnumExchangeMethod method;

                switch (Args.Result)
                {
                    // ******************** cancel
                    case EnumFinishState.cancelled:
                        try
                        {
                            lastTransferStatus = TransferStatus.communicationInterruptedByUser;
                            _ExchangeRunning = false;
                        }
                        catch (System.Exception ex)
                        {
                            ProtocolSender.Instance.LogException(ex);
                        }
                        break;
                    // ******************** error
                    case EnumFinishState.error:
                    // Any finish state without its own case counts as an error.
                    default:
                        lastTransferStatus = TransferStatus.finishedWithError; // slouzi pro updateMessages
                        break;
                    // ******************** success
                    case EnumFinishState.success:
                        // Success is stored as willRestart, which getTaskResult turns into SUCCESS.
                        lastTransferStatus = TransferStatus.willRestart; // slouzi pro updateMessages
                        break;
                    // ******************** successWithErrors
                    case EnumFinishState.successWithErrors:
                        lastTransferStatus = TransferStatus.finishedWithWarnings; // slouzi pro updateMessages
                        break;
                    // ******************** userAbort
                    case EnumFinishState.serverMaintenanceInterrupted:
                        lastTransferStatus = TransferStatus.serverMaintenanceInterruptedByUser;
                        break;
                    // ******************** verifyFailed
                    case EnumFinishState.verifyFailed:
                        lastTransferStatus = TransferStatus.cancelled; // slouzi pro updateMessages
                        break;
                } // switch

                // Read before DisposeExchangeForm sets exchangeForm to null.
                method = exchangeForm.ExchangeClientControl.ExchangeMethod;
                DisposeExchangeForm();

                if ((method == EnumExchangeMethod.FTPmethod || method == EnumExchangeMethod.FTPSxmethod))
                {
                    var tpl = new { Success = lastTransferStatus == TransferStatus.willRestart, PhaseFinished = lastTransferStatus == TransferStatus.communicationInterruptedByUser };
                }

                // status is assigned before the flag is cleared, so when Run's loop ends it maps
                // the final value.
                status = lastTransferStatus;
                ExchangeRunning = false;
            }
        }


        internal void ExchangeInit()
        {
            // Run's wait loop polls this flag until the exchange completes.
            _ExchangeRunning = true;
        }

        // *****************************************************
        internal void CheckExchange()
        {
            // Pokud XmlController.importRunning == true, pak se spusteny export nesmi jit.
            if (_ExchangeRunning) throw new ELocalExchangeRunning(Quaretix.InShop.DataExchange.Texts.OtherStrings[1]);
        }
    }
}
