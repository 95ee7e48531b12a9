/*
 * Typed collection of TagPropertiesDefValueForTemplate items. Unlike the skin and template set
 * collections, it is always built either with a TagProperties owner or from a parent collection.
 * The indexer casts each base item to the item type.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vychozi hodnoty jedne vlastnosti pro sady sablon (kolekce TagPropertiesDefValuesForProperty).
    /// </summary>
    public class TagPropertiesDefValueForTemplateCollection : BasicCollection
    {
        public TagPropertiesDefValueForTemplateCollection(BusinessCore core, string Name, TagProperties Owner) : base(core, Name, Owner) { }

        public TagPropertiesDefValueForTemplateCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TagPropertiesDefValueForTemplate this[int index]
        {
            get { return (TagPropertiesDefValueForTemplate)base[index]; }
        }
    }
}
