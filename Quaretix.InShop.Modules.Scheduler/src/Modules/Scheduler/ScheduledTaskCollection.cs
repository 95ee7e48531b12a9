/*
 * Declares a scheduled-task collection that adds no behaviour of its own. Each constructor passes
 * its arguments unchanged to BasicCollection.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskCollection : BasicCollection
    {
        public ScheduledTaskCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        { }

        public ScheduledTaskCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        { }

        /// <summary>
        /// Same as the name-only form, but also ties the collection to an owning business object.
        /// </summary>
        public ScheduledTaskCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }
    }
}
