using System.Collections;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    /// <summary>
    /// kontejner na vysledek kontroly produktu na rozrazeni do produktove skupiny.
    /// </summary>
    public class CheckProductResult
    {
        public bool Succeeded;
        /// <summary>
        /// pripadna chybna zprava cele kontroly
        /// </summary>
        public string Error;
        /// <summary>
        /// hotovy vysledek 
        /// </summary>
        public bool IsGrouped;
        /// <summary>
        /// id hlavniho produktu pokud je hodnota k dispozici
        /// </summary>
        public int MainProductID;
        /// <summary>
        /// Počet produktů v grupě.
        /// </summary>
        public int GroupItemsCount;
        /// <summary>
        /// Katalogové číslo hlavního produktu.
        /// </summary>
        public string MainProductCatalogueNumber;

        /// <summary>
        /// detail jednotlivych pravidel
        /// </summary>
        public List<CheckProductRuleResult> RuleResults = new List<CheckProductRuleResult>();

        /// <summary>
        /// Flattens the result into a key/value table. Succeeded and Error are not included, and
        /// per-rule RuleID, Grouped, GroupedWithProductID and GroupingValueItemsCount are left out
        /// too.
        /// </summary>
        internal Hashtable ToHashtable()
        {
            Hashtable ht = new Hashtable();
            ht.Add("IsGrouped", this.IsGrouped);
            ht.Add("MainProductID", this.MainProductID);
            // A null catalogue number is stored as a null value, which Hashtable allows.
            ht.Add("MainProductCatalogueNumber", this.MainProductCatalogueNumber);
            ht.Add("GroupItemsCount", this.GroupItemsCount);

            // Rule keys are numbered from 1 in list order, so the first rule gives keys such as
            // "Rule_1.RuleName" and the third "Rule_3.GroupingValue". The numbers are positions in
            // the list, not RuleID values.
            for (int i = 0; i < this.RuleResults.Count; i++)
            {
                CheckProductRuleResult crr = this.RuleResults[i];

                // Hashtable.Add throws on a duplicate key. Each rule's index is unique, so keys
                // cannot collide between rules.
                ht.Add("Rule_" + (i + 1).ToString() + ".RuleName", crr.RuleName);
                ht.Add("Rule_" + (i + 1).ToString() + ".RuleActive", crr.RuleActive);
                ht.Add("Rule_" + (i + 1).ToString() + ".FullGroupingValue", crr.FullGroupingValue);
                ht.Add("Rule_" + (i + 1).ToString() + ".GroupingValue", crr.GroupingValue);
                ht.Add("Rule_" + (i + 1).ToString() + ".MatchesConditions", crr.MatchesConditions);
                ht.Add("Rule_" + (i + 1).ToString() + ".UnmatchedCondition", crr.UnmatchedCondition);
            }

            return ht;
        }


    }
}
