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
            get
            {
                WhereFilterValue filter = DynamicSql.FilterRoot.IsAppliedConstr(LayoutValues.TEXT_PRIORITY);
                return filter != null ? (int)filter.Value : int.MinValue;
            }
            set
            {
                WhereFilterValue filter = DynamicSql.FilterRoot.IsAppliedConstr(LayoutValues.TEXT_PRIORITY);
                if (filter != null)
                    DynamicSql.FilterRoot.RemoveFilterValue(filter);
                if (value != int.MinValue)
                    setFilterCondition(LayoutValues.TEXT_PRIORITY, value);
                else
                    Refresh();
            }
        }
    }
}
