/*
 * Typed list of ProfileFilter objects, standalone, owned by a business object, or derived from a
 * parent collection.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Stale filtry profilu (vlastnik profil).
    /// </summary>
    public class ProfileFilterCollection : BasicCollection
    {
        public ProfileFilterCollection(BusinessCore core, string Name) : base(core, Name) { }

        /// <summary>
        /// Owner binds the list to one business object, such as the profile whose filters it holds.
        /// </summary>
        public ProfileFilterCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public ProfileFilterCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new ProfileFilter this[int index]
        {
            get { return (ProfileFilter)base[index]; }
        }
    }
}
