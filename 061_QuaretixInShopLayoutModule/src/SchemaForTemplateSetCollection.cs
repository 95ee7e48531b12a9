using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Schemata jedne sady sablon (kolekce SchemataForTemplateSet, vlastnikem je sada).
    /// </summary>
    public class SchemaForTemplateSetCollection : BasicCollection
    {
        public SchemaForTemplateSetCollection(BusinessCore core, string Name, TemplateSet Owner) : base(core, Name, Owner) { }

        public SchemaForTemplateSetCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new Schema this[int index]
        {
            get { return (Schema)base[index]; }
        }
    }
}
