/*
 * Adds a typed IList and IEnumerator view over BasicCollection for task runs. Reads go through the
 * base indexer cast to ScheduledTaskRun. The collection acts as its own enumerator, driven by the
 * base RecNo cursor. Writes are limited to Add and Insert. The indexer setter throws and Remove
 * never removes. A subclass scoped to a task makes the owner constructor public.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskRunCollection : BasicCollection,
     IList<ScheduledTaskRun>, IEnumerator<ScheduledTaskRun>
    {
        protected ScheduledTaskRunCollection(BusinessCore core, string Name,
         BaseBusinessObject Owner)
            : base(core, Name, Owner)
        { }

        public ScheduledTaskRunCollection(BusinessCore core, string Name)
            : base(core, Name)
        { }

        public ScheduledTaskRunCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        { }

        #region IList<ScheduledTaskRun>

        public int IndexOf(ScheduledTaskRun item)
        {
            for (int i = 0; i < Count; i++)
            {
                // Compares with ==, so a different object with the same data does not match.
                if (this[i] == item)
                    return i;
            }
            return -1;
        }

        public void Insert(int index, ScheduledTaskRun item)
        {
            // Forwards to the base Insert, whose arguments are item first, then index.
            Insert(item, index);
        }

        public new ScheduledTaskRun this[int index]
        {
            get { return base[index] as ScheduledTaskRun; }
            set
            {
                // Items cannot be replaced by index.
                throw new System.NotSupportedException();
            }
        }

        public void Add(ScheduledTaskRun item)
        {
            base.Add(item);
        }

        public bool Contains(ScheduledTaskRun item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(ScheduledTaskRun[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        new public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(ScheduledTaskRun item)
        {
            // Returns false without changing the collection.
            return false;
        }
        #endregion

        #region IEnumerable<ScheduledTaskRun> Members

        /// <summary>
        /// Returns the collection itself, so every enumeration shares one RecNo position rather
        /// than getting an independent cursor.
        /// </summary>
        public new IEnumerator<ScheduledTaskRun> GetEnumerator()
        {
            return this;
        }

        public new ScheduledTaskRun Current
        {
            get
            {
                // Reads the item at the base class's current RecNo.
                return this[RecNo];
            }
        }

        public void Dispose()
        {
        }
        #endregion
    }

    /// <summary>
    /// Makes the owner constructor public and makes the name-only constructor protected.
    /// </summary>
    public class ScheduledTaskRunCollectionForTask : ScheduledTaskRunCollection
    {
        public ScheduledTaskRunCollectionForTask(BusinessCore core, string Name,
         BaseBusinessObject Owner)
            : base(core, Name, Owner)
        { }

        protected ScheduledTaskRunCollectionForTask(BusinessCore core, string Name)
            : base(core, Name)
        { }

        public ScheduledTaskRunCollectionForTask(BasicCollection ParentCollection)
            : base(ParentCollection)
        { }
    }
}
