/*
 * Persists one scheduled task that ties a task definition (TaskBase), a timing rule (TaskTiming)
 * and its most recent run record (LastRun) together through foreign keys kept in
 * ScheduledTaskAttributes. A scheduler asks isTimeToRun, which compares against NextPlannedTime;
 * that value comes from nextRun, which picks a calculation by timing type and period unit.
 * setAsExecuting then creates, saves and links a new run row. setAsFinished stamps that same run
 * through LastRun and, once the base time has passed, moves TaskTiming.BaseDateTime forward via
 * setNextRun, so setAsExecuting must come first. Reporting helpers count run rows in a time window
 * and read key=value parameters from the definition's three strings.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTask : BaseBusinessObject
    {
        /// <summary>Сервер атрибутов</summary>
        private ScheduledTaskAttributes _Attributes = new ScheduledTaskAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Recreates the store only when it is null, so values already held are kept.
        /// </summary>
        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new ScheduledTaskAttributes(); }


        /// <summary>
        /// Nastaveni pro tento scheduled task
        /// </summary>
        public ScheduledTaskSettings Settings { get; set; }


        /// <summary>
        /// primarni klic ScheduledTask
        /// </summary>
        public int IDScheduledTask
        {
            get { CheckAttributes("IDScheduledTask"); return _Attributes.IDScheduledTask; }
            // SetAttrribute gets the field by ref and its result is written back to the same
            // field; every scalar property here follows this pattern.
            set { _Attributes.IDScheduledTask = SetAttrribute(ref _Attributes.IDScheduledTask, value); }
        }

        /// <summary>
        /// cizi klic na TaskBase
        /// </summary>
        public int IDTaskBase
        {
            get { CheckAttributes("IDTaskBase"); return _Attributes.IDTaskBase; }
            set { _Attributes.IDTaskBase = SetAttrribute(ref _Attributes.IDTaskBase, value); }
        }

        /// <summary>
        /// cizi klic na TaskTiming
        /// </summary>
        public int IDTaskTiming
        {
            get { CheckAttributes("IDTaskTiming"); return _Attributes.IDTaskTiming; }
            set { _Attributes.IDTaskTiming = SetAttrribute(ref _Attributes.IDTaskTiming, value); }
        }

        /// <summary>
        /// Jmeno stroje na kterem bezi
        /// prazdne pro vybrany stroj
        /// </summary>
        public string RunOnPC
        {
            get { CheckAttributes("RunOnPC"); return _Attributes.RunOnPC; }
            set { _Attributes.RunOnPC = SetAttrribute(ref _Attributes.RunOnPC, value); }
        }

        /// <summary>
        /// jmeno tasku
        /// </summary>
        public string Name
        {
            get { CheckAttributes("Name"); return _Attributes.Name; }
            set { _Attributes.Name = SetAttrribute(ref _Attributes.Name, value); }
        }


        /// <summary>
        /// pokud je uvioeni tak se mel odeslat email s error
        /// </summary>
        public bool SendEmail
        {
            get { CheckAttributes("SendEmail"); return _Attributes.SendEmail; }
            set { _Attributes.SendEmail = SetAttrribute(ref _Attributes.SendEmail, value); }
        }

        /// <summary>
        /// Id posledniho behu
        /// </summary>
        public int LastRunID
        {
            // Key of the run row that LastRun loads; assigning LastRun rewrites it.
            get { CheckAttributes("LastRunID"); return _Attributes.LastRunID; }
            set { _Attributes.LastRunID = SetAttrribute(ref _Attributes.LastRunID, value); }
        }


        /// <summary>
        /// Vrací aktuální stav úlohy s ohledem na čas posledního běhu a jeho ukončení a názvu maš
        /// </summary>
        public TaskStateEnum TaskState
        {
            // Checks run in order: no run gives WAITING, and a run with no finish time gives
            // EXECUTING. Otherwise the timing's Enabled flag decides: an enabled task will fire
            // again, so it reports WAITING or WAITINGWITHERROR; a disabled one reports FINISHED or
            // FINISHEDWITHERROR, depending on whether the run counted errors.
            get
            {
                if (LastRun == null)
                    return TaskStateEnum.WAITING;

                // setAsExecuting does not set Finish and setAsFinished does, so the null marker
                // means a run was started but not finished.
                if (LastRun.Finish == Quaretix.InShop.DatabaseLayer.DBEngine.DATETIME_NULL_VALUE)
                    return TaskStateEnum.EXECUTING;

                if (this.TaskTiming.Enabled)
                {
                    if (LastRun.LastErrorCounter > 0)
                        return TaskStateEnum.WAITINGWITHERROR;
                    else
                        return TaskStateEnum.WAITING;
                }
                else
                {
                    if (LastRun.LastErrorCounter > 0)
                        return TaskStateEnum.FINISHEDWITHERROR;
                    else
                        return TaskStateEnum.FINISHED;
                }
            }
        }

        /// <summary>
        /// Task
        /// </summary>
        public TaskBase TaskBase
        {
            // The cached object and the key go to GetPropertyValue, and the result is stored back
            // in the field so later reads reuse it.
            get { return _TaskBase = (TaskBase)GetPropertyValue("TaskBase", _TaskBase, IDTaskBase); }
            // Copies the assigned object's key into IDTaskBase, or int.MinValue when the object is
            // cleared.
            set { _TaskBase = (TaskBase)SetProperty(_TaskBase, value, ref _Attributes.IDTaskBase, value != null ? value.IDTaskBase : int.MinValue); }
        }

        private TaskBase _TaskBase = null;


        /// <summary>
        /// TaskTiming
        /// </summary>
        public TaskTiming TaskTiming
        {
            get { return _TaskTiming = (TaskTiming)GetPropertyValue("TaskTiming", _TaskTiming, IDTaskTiming); }
            set { _TaskTiming = (TaskTiming)SetProperty(_TaskTiming, value, ref _Attributes.IDTaskTiming, value != null ? value.IDTaskTiming : int.MinValue); }
        }

        private TaskTiming _TaskTiming = null;


        /// <summary>
        /// Nastavi pristi cas tasku pokud je casovano na repeat
        /// </summary>
        private void setNextRun()
        {
            // Moves TaskTiming.BaseDateTime to the next fire time after now and saves the timing.
            // Exceptions are not passed on to setAsFinished.
            try
            {
                // A disabled timing makes nextRun return DateTime.MaxValue. For a one-off task the
                // loop below therefore sets BaseDateTime to MaxValue in one pass and stops,
                // because MaxValue is later than now.
                if (this.TaskTiming.TimingType == TimingTypeEnum.OnceOnly)
                {
                    this.TaskTiming.Enabled = false;
                }

                // A next fire time ten or more days in the past triggers a single bulk jump
                // instead of stepping one period at a time.
                DateTime minimalAcceptedTime = DateTime.Now.AddDays(-10);
                DateTime nextFireTime = nextRun();
                ///vypocet baseodu takticky: base + ((now - base) / period) * period
                if (nextFireTime <= minimalAcceptedTime)
                {
                    try
                    {
                        long bDateTick = this.TaskTiming.BaseDateTime.Ticks;
                        long nextFireTick = nextFireTime.Ticks;
                        double periodTicks = nextFireTick - bDateTick;
                        // The period is taken as nextFireTime minus base. Example: base 100 days
                        // ago, daily period: periodTicks is one day, multi is trunc(90) = 90, and
                        // the new base lands about ten days before now, so the loop below needs
                        // only about ten steps. For month units, or minute and hour units that
                        // skip restricted slots, this length is approximate and the loop corrects
                        // it.
                        double multi = Math.Truncate((minimalAcceptedTime.Ticks - bDateTick) / periodTicks);

                        this.TaskTiming.BaseDateTime = new DateTime(bDateTick + (long)(multi * periodTicks));
                    }
                    catch
                    {
                    }
                }
                // Each pass moves the base to nextRun() computed from the current base. The loop
                // stops once the base is later than now, or when nextRun() is not after the base.
                // Example: hourly, base 09:00, now 11:30 gives 10:00, 11:00, then 12:00 and stop.
                while (!(this.TaskTiming.BaseDateTime >= nextRun()))
                {
                    this.TaskTiming.BaseDateTime = nextRun();
                    if (this.TaskTiming.BaseDateTime > DateTime.Now) break;
                }
                // Only the timing row is saved here; setAsFinished saves the task itself
                // afterwards.
                this.TaskTiming.Save();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// oznaceni tasku ze byl spusten 
        /// plni i lastRun.Finish
        /// </summary>
        public void setAsExecuting()
        {
            // The run is saved before it is linked, because the LastRun setter copies
            // run.IDScheduledTaskRun into LastRunID at the moment of assignment. The task is saved
            // last so that LastRunID is stored.
            ScheduledTaskRun run = new ScheduledTaskRun(_BusinessCore);
            run.IDScheduledTask = this.IDScheduledTask;
            run.LastErrorCounter = 0;
            run.PC_Name = Environment.MachineName;
            // Run and PhaseChange share one timestamp; Finish is left unset, which TaskState reads
            // as executing.
            run.PhaseChange = run.Run = DateTime.Now;
            run.Save();

            run.logEvent(EventTypeEnum.TaskRun, "Start task " + this.Name + " from " + Environment.MachineName);
            LastRun = run;
            Save();
        }


        /// <summary>
        /// Oznaceni tasku jako dobehnuleho
        /// </summary>
        public void setAsFinishedEx(string lastErrorMsg, int runResult, string resultContext)
        {
            // A raw integer becomes the enum only when it is a defined member; for example, an
            // undefined 999 is recorded as UNKNOWN.
            TaskRunResultEnum taskRunResult = TaskRunResultEnum.UNKNOWN;

            if (Enum.IsDefined(typeof(TaskRunResultEnum), runResult))
                taskRunResult = (TaskRunResultEnum)runResult;

            setAsFinished(lastErrorMsg, taskRunResult, resultContext);
        }

        /// <summary>
        /// Oznaceni tasku jako dobehnuleho
        /// </summary>
        public void setAsFinished(string lastErrorMsg, TaskRunResultEnum runResult, string resultContext)
        {
            // Requires a LastRun, normally the one setAsExecuting linked; the LastRun getter
            // returns null when loading fails.
            LastRun.Finish = LastRun.PhaseChange = DateTime.Now;
            LastRun.ResultContext = resultContext;
            LastRun.TaskResult = runResult;
            LastRun.LastErrorDesc = lastErrorMsg;
            LastRun.Save();

            if (runResult == TaskRunResultEnum.SUCCESS) LastRun.logEvent(EventTypeEnum.TaskRun, "Task " + this.Name + " is finished");
            else LastRun.logEvent(EventTypeEnum.TaskRun, "Task " + this.Name + " is finished with error \"" + lastErrorMsg + "\"");

            // The timing only advances when its base time has passed; a base still in the future
            // is left alone.
            if (this.TaskTiming != null && this.TaskTiming.BaseDateTime < DateTime.Now)
                setNextRun();
            else { };

            // Saved after setNextRun so the task row is written after the timing change.
            Save();
        }

        /// <summary>
        /// Adds one Period in the timing's unit to BaseDateTime; Week and any other unit give
        /// DateTime.MaxValue.
        /// </summary>
        private DateTime nextRunAfterPeriod()
        {
            DateTime datetemp = DateTime.MaxValue;

            switch (this.TaskTiming.PeriodUnit)
            {
                case PeriodUnitEnum.Day:
                    datetemp = this.TaskTiming.BaseDateTime.AddDays(this.TaskTiming.Period);
                    return datetemp;
                case PeriodUnitEnum.Hour:
                    datetemp = this.TaskTiming.BaseDateTime.AddHours(this.TaskTiming.Period);
                    return datetemp;
                case PeriodUnitEnum.Minute:
                    datetemp = this.TaskTiming.BaseDateTime.AddMinutes(this.TaskTiming.Period);
                    return datetemp;
                case PeriodUnitEnum.Month:
                    datetemp = this.TaskTiming.BaseDateTime.AddMonths(this.TaskTiming.Period);
                    return datetemp;
                default:
                    return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Steps from BaseDateTime by Period, skipping every slot for which RestrictedTime reports
        /// restricted. Example: hourly from 10:00 with 11:00 and 12:00 restricted gives 13:00.
        /// </summary>
        private DateTime nextRunMinuteOrHour()
        {
            DateTime nextRun = this.TaskTiming.BaseDateTime;
            // Search limit: if no free slot is found within three days after the base, the result
            // is DateTime.MaxValue and the task is never due.
            DateTime maxTimeDiff = nextRun.AddDays(3);

            do
            {
                switch (this.TaskTiming.PeriodUnit)
                {
                    case PeriodUnitEnum.Hour:
                        nextRun = nextRun.AddHours(this.TaskTiming.Period);
                        break;
                    case PeriodUnitEnum.Minute:
                        nextRun = nextRun.AddMinutes(this.TaskTiming.Period);
                        break;
                    default:
                        return DateTime.MaxValue;
                }

                if (nextRun > maxTimeDiff)
                {
                    return DateTime.MaxValue;
                }
            } while (this.TaskTiming.RestrictedTime.IsInRestrictedTime(nextRun));

            return nextRun;
        }

        /// <summary>
        /// Only minute and hour units consult the restricted time. Day, week (Period times seven
        /// days) and month units add straight to the base.
        /// </summary>
        private DateTime nextRunPeriodic()
        {
            switch (this.TaskTiming.PeriodUnit)
            {
                case PeriodUnitEnum.Minute:
                case PeriodUnitEnum.Hour:
                    return nextRunMinuteOrHour();
                case PeriodUnitEnum.Day:
                    return this.TaskTiming.BaseDateTime.AddDays(this.TaskTiming.Period);
                case PeriodUnitEnum.Week:
                    return this.TaskTiming.BaseDateTime.AddDays(this.TaskTiming.Period * 7);
                case PeriodUnitEnum.Month:
                    return this.TaskTiming.BaseDateTime.AddMonths(this.TaskTiming.Period);
                default:
                    return DateTime.MaxValue;
            }
        }

        private DateTime nextInDays()
        {
            DateTime datetemp = this.TaskTiming.BaseDateTime;

            if (this.TaskTiming.Period > 1)
                datetemp = datetemp.AddDays(7 * (this.TaskTiming.Period - 1));

            // Looks at the seven days after the base (base+1 to base+7) and returns the first one
            // whose weekday getDay enables, keeping the base's time of day. Example: base Friday
            // 08:00 with only Monday enabled gives Monday 08:00; if no day is enabled the result
            // is MaxValue.
            datetemp = this.TaskTiming.BaseDateTime.AddDays(1);
            int l = 1;
            while (!this.TaskTiming.getDay((int)datetemp.DayOfWeek) && l <= 7)
            {
                datetemp = datetemp.AddDays(1);
                l++;
            }
            if (l > 7) return DateTime.MaxValue;
            return datetemp;
        }

        /// <summary>
        /// Vraci nasledujici cas v pristi dny
        /// </summary>
        public DateTime nextRun()
        {
            // A disabled timing, or a task pinned to another machine, is never due here. Only an
            // empty RunOnPC means any machine; a null value does not equal string.Empty and is
            // treated like another machine's name.
            if (this.TaskTiming.Enabled == false || (RunOnPC != string.Empty && RunOnPC != Environment.MachineName)) return DateTime.MaxValue;

            switch (this.TaskTiming.TimingType)
            {
                case TimingTypeEnum.Repeat:
                    return nextRunPeriodic();
                case TimingTypeEnum.OnceOnly:
                    // A one-off timing fires at its base time; setNextRun disables it after the
                    // run.
                    return this.TaskTiming.BaseDateTime;
                case TimingTypeEnum.OnceInDays:
                    return nextInDays();
            }
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Je cas pro spusteni, nemelo by se zadne startovani
        /// opakovat k casu kdy uz task bezi
        /// </summary>
        public bool isTimeToRun()
        {
            // Uses the current clock as the time to check.
            return isTimeToRun(DateTime.Now);
        }

        /// <summary>
        /// Je cas pro spusteni, nemelo by se zadne startovani
        /// opakovat k casu kdy uz task bezi
        /// </summary>
        /// <param name="datetimeToCheck"></param>
        public bool isTimeToRun(DateTime datetimeToCheck)
        {
            DateTime taskTime = NextPlannedTime;

            // Due when the checked time has reached NextPlannedTime; the restricted-time window is
            // tested against the current clock.
            return datetimeToCheck >= taskTime && !this.TaskTiming.RestrictedTime.IsInRestrictedTime(DateTime.Now);
        }

        /// <summary>
        /// Je zadany den uvnitr nastavenych povolenych dni
        /// </summary>
        /// <param name="datetimeToCheck"></param>
        public bool isInEnabledDays(DateTime datetimeToCheck)
        {
            // getDay is indexed by DayOfWeek, where Sunday is 0.
            return this.TaskTiming.getDay((int)datetimeToCheck.DayOfWeek);
        }

        /// <summary>
        /// Any exception while loading yields null, which TaskState, LastRunTime and TaskResult
        /// treat as never run.
        /// </summary>
        public ScheduledTaskRun LastRun
        {
            get
            {
                try
                {
                    ScheduledTaskRun scheduledTaskRun;
                    try {
                        _LastRun = scheduledTaskRun = (ScheduledTaskRun)GetPropertyValue("LastRun", _LastRun, LastRunID);
                    }
                    catch {
                        return null;
                    }
                    return scheduledTaskRun;
                }
                catch { return null; }
            }
            // Stores the assigned run's IDScheduledTaskRun in LastRunID, or int.MinValue when
            // cleared.
            set { _LastRun = (ScheduledTaskRun)SetProperty(_LastRun, value, ref _Attributes.LastRunID, value != null ? value.IDScheduledTaskRun : int.MinValue); }
        }

        private ScheduledTaskRun _LastRun = null;

        #region
        /// <summary>
        /// Filled lazily by Runs and then reused.
        /// </summary>
        public ScheduledTaskRunCollectionForTask _Runs = null;

        public ScheduledTask(BusinessCore inBusinessCore, int PrimaryKey)
                : base(inBusinessCore, PrimaryKey)
        {
            Settings = new ScheduledTaskSettings();
            Settings.Reload();
        }

        public ScheduledTask(BusinessCore inBusinessCore, ObjectData Data, string Property)
                : base(inBusinessCore, Data, Property)
        {
            Settings = new ScheduledTaskSettings();
            Settings.Reload();
        }

        /// <summary>
        /// Creates a fresh TaskBase so a new task always has a definition; SaveAttrs saves it
        /// before the task row.
        /// </summary>
        public ScheduledTask(BusinessCore inBusinessCore) : base(inBusinessCore)
        {
            _Attributes = new ScheduledTaskAttributes();
            _TaskBase = null;
            _TaskTiming = null;
            _LastRun = null;
            _Runs = null;

            _TaskBase = new TaskBase(inBusinessCore);
            int ID = TaskBase.IDTaskBase;
            TaskBase.IDTaskBase = SetAttrribute(ref ID, _TaskBase.IDTaskBase);

            Settings = new ScheduledTaskSettings();
            Settings.Reload();
        }

        /// <summary>
        /// Timing and base are saved before the task row, so their keys exist when it is written.
        /// Any exception is passed on to the caller, so a failed save is reported.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            try
            {
                if (_TaskTiming != null) _TaskTiming.Save(CheckVersion);
                if (_TaskBase != null) _TaskBase.Save(CheckVersion);
                base.SaveAttrs(CheckVersion);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stays ReadyForSave only if the base state and both related objects report ReadyForSave.
        /// TaskBase is checked first; after a failure TaskTiming is not examined.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState State = base.GetPropertiesState();
            if (State == EnumSaveState.ReadyForSave)
            {
                EnumSaveState TaskBase = WriteSinglePropertyToSaveInfos(_TaskBase, "TaskBase");
                if (TaskBase != EnumSaveState.ReadyForSave) State = EnumSaveState.Invalid;
            }
            if (State == EnumSaveState.ReadyForSave)
            {
                EnumSaveState TaskTiming = WriteSinglePropertyToSaveInfos(_TaskTiming, "TaskTiming");
                if (TaskTiming != EnumSaveState.ReadyForSave) State = EnumSaveState.Invalid;
            }
            return State;
        }

        /// <summary>
        /// With no earlier run, LastRunTime is MinValue, so the base time itself is due. After a
        /// run that started at or after the base, the next slot from nextRun applies. Example:
        /// hourly, base 10:00, last run at 09:00 gives 10:00; a last run at 10:00 gives 11:00.
        /// </summary>
        public DateTime NextPlannedTime
        {
            get
            {
                if (this.TaskTiming == null) return DateTime.MaxValue;
                if (this.LastRunTime.CompareTo(this.TaskTiming.BaseDateTime) < 0) return this.TaskTiming.BaseDateTime;
                DateTime Result = nextRun();
                return Result;
            }
        }

        public DateTime LastRunTime
        {
            get
            {
                // MinValue sorts before every base time, which NextPlannedTime relies on.
                if (LastRun == null) return DateTime.MinValue;
                DateTime Result = LastRun.Run;
                return Result;
            }
        }

        public TaskResult LastResult
        {
            get
            {
                // Builds a new snapshot on every read.
                return new TaskResult(this);
            }
        }

        /// <summary>
        /// indetifikator tasku neni v InShop schove
        /// </summary>
        public string TaskIdent
        {
            get { return this.TaskBase.TaskIdent; }
            set { this.TaskBase.TaskIdent = value; }
        }

        public ScheduledTaskRunCollectionForTask Runs
        {
            get
            {
                // Created on first access and kept for the life of this object.
                if (_Runs == null)
                {
                    _Runs = new ScheduledTaskRunCollectionForTask(_BusinessCore, "ScheduledTaskRuns", this);
                }
                return _Runs;
            }
        }

        /// <summary>
        /// Example: 7 gives a window from seven days before now up to now.
        /// </summary>
        public AggregatedTaskRunResults getResultsForLastDays(int daysCount)
        {
            TimeInterval period = new TimeInterval();

            period.To = DateTime.Now;
            period.From = period.To.AddDays(-daysCount);
            return getResultsForPeriod(period);
        }

        public AggregatedTaskRunResults getResultsForPeriod(TimeInterval period)
        {
            AggregatedTaskRunResults results = new AggregatedTaskRunResults();
            // A new collection is used rather than Runs, so the filters added here do not alter
            // the cached one.
            var runsCollection = new ScheduledTaskRunCollectionForTask(_BusinessCore, "ScheduledTaskRuns", this);
            var constraintDef = _BusinessCore.Config.GetConstraint("TaskRunStart");
            var filter1 = runsCollection.ViewFilter.FilterRoot.AddFilterValue(constraintDef);
            // The window excludes From and includes To.
            filter1.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.HIGHER;
            filter1.Value = period.From;
            var filter2 = runsCollection.ViewFilter.FilterRoot.AddFilterValue(constraintDef);
            filter2.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.LESSEQUAL;
            filter2.Value = period.To;

            var col = runsCollection.GetView() as ScheduledTaskRunCollectionForTask;

            results.RunCount = col.Count;
            DateTime lastRun = DateTime.MinValue;
            TaskRunResultEnum lastRunResult = TaskRunResultEnum.UNKNOWN;
            for (int i = 0; i < col.Count; i++)
            {
                var run = col[i];

                // The latest Run time wins; with >= an equal time later in the list replaces the
                // earlier one.
                if (run.Run >= lastRun)
                {
                    lastRun = run.Run;
                    lastRunResult = run.TaskResult;
                }
                // Results other than these four, such as UNKNOWN, count only toward RunCount.
                switch (run.TaskResult)
                {
                    case TaskRunResultEnum.SUCCESS:
                        results.SuccessCount++;
                        break;
                    case TaskRunResultEnum.MISCONFIGURED:
                        results.MisconfiguredCount++;
                        break;
                    case TaskRunResultEnum.FAILED:
                        results.FailedCount++;
                        break;
                    case TaskRunResultEnum.FINISHEDWITHERROR:
                        results.WithErrorsCount++;
                        break;
                }

                // Every result other than SUCCESS, UNKNOWN included, can become the last error.
                if (run.TaskResult != TaskRunResultEnum.SUCCESS)
                {
                    if (run.Run >= results.LastErrorTime)
                    {
                        results.LastErrorTime = run.Run;
                        results.LastErrorMessage = run.LastErrorDesc;
                    }
                }
                else
                {
                    if (run.Run >= results.LastSuccess)
                    {
                        results.LastSuccess = run.Run;
                    }
                }
            }
            results.LastRun = lastRun;
            results.LastResult = lastRunResult;

            return results;
        }

        /// <summary>
        /// Returns true if any task row joins to a TaskBase with this ident and to a timing row;
        /// the enabled filter is commented out in the SQL, so disabled timings also count. The
        /// ident goes in as a SQL parameter.
        /// </summary>
        public static bool IsScheduled(BusinessCore core, string taskIdent)
        {
            string loadQuery =
@"select top 1 intIDScheduledTask from SCHED_ScheduledTask as ST 
    INNER JOIN SCHED_TaskBase as TB ON ST.intIDTaskBase = TB.intIDTaskBase 
    INNER JOIN SCHED_TaskTiming as Timing ON ST.intIDTaskTiming = Timing.intIDTaskTiming
where strTaskIdent=@strTaskIdent 
    --and Timing.bitEnabled=1";

            using (var choosenObject = core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text, loadQuery,
                                                                      new System.Data.SqlClient.SqlParameter("@strTaskIdent", taskIdent)))
            {
                if (choosenObject.Read())
                {
                    if (!choosenObject.IsDBNull(0))
                        return true;
                }
            }

            return false;
        }
        #endregion

        #region
        /// <summary>
        /// Built on first GetStrParam and not rebuilt, so later changes to Str1–Str3 are not seen
        /// by this instance.
        /// </summary>
        private Dictionary<string, string> _strParams;

        /// <summary>
        /// An unknown name gives an empty string.
        /// </summary>
        public string GetStrParam(string name)
        {
            if (_strParams == null)
                _strParams = splitStringParameters();
            if (_strParams.ContainsKey(name))
                return _strParams[name];
            return string.Empty;
        }


        /// <summary>
        /// Joins the non-empty Str1–Str3 with '&amp;' and hands the result to SplitLineToDictionary
        /// with '&amp;' as the separator. Example: "a=1", empty, "b=2" gives "a=1&amp;b=2".
        /// </summary>
        private Dictionary<string, string> splitStringParameters()
        {
            string str = string.Empty;

            if (!string.IsNullOrEmpty(this.TaskBase.Str1))
                str += this.TaskBase.Str1;
            if (!string.IsNullOrEmpty(this.TaskBase.Str2))
            {
                if (!string.IsNullOrEmpty(str))
                    str += "&";
                str += this.TaskBase.Str2;
            }
            if (!string.IsNullOrEmpty(this.TaskBase.Str3))
            {
                if (!string.IsNullOrEmpty(str))
                    str += "&";
                str += this.TaskBase.Str3;
            }

            return Quaretix.InShop.Misc.General.StaticFunctions.SplitLineToDictionary(str, '&');
        }

        #endregion

    }
}
