using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Schemata jedne sady sablon (kolekce SchemataForTemplateSet, vlastnikem je sada).
    /// </summary>
    public class SchemaForTemplateSetCollection : SchemaCollection
    {
        public SchemaForTemplateSetCollection(BusinessCore core, string Name, TemplateSet Owner) : base(core, Name, Owner) { }

        public SchemaForTemplateSetCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
    }
}
