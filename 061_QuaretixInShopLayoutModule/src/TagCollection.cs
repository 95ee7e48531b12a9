using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Tagy jedne skupiny (kolekce TagsForGroup, vlastnikem je skupina), serazene podle priority.
    /// </summary>
    public class TagCollection : BasicCollection
    {
        public TagCollection(BusinessCore core, string Name, TagGroups Owner) : base(core, Name, Owner) { }

        public TagCollection(BusinessCore core, string Name) : base(core, Name) { }

        public TagCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new Tag this[int index]
        {
            get { return (Tag)base[index]; }
        }

        /// <summary>
        /// Tag daneho jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public Tag FindTag(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Compare(this[i].Name, Name, true) == 0)
                    return this[i];
            return null;
        }
    }
}
