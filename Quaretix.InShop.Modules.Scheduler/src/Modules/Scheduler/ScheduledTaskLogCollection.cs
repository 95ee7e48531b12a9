/*
 * Declares a base log collection and three subclasses that differ only by type. Each constructor
 * forwards its arguments unchanged to BasicCollection. The run-log subclass can also be built from
 * a parent of its own type. The finished-log and runs-log subclasses can be built only from a
 * core, a name and an owner.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskLogCollection : BasicCollection
    {
        public ScheduledTaskLogCollection(BusinessCore core, string Name, BaseBusinessObject Owner)
            : base(core, Name, Owner)
        { }

        public ScheduledTaskLogCollection(ScheduledTaskLogCollection parentCollection)
            : base(parentCollection)
        { }
    }

    /// <summary>
    /// The copy constructor accepts only another ScheduledTaskRunLogCollection as parent.
    /// </summary>
    public class ScheduledTaskRunLogCollection : ScheduledTaskLogCollection
    {
        public ScheduledTaskRunLogCollection(BusinessCore core, string Name, BaseBusinessObject Owner)
            : base(core, Name, Owner)
        { }

        public ScheduledTaskRunLogCollection(ScheduledTaskRunLogCollection parentCollection)
            : base(parentCollection)
        { }
    }

    /// <summary>
    /// Has no parent-collection constructor, unlike the two collections above.
    /// </summary>
    public class ScheduledTaskFinishedLogCollection : ScheduledTaskLogCollection 
    {
        public ScheduledTaskFinishedLogCollection(BusinessCore core, string Name, BaseBusinessObject Owner)
          : base(core, Name, Owner)
        { }
    }

    public class ScheduledTaskRunsLogCollection : ScheduledTaskLogCollection 
    {
        public ScheduledTaskRunsLogCollection(BusinessCore core, string Name, BaseBusinessObject Owner)
          : base(core, Name, Owner)
        { }
    }
}
