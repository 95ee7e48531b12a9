/*
 * Typed view over a BasicCollection of Skin objects: the indexer casts each base item to Skin, so
 * an item of another type makes the read throw InvalidCastException.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vzhledy obchodu (kolekce Skins).
    /// </summary>
    public class SkinCollection : BasicCollection
    {
        public SkinCollection(BusinessCore core, string Name) : base(core, Name) { }

        public SkinCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new Skin this[int index]
        {
            get { return (Skin)base[index]; }
        }
    }
}
