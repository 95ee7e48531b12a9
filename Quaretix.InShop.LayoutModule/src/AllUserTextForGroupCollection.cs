using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Vsechny uzivatelske texty skupiny textu (TextGroup.AllUserTexts, kolekce AllUserTextsForGroup).
    /// </summary>
    public class AllUserTextForGroupCollection : BasicCollection
    {
        public AllUserTextForGroupCollection(BusinessCore core, string Name, TextGroup Owner) : base(core, Name, Owner) { LayoutValues.OrderTexts(this, false); }

        public AllUserTextForGroupCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new UserText this[int index]
        {
            get { return (UserText)base[index]; }
        }

        /// <summary>
        /// Texty razene podle druhu (priority) a pak podle identifikatoru; jinak (vychozi) jen podle identifikatoru.
        /// </summary>
        public bool OrderByPriority
        {
            get { return LayoutValues.IsOrderedByPriority(this); }
            set { LayoutValues.OrderTexts(this, value); }
        }

        /// <summary>
        /// Jen texty druhu s touto prioritou (UserText.TextCategory); int.MinValue zadne omezeni.
        /// </summary>
        public int Priority
        {
            get { return LayoutValues.GetPriorityFilter(this); }
            set { LayoutValues.SetPriorityFilter(this, value); }
        }
    }
}
