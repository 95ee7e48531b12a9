/*
 * Carries the outcome of a grouping run, with a success flag, failure reasons, last action and
 * counts, and merges per-rule results into one total.
 */
using System.Linq;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    public class AutoGroupingResult
    {
        public bool Result;
        public string Reason = string.Empty;
        public string LastAction = string.Empty;
        public GroupingCounts TotalCounts = new GroupingCounts();
        public EditedGroupingCounts AffectedCounts = new EditedGroupingCounts();

        /// <summary>
        /// A failed rule result makes the total fail and adds its reason after a ";", so "a" then
        /// "b" gives "a;b". Counts are added whether or not the rule succeeded.
        /// </summary>
        internal void AppendResult(AutoGroupingResult ruleResult)
        {
            if (!ruleResult.Result)
            {
                Result = false;
                if (!string.IsNullOrEmpty(Reason))
                    Reason += ";";
                Reason += ruleResult.Reason;
            }

            if (ruleResult.TotalCounts != null)
                this.TotalCounts.Append(ruleResult.TotalCounts);
            this.AffectedCounts.Append(ruleResult.AffectedCounts);
        }
    }
}
