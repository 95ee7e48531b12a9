namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// vysledek kontroly jednotliveho pravidla
    /// </summary>
    public class CheckProductRuleResult
    {
        /// <summary>
        /// id zkoumaneho pravidla
        /// </summary>
        public int RuleID;
        /// <summary>
        /// jmeno zkoumaneho pravidla
        /// </summary>
        public string RuleName;
        /// <summary>
        /// je pravidlo aktivni ?
        /// </summary>
        public bool RuleActive;
        /// <summary>
        /// bylo pravidlo pouzito ?
        /// </summary>
        public bool Grouped;
        /// <summary>
        /// zkoumany produkt je prirazen k produktu
        /// </summary>
        public int GroupedWithProductID;
        /// <summary>
        /// hodnota a vysledek evaluace pravidla
        /// </summary>
        public string GroupingValue;

        public string FullGroupingValue;

        public bool MatchesConditions;

        public string UnmatchedCondition;

        public int GroupingValueItemsCount;


        /// <summary>
        /// Only the rule's identity and active flag are copied here. All evaluation fields keep
        /// their defaults (false, 0, null) until the checking code fills them in.
        /// </summary>
        public CheckProductRuleResult(GroupingRule rule)
        {
            // A null rule throws NullReferenceException here.
            RuleID = rule.IDGroupingRule;
            RuleName = rule.Name;
            RuleActive = rule.Active;
        }
    }
}
