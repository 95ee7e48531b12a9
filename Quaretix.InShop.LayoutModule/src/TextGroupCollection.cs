using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Skupiny textu (TextGroups vsechny, TopLevelTextGroups bez nadrazene skupiny, ChildTextGroups
    /// podrizene skupine vlastnika).
    /// </summary>
    public class TextGroupCollection : BasicCollection
    {
        public TextGroupCollection(BusinessCore core, string Name) : base(core, Name) { LayoutValues.OrderTexts(this, false); }

        public TextGroupCollection(BusinessCore core, string Name, TextGroup Owner) : base(core, Name, Owner) { LayoutValues.OrderTexts(this, false); }

        public TextGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new TextGroup this[int index]
        {
            get { return (TextGroup)base[index]; }
        }

        /// <summary>
        /// Skupiny razene podle priority a pak podle jmena; jinak (vychozi) jen podle jmena.
        /// </summary>
        public bool OrderByPriority
        {
            get { return LayoutValues.IsOrderedByPriority(this); }
            set { LayoutValues.OrderTexts(this, value); }
        }
    }
}
