/*
 * Typed collection of DomainStartupCondition objects whose constructors pass straight to
 * BasicCollection. Its only addition is an indexer that hides the base one and casts each element.
 * Callers get the concrete type without casting, but an element of any other type raises
 * InvalidCastException.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vychozi podminky domen obchodu.
    /// </summary>
    public class DomainStartupConditionCollection : BasicCollection
    {
        public DomainStartupConditionCollection(BusinessCore core, string Name) : base(core, Name) { }

        public DomainStartupConditionCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public DomainStartupConditionCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new DomainStartupCondition this[int index]
        {
            get { return (DomainStartupCondition)base[index]; }
        }
    }
}
