/*
 * Typed collection of Template items, built standalone by name, by name with an owning business
 * object, or from a parent collection; the indexer casts each base item to Template.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Sablony sady sablon (vlastnik sada sablon).
    /// </summary>
    public class TemplateCollection : BasicCollection
    {
        public TemplateCollection(BusinessCore core, string Name) : base(core, Name) { }

        public TemplateCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public TemplateCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new Template this[int index]
        {
            get { return (Template)base[index]; }
        }
    }
}
