/*
 * Typed list of Profile objects over BasicCollection.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Seznam profilu obchodu (kolekce Profiles).
    /// </summary>
    public class ProfileCollection : BasicCollection
    {
        public ProfileCollection(BusinessCore core, string Name) : base(core, Name) { }

        public ProfileCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        /// <summary>
        /// Hides the base indexer and casts each item; an item that is not a Profile throws
        /// InvalidCastException.
        /// </summary>
        public new Profile this[int index]
        {
            get { return (Profile)base[index]; }
        }
    }
}
