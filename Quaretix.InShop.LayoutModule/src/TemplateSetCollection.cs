/*
 * Typed collection of TemplateSet items with no owner; the indexer casts each base item to
 * TemplateSet, so an item of another type makes the read throw InvalidCastException.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Sady sablon (kolekce TemplateSets).
    /// </summary>
    public class TemplateSetCollection : BasicCollection
    {
        public TemplateSetCollection(BusinessCore core, string Name) : base(core, Name) { }

        public TemplateSetCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TemplateSet this[int index]
        {
            get { return (TemplateSet)base[index]; }
        }
    }
}
