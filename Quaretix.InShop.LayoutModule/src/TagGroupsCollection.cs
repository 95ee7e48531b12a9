using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Skupiny tagu (kolekce TagGroups), serazene podle priority a jmena.
    /// </summary>
    public class TagGroupsCollection : BasicCollection
    {
        public TagGroupsCollection(BusinessCore core, string Name) : base(core, Name) { LayoutValues.OrderTexts(this, true); }

        public TagGroupsCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TagGroups this[int index]
        {
            get { return (TagGroups)base[index]; }
        }

        /// <summary>
        /// Skupiny razene podle priority a pak podle jmena (vychozi); jinak jen podle jmena.
        /// </summary>
        public bool OrderByPriority
        {
            get { return LayoutValues.IsOrderedByPriority(this); }
            set { LayoutValues.OrderTexts(this, value); }
        }

        /// <summary>
        /// Skupina daneho jmena, UniqueID nebo ExternalID (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public TagGroups FindTagGroup(string Identifier)
        {
            for (int i = 0; i < Count; i++)
            {
                TagGroups group = this[i];
                if (string.Compare(group.Name, Identifier, true) == 0 || string.Compare(group.UniqueID, Identifier, true) == 0
                    || string.Compare(group.ISObject.ExternalID, Identifier, true) == 0)
                    return group;
            }
            return null;
        }
    }
}
