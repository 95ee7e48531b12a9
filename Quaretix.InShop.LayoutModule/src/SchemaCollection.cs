/*
 * Typed list of Schema objects, standalone, owned by a business object, or derived from a parent
 * collection.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vsechna schemata (kolekce Schemata).
    /// </summary>
    public class SchemaCollection : BasicCollection
    {
        public SchemaCollection(BusinessCore core, string Name) : base(core, Name) { }

        public SchemaCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public SchemaCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        /// <summary>
        /// Casts each base item to Schema; any other item type throws InvalidCastException.
        /// </summary>
        public new Schema this[int index]
        {
            get { return (Schema)base[index]; }
        }
    }
}
