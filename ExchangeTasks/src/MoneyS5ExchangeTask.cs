/*
 * Scheduler task that runs a MoneyS5 exchange and blocks until it finishes. Run builds a designer
 * infrastructure, applies its SQL configuration and creates a MoneyS5ExchangeForm that it
 * subscribes to. It then starts the exchange and waits in a loop that pumps messages until
 * form_ExchangeCompleted clears _exchangeRunning. The result comes from the finish state, or is
 * CANCELLED for configuration errors and FAILED for other exceptions. Progress events are turned
 * into per-action percentages using the action list received through OnActionsCreated.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class MoneyS5ExchangeTask : IExchangeTask, ITask
    {
        private string _lastMessage;
        
        public string Message
        {
            get 
            {
                return _lastMessage;
            }
        }

        private Exception _lastError;
        public Exception LastException
        {
            get { return _lastError; }
        }

        private System.Collections.Generic.List<Exception> _errorsTable;

        private string _lastPhase;
        public string LastPhase
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        public string ResultContext { get; set; }

        private MoneyS5ExchangeForm form;

        /// <summary>
        /// The action tree from the latest OnActionsCreated. Until it arrives, progress events are
        /// passed on unchanged.
        /// </summary>
        private ActionInfoList _ExchangerActions;
  
        private TaskInfrastructure _infrastructure;

        /// <summary>
        /// Must be called before Run, which dereferences _infrastructure straight away.
        /// </summary>
        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return true;
        }

        public event System.EventHandler<ProgressChangedEventArgs> OnProgress;

        public void Stop()
        {
            if (form != null)
            {
                form.StopExchange();
            }
        }

        private bool _exchangeRunning = false;
        /// <summary>
        /// Set by form_ExchangeCompleted or by the catch blocks in Run. Run returns whatever value
        /// it holds at the end.
        /// </summary>
        private TaskRunResultEnum result = TaskRunResultEnum.NOT_SET;

        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // A run without a scheduled task uses RunID 0.
            return Run(taskName, task, 0, null);
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {            
            var infra = _infrastructure.createDesignerInfrastructure();
            // Applied before the form and its connector manager are created.
            Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = infra.SQLConfig;

            form = new MoneyS5ExchangeForm(infra);
            form.ExchangeCompleted += new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(form_ExchangeCompleted);
            form.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(form_OnProgressChanged);
            form.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(form_OnActionsCreated);
            form.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(form_OnMaxActionValueSet);

            try
            {
                // Set before StartExchange. If completion is raised while the exchange is
                // starting, the flag is already false and the loop below is skipped.
                _exchangeRunning = true;
                ESTaskData settings = new ESTaskData(task);
                // Without a scheduled task (the two-argument Run) the run has no task id and is
                // described by the task's settings.
                ExchangeInvokeInfo invokeInfo = scheduledTask != null
                    ? new ExchangeInvokeInfo(scheduledTask.IDScheduledTask, RunID, getTaskDescription(scheduledTask))
                    : new ExchangeInvokeInfo(0, RunID, ExchangeTasksModule.getTaskDescription(task, _infrastructure.LanguageManager));

                form.StartExchange(settings, invokeInfo);
                // Application.DoEvents lets queued events, including completion, reach their
                // handlers on this thread, and the 100 ms sleep limits CPU use. The loop ends only
                // when form_ExchangeCompleted runs.
                while (_exchangeRunning)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }

                // An error reported at completion takes precedence; the form's LastError is used
                // only when none was reported.
                if (_lastError == null)
                    _lastError = form.LastError;
                
                // Keeps only the last path segment, so a log folder ending in "logs\run42" gives
                // "run42".
                ResultContext = Path.GetFileName(form.LogFolder);
            }
            catch (InvalidConfigurationException icexc)
            {                
                _lastError = icexc;
                _lastPhase = form.LastPhase;
                // Appends each validation item on its own line. A message "M" with items a and b
                // becomes "M\na\nb", wrapped in a new exception that keeps the original as its
                // inner exception.
                if (icexc.ValidResult != null && icexc.ValidResult.Count > 0)
                {
                    string str = icexc.Message;
                    foreach (var s in icexc.ValidResult)
                    {
                        str += "\n" + s;
                    }
                    _lastError = new Exception(str, icexc);
                }
                // Configuration problems count as a cancelled run; any other exception counts as a
                // failure.
                result = TaskRunResultEnum.CANCELLED;
            }
            catch (Exception exc)
            {
                _lastError = exc;
                _lastPhase = form.LastPhase;
                result = TaskRunResultEnum.FAILED;
            }
            finally
            {
                // Runs on success and on failure. The infrastructure created at the start of Run
                // is disposed, and so is the form.
                infra.Dispose();
                infra = null;

                if (form != null)
                    form.Dispose();
            }

            return result;
        }

        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        void form_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (_ExchangerActions != null)
            {
                Quaretix.InShop.DataExchange.MainExchanger.ActionInfo ai = _ExchangerActions.FindGuidDeep(e.GuidAction);
                // Only a MaxValue of 0 or less is replaced, so a positive value set earlier is
                // kept.
                if (ai != null && !(ai.MaxValue > 0))//pokud je jiz nastaveno na akci
                {
                    ai.MaxValue = e.MaxValue;
                }
            }
        }

        /// <summary>
        /// Does nothing without subscribers. When the event maps to a known action, it computes a
        /// percentage, raises a new event whose UserState is the matching ActionInfo and returns.
        /// Otherwise the original event is forwarded.
        /// </summary>
        void form_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgress != null)
            {
                if (_ExchangerActions != null)
                {
                    Quaretix.InShop.DataExchange.MainExchanger.ActionInfo ai = ActionsHelper.findActionInfo(_ExchangerActions, e);
                    if (ai != null)
                    {
                        ActionInfo dcai = ActionsHelper.getActionInfo(_ExchangerActions, ai);
                        if (dcai != null) _lastPhase = dcai.Name;
                        int percent = e.ProgressPercentage;

                        // This check stands on its own, so the chain below is still evaluated
                        // after it.
                        if (ai.MaxValue == -1 && e.UserState is InitActionArgs)
                        {
                            //pokud je action jiz spusten (tzn. nastavuji se mu MaxValue na action) - aktualizuj MaxValue pokud predtim nebylo nastaveno
                            ai.MaxValue = ((InitActionArgs)e.UserState).MaxValue;
                        }
                        if (ai.MaxValue == -1 && e.UserState is NextActionArgs)
                        {
                            //pokud je action jiz spusten (tzn. nastavuji se mu MaxValue na action) - aktualizuj MaxValue pokud predtim nebylo nastaveno
                            ai.MaxValue = ((NextActionArgs)e.UserState).MaxActionValue;
                        }
                        else if (e.UserState is ProgressPreloadingActionArgs)
                        {
                            ProgressPreloadingActionArgs pargs = e.UserState as ProgressPreloadingActionArgs;

                            if (pargs.MaxCount > 0)
                            {
                                // For example, Position 25 of MaxCount 200 gives 12.5. Math.Round
                                // uses banker's rounding by default, so the result is 12, and
                                // ".preloading" is added to the phase name.
                                double per = 100.0 * pargs.Position / pargs.MaxCount;
                                percent = (int)System.Math.Round(per);
                                _lastPhase += ".preloading";
                            }
                        }
                        else if (e.UserState is Quaretix.InShop.DataExchange.MainExchanger.ProgressActionArgs)
                        {
                            Quaretix.InShop.DataExchange.MainExchanger.ProgressActionArgs pargs = e.UserState as Quaretix.InShop.DataExchange.MainExchanger.ProgressActionArgs;
                            if (ai.MaxValue > 0)
                            {
                                // Position 30 with MaxValue 120 gives 25. With no positive
                                // MaxValue, the incoming percentage is kept.
                                double per = 100.0 * pargs.Position / ai.MaxValue;
                                percent = (int)System.Math.Round(per);
                            }
                        }

                        System.ComponentModel.ProgressChangedEventArgs args = new System.ComponentModel.ProgressChangedEventArgs(percent, dcai);
                        OnProgress(this, args);

                        return;
                    }
                }

                OnProgress(this, e);
            }
        }

        void form_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            // Stored before forwarding, so later progress events can be mapped against this list.
            _ExchangerActions = e.Actions;
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }

        private string getTaskDescription(ScheduledTask scheduledTask)
        {
            // The scheduled task's own name wins; the generated description is used only when the
            // name is empty.
            if (!string.IsNullOrEmpty(scheduledTask.Name))
                return scheduledTask.Name;
            else
                return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
        }
        
        private void form_ExchangeCompleted(ResultData Args)
        {
            result = getTaskResultFromFinishState(Args.Result);
            _lastError = Args.Error;
            _errorsTable = Args.Errors;
            _lastPhase = Args.Phase;
            // Cleared last, so the waiting loop in Run sees the result, error and phase already
            // stored.
            _exchangeRunning = false;
        }

        /// <summary>
        /// Error, ErrorSendToServer and NeedDecesion count as errors, and SuccessReload as a
        /// warning. Any other state gives NOT_SET.
        /// </summary>
        private TaskRunResultEnum getTaskResultFromFinishState(EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.Error: return TaskRunResultEnum.FAILED;
                case EnumFinishState.ErrorSendToServer: return TaskRunResultEnum.FAILED;
                case EnumFinishState.Ignored: return TaskRunResultEnum.UNKNOWN;
                case EnumFinishState.NeedDecesion: return TaskRunResultEnum.FAILED;
                case EnumFinishState.SuccessClose: return TaskRunResultEnum.SUCCESS;
                case EnumFinishState.SuccessReload: return TaskRunResultEnum.FINISHEDWITHERROR;
                default: return TaskRunResultEnum.NOT_SET;
            }
        }
    }
}
