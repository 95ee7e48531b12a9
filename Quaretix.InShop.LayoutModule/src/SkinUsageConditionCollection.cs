using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Podminky pouziti vzhledu: jednoho vzhledu (SkinUsageConditionsForSkin) nebo jednoho profilu
    /// (SkinUsageConditionsForProfile).
    /// </summary>
    public class SkinUsageConditionCollection : BasicCollection
    {
        public SkinUsageConditionCollection(BusinessCore core, string Name, BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public SkinUsageConditionCollection(BasicCollection ParentCollection) : base(ParentCollection) { }

        public new SkinUsageCondition this[int index]
        {
            get { return (SkinUsageCondition)base[index]; }
        }

        /// <summary>
        /// Zapamatuje si, zda se data kolekce berou z cache (kolekce se cte vzdy z databaze,
        /// ulozeni podminky cache sveho typu zahodi).
        /// </summary>
        public bool CacheEnabled { get; set; }
    }
}
