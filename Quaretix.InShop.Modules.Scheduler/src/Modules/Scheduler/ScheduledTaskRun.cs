/*
 * Represents one execution of a scheduled task. It holds the start and finish times, the result,
 * the current phase and the last error in a ScheduledTaskRunAttributes instance. Property getters
 * call CheckAttributes and setters go through SetAttrribute, as in the log entry. The run links
 * upward to its ScheduledTask by IDScheduledTask. It links downward to log entries, which logEvent
 * writes one at a time with this run's key. Duration derives elapsed time from whichever end
 * marker is present.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using System.Security.Principal;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskRunAttributes : BaseAttributes
    {
        public int IDScheduledTaskRun = int.MinValue;
        public int IDScheduledTask = int.MinValue;
        public string PC_Name = String.Empty;
        /// <summary>
        /// Defaults to creation time, so a run is treated as started when the object is built.
        /// </summary>
        public DateTime Run = DateTime.Now;
        /// <summary>
        /// Starts at the database null sentinel until the run finishes.
        /// </summary>
        public DateTime Finish = DBEngine.DATETIME_NULL_VALUE;
        public int TaskResult = int.MinValue;
        public string ResultContext = String.Empty;
        public int LastErrorCounter = int.MinValue;
        public string LastErrorDesc = String.Empty;
        public string Phase = String.Empty;
        public DateTime PhaseChange = DBEngine.DATETIME_NULL_VALUE;

        public override int GetPrimaryKey()
        {
            return IDScheduledTaskRun;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDScheduledTaskRun = Value;
        }
    }

    public class ScheduledTaskRun : TaskBase
    {
        private ScheduledTaskRunAttributes _Attributes = new ScheduledTaskRunAttributes();

        /// <summary>
        /// Cached parent task, loaded on first access to ScheduledTask.
        /// </summary>
        private ScheduledTask _ScheduledTask = null;

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            if (_Attributes == null)
                _Attributes = new ScheduledTaskRunAttributes();
        }

        public int IDScheduledTaskRun
        {
            get
            {
                CheckAttributes("IDScheduledTaskRun");
                return _Attributes.IDScheduledTaskRun;
            }
            set
            {
                _Attributes.IDScheduledTaskRun = SetAttrribute(ref _Attributes.IDScheduledTaskRun, value);
            }
        }

        public int IDScheduledTask
        {
            get
            {
                CheckAttributes("IDScheduledTask");
                return _Attributes.IDScheduledTask;
            }
            set
            {
                _Attributes.IDScheduledTask = SetAttrribute(ref _Attributes.IDScheduledTask, value);
            }
        }

        public string PC_Name
        {
            get
            {
                CheckAttributes("PC_Name");
                return _Attributes.PC_Name;
            }
            set
            {
                _Attributes.PC_Name = SetAttrribute(ref _Attributes.PC_Name, value);
            }
        }

        public DateTime Run
        {
            get
            {
                CheckAttributes("Run");
                return _Attributes.Run;
            }
            set
            {
                _Attributes.Run = SetAttrribute(ref _Attributes.Run, value);
            }
        }

        public DateTime Finish
        {
            get
            {
                CheckAttributes("Finish");
                return _Attributes.Finish;
            }
            set
            {
                _Attributes.Finish = SetAttrribute(ref _Attributes.Finish, value);
            }
        }

        /// <summary>
        /// Picks the end point in order: Finish if set, else the last phase change if it is after
        /// the start, else the current time. Example: Run 10:00 and Finish 10:05 gives 5 minutes.
        /// With no Finish and PhaseChange 10:03 it gives 3 minutes. With neither, a run started at
        /// 10:00 read at 10:07 gives 7 minutes.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                // Finish counts as set only when it is later than DateTime.MinValue.
                if (this.Finish > DateTime.MinValue)
                    return this.Finish - this.Run;
                else if (this.PhaseChange > this.Run)
                    return this.PhaseChange - this.Run;
                else
                    return System.DateTime.Now - this.Run;
            }
        }

        public string ResultContext
        {
            get
            {
                CheckAttributes("ResultContext");
                return _Attributes.ResultContext;
            }
            set
            {
                _Attributes.ResultContext = SetAttrribute(ref _Attributes.ResultContext, value);
            }
        }

        public int LastErrorCounter
        {
            get
            {
                CheckAttributes("LastErrorCounter");
                return _Attributes.LastErrorCounter;
            }
            set
            {
                _Attributes.LastErrorCounter = SetAttrribute(ref _Attributes.LastErrorCounter, value);
            }
        }

        public string LastErrorDesc
        {
            get
            {
                CheckAttributes("LastErrorDesc");
                return _Attributes.LastErrorDesc;
            }
            set
            {
                _Attributes.LastErrorDesc = SetAttrribute(ref _Attributes.LastErrorDesc, value);
            }
        }

        public string Phase
        {
            get
            {
                CheckAttributes("Phase");
                return _Attributes.Phase;
            }
            set
            {
                _Attributes.Phase = SetAttrribute(ref _Attributes.Phase, value);
            }
        }

        /// <summary>
        /// Stored as an int. An unset run keeps int.MinValue, which the getter casts directly to
        /// TaskRunResultEnum.
        /// </summary>
        public TaskRunResultEnum TaskResult
        {
            get
            {
                CheckAttributes("TaskResult");
                return (TaskRunResultEnum)_Attributes.TaskResult;
            }
            set
            {
                _Attributes.TaskResult = SetAttrribute(ref _Attributes.TaskResult, (int)value);
            }
        }

        public DateTime PhaseChange
        {
            get
            {
                CheckAttributes("PhaseChange");
                return _Attributes.PhaseChange;
            }
            set
            {
                _Attributes.PhaseChange = SetAttrribute(ref _Attributes.PhaseChange, value);
            }
        }

        public ScheduledTask ScheduledTask
        {
            get
            {
                // Loads the task by IDScheduledTask through GetPropertyValue and stores the result
                // back into the cache field.
                return _ScheduledTask = GetPropertyValue("ScheduledTask", _ScheduledTask, IDScheduledTask) as ScheduledTask;
            }
            set
            {
                // Keeps IDScheduledTask in step with the object. Assigning null resets the key to
                // int.MinValue.
                _ScheduledTask = SetProperty(_ScheduledTask, value, ref _Attributes.IDScheduledTask, value != null ? value.IDScheduledTask : int.MinValue) as ScheduledTask;
            }
        }

        #region Logs support
        
        /// <summary>
        /// Created lazily by the Logs property.
        /// </summary>
        private ScheduledTaskLogCollection _Logs = null;
        #endregion

        #region Events
        /// <summary>
        /// Saves the entry immediately instead of adding it to Logs. The entry takes this run's
        /// current IDScheduledTaskRun, which is int.MinValue if the run has no key yet.
        /// </summary>
        public void logEvent(EventTypeEnum eventType, string message)
        {
            ScheduledTaskLog log = new ScheduledTaskLog(_BusinessCore);
            log.EventType = eventType;
            log.Message = message;
            log.IDScheduledTaskRun = this.IDScheduledTaskRun;
            log.Save();
        }
        #endregion

        #region Constructors
        public ScheduledTaskRun(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public ScheduledTaskRun(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public ScheduledTaskRun(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        #endregion

        /// <summary>
        /// Builds the collection once, named ScheduledTaskRunLogs and owned by this run, then
        /// returns the same instance.
        /// </summary>
        public ScheduledTaskLogCollection Logs
        {
            get
            {
                if (_Logs == null)
                    _Logs = new ScheduledTaskLogCollection(_BusinessCore, "ScheduledTaskRunLogs", this);
                return _Logs;
            }
        }
    }
}
