/*
 * Defines the stored fields of one scheduled-task log entry and the business object that exposes
 * them. Each property getter calls CheckAttributes with the field's name before reading it. Each
 * setter routes the new value through SetAttrribute and stores what it returns.
 * ClearOldRecordsIfNeeded throttles a database purge of old log rows. It keeps its last run time
 * in a server-side value read and written through the business core.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using System.Data;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using System.Security.Principal;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskLogAttributes : BaseAttributes
    {
        public int IDScheduledTaskLog = int.MinValue;
        public int IDScheduledTaskRun = int.MinValue;
        public int EventType = int.MinValue;
        public string Message = String.Empty;
        /// <summary>
        /// Defaults to the moment the attributes object is built, so a new entry is stamped when it
        /// is created, not when it is saved.
        /// </summary>
        public DateTime Created = DateTime.Now;

        public override int GetPrimaryKey()
        {
            return IDScheduledTaskLog;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDScheduledTaskLog = Value;
        }
    }

    /// <summary>
    /// Log entry bound to ScheduledTaskLogAttributes. The base class reaches the fields through the
    /// Attributes override.
    /// </summary>
    public class ScheduledTaskLog : TaskBase
    {
        private ScheduledTaskLogAttributes _Attributes = new ScheduledTaskLogAttributes();

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            // Rebuilds the field holder only when it is missing, so existing values are never
            // discarded.
            if (_Attributes == null)
                _Attributes = new ScheduledTaskLogAttributes();
        }

        #region Properties
        public int IDScheduledTaskLog
        {
            get
            {
                CheckAttributes("IDScheduledTaskLog");
                return _Attributes.IDScheduledTaskLog;
            }
            set
            {
                _Attributes.IDScheduledTaskLog = SetAttrribute(ref _Attributes.IDScheduledTaskLog, value);
            }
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

        /// <summary>
        /// Stored as an int and cast both ways. An unset entry holds int.MinValue, which the getter
        /// casts straight to the enum.
        /// </summary>
        public EventTypeEnum EventType
        {
            get
            {
                CheckAttributes("EventType");
                return (EventTypeEnum)_Attributes.EventType;
            }
            set
            {
                _Attributes.EventType = SetAttrribute(ref _Attributes.EventType, (int)value);
            }
        }

        public string Message
        {
            get
            {
                CheckAttributes("Message");
                return _Attributes.Message;
            }
            set
            {
                _Attributes.Message = SetAttrribute(ref _Attributes.Message, value);
            }
        }

        public DateTime Created
        {
            get
            {
                CheckAttributes("Created");
                return _Attributes.Created;
            }
            set
            {
                _Attributes.Created = SetAttrribute(ref _Attributes.Created, value);
            }
        }
        
        /// <summary>
        /// diffTime is the retention age, not the throttle: rows older than now minus diffTime are
        /// passed to the purge. The purge itself runs at most once per 30 days.
        /// </summary>
        public void ClearOldRecordsIfNeeded(System.TimeSpan diffTime) {
            System.DateTime lastClearRun = this._BusinessCore
               .readSVRGarbageDate("SCHED_LAST_LOG_CLEAR_DATETIME", DateTime.MinValue);

            DateTime now = DateTime.Now;
            // Example: last clear 10 days ago gives 10 < 30, so nothing happens. Last clear 31
            // days ago proceeds.
            if (now - lastClearRun > new TimeSpan(30, 0, 0, 0))  {
                // Runs the purge only when the OBJECT_ID lookup returns non-null, meaning the
                // stored procedure exists in this database.
                if (this._BusinessCore.DBEngineMod.ExecuteScalar("EXIST_sp_delete_SCHED_ScheduledTaskLogRun",
                CommandType.Text, "SELECT OBJECT_ID('sp_delete_SCHED_ScheduledTaskLogRun')") != null) {
                
                // Example: diffTime of 90 days on 1 June gives a limit of 3 March.
                DateTime limitDate = now - diffTime;
                System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[1];
                parameters[0] = new System.Data.SqlClient.SqlParameter("@limitDate", limitDate);
                this._BusinessCore.DBEngineMod.ExecuteProcedureNonQuery("sp_delete_SCHED_ScheduledTaskLogRun", parameters);
                
                }
                // Written even when the procedure check fails, so the next attempt waits another
                // 30 days either way.
                this._BusinessCore.writeSVRGarbage("SCHED_LAST_LOG_CLEAR_DATETIME", now);
            }
        }
        #endregion

        #region Constructors
        public ScheduledTaskLog(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public ScheduledTaskLog(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public ScheduledTaskLog(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        #endregion
    }
}
