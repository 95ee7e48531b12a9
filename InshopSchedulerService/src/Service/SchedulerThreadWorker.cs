/*
 * Polls a database-backed list of scheduled tasks and runs each due one. A single shared lock row
 * ensures that only one machine executes a task at a time, and each run uses its own copy of the
 * infrastructure. The constructor resets the status snapshot, releases a lock left behind by this
 * machine, and starts a background listener for stop signals. DoWork then loops: CheckTasksToRun
 * calls CheckTaskToRun for each task, which takes the lock and calls RunTask, and RunTask records
 * the result and releases the per-run resources. Status, state and progress go out through
 * RemotingServer, log lines through OnLog and tray tips through OnTrayBuble. The worker loop, the
 * progress handler and the stop listener all share _currentTaskExecutor, _currentScheduledTask and
 * _TaskLock.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.inShop.DatabaseLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using System.Threading;
using System.ComponentModel;
using Quaretix.InShop.Misc.SchedulerService;
using System.IO;
using Quaretix.InShop.Modules.Communication;
using Quaretix.inShop.Modules.Communication;
using Quaretix.InShop.Modules.Scheduler.Service.Properties;
using Quaretix.InShop.Modules.Scheduler.Service.mailService;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// Only the constructor, DoWork and the stop listener drive this class; everything else is
    /// reached from them.
    /// </summary>
    public class SchedulerThreadWorker
    {
        /// <summary>
        /// Provides the shared _FormData snapshot pushed to the UI, the stop event that the
        /// listener thread waits on, and CurrentRunningTaskID, which holds -1 whenever no task is
        /// running.
        /// </summary>
        private AppDomainSchedulerThreadWorker _appDomainSchedulerThreadWorker;
        /// <summary>
        /// May be null; DoWork checks for null before asking for a restart.
        /// </summary>
        private AppDomainRestartServiceEvent _restartEvent;
        TaskInfrastructure _TaskInfrastructure;
        BusinessCore _BusinessCore;
        ScheduledTaskCollection _ScheduledTaskCollection;
        /// <summary>
        /// Set only while RunTask is executing a task and cleared in its finally blocks.
        /// executor_OnProgress reads it, and Stop and StopTask read it under lock(this).
        /// </summary>
        ITask _currentTaskExecutor;
        /// <summary>
        /// Read by executor_OnProgress to store phase changes on the running task's LastRun. It is
        /// cleared in RunTask's outermost finally, after the executor reference.
        /// </summary>
        ScheduledTask _currentScheduledTask;
        LanguageManager _LanguageManager;
        /// <summary>
        /// Together with _loggedTaskTime, this remembers the first planned task that was last
        /// logged, so LogFirstScheduledTask writes a line only when the id or the time changes.
        /// </summary>
        int _loggedTaskID;

        /// <summary>
        /// Resets every status field, then fills the next-task and last-task fields from the task
        /// collection and pushes one update. Each lookup has its own try, so a failure in one still
        /// lets the other lookup and the final RaiseFormUpdate run.
        /// </summary>
        public void setFormDefaultData()
        {
            _appDomainSchedulerThreadWorker._FormData.Action = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.MainAction = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.Percentage = 0;
            _appDomainSchedulerThreadWorker._FormData.pRunProgress = false;
            _appDomainSchedulerThreadWorker._FormData.txActualTaskName = string.Empty;
            // MainAction is assigned twice; this localized text wins. getText returns the given
            // default when no translation is found.
            _appDomainSchedulerThreadWorker._FormData.MainAction = getText("Status.Waiting", "Služba čeká");
            _appDomainSchedulerThreadWorker._FormData.txLastCheck = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txLastCheck = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txLastRunFinished = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txLastRunName = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txLastRunStarted = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txResMsg = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txRunningTime = TimeSpan.Zero;
            _appDomainSchedulerThreadWorker._FormData.txRunResult = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txNextRunName = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txNextRunTime = string.Empty;
            _appDomainSchedulerThreadWorker._FormData.txCurrentRunStarted = string.Empty;
            // Warehouse is read from _TaskInfrastructure, so the constructor must assign that
            // field before calling this method.
            _appDomainSchedulerThreadWorker._FormData.Warehouse = _TaskInfrastructure.Warehouse;
            // serviceRun records when this worker started, not when a task ran.
            _appDomainSchedulerThreadWorker._FormData.serviceRun = DateTime.Now;
            _appDomainSchedulerThreadWorker._FormData.message = string.Empty;

            try
            {
                // Passing null excludes no task, so this returns the enabled task with the
                // earliest NextPlannedTime, the same task getFirstScheduledTask would pick.
                ScheduledTask firstTask = getNextScheduledTask(null);
                // raiseEvent is false here and below so that only the single update at the end of
                // the method is sent.
                setFormNextTask(firstTask, false);
            }
            catch (Exception exc)
            {
                LogError("getting first planned task", exc);
            }
            try
            {
                ScheduledTask lastTask = getLastExecutedTask();
                setFormLastTask(lastTask, false);
            }
            catch (Exception exc)
            {
                LogError("getting last task", exc);
            }
            RaiseFormUpdate();
        }

        /// <summary>
        /// Called at the top of every DoWork iteration; it records the time of the check and clears
        /// any leftover message.
        /// </summary>
        public void setFormNextChecking()
        {
            _appDomainSchedulerThreadWorker._FormData.txLastCheck = DateTime.Now.ToString();
            _appDomainSchedulerThreadWorker._FormData.message = string.Empty;
            RaiseFormUpdate();
        }

        /// <summary>
        /// Marks the run as in progress. The raw scheduledTask.Name goes into the status texts,
        /// while getTaskName supplies the display name. txCurrentRunStarted is later copied into
        /// the last-run fields by setFormTaskIsFinished.
        /// </summary>
        public void setFormTaskIsExecuting(ScheduledTask scheduledTask, ToolTipIcon icon)
        {
            _appDomainSchedulerThreadWorker._FormData.currentTaskIdent = scheduledTask.TaskIdent;
            _appDomainSchedulerThreadWorker._FormData.pRunProgress = true;
            _appDomainSchedulerThreadWorker._FormData.txActualTaskName = getTaskName(scheduledTask);
            _appDomainSchedulerThreadWorker._FormData.txCurrentRunStarted = DateTime.Now.ToString();
            _appDomainSchedulerThreadWorker._FormData.MainAction = string.Format(getText("Status.Executing", "Spuštěn úkol {0}"), scheduledTask.Name);
            _appDomainSchedulerThreadWorker._FormData.message = string.Format(getText("Status.Executing", "Spuštěn úkol {0}"), scheduledTask.Name);
            _appDomainSchedulerThreadWorker._FormData.ttIcon = icon;
            RaiseFormUpdate();
        }

        /// <summary>
        /// A null task clears the next-run fields. raiseEvent lets callers set several fields
        /// before sending a single update.
        /// </summary>
        public void setFormNextTask(ScheduledTask nextTask, bool raiseEvent)
        {
            if (nextTask != null)
            {               
                _appDomainSchedulerThreadWorker._FormData.txNextRunName = getTaskName(nextTask);
                _appDomainSchedulerThreadWorker._FormData.txNextRunTime = nextTask.NextPlannedTime.ToString();
            }
            else
            {
                _appDomainSchedulerThreadWorker._FormData.txNextRunName = string.Empty;
                _appDomainSchedulerThreadWorker._FormData.txNextRunTime = string.Empty;
            }
            if (raiseEvent)
                RaiseFormUpdate();
        }

        /// <summary>
        /// LastRun is dereferenced without a check. This is sound for getLastExecutedTask's result,
        /// because it only returns tasks whose LastRun is set. A null task resets the fields and
        /// sets lastResult to NOT_SET.
        /// </summary>
        public void setFormLastTask(ScheduledTask lastTask, bool raiseEvent)
        {
            if (lastTask != null)
            {
                _appDomainSchedulerThreadWorker._FormData.txLastRunName = getTaskName(lastTask);
                _appDomainSchedulerThreadWorker._FormData.txLastRunStarted = lastTask.LastRunTime.ToString();
                _appDomainSchedulerThreadWorker._FormData.txResMsg = lastTask.LastRun.LastErrorDesc;
                _appDomainSchedulerThreadWorker._FormData.lastResult = lastTask.LastRun.TaskResult;
                _appDomainSchedulerThreadWorker._FormData.txRunningTime = lastTask.LastRun.Duration;
            }
            else
            {
                _appDomainSchedulerThreadWorker._FormData.txLastRunName = string.Empty;
                _appDomainSchedulerThreadWorker._FormData.txLastRunStarted = string.Empty;
                _appDomainSchedulerThreadWorker._FormData.txResMsg = string.Empty;
                _appDomainSchedulerThreadWorker._FormData.lastResult = TaskRunResultEnum.NOT_SET;
            }
            if (raiseEvent)
                RaiseFormUpdate();
        }

        /// <summary>
        /// Resolves a display name in this order: the task's own Name, then the module's
        /// description, then the module's localized TaskInfo label (used only when the description
        /// merely echoes the ident), and finally the ident itself. Example: empty Name, ident
        /// "Export", description "Export", label "Data export" gives "Data export". If no label
        /// exists, the result is "Export".
        /// </summary>
        private string getTaskName(ScheduledTask scheduledTask)
        {
            if (!string.IsNullOrEmpty(scheduledTask.Name))
                return scheduledTask.Name;

            TaskModule module = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
            if (module != null)
            {
                // The module's Infrastructure is set before getModuleObject is called, so the
                // object it returns is created with this worker's infrastructure available.
                module.Infrastructure = this.TaskInfrastructure;
                ITaskModule taskModule = module.getModuleObject();
                if (taskModule != null)
                {
                    string res = taskModule.getTaskDescription(scheduledTask.TaskBase);
                    if (res == scheduledTask.TaskIdent)
                    {
                        TaskInfo taskInfo = module.getTaskInfo(scheduledTask.TaskIdent, this.TaskInfrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                        if (taskInfo != null)
                            res = taskInfo.Label;
                    }
                    // An empty description or label does not count as a name and falls through to
                    // the ident.
                    if (!string.IsNullOrEmpty(res))
                        return res;
                }
            }
            return scheduledTask.TaskIdent;
        }

        /// <summary>
        /// Moves the current-run fields into the last-run fields and stores the outcome. The empty
        /// catch keeps a status failure from interrupting RunTask's result handling.
        /// </summary>
        public void setFormTaskIsFinished(TaskRunResultEnum result, string message, TimeSpan runLenght, ToolTipIcon icon)
        {
            try
            {
                _appDomainSchedulerThreadWorker._FormData.currentTaskIdent = string.Empty;
                _appDomainSchedulerThreadWorker._FormData.pRunProgress = false;
                // The last-run name and start time are copied from fields that
                // setFormTaskIsExecuting filled, so that call must come first for these values to
                // belong to the same run.
                _appDomainSchedulerThreadWorker._FormData.txLastRunName = _appDomainSchedulerThreadWorker._FormData.txActualTaskName;
                _appDomainSchedulerThreadWorker._FormData.txLastRunStarted = _appDomainSchedulerThreadWorker._FormData.txCurrentRunStarted;
                _appDomainSchedulerThreadWorker._FormData.txResMsg = message;
                _appDomainSchedulerThreadWorker._FormData.MainAction = getText("Status.Waiting", "Služba čeká");
                _appDomainSchedulerThreadWorker._FormData.txLastRunFinished = DateTime.Now.ToString();
                _appDomainSchedulerThreadWorker._FormData.txRunningTime = runLenght;
                _appDomainSchedulerThreadWorker._FormData.message = message;
                _appDomainSchedulerThreadWorker._FormData.ttIcon = icon;
                _appDomainSchedulerThreadWorker._FormData.lastResult = result;
                RaiseFormUpdate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reached from RaiseProgressChanged, after the progress event has been sent remotely.
        /// </summary>
        public void setFormProgress(int percentage, string phase)
        {
            _appDomainSchedulerThreadWorker._FormData.Action = phase;
            _appDomainSchedulerThreadWorker._FormData.Percentage = percentage;
            _appDomainSchedulerThreadWorker._FormData.message = string.Empty;
            RaiseFormUpdate();
        }

        /// <summary>
        /// Order matters here: fields are assigned first, then the collection is created, the
        /// status snapshot is reset, the start is logged, a leftover lock is checked, and finally
        /// the listener thread starts.
        /// </summary>
        public SchedulerThreadWorker(TaskInfrastructure taskInfrastructure, AppDomainSchedulerThreadWorker appDomainSchedulerThreadWorker, AppDomainRestartServiceEvent RestartEvent)
        {
            _appDomainSchedulerThreadWorker = appDomainSchedulerThreadWorker;
            _restartEvent = RestartEvent;

            _TaskInfrastructure = taskInfrastructure;
            _BusinessCore = taskInfrastructure.BusinessCore;
            _LanguageManager = taskInfrastructure.LanguageManager;
            // The collection reads through the worker's own BusinessCore; RunTask gives each task
            // a separate one.
            _ScheduledTaskCollection = new ScheduledTaskCollection(_BusinessCore, "ScheduledTasks");
            setFormDefaultData();
            logEvent(EventTypeEnum.ServiceInfo, "Start service from " + Environment.MachineName);

            // check for lock on me
            try
            {               
                logEvent(EventTypeEnum.ServiceInfo, "Checking for lock " + Environment.MachineName);
                // Loads the lock row with id 1, the same single id that TryLockForOtherServices
                // writes. If loading throws, the catch below treats the warehouse as unlocked.
                _TaskLock = new TaskLock(_BusinessCore, 1);
                // A lock carrying this machine's name means a run here ended without unlocking.
                // Its task is marked CANCELLED and the row is released so that scheduling can
                // resume.
                if (_TaskLock.RunOnPC == Environment.MachineName)
                {
                    // lock is on me, unlock
                    logEvent(EventTypeEnum.ServiceInfo, "I have locked this warehouse, unlocking ");
                    _TaskLock.ScheduledTask.setAsFinished("Nedokonceny ukol-prerusen z " + Environment.MachineName, TaskRunResultEnum.CANCELLED, string.Empty);
                    UnlockForOtherServices();
                    logEvent(EventTypeEnum.ServiceInfo, "Warehouse unlocked by " + Environment.MachineName);
                }
                else
                {
                    logEvent(EventTypeEnum.ServiceInfo, _TaskLock.RunOnPC + " has locked this warehouse ");
                }
            }
            catch
            {
                logEvent(EventTypeEnum.ServiceInfo, "This warehouse is not locked (" + Environment.MachineName + ")");
            }

            // The listener blocks until a stop is signalled. A thread-stop request calls Stop,
            // passing true only when the task must also be stopped, and then ends the thread. A
            // task-only request stops the current executor and resets the event before waiting
            // again.
            Thread listener = new Thread(() =>
            {
                while (true)
                {
                    _appDomainSchedulerThreadWorker.WaitForStopEvent();

                    if (_appDomainSchedulerThreadWorker.IsStopThreadNeed())
                    {
                        if (_appDomainSchedulerThreadWorker.IsStopTaskNeed())
                            Stop(true);
                        else
                            Stop(false);

                        return;
                    }

                    if (_appDomainSchedulerThreadWorker.IsStopTaskNeed())
                    {
                        StopTask();
                        // Only the task-only path resets the event; the thread-stop path returns
                        // without waiting again.
                        _appDomainSchedulerThreadWorker.ResetStopEvent();
                    }
                }
            });
            // As a background thread, the listener does not keep the process alive once the
            // foreground threads end.
            listener.IsBackground = true;
            listener.Start();
        }

        public ScheduledTask CurrentScheduledTask { get { return _currentScheduledTask; } }
        public TaskInfrastructure TaskInfrastructure { get { return _TaskInfrastructure; } }

        /// <summary>
        /// The current lock row. It is replaced on each TryLockForOtherServices call, set to null
        /// by UnlockForOtherServices, and its ServiceEcho heartbeat is refreshed from
        /// executor_OnProgress.
        /// </summary>
        private TaskLock _TaskLock = null;
        /// <summary>
        /// Starts at MinValue, so the first "No tasks are planned." message is logged at once, and
        /// the first planned-task log line does not push a status update.
        /// </summary>
        private DateTime _firstNextTaskLogged = DateTime.MinValue;
        /// <summary>
        /// Throttles LogFirstScheduledTask to at most one check every 15 seconds.
        /// </summary>
        private DateTime _nextTaskCheckTime = DateTime.MinValue;
        /// <summary>
        /// Written only inside Stop under lock(this) and read through isStopping.
        /// </summary>
        private bool _stopping = false;

        private static DateTime _lastChecking = DateTime.MinValue;

        /// <summary>
        /// Together with _lastLoggedPercentage, this throttles progress logging in
        /// executor_OnProgress. The -1 start value lets a first percentage of 99 or more be logged.
        /// </summary>
        private DateTime _lastLogTime = DateTime.MinValue;
        private int _lastLoggedPercentage = -1;
        /// <summary>
        /// Starts at MaxValue, so a real planned time always differs from it on the first
        /// comparison.
        /// </summary>
        private DateTime _loggedTaskTime = DateTime.MaxValue;

        /// <summary>
        /// RunTask's return value. Members after SUCCESS take consecutive values from 1 to 6 in
        /// declaration order.
        /// </summary>
        public enum ExitCode
        {
            SUCCESS = 0,
            FINISHEDWITHERRORS,
            LOGINFAILED,
            INVALIDTASK,
            TASKFAILED,
            CANCELLED,
            OTHERERROR,
        }

        public event EventHandler<LogEventArgs> OnLog;
        public event EventHandler<TrayBubleEventArgs> OnTrayBuble;

        /// <summary>
        /// Reads _stopping under the same lock that Stop uses to set it.
        /// </summary>
        private bool isStopping()
        {
            lock (this)
            {
                if (_stopping)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Counts only tasks that have timing and are enabled, the same filter the selection
        /// methods below apply.
        /// </summary>
        private int getScheduledTasksCount()
        {
            int count = 0;
            for (int i = 0; i < _ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask task = _ScheduledTaskCollection[i] as ScheduledTask;
                if ((task.TaskTiming != null) && task.TaskTiming.Enabled)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Linear scan for the enabled task with the smallest NextPlannedTime. The strict
        /// comparison keeps the earlier task in the collection on ties. Example: enabled A at
        /// 10:00, enabled B at 09:00, disabled C at 08:00 returns B. A task planned at MaxValue is
        /// never chosen.
        /// </summary>
        private ScheduledTask getFirstScheduledTask()
        {
            DateTime NextRunTime = DateTime.MaxValue;
            ScheduledTask firstRunTask = null;
            for (int i = 0; i < _ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask task = _ScheduledTaskCollection[i] as ScheduledTask;
                if ((task.TaskTiming != null) && task.TaskTiming.Enabled)
                {
                    if (task.NextPlannedTime < NextRunTime)
                    {
                        NextRunTime = task.NextPlannedTime;
                        firstRunTask = task;
                    }
                }
            }

            return firstRunTask;
        }

        /// <summary>
        /// Same scan as getFirstScheduledTask, but the given task is skipped by reference. RunTask
        /// uses this to show which task follows the one now running, and passing null skips
        /// nothing.
        /// </summary>
        private ScheduledTask getNextScheduledTask(ScheduledTask firstTask)
        {
            DateTime NextRunTime = DateTime.MaxValue;
            ScheduledTask nextRunTask = null;
            for (int i = 0; i < _ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask task = _ScheduledTaskCollection[i] as ScheduledTask;
                if (!object.ReferenceEquals(task, firstTask))
                {
                    if ((task.TaskTiming != null) && task.TaskTiming.Enabled)
                    {
                        if (task.NextPlannedTime < NextRunTime)
                        {
                            NextRunTime = task.NextPlannedTime;
                            nextRunTask = task;
                        }
                    }
                }
            }
            return nextRunTask;
        }

        /// <summary>
        /// Returns the task whose LastRunTime is latest among those with a LastRun; ties keep the
        /// first found. A task whose LastRunTime is MinValue is never chosen, and the result is
        /// null if no task has run.
        /// </summary>
        private ScheduledTask getLastExecutedTask()
        {
            DateTime LastRunTime = DateTime.MinValue;
            ScheduledTask lastRunTask = null;
            for (int i = 0; i < _ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask task = _ScheduledTaskCollection[i] as ScheduledTask;
                if (task.LastRun != null)
                {
                    if (task.LastRunTime > LastRunTime)
                    {
                        lastRunTask = task;
                        LastRunTime = task.LastRunTime;
                    }
                }
            }
            return lastRunTask;
        }

        /// <summary>
        /// Captions the tip with the shop name. Exceptions thrown by handlers are swallowed, so a
        /// tray failure cannot stop scheduling.
        /// </summary>
        private void showTrayIconTip(int delay, string message, ToolTipIcon icon)
        {
            try
            {
                if (OnTrayBuble != null)
                {
                    TrayBubleEventArgs e = new TrayBubleEventArgs();
                    e.Delay = delay;
                    e.Caption = _TaskInfrastructure.Warehouse.ShopName;
                    e.Message = message;
                    e.icon = icon;
                    OnTrayBuble(this, e);
                }
            }
            catch { }
        }

        /// <summary>
        /// Main loop that runs until Stop is called. Each iteration records the check, runs any due
        /// tasks, requests a restart when memory is too high or a task asked for one, logs the
        /// first planned task, closes the connection and sleeps.
        /// </summary>
        public void DoWork()
        {
            LogFirstScheduledTask();
            showTrayIconTip(3000, string.Format(getText("TrayIcon.Run", "InShop plánovač spuštěn na {0}"), _TaskInfrastructure.Warehouse.ShopName), ToolTipIcon.Info);

            // Interval in seconds between passes, 15 unless configured otherwise.
            int WaitingInterval = 15;
            string intString = _TaskInfrastructure.ConfigManager.ReadValue("SchedulerService", "CheckingInterval");
            if (!string.IsNullOrEmpty(intString))
            {
                // TryParse writes 0 when parsing fails, so a non-numeric setting yields 0 rather
                // than the default of 15.
                int.TryParse(intString, out WaitingInterval);
            }

            // Memory limit in megabytes of private bytes, compared against
            // GetCurrentProcessMemoryUsage.
            int maxProceccMemoryUsage = 750;
            intString = _TaskInfrastructure.ConfigManager.ReadValue("SchedulerService", "MaxProcessMemoryUsage");
            if (!string.IsNullOrEmpty(intString))
            {
                // As above, a non-numeric setting yields 0 here, and any measured usage then
                // exceeds the limit.
                int.TryParse(intString, out maxProceccMemoryUsage);
            }

            // One instance is reused across all passes. CheckTasksToRun clears bRunTaskCalled at
            // the start of each pass, but bNeedSchedulerRestart is not cleared in this loop.
            TaskRunInfo taskRunInfo = new TaskRunInfo();
            while (true)
            {
                setFormNextChecking();

                if (isStopping())
                    return;

                CheckTasksToRun(taskRunInfo);

                // A restart is considered only after a pass that ran a task or requested one, so
                // an idle scheduler is never restarted for memory reasons. Example: with a limit
                // of 750, a run that leaves 800 MB of private bytes triggers Restart.
                if (taskRunInfo.bRunTaskCalled || taskRunInfo.bNeedSchedulerRestart)
                {
                    if ( (GetCurrentProcessMemoryUsage() > maxProceccMemoryUsage) || taskRunInfo.bNeedSchedulerRestart)
                    {
                        if (_restartEvent != null)
                        {
                            _restartEvent.Restart();
                        }
                    }
                }

                // A second stop check, so a stop that arrives during a task run ends the loop
                // before the sleep.
                if (isStopping())
                    return;

                LogFirstScheduledTask();

                // The connection is closed on every cycle before the idle wait, rather than being
                // held open for the whole interval.
                closeConnection();
                // Converts seconds to milliseconds. The sleep is not cut short by Stop, so a stop
                // during the wait takes effect at the first isStopping check of the next
                // iteration.
                System.Threading.Thread.Sleep(WaitingInterval * 1000);
            }
        }

        /// <summary>
        /// Zavře spojení, aby nedocházelo k zamčení databáze, a tedy neshozením WEB-portálu
        /// </summary>
        private void closeConnection()
        {
            // Only a connection that exists and is open gets closed; a null or already closed
            // connection is left alone.
            if (_TaskInfrastructure.DBEngine.SqlConnection != null)
            {
                if (_TaskInfrastructure.DBEngine.SqlConnection.State == System.Data.ConnectionState.Open)
                    _TaskInfrastructure.DBEngine.SqlConnection.Close();
            }
        }
        
        private void OnExit(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Logs how many tasks are planned and which comes first, but only when the first task's id
        /// or time differs from the last logged values. It pushes the next-task status only once an
        /// earlier line has been logged since the start of yesterday's last hour.
        /// </summary>
        private void LogFirstScheduledTask()
        {
            // Returns early unless 15 seconds have passed since the previous check. Example: a
            // check at 10:00:00 makes any call before 10:00:15 return at once.
            if (DateTime.Now.CompareTo(_nextTaskCheckTime.AddSeconds(15)) < 0)
                return;

            try
            {
                _nextTaskCheckTime = DateTime.Now;
                int count = getScheduledTasksCount();
                if (count > 0)
                {
                    ScheduledTask nextTask = getFirstScheduledTask();
                    string taskName = string.Empty;
                    DateTime taskTime = DateTime.MaxValue;
                    if (nextTask != null)
                    {
                        taskName = nextTask.Name;
                        if (string.IsNullOrEmpty(taskName))
                            taskName = nextTask.IDScheduledTask.ToString() + ":" + nextTask.TaskBase.TaskIdent;
                        taskTime = nextTask.NextPlannedTime;
                    }
                    if ((nextTask.IDScheduledTask != _loggedTaskID) || (taskTime != _loggedTaskTime))
                    {
                        string task = "task";
                        if (count > 1)
                            task += "s";
                        // Placeholders are count, then time, then name. Example: 3 tasks with
                        // "Backup" first gives "3 tasks planned, first is "Backup" at " followed
                        // by the time. A single task uses the singular "task".
                        LogMessage(String.Format("{0} " + task + " planned, first is \"{2}\" at {1}", count, taskTime, taskName));
                        // The very first logged line after start skips the push, because
                        // _firstNextTaskLogged still holds MinValue and setFormDefaultData has
                        // already filled these fields.
                        if (_firstNextTaskLogged > (DateTime.Today.AddHours(-1)))
                        {
                            setFormNextTask(nextTask, true);
                        }
                        _loggedTaskID = nextTask.IDScheduledTask;
                        _loggedTaskTime = taskTime;
                        _firstNextTaskLogged = DateTime.Now;
                    }
                }
                else
                {
                    // With no tasks planned, the message repeats at most once every 60 minutes.
                    if ((_firstNextTaskLogged.AddMinutes(60) < DateTime.Now))
                    {
                        LogMessage("No tasks are planned.");
                        _firstNextTaskLogged = DateTime.Now;
                    }
                }
                _nextTaskCheckTime = DateTime.Now;
            }
            catch (Exception exc)
            {
                LogError("getting first planned task", exc);
            }
        }

        /// <summary>
        /// Prefixes the warehouse id so that log lines from several warehouses can be told apart.
        /// Without subscribers to OnLog, the message is dropped.
        /// </summary>
        private void LogMessage(string message)
        {
            if (OnLog != null)
            {
                LogEventArgs eventArgs = new LogEventArgs();
                eventArgs.Message = _TaskInfrastructure.WarehouseId.ToString() + ": " + message;
                OnLog(this, eventArgs);
            }
        }

        /// <summary>
        /// Builds an error report from a resource template and the task's last run, then sends it
        /// through the shop's mail web service. The sender credentials and sender domain come from
        /// the config section for this warehouse index. Every failure is logged and none is
        /// rethrown to RunTask.
        /// </summary>
        private void sendErrorEmail(ScheduledTask scheduledTask)
        {
            try
            {
                string mailTemplate = Quaretix.InShop.Modules.Scheduler.Service.Properties.Resources.errorMailTemplate;
                // The static SqlConfig is assigned before ScheduledTaskSettings is created, which
                // reads the recipient and sender below.
                Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = _TaskInfrastructure.SQLConfig;
                ScheduledTaskSettings settings = new ScheduledTaskSettings();
                string key = "Shop.Connection." + _TaskInfrastructure.Warehouse.WarehouseIndex.ToString();
                // Each value falls back to an empty string when the section "Shop.Connection."
                // plus the warehouse index does not exist.
                string senderStoreName = _TaskInfrastructure.ConfigManager.SectionExists(key) ? _TaskInfrastructure.ConfigManager.ReadValue(key, "ServerUser") : string.Empty;
                string senderStorePassword = _TaskInfrastructure.ConfigManager.SectionExists(key) ? _TaskInfrastructure.ConfigManager.ReadValue(key, "ServerPassword") : string.Empty;
                string warehouse = _TaskInfrastructure.ConfigManager.SectionExists(key) ? _TaskInfrastructure.ConfigManager.ReadValue(key, "WWWAddress").Replace("http://", "") : string.Empty;
                string email_recipient = "scheduler.errors@mail.example";
                string email_sender = string.Format("no_reply@{0}", warehouse);
                // The hard-coded recipient and the composed sender act as defaults; each is
                // replaced only if reading the setting does not throw.
                try
                {
                    email_recipient = settings.Email_recipient;
                }
                catch { }
                try
                {
                    email_sender = settings.Email_sender;
                }
                catch { }

                Quaretix.InShop.Modules.Scheduler.Service.mailService.MailService mailservice = new Quaretix.InShop.Modules.Scheduler.Service.mailService.MailService();
                mailservice.Url = _TaskInfrastructure.ShopInfo.getWebServiceUrl("MailService.asmx");
                ScheduledTaskRun taskRun = scheduledTask.LastRun;
                // Fills template placeholders 0 to 7 in this order: task name, current time, run,
                // ident, phase, PC name, result context and last error. A template that refers to
                // a higher index makes Format throw, and the outer catch logs it.
                string messageBody = string.Format(mailTemplate, scheduledTask.Name, DateTime.Now, taskRun.Run, taskRun.TaskIdent, taskRun.Phase, taskRun.PC_Name, taskRun.ResultContext, taskRun.LastErrorDesc);
                string subject = string.Format(getText("ErrorMail.Subject", "Chyba v plánované úloze {0}"), scheduledTask.Name);
                RequestResult result = mailservice.SendMail(senderStoreName, senderStorePassword, email_sender, email_recipient, subject, messageBody, true);
                if (!result.Result)
                    LogMessage("Error sending email to: " + email_recipient + ", message: " + result.Error);
                else
                    LogMessage("Email message sent successfully to: " + email_recipient);
            }
            catch (Exception exc)
            {
                LogError("sendErrorEmail", exc);
            }
        }

        /// <summary>
        /// Logs the exception's message and stack trace, then one line per level of the
        /// InnerException chain until it ends.
        /// </summary>
        private void LogError(string function, Exception error)
        {
            LogMessage("ERROR in " + function + ": " + error.Message + "\n" + error.StackTrace);
            Exception inner = error.InnerException;
            while (inner != null)
            {
                LogMessage("Inner exception: " + inner.Message + "\n" + inner.StackTrace);
                inner = inner.InnerException;
            }
        }

        /// <summary>
        /// Runs one task end to end. It resolves the module and executor, builds a private
        /// infrastructure copy, runs the executor, records the result, and then frees the copy. A
        /// missing module or executor returns INVALIDTASK without running anything. Any exception
        /// that escapes the inner handling is logged and rethrown.
        /// </summary>
        private ExitCode RunTask(ScheduledTask scheduledTask, TaskRunInfo taskRunInfo)
        {
            try
            {
                string errorMessage;

                // Lookup is by the task's ident; a null module leads to the INVALIDTASK branch at
                // the end.
                TaskModule module = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskBase.TaskIdent);
                if (module != null)
                {
                    ITask taskExecutor = module.getTaskExecutor(scheduledTask.TaskBase.TaskIdent);
                    if (taskExecutor != null)
                    {
                        // The copy gives the run its own database engine, cache, business core and
                        // login session. It is built outside the try below, so if building it
                        // throws, the exception goes straight to the outer catch.
                        TaskInfrastructure taskInfrastructure = copyTaskInfrastructure(_TaskInfrastructure);
                        try
                        {
                            // If Init throws, the finally below still releases the copy; the
                            // exception then reaches the outer catch and is rethrown.
                            taskExecutor.Init(taskInfrastructure);
                            try
                            {
                                LogMessage("RUNNING TASK: " + scheduledTask.IDScheduledTask.ToString() + ": " + scheduledTask.TaskBase.TaskIdent + " '" + scheduledTask.Name + "'");
                                LogMemory();
                                // The task is marked executing before the state-change event, so
                                // remote listeners see the new state.
                                scheduledTask.setAsExecuting();
                                RaiseStateChanged(scheduledTask);
                                setFormTaskIsExecuting(scheduledTask, ToolTipIcon.Info);
                                // The running task is excluded so that the next-run fields show
                                // the task that follows it.
                                ScheduledTask nextTask = getNextScheduledTask(scheduledTask);
                                setFormNextTask(nextTask, true);

                                // The handler reads _currentTaskExecutor and
                                // _currentScheduledTask, which are set on the next lines before
                                // Run starts.
                                taskExecutor.OnProgress += new EventHandler<ProgressChangedEventArgs>(executor_OnProgress);
                                _currentTaskExecutor = taskExecutor;
                                _currentScheduledTask = scheduledTask;
                                // Reset to -1 in the outermost finally.
                                _appDomainSchedulerThreadWorker.CurrentRunningTaskID = _currentScheduledTask.IDScheduledTask;
                                try
                                {
                                    showTrayIconTip(3000, string.Format(getText("TrayIcon.RunTask", "Spouštím úlohu {0} na  {1}"), _currentScheduledTask.Name, _TaskInfrastructure.Warehouse.ShopName), ToolTipIcon.Info);
                                    TaskRunResultEnum result = TaskRunResultEnum.NOT_SET;

                                    // Executors that implement ITaskExtension receive taskRunInfo
                                    // as well; plain executors get only the ident, task base, last
                                    // run id and task.
                                    if (taskExecutor is ITaskExtension)
                                    {
                                        result = ((ITaskExtension)taskExecutor).Run(scheduledTask.TaskBase.TaskIdent, scheduledTask.TaskBase,
                                                    scheduledTask.LastRunID, scheduledTask, taskRunInfo);
                                    }
                                    else
                                    {
                                        result = taskExecutor.Run(scheduledTask.TaskBase.TaskIdent, scheduledTask.TaskBase,
                                                    scheduledTask.LastRunID, scheduledTask);
                                    }
                                    
                                    // Computed from the raw result and returned after all result
                                    // handling.
                                    ExitCode Res = getExitCodeByResult(result);
                                    
                                    // FAILED and FINISHEDWITHERROR take this branch: an error tip,
                                    // the finished status, then the saved result. The e-mail check
                                    // sits in a finally, so it runs even if saving throws.
                                    if ((result == TaskRunResultEnum.FAILED) || (result == TaskRunResultEnum.FINISHEDWITHERROR))
                                    {
                                        string error = string.Empty;
                                        error = getErrorMessage(taskExecutor, result);

                                        errorMessage = string.Format("ERROR in phase \"{0}\": {1}", taskExecutor.LastPhase, error);
                                        LogMessage(errorMessage);
                                        try
                                        {
                                            showTrayIconTip(3000, string.Format(getText("TrayIcon.TaskError", "Chyba při zpracování úlohy {0} na {1}"), _currentScheduledTask.Name, _TaskInfrastructure.Warehouse.ShopName), ToolTipIcon.Error);
                                            setFormTaskIsFinished(result, error, DateTime.Now - scheduledTask.LastRunTime, ToolTipIcon.Error);
                                            // Reassigned to the reloaded task, so the e-mail reads
                                            // its LastRun from that instance. If setAsFinished
                                            // throws, the original instance is used instead.
                                            scheduledTask = setAsFinished(scheduledTask, errorMessage, result, taskExecutor.ResultContext);
                                        }
                                        finally
                                        {
                                            if (scheduledTask.SendEmail)
                                            {
                                                sendErrorEmail(scheduledTask);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other result, SUCCESS and CANCELLED included, is
                                        // handled here. The log line carries the ident, name,
                                        // result and, when present, the executor's message.
                                        errorMessage = string.Format("TASK {0}:'{1}' FINISHED, Result={2}", _currentScheduledTask.TaskBase.TaskIdent, _currentScheduledTask.Name, result.ToString());
                                        if (!string.IsNullOrEmpty(taskExecutor.Message))
                                            errorMessage = errorMessage + ", msg=" + taskExecutor.Message;

                                        string logComment = string.Empty;
                                        // The comment saved with a non-success result prefers the
                                        // inner exception's message, then the exception's own
                                        // message, then the executor's Message. Example: a cancel
                                        // with no exception saves the executor's Message.
                                        if (result != TaskRunResultEnum.SUCCESS)
                                        {
                                            if (taskExecutor.LastException != null)
                                            {
                                                if (taskExecutor.LastException.InnerException != null)
                                                {
                                                    logComment = taskExecutor.LastException.InnerException.Message;
                                                }
                                                else
                                                    logComment = taskExecutor.LastException.Message;
                                            }
                                            else
                                                logComment = taskExecutor.Message;
                                        }

                                        LogMessage(errorMessage);
                                        scheduledTask = setAsFinished(scheduledTask, logComment, result, taskExecutor.ResultContext);
                                        // Any result that reaches this branch gets the localized
                                        // finished text for the tray tip and the status.
                                        errorMessage = string.Format(getText("TrayIcon.TaskFinished", "Úloha {0} úspěsně dokončena na {1}"), _currentScheduledTask.Name, _TaskInfrastructure.Warehouse.ShopName);
                                        showTrayIconTip(3000, errorMessage, ToolTipIcon.Info);
                                        // Duration is measured from the reloaded task's
                                        // LastRunTime to now.
                                        setFormTaskIsFinished(result, errorMessage, DateTime.Now - scheduledTask.LastRunTime, ToolTipIcon.Info);

                                    }

                                    // After the branch-specific handling, the full text of each
                                    // exception in the chain is logged, one entry per level.
                                    Exception inner = taskExecutor.LastException;
                                    while (inner != null)
                                    {
                                        LogMessage(inner.ToString());
                                        inner = inner.InnerException;
                                    }

                                    RaiseStateChanged(scheduledTask);
                                    return Res;
                                }
                                finally
                                {
                                    LogMemory();
                                    // Only the executor reference is cleared here; the task
                                    // reference stays until the outermost finally.
                                    _currentTaskExecutor = null;
                                }
                            }
                            catch (Exception exc)
                            {
                                errorMessage = string.Format("EXCEPTION executing task {0}: {1}", scheduledTask.TaskBase.TaskIdent, exc.ToString());
                                LogMessage(errorMessage);
                                LogMemory();
                                try
                                {
                                    errorMessage = exc.Message;
                                    scheduledTask = setAsFinished(scheduledTask, errorMessage, TaskRunResultEnum.FAILED, taskExecutor.ResultContext);
                                    RaiseStateChanged(scheduledTask);
                                    errorMessage = string.Format("EXCEPTION executing task {0}: {1}", scheduledTask.TaskBase.TaskIdent, exc.Message);
                                    logEvent(EventTypeEnum.TaskError, errorMessage);
                                }
                                catch (Exception exc2)
                                {
                                    errorMessage = "Saving task result failed: " + exc2.Message;
                                    LogMessage(errorMessage);
                                }

                                return ExitCode.OTHERERROR;
                            }
                        }
                        finally
                        {
                            if (taskInfrastructure.DBEngine.SqlConnection != null)
                            {
                                // ClearPool empties the pool for this connection's string, so the
                                // run's pooled connections are closed along with the engine.
                                System.Data.SqlClient.SqlConnection.ClearPool(taskInfrastructure.DBEngine.SqlConnection);
                                taskInfrastructure.DBEngine.Dispose();
                            }
                            if (taskInfrastructure.CacheManager != null)
                            {
                                try
                                {
                                    // Deletes the run's cache directory recursively; any error is
                                    // ignored.
                                    Directory.Delete(taskInfrastructure.CacheManager.CacheDirectory, true);
                                }
                                catch { }
                            }
                            taskInfrastructure.DBEngine = null;
                            taskInfrastructure.BusinessCore = null;
                            taskInfrastructure.Session = null;
                            taskInfrastructure.SQLConfig = null;
                            taskInfrastructure = null;
                            _currentScheduledTask = null;
                            _appDomainSchedulerThreadWorker.CurrentRunningTaskID = -1;
                            GC.Collect();
                            // Waiting for pending finalizers after Collect lets objects released
                            // by finalizers be freed before memory is logged.
                            GC.WaitForPendingFinalizers();
                            LogMemory();
                        }
                    }
                    else
                    {
                        errorMessage = string.Format("CANNOT RUN TASK {0}, executor in module {1} not found", scheduledTask.TaskBase.TaskIdent, module.ModuleName);
                        logEvent(EventTypeEnum.TaskError, errorMessage);
                        return ExitCode.INVALIDTASK;
                    }
                }
                else
                {
                    errorMessage = string.Format("CANNOT RUN TASK {0}, module not found", scheduledTask.TaskBase.TaskIdent);
                    logEvent(EventTypeEnum.TaskError, errorMessage);
                    return ExitCode.INVALIDTASK;
                }
            }
            catch (Exception exc)
            {
                LogError("RunTask", exc);
                throw;
            }
        }

        /// <summary>
        /// Returns the process's private bytes in megabytes; DoWork compares this value with its
        /// limit.
        /// </summary>
        private double GetCurrentProcessMemoryUsage()
        {
            Process currentProcess = Process.GetCurrentProcess();
            return longToMB(currentProcess.PrivateMemorySize64);
        }

        /// <summary>
        /// Logs the process's private bytes and the machine's available physical memory, both in
        /// megabytes with one decimal place.
        /// </summary>
        private void LogMemory()
        {
            Process currentProcess = Process.GetCurrentProcess();
            ComputerInfo computerInfo = new ComputerInfo();
            double availableMemInMb = ulongToMB(computerInfo.AvailablePhysicalMemory);
            LogMessage("..current memory usage: " + longToMB(currentProcess.PrivateMemorySize64).ToString("# ##0.0") + " MB,  available: " + availableMemInMb.ToString("# ##0.0") + " MB");
        }

        /// <summary>
        /// Divides by 1048576, which is 2 to the 20th. Example: 786432000 bytes gives 750.0.
        /// </summary>
        private static double longToMB(long bytes)
        {
            const long Meg = 1048576;
            double MB = (bytes / (double)Meg);
            return MB;
        }

        /// <summary>
        /// The same conversion for the unsigned value that ComputerInfo returns.
        /// </summary>
        private static double ulongToMB(ulong bytes)
        {
            const long Meg = 1048576;
            double MB = (bytes / (double)Meg);
            return MB;
        }

        /// <summary>
        /// Builds the message reported for a run. For SUCCESS it is LastException's message, or
        /// empty. Otherwise it prefers the direct inner exception, then an Exception stored under
        /// one of two Data keys (upload first), then LastException's message. Without any
        /// exception, the executor's Message is used.
        /// </summary>
        private static string getErrorMessage(ITask executor, TaskRunResultEnum result)
        {
            string error = string.Empty;
            if (executor.LastException != null)
                error = executor.LastException.Message;
            if (result != TaskRunResultEnum.SUCCESS)
            {
                if (executor.LastException != null)
                {
                    Exception innermost = executor.LastException.InnerException;
                    if (innermost == null)
                    {
                        if (executor.LastException.Data != null)
                        {
                            if (executor.LastException.Data.Contains("UploadFileError-2"))
                            {
                                // The as cast yields null when the stored entry is not an
                                // Exception, which leaves the fallback to LastException's message.
                                innermost = executor.LastException.Data["UploadFileError-2"] as Exception;
                            }
                            else if (executor.LastException.Data.Contains("DownloadFileError-2"))
                            {
                                innermost = executor.LastException.Data["DownloadFileError-2"] as Exception;
                            }
                        }
                    }

                    if (innermost != null)
                    {
                        error = innermost.Message;
                    }
                    else
                        error = executor.LastException.Message;
                }
                else
                    error = executor.Message;
            }
            return error;
        }
        /// <summary>
        /// Reloads the task by id through the worker's own BusinessCore rather than the run's copy,
        /// stores the finish, and returns the reloaded instance. Callers reassign their variable to
        /// it.
        /// </summary>
        private ScheduledTask setAsFinished(ScheduledTask scheduledTask, string message, TaskRunResultEnum result, string resultContext)
        {
            ScheduledTask task = new ScheduledTask(_BusinessCore, scheduledTask.IDScheduledTask);
            task.setAsFinished(message, result, resultContext);
            return task;
        }

        private DBEngine createDBEngine(string connectionString, TaskInfrastructure infrastructure)
        {
            DBEngine dbEngine = new DBEngine(connectionString);
            dbEngine.LogObjectInstance = infrastructure.LogObject;
            return dbEngine;
        }

        /// <summary>
        /// Builds an independent infrastructure for one run. It creates a new engine on the same
        /// connection string, a config path, SQL config, a cache manager configured from the
        /// "Shop.Cache" settings and a new business core, then logs in with the stored user. The
        /// log object, config and language managers, paths, settings, utilities and warehouse are
        /// shared with the original.
        /// </summary>
        private TaskInfrastructure copyTaskInfrastructure(TaskInfrastructure infrastructure)
        {
            DBEngine instanceDBEngine = new DBEngine(infrastructure.DBEngine.ConnectionString);
            instanceDBEngine.LogObjectInstance = infrastructure.LogObject;
            
            Hashtable options = new Hashtable();
            string configPath = infrastructure.ConfigManager.ReadValue("Shop.Directories.BusinessCore", "Config");
            // A path containing a double backslash or a colon is used as it stands; anything else
            // is resolved against the application root. Example: "C:" followed by a folder is
            // kept, while a bare folder name is combined with ApplicationRoot.
            if ((configPath.IndexOf(@"\\") >= 0) || (configPath.IndexOf(":") >= 0))
                options.Add("ConfigPath", configPath);
            else
                options.Add("ConfigPath", System.IO.Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, configPath));

            SQLConfig instanceSQLConfig = new SQLConfig(instanceDBEngine);

            CacheManager instanceCacheManager = new CacheManager(infrastructure.ConfigManager.ReadValue("Shop.Cache", "DiskImplementationName"), infrastructure.ConfigManager.ReadValue("Shop.Cache", "MemoryImplementationName"), infrastructure.DesignerPaths.Cache);
            // Int32.Parse throws on a missing or non-numeric setting, which aborts building the
            // copy and so the whole run.
            instanceCacheManager.MaxCacheMemoryCapacity = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
            instanceCacheManager.MaxCacheDiskCapacity = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));
            instanceCacheManager.RemoveFactorMemory = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
            instanceCacheManager.RemoveFactorDisk = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
            instanceCacheManager.PriorityWeight = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
            instanceCacheManager.UsageWeight = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
            // Each of these two flags is true only when the setting is exactly "1".
            instanceCacheManager.UseMemoryTableTypes = infrastructure.ConfigManager.ReadValue("Shop.Cache", "UseMemoryTableTypes") == "1";
            instanceCacheManager.UseDiskTableTypes = infrastructure.ConfigManager.ReadValue("Shop.Cache", "UseDiskTableTypes") == "1";
            
            BusinessCore instanceBusinessCore = new BusinessCore(instanceDBEngine, infrastructure.LogObject, instanceCacheManager, options);
            // Carried over from the main business core so that the copy can use the same key
            // password.
            instanceBusinessCore.PersonalDataKeyPassword = infrastructure.BusinessCore.PersonalDataKeyPassword;
            TaskInfrastructure result = new TaskInfrastructure(instanceDBEngine, infrastructure.LogObject, instanceCacheManager, infrastructure.ConfigManager, instanceBusinessCore
                , infrastructure.LanguageManager, infrastructure.DesignerPaths, infrastructure.GlobalAppSettings, instanceSQLConfig, infrastructure.GlobalUtils);

            // Logs in with the original credentials. The session's account id must be set on
            // SQLConfig before LoadConfig runs.
            Session instanceSession = result.BusinessCore.Login(infrastructure.UserName, infrastructure.Password);

            result.Session = instanceSession;
            result.SQLConfig.AccountID = result.Session.IDAccount;
            result.SQLConfig.LoadConfig();
            result.Warehouse = infrastructure.Warehouse;
            result.WarehouseId = infrastructure.WarehouseId;

            return result;
        }

        /// <summary>
        /// Tells remote listeners that the task's state changed. It does nothing when
        /// RemotingServer is null, and failures are only logged.
        /// </summary>
        private void RaiseStateChanged(ScheduledTask scheduledTask)
        {
            if (RemotingServer != null)
            {
                try
                {
                    TaskChangedEventArgs eventArgs = new TaskChangedEventArgs();
                    eventArgs.IDScheduledTask = scheduledTask.IDScheduledTask;
                    eventArgs.Warehouse = _TaskInfrastructure.Warehouse;
                    RemotingServer.RaiseStateChanged(eventArgs);
                }
                catch (Exception exc)
                {
                    LogError("RemotingServer.RaiseStateChanged", exc);
                }
            }
        }

        /// <summary>
        /// Sends the phase and percentage remotely, then updates the status snapshot. Both happen
        /// only when RemotingServer is set, and the snapshot is skipped if the remote call throws.
        /// </summary>
        private void RaiseProgressChanged(ScheduledTask scheduledTask, string phase, int percentage)
        {
            if (RemotingServer != null)
            {
                try
                {
                    TaskProgressChangedEventArgs eventArgs = new TaskProgressChangedEventArgs();
                    eventArgs.IDScheduledTask = scheduledTask.IDScheduledTask;
                    eventArgs.Warehouse = _TaskInfrastructure.Warehouse;
                    eventArgs.Action = phase;
                    eventArgs.Percentage = percentage;

                    RemotingServer.RaiseProgressChanged(eventArgs);
                    setFormProgress(percentage, phase);
                }
                catch (Exception exc)
                {
                    LogError("RemotingServer.RaiseProgressChanged", exc);
                }
            }
        }

        /// <summary>
        /// Sends the whole snapshot; failures are ignored, so status updates never interrupt
        /// scheduling.
        /// </summary>
        private void RaiseFormUpdate()
        {
            if (RemotingServer != null)
            {
                try
                {
                    RemotingServer.RaiseFormUpdate(_appDomainSchedulerThreadWorker._FormData);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Handles executor progress in three steps. A changed phase with non-null UserState is
        /// saved on LastRun and logged, with log records older than 60 days pruned. The lock's
        /// heartbeat is refreshed at most every 15 seconds, which keeps isOutOfDate false for this
        /// run on other machines. Progress is then logged, throttled.
        /// </summary>
        void executor_OnProgress(object sender, ProgressChangedEventArgs e)
        {
            string message = string.Empty;
            try
            {
                bool logged = false;
                string phase = _currentTaskExecutor.LastPhase;
                if (e.UserState != null)
                {
                    // Only a phase that differs from the stored one is saved, so repeated events
                    // in the same phase write nothing.
                    if (phase != _currentScheduledTask.LastRun.Phase)
                    {
                        _currentScheduledTask.LastRun.Phase = phase;
                        _currentScheduledTask.LastRun.PhaseChange = DateTime.Now;
                        _currentScheduledTask.LastRun.Save();

                        _currentTaskExecutor.LastPhase = phase;
                        ScheduledTaskLog taskLog = new ScheduledTaskLog(_BusinessCore);
                        taskLog.Created = DateTime.Now;
                        taskLog.EventType = EventTypeEnum.ServiceInfo;
                        taskLog.Message = "Starting Phase: " + phase;
                        taskLog.Save();

                        logged = true;
                        taskLog.ClearOldRecordsIfNeeded(TimeSpan.FromDays(60));
                    }
                }

                // Uses the lock that TryLockForOtherServices took before RunTask started. Example:
                // echo at 10:00:00 and an event at 10:00:16 saves a new echo.
                if (DateTime.Now > _TaskLock.ServiceEcho.AddSeconds(15))
                {
                    _TaskLock.ServiceEcho = DateTime.Now;
                    _TaskLock.Save();
                    logged = true;
                }

                bool displayed = false;
                if ((e.UserState != null) && e.UserState is string)
                {
                    string userState = (e.UserState as string);
                    // Strings starting with "Debug:", and any state sent with percentage -100, are
                    // logged as they are instead of as progress.
                    if (userState.StartsWith("Debug:") || (e.ProgressPercentage == -100))
                    {
                        message = userState;
                        displayed = true;
                    }
                }

                // Ordinary progress is logged and sent when a phase or heartbeat was just saved,
                // when 5 seconds have passed, or when a new percentage of 99 or more arrives.
                // Example: 99 following 98 after two seconds is logged, but a second 99 a moment
                // later is not.
                if (!displayed && (logged || (DateTime.Now > _lastLogTime.AddSeconds(5)) ||
                        ((_lastLoggedPercentage != e.ProgressPercentage) && (e.ProgressPercentage >= 99))))
                {
                    message = "phase=" + phase + ", ";
                    LogMessage("executor " + message + "progress: " + e.ProgressPercentage.ToString());
                    _lastLogTime = DateTime.Now;
                    _lastLoggedPercentage = e.ProgressPercentage;
                    RaiseProgressChanged(_currentScheduledTask, phase, e.ProgressPercentage);
                }
                else if (displayed)
                    LogMessage(message);
            }
            catch (Exception exc)
            {
                // Errors are only logged, so a failing handler does not propagate into the
                // executor's progress event.
                LogMessage("Error in executor_OnProgress: " + exc.Message);
                LogMessage(exc.StackTrace);
                LogMemory();
            }
        }

        /// <summary>
        /// Stops both the loop and any running task.
        /// </summary>
        public void Stop()
        {
            Stop(true);
        }

        /// <summary>
        /// Under lock(this), optionally stops the running executor and always sets _stopping.
        /// DoWork and CheckTasksToRun notice the flag at their next isStopping check. When StopNow
        /// is false, a running task finishes normally.
        /// </summary>
        public void Stop(bool StopNow)
        {
            lock (this)
            {
                if ( (_currentTaskExecutor != null) && StopNow )
                {
                    _currentTaskExecutor.Stop();
                }
                _stopping = true;
            }
        }

        private string GetParam(string paramName)
        {
            return "";
        }

        private int GetIntParam(string paramName, int defValue)
        {
            string value = GetParam(paramName);
            if (value == null)
            {
                return defValue;
            }

            int result;
            if (int.TryParse(value, out result))
                return result;
            else
                return defValue;
        }

        /// <summary>
        /// FINISHEDWITHERROR maps to FINISHEDWITHERRORS, and any unlisted result to TASKFAILED.
        /// </summary>
        private ExitCode getExitCodeByResult(TaskRunResultEnum result)
        {
            switch (result)
            {
                case TaskRunResultEnum.FAILED:
                    return ExitCode.TASKFAILED;

                case TaskRunResultEnum.CANCELLED: return ExitCode.CANCELLED;
                case TaskRunResultEnum.FINISHEDWITHERROR: return ExitCode.FINISHEDWITHERRORS;
                case TaskRunResultEnum.SUCCESS: return ExitCode.SUCCESS;
            }

            return ExitCode.TASKFAILED;
        }

        /// <summary>
        /// Returns true when the task is disabled, not yet due, or has been run. It returns false
        /// only when the lock is held elsewhere, which ends the current pass in CheckTasksToRun.
        /// The ExitCode from RunTask is not used here.
        /// </summary>
        public bool CheckTaskToRun(ScheduledTask scheduledTask, TaskRunInfo taskRunInfo)
        {
            if ((scheduledTask.TaskTiming == null) || !scheduledTask.TaskTiming.Enabled)
            {
                return true;
            }

            if (scheduledTask.isTimeToRun())
            {
                LogMessage("..Is time to run task: " + scheduledTask.Name);
                AppDomainSetup ads = AppDomain.CurrentDomain.SetupInformation;
                LogMessage(string.Format("..Thread config: AppDomain={0}, {1}", Thread.GetDomain().FriendlyName, AppDomain.CurrentDomain.FriendlyName));

                // Each due task is run only while this machine holds the shared lock row.
                bool Locked = TryLockForOtherServices(scheduledTask);
                if (Locked)
                {
                    try
                    {
                        // Set before RunTask, so DoWork considers a restart even if the run
                        // throws.
                        taskRunInfo.bRunTaskCalled = true;
                        RunTask(scheduledTask, taskRunInfo);
                    }
                    finally
                    {
                        // Unlocks even when RunTask throws, so other machines are not blocked
                        // until the lock times out.
                        UnlockForOtherServices();
                    }
                }
                else
                {
                    LogMessage("..cannot get lock, already locked");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when the date is more than one hour in the past. Example: an echo at 10:00 counts
        /// as out of date from just after 11:00.
        /// </summary>
        private bool isOutOfDate(DateTime dateToCompare)
        {
            return (dateToCompare.AddHours(1) < DateTime.Now);
        }

        /// <summary>
        /// Tries to insert lock row 1 for this machine. If saving throws, the existing row is read:
        /// the lock is kept if it is this machine's; it is deleted and retried if its heartbeat is
        /// over an hour old, with its task marked CANCELLED; otherwise the attempt fails. Any error
        /// in that handling is logged and returns false.
        /// </summary>
        private bool TryLockForOtherServices(ScheduledTask scheduledTask)
        {
            _TaskLock = new TaskLock(_BusinessCore);
            _TaskLock.RunOnPC = Environment.MachineName;
            _TaskLock.ServiceEcho = DateTime.Now;
            _TaskLock.Created = DateTime.Now;
            _TaskLock.IDScheduledTask = scheduledTask.IDScheduledTask;
            _TaskLock.IDTaskLock = 1;

            try
            {
                _TaskLock.Save();
            }
            catch (Exception)
            {
                // where records the step in progress, so the logged error names the step that
                // failed.
                string where = "reading TaskLock";
                try
                {
                    _TaskLock = new TaskLock(_BusinessCore, 1);
                    if (_TaskLock.RunOnPC == Environment.MachineName)
                    {
                        _TaskLock.ServiceEcho = DateTime.Now;
                        where = "saving TaskLock after ServiceEcho";
                        _TaskLock.Save();
                        return true;
                    }

                    where = "checking OutOfDate";
                    if (isOutOfDate(_TaskLock.ServiceEcho))
                    {
                        try
                        {
                            _TaskLock.SignedAsDeleted(true);
                            _TaskLock.ScheduledTask.setAsFinished("Zruseno z pocitace " + Environment.MachineName, TaskRunResultEnum.CANCELLED, string.Empty);
                            where = "saving TaskLock after deleting";
                            _TaskLock.Save();
                            where = "next TryLockForOtherService after deleting TaskLock";
                            // Retries after removing the stale row. A new insert failure then goes
                            // through the same checks against whatever row now exists.
                            return TryLockForOtherServices(scheduledTask);
                        }
                        catch (Exception exc3)
                        {
                            LogError("TryLockForOtherServices-unlocking", exc3);
                            return false;
                        }
                    }
                }
                catch (Exception exc2)
                {
                    LogError("TryLockForOtherServices-" + where, exc2);
                    return false;
                }
                // The lock belongs to another machine and its heartbeat is recent, so this pass
                // gives up.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks the current lock as deleted and saves it. _TaskLock is set to null whether or not
        /// the save succeeds; false means there was no lock or the save failed.
        /// </summary>
        private bool UnlockForOtherServices()
        {
            if (_TaskLock == null)
                return false;
            _TaskLock.SignedAsDeleted(true);
            try
            {
                _TaskLock.Save();
            }
            catch (Exception exc)
            {
                LogError("UnlockForOtherServices", exc);
                _TaskLock = null;
                return false;
            }
            _TaskLock = null;
            return true;
        }

        /// <summary>
        /// One scheduling pass. It clears the flag and the business cache, deletes the old cache
        /// directory if clearing moved to a new one, reloads the tasks, and checks them in
        /// collection order. It returns false when the pass ends because of a lock conflict or a
        /// restart request; DoWork ignores the return value.
        /// </summary>
        public bool CheckTasksToRun(TaskRunInfo taskRunInfo)
        {
            taskRunInfo.bRunTaskCalled = false;
            string dir = _BusinessCore.Cache.CacheDirectory;
            _BusinessCore.Cache.ClearCache(true);
            // The old directory is removed only when ClearCache changed the directory; deletion
            // errors are ignored.
            if (dir != _BusinessCore.Cache.CacheDirectory)
            {
                try
                {
                    Directory.Delete(dir, true);
                }
                catch { }
            }
            
            // The reload runs on every pass, before any task is checked.
            _ScheduledTaskCollection.Refresh();
            if (_ScheduledTaskCollection.Count > 0)
            {
                for (int i = 0; i < _ScheduledTaskCollection.Count; i++)
                {
                    // A stop ends the pass between tasks; a task already running continues until
                    // it returns.
                    if (isStopping())
                    {
                        break;
                    }

                    ScheduledTask scheduledTask = _ScheduledTaskCollection[i] as ScheduledTask;
                    if (!CheckTaskToRun(scheduledTask, taskRunInfo))
                        return false;
                    // After a run that set bNeedSchedulerRestart, no further task is checked, and
                    // DoWork then requests the restart.
                    if (taskRunInfo.bNeedSchedulerRestart)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes a row to the task log through the worker's business core. If saving fails, the
        /// error and the original entry go to LogMessage instead, so the entry is not lost
        /// silently.
        /// </summary>
        private void logEvent(EventTypeEnum eventType, string message)
        {
            try
            {
                ScheduledTaskLog log = new ScheduledTaskLog(_BusinessCore);
                log.EventType = eventType;
                log.Message = message;
                log.Save();
            }
            catch (Exception exc)
            {
                string message2 = "Failed saving log entry: " + exc.Message;
                LogMessage(message2);
                LogMessage("Entry: " + message);
            }
        }

        /// <summary>
        /// Looks up "SchedulerService." plus the key in the "ScheduledTasks" section. An empty or
        /// null result, or a missing language manager, returns the given default. Example:
        /// "Status.Waiting" reads "SchedulerService.Status.Waiting".
        /// </summary>
        private string getText(string key, string def)
        {
            if (_LanguageManager != null)
            {
                string res = _LanguageManager.GetString("ScheduledTasks", "SchedulerService." + key);
                if (string.IsNullOrEmpty(res))
                    return def;
                else
                    return res;
            }
            else
                return def;
        }

        /// <summary>
        /// While this is null, every state, progress and status update is skipped.
        /// </summary>
        public ISchedulerServiceServer RemotingServer { get; set; }

        /// <summary>
        /// Stops only the running executor. It leaves _stopping unset, so the scheduler loop goes
        /// on to later tasks.
        /// </summary>
        internal void StopTask()
        {
            lock (this)
            {
                if (_currentTaskExecutor != null)
                {
                    _currentTaskExecutor.Stop();
                }
            }
        }
    }
}
