/*
 * Runs a data-exchange job as a scheduler task extension and blocks until it ends. Run builds a
 * per-run infrastructure, asks the subclass for an executor control and connector manager,
 * validates the task's ESTaskData, maps its flags into connector settings with SetupSetting,
 * starts the exchange and polls a running flag against a timeout. The control's events update
 * shared state (the action tree, last phase, error and result), and progress is re-expressed per
 * action before being forwarded through OnProgress. Misconfiguration gives MISCONFIGURED, other
 * exceptions FAILED, otherwise the result mapped from the finish state; the finally block detaches
 * handlers and disposes the control and infrastructure.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataExchange.DataConnectors;
using static Quaretix.InShop.DataExchange.MainExchanger;
using static Quaretix.InShop.DataExchange.ExchangeClientControl;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public abstract class BaseExchangeTask<TDCManager, TDCManagerSettings> : ITaskExtension
        where TDCManager : DataConnectorManager
        where TDCManagerSettings : DataConnectorSettings
    {
        protected string _lastMessage;
        protected Exception _lastError;
        protected string _lastPhase;
        /// <summary>
        /// Set true when Run starts and cleared by control_ExchangeCompleted or the general catch;
        /// Run's wait loop and Stop both read it.
        /// </summary>
        protected bool _exchangeRunning = false;
        /// <summary>
        /// Run's return value: reset to NOT_SET at the start of each run, then set by the
        /// completion handler or by a catch block.
        /// </summary>
        protected TaskRunResultEnum result;

        /// <summary>
        /// Action tree delivered by OnActionsCreated; until it is set the max-value handler ignores
        /// events and the progress handler forwards them unchanged.
        /// </summary>
        protected MainExchanger.ActionInfoList _ExchangerActions;

        /// <summary>
        /// Set while an exchange is running inside Run so Stop can reach the control; cleared in
        /// Run's finally block.
        /// </summary>
        protected IESExecutorControl<TDCManager> _control;

        protected TaskInfrastructure _infrastructure;

        protected TDCManager _DCManager;

        /// <summary>
        /// Prefix for the task-specific text keys built by getText.
        /// </summary>
        protected string _taskNameTextKey;

        protected BaseExchangeTask()
        { }


        public string Message
        {
            get
            {
                return _lastMessage;
            }
        }

        public string LastPhase
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        public Exception LastException
        {
            get
            {
                return _lastError;
            }
        }

        public string ResultContext { get; set; }

        /// <summary>
        /// Inicializuji před prvním spuštěním
        /// </summary>
        public bool Init(TaskInfrastructure infrastructure)
        {
            // Only stores the infrastructure; Run needs it to create the designer infrastructure,
            // and getMaxDuration and getText read its config and language managers.
            _infrastructure = infrastructure;
            return true;
        }

        /// <summary>
        /// Spustí úlohu
        /// </summary>
        /// <param name="task">Identifikace úlohy</param>
        /// <returns>Výsledek procedury</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // Uses RunID 0 and no scheduled task, so the invoke info falls back to the description
            // built from the task's settings.
            return Run(taskName, task, 0, null);
        }

        /// <summary>
        /// Spustí úlohu pro konkrétní spuštění úlohy
        /// </summary>
        /// <param name="task">Identifikace úlohy</param>
        /// <returns>Výsledek procedury</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            return Run(taskName, task, RunID, scheduledTask, null);
        }

        /// <summary>
        /// Spustí úlohu pro konkrétní spuštění úlohy
        /// </summary>
        /// <param name="task">Identifikace úlohy</param>
        /// <returns>Výsledek procedury</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask, TaskRunInfo taskRunInfo)
        {
            // Each run starts from NOT_SET and gets its own designer infrastructure, whose SQL
            // config is written to the static SqlSettingsProvider before the control is created.
            result = TaskRunResultEnum.NOT_SET;
            DesignerInfrastructure infr = _infrastructure.createDesignerInfrastructure();
            SqlSettingsProvider.SqlConfig = infr.SQLConfig;
            var control = createExecutorControl(infr);
            // Handlers are attached before the try so the finally block can detach them whatever
            // path the run takes.
            control.ExchangeCompleted += control_ExchangeCompleted;
            control.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(control_OnProgressChanged);
            control.OnActionsCreated += new EventHandler<MainExchanger.ActionsCreatedEventArgs>(control_OnActionsCreated);
            control.OnMaxActionValueSet += new EventHandler<MainExchanger.MaxActionValueSetEventArgs>(control_OnMaxActionValueSet);
            try
            {
                _exchangeRunning = true;
                TimeSpan maxDuration = getMaxDuration();

                ESTaskData setting = new ESTaskData(task);

                // The subclass creates the connector manager; it is kept in _DCManager and handed
                // to the control, whose GenerateConfig result is checked first.
                _DCManager = createConnectorManager(infr);

                control.ConnectorManager = _DCManager;

                control.Import = setting.Import;
                control.Export = setting.Export;

                ValidResult validresult = control.ConnectorManager.GenerateConfig();
                // Validation errors travel in the exception so the catch below can append each of
                // them to the message.
                if (!validresult.IsValid)
                {
                    throw new InvalidConfigurationException(getText("TaskParametersMissing", "Nejsou nastaveny potřebné parametry pro spojení s ES!"), validresult); // do resultu dat seznam chyb
                }

                _lastPhase = "checking task parameters";
                if (!setting.Import && !setting.Export)
                {
                    throw new InvalidConfigurationException(getText("NoActionSelected", "Není zvolena žádná akce")); // neni, nelze spustit
                }

                // Str2 must be non-empty as well, or the run ends MISCONFIGURED before anything is
                // started.
                if (string.IsNullOrEmpty(setting.Str2))
                {
                    throw new InvalidConfigurationException(getText("NoAgendaSelected", "Není zvolena žádná agenda")); // neni, nelze spustit
                }


                _lastPhase = "setup ConnectorManager settings";

                // The subclass's settings object receives the import/export flags derived from the
                // task data.
                SetupSetting(getSettings(), setting);

                // Without a scheduled task (the shorter overloads pass null) the run has no task id
                // and is described by the task's settings.
                control.InvokeInfo = scheduledTask != null
                    ? new ExchangeInvokeInfo(scheduledTask.IDScheduledTask, RunID, getTaskDescription(scheduledTask))
                    : new ExchangeInvokeInfo(0, RunID, ExchangeTasksModule.getTaskDescription(task, _infrastructure.LanguageManager));

                _lastPhase = "running";
                // _control is published just before starting, so Stop has nothing to stop until
                // this point.
                _control = control;
                control.StartExchange(true);

                // maxEnd records when waiting starts, so dt below is the elapsed time; with the
                // default 12 hours the exchange is stopped once it has waited longer than that.
                DateTime maxEnd = DateTime.Now;

                // Polls every 100 ms and processes pending window messages while waiting; the loop
                // ends when control_ExchangeCompleted clears _exchangeRunning.
                while (_exchangeRunning)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();

                    TimeSpan dt = DateTime.Now - maxEnd;

                    if (dt > maxDuration)
                    {
                        // timeout
                        control.StopExchange();
                        // The restart flag is set on the caller's run info before the
                        // TimeoutException, which the general catch turns into FAILED.
                        if (taskRunInfo != null)
                        {
                            taskRunInfo.bNeedSchedulerRestart = true;
                        }
                        throw new System.TimeoutException("Too long exchange task executing.");
                    }
                }

                // Reached only after a normal completion: ResultContext becomes the last path
                // segment of the control's log folder.
                ResultContext = Path.GetFileName(control.LogFolder);
            }
            catch (InvalidConfigurationException valEx)
            {
                // Error lines are joined with newlines after the message, e.g. message M with
                // errors A and B becomes "M\nA\nB", and the original exception is kept as the
                // inner one.
                _lastError = valEx;
                if ((valEx.ValidResult != null) && (valEx.ValidResult.Count > 0))
                {
                    String message = valEx.Message;
                    foreach (String s in valEx.ValidResult)
                    {
                        message = message + "\n" + s;
                    }
                    _lastError = new Exception(message, valEx);
                }
                result = TaskRunResultEnum.MISCONFIGURED;
            }
            catch (Exception ex)
            {
                _lastError = ex;
                result = TaskRunResultEnum.FAILED;
                _exchangeRunning = false;
            }
            finally
            {
                // Detaching before disposal stops late events from touching this instance's state,
                // and clearing _control makes Stop a no-op after the run.
                control.ExchangeCompleted -= control_ExchangeCompleted;
                control.OnProgressChanged -= control_OnProgressChanged;
                control.OnActionsCreated -= control_OnActionsCreated;
                control.OnMaxActionValueSet -= control_OnMaxActionValueSet;
                _control = null;
                disposeExecutorControl(control);
                if (infr != null)
                    infr.Dispose();
                infr = null;
            }
            return result;
        }

        /// <summary>
        /// Zastaví právě prováděnou úlohu
        /// </summary>
        public void Stop()
        {
            // Stopping needs both a published control and a running exchange.
            if ((_control != null) && _exchangeRunning)
                _control.StopExchange();
        }

        /// <summary>
        /// Receives progress re-expressed per action, with an ActionInfo copy as user state when
        /// the action can be resolved.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> OnProgress;

        public event EventHandler<MainExchanger.ActionsCreatedEventArgs> OnActionsCreated;


        /// <summary>
        /// Subclasses supply the settings object, the executor control (disposed by Run in its
        /// finally block) and the connector manager.
        /// </summary>
        protected abstract TDCManagerSettings getSettings();

        protected abstract IESExecutorControl<TDCManager> createExecutorControl(DesignerInfrastructure infrastructure);

        protected abstract void disposeExecutorControl(IESExecutorControl<TDCManager> ctrl);

        protected abstract TDCManager createConnectorManager(DesignerInfrastructure infrastructure);


        /// <summary>
        /// Nacte maximalni timeout pro provedeni tohoto tasku z nastaveni
        /// </summary>
        private TimeSpan getMaxDuration()
        {
            // Defaults to 12 hours. A configured Scheduler/Timeout value is read first as a number
            // of hours, e.g. "1.5" gives 90 minutes, then as a TimeSpan string, e.g. "02:30:00"
            // gives two and a half hours.
            TimeSpan maxDuration = TimeSpan.FromHours(12);
            if ((_infrastructure != null) && (_infrastructure.ConfigManager != null))
            {
                string val = _infrastructure.ConfigManager.ReadValue("Scheduler", "Timeout");
                if (!string.IsNullOrEmpty(val))
                {
                    double hours;
                    if (double.TryParse(val, out hours))
                    {
                        return TimeSpan.FromHours(hours);
                    }

                    if (TimeSpan.TryParse(val, out maxDuration))
                        return maxDuration;
                }
            }
            return maxDuration;
        }

        private string getText(string key, string def)
        {
            string val = null;
            if ((_infrastructure != null) && (_infrastructure.LanguageManager != null))
            {
                // The task-specific key is tried first, then the bare key, then the given default;
                // with a null prefix the first key becomes ".NoActionSelected".
                val = _infrastructure.LanguageManager.GetString("ScheduledTasks", _taskNameTextKey + "." + key);
                if (string.IsNullOrEmpty(val))
                    val = _infrastructure.LanguageManager.GetString("ScheduledTasks", key ?? "");
                if (string.IsNullOrEmpty(val))
                    return def;
                else
                    return val;
            }
            else
                return def;
        }

        private string getTaskDescription(ScheduledTask scheduledTask)
        {
            // A named scheduled task is described by its name; otherwise the description is built
            // from its task settings.
            if (!string.IsNullOrEmpty(scheduledTask.Name))
                return scheduledTask.Name;
            return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
        }

        #region Process OnProgress
        /// <summary>
        /// Setup setting exchanger
        /// </summary>
        /// <param name="Settings">Settings template</param>
        /// <param name="ESTaskSetting">Task settings</param>
        internal void SetupSetting(TDCManagerSettings Settings, ESTaskData ESTaskSetting)
        {
            // Each entity flag is the entity switch combined with a direction, and OnlyChange
            // splits it into a Changes or an All variant, e.g. Orders, Export and OnlyChange set
            // give ExportOrders and ExportOrdersChanges true and ExportOrdersAll false. The single
            // & on bools gives the same value as &&.
            bool bOnlyChange = ESTaskSetting.OnlyChange;
            Settings.ExportOrders = ESTaskSetting.Orders && ESTaskSetting.Export;
            Settings.ExportOrdersChanges = Settings.ExportOrders & bOnlyChange;
            Settings.ExportOrdersAll = Settings.ExportOrders && !bOnlyChange;
            Settings.ImportOrders = ESTaskSetting.Orders && ESTaskSetting.Import;
            Settings.ImportOrdersChanges = Settings.ImportOrders & bOnlyChange;
            Settings.ImportOrdersAll = Settings.ImportOrders && !bOnlyChange;
            Settings.ImportAccounts = ESTaskSetting.Customers && ESTaskSetting.Import;
            Settings.ImportAccountsChanges = Settings.ImportAccounts & bOnlyChange;
            Settings.ImportAccountsAll = Settings.ImportAccounts && !bOnlyChange;
            Settings.ExportAccounts = ESTaskSetting.Customers && ESTaskSetting.Export;
            Settings.ExportAccountsChanges = Settings.ExportAccounts & bOnlyChange;
            Settings.ExportAccountsAll = Settings.ExportAccounts && !bOnlyChange;
            Settings.ImportProducts = ESTaskSetting.Catalog && ESTaskSetting.Import;
            Settings.ImportProductsChanges = Settings.ImportProducts & bOnlyChange;
            Settings.ImportProductsAll = Settings.ImportProducts && !bOnlyChange;
            // ImportImages and the mirror flag follow WithFiles and Mode alone, independent of the
            // Import switch.
            Settings.ImportImages = ESTaskSetting.WithFiles;
            Settings.ImportProductsMirror = (ESTaskSetting.Mode == Mode.AllMirror || ESTaskSetting.Mode == Mode.OnlyChangeMirror);
            Settings.ImportStore = ESTaskSetting.Store && ESTaskSetting.Import;
            if (Settings.ImportStore) Settings.ImportProducts = true; //potrebne nacist aktualni produkty, jinak hazi exception v Import.ImportProductsStore
            Settings.SynchronizeBeforeExport = true; //preventivni reseni dvojich vazeb, naimportuji novy produkt, ktery se nasmruje proti existujici vazbe
            Settings.AfterImportSendToServer = true;   //kvuli exportu seznamu produktu, ktery se po importu odesle na server
        }

        /// <summary>
        /// Only ErrorLastUpdate maps to FINISHEDWITHERROR. Unlisted states give NOT_SET.
        /// </summary>
        private TaskRunResultEnum getTaskResultFromFinishState(EnumFinishState state)
        {
            // ErrorExchange, ErrorHTTPConnection and SoftError count as FAILED; Success and
            // SuccessOnServer count as SUCCESS.
            switch (state)
            {
                case EnumFinishState.ErrorExchange:
                    return TaskRunResultEnum.FAILED;
                case EnumFinishState.ErrorHTTPConnection:
                    return TaskRunResultEnum.FAILED;
                case EnumFinishState.ErrorLastUpdate:
                    return TaskRunResultEnum.FINISHEDWITHERROR;
                case EnumFinishState.SoftError:
                    return TaskRunResultEnum.FAILED;
                case EnumFinishState.Success:
                    return TaskRunResultEnum.SUCCESS;
                case EnumFinishState.SuccessOnServer:
                    return TaskRunResultEnum.SUCCESS;
            }
            return TaskRunResultEnum.NOT_SET;
        }

        private void control_ExchangeCompleted(ResultData Args)
        {

            // Copies the finish phase, error and mapped result into the shared fields, then clears
            // the flag that ends Run's wait loop.
            _lastPhase = Args.Phase;
            _lastError = Args.Error;
            result = getTaskResultFromFinishState(Args.Result);
            _exchangeRunning = false;
        }

        private void control_OnMaxActionValueSet(object sender, MainExchanger.MaxActionValueSetEventArgs e)
        {
            if (_ExchangerActions != null)
            {
                MainExchanger.ActionInfo ai = _ExchangerActions.FindGuidDeep(e.GuidAction);
                // A positive maximum is kept once set, so only an action whose maximum is still
                // zero or negative takes the value from the event.
                if ((ai != null) && (ai.MaxValue <= 0))
                {
                    ai.MaxValue = e.MaxValue;
                }
            }
        }

        private void control_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Nothing is done without subscribers. When the action can be resolved, a new event is
            // raised with a recomputed percentage and the action copy as user state; otherwise the
            // original event is forwarded.
            if (OnProgress != null)
            {
                if (_ExchangerActions != null)
                {
                    MainExchanger.ActionInfo action = ActionsHelper.findActionInfo(_ExchangerActions, e);
                    if (action != null)
                    {
                        ActionInfo actInfo = ActionsHelper.getActionInfo(_ExchangerActions, action);
                        if (actInfo != null)
                            _lastPhase = actInfo.Name;

                        int progressPerc = e.ProgressPercentage;

                        // MaxValue -1 is filled from Init or Next args. The else-if chain hangs on
                        // the Next test, so preloading and progress args are still handled when
                        // that test fails.
                        if ((action.MaxValue == -1) && e.UserState is InitActionArgs)
                        {
                            action.MaxValue = (e.UserState as InitActionArgs).MaxValue;
                        }
                        if ((action.MaxValue == -1) && e.UserState is NextActionArgs)
                        {
                            action.MaxValue = (e.UserState as NextActionArgs).MaxActionValue;
                            _lastPhase += "." + (e.UserState as NextActionArgs).Action;
                        }
                        else if (e.UserState is ProgressPreloadingActionArgs)
                        {
                            ProgressPreloadingActionArgs pargs = e.UserState as ProgressPreloadingActionArgs;
                            if (pargs.MaxCount > 0)
                            {
                                // Preloading progress uses the event's own count: position 3 of 8
                                // gives 37.5, which Math.Round's default to-even rounding makes
                                // 38.
                                var perc = (100.0 * pargs.Position) / pargs.MaxCount;
                                progressPerc = (int)(Math.Round(perc));
                                _lastPhase += ".preloading";
                            }
                        }
                        else if (e.UserState is ProgressActionArgs)
                        {
                            ProgressActionArgs pargs = e.UserState as ProgressActionArgs;

                            if (action.MaxValue > 0)
                            {
                                // Position 25 with MaxValue 200 gives 12.5, rounded to even as 12;
                                // without a positive maximum the incoming percentage is kept.
                                var perc = (100.0 * pargs.Position) / action.MaxValue;
                                progressPerc = (int)(Math.Round(perc));
                            }
                        }


                        ProgressChangedEventArgs progArgs = new ProgressChangedEventArgs(progressPerc, actInfo);
                        OnProgress(this, progArgs);
                        return;
                    }
                }
                OnProgress(this, e);
            }
        }

        private void control_OnActionsCreated(object sender, MainExchanger.ActionsCreatedEventArgs e)
        {
            // The stored tree is what the progress and max-value handlers search; the event is
            // then forwarded to this task's subscribers.
            _ExchangerActions = e.Actions;
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }

        #endregion

    }
}
