/*
 * TaskLock is a stored lock row holding a task key, a machine name, a creation time and a
 * ServiceEcho time. Its values live in TaskLockAttributes, with a group number that defaults to
 * Minute. The ScheduledTask property loads the related task by IDScheduledTask and caches it;
 * TaskLock defines no behaviour beyond field access and the three constructors.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// The key fields start at int.MinValue and the times at DateTime.MinValue, as unset values.
    /// </summary>
    public class TaskLockAttributes : BaseAttributes
    {
        public enum TaskLockTypeEnum { Minute = 1 };

        public int IDTaskLock = int.MinValue;
        public int IDTaskBase = int.MinValue;
        public string RunOnPC = string.Empty;
        public DateTime Created = DateTime.MinValue;
        public DateTime ServiceEcho = DateTime.MinValue;
        /// <summary>
        /// Pro vypocet jen nekterych Lock
        /// </summary>
        public int TaskLockGroup = (int)TaskLockTypeEnum.Minute;

        override public int GetPrimaryKey() { return IDTaskLock; }

        override public void SetPrimaryKey(int Value) { IDTaskLock = Value; }
    }

    public class TaskLock : BaseBusinessObject
    {
        /// <summary>Сервер атрибутов</summary>
        private TaskLockAttributes _Attributes = new TaskLockAttributes();

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new TaskLockAttributes(); }

        /// <summary>
        /// Reads and writes the attribute field named IDTaskBase and checks under that name;
        /// ScheduledTask loads by this value.
        /// </summary>
        public int IDScheduledTask
        {
            get { CheckAttributes("IDTaskBase"); return _Attributes.IDTaskBase; }
            set { _Attributes.IDTaskBase = SetAttrribute(ref _Attributes.IDTaskBase, value); }
        }

        /// primarni klic TaskLock
        public int IDTaskLock
        {
            get { CheckAttributes("IDTaskLock"); return _Attributes.IDTaskLock; }
            set { _Attributes.IDTaskLock = SetAttrribute(ref _Attributes.IDTaskLock, value); }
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
        public DateTime Created
        {
            get { CheckAttributes("Created"); return _Attributes.Created; }
            set { _Attributes.Created = SetAttrribute(ref _Attributes.Created, value); }
        }
        public DateTime ServiceEcho
        {
            get { CheckAttributes("ServiceEcho"); return _Attributes.ServiceEcho; }
            set { _Attributes.ServiceEcho = SetAttrribute(ref _Attributes.ServiceEcho, value); }
        }

        public ScheduledTask ScheduledTask
        {
            // Read-only; the loaded task is cached in the field and reused on later reads.
            get { return _ScheduledTask = (ScheduledTask)GetPropertyValue("ScheduledTask", _ScheduledTask, IDScheduledTask); }
        }

        private ScheduledTask _ScheduledTask = null;

        public TaskLock(BusinessCore inBusinessCore, int PrimaryKey)
                : base(inBusinessCore, PrimaryKey)
        {
        }
        public TaskLock(BusinessCore inBusinessCore, ObjectData Data, string Property)
                : base(inBusinessCore, Data, Property)
        {
        }
        public TaskLock(BusinessCore inBusinessCore) : base(inBusinessCore)
        {
        }

    }
}
