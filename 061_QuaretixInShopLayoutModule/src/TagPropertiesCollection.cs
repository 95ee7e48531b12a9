using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Vlastnosti jednoho tagu (kolekce TagPropertiesForTag), serazene podle priority.
    /// </summary>
    public class TagPropertiesCollection : BasicCollection
    {
        public TagPropertiesCollection(BusinessCore core, string Name, Tag Owner) : base(core, Name, Owner) { }

        public TagPropertiesCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TagProperties this[int index]
        {
            get { return (TagProperties)base[index]; }
        }

        /// <summary>
        /// Vlastnost daneho jmena (bez ohledu na velikost pismen), jinak null.
        /// </summary>
        public TagProperties FindByName(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Compare(this[i].Name, Name, true) == 0)
                    return this[i];
            return null;
        }
    }
}
