/*
 * A list of ActionDataRule objects that can find a rule equivalent to a given one. Equivalent
 * means the same action parameter value and the same other parameters in any order, compared
 * case-insensitively. ExistsSameActiveRule limits the search to active rules other than the given
 * rule and reports whether one was found.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule
{
    public class ActionDataRuleList : List<ActionDataRule>
    {
        public ActionDataRuleList()
        {
        }

        /// <summary>
        /// Fills the list with new ActionDataRule instances built from each source item, not with
        /// the source references themselves.
        /// </summary>
        public ActionDataRuleList(List<ActionDataRule> source)
        {
            foreach (var item in source)
            {
                this.Add(new ActionDataRule(item));
            }
        }

        public bool ExistsSameActiveRule(ActionDataRule rule)
        {
            ActionDataRule foundRule;
            return ExistsSameActiveRule(rule, out foundRule);
        }

        public bool ExistsSameActiveRule(ActionDataRule rule, out ActionDataRule foundRule)
        {
            foundRule = FindRuleByActionAndParams(rule, false, true);
            if (foundRule != null) return true; else return false;
        }

        /// <summary>
        /// Returns the first rule in list order whose action value matches and whose sorted
        /// other-parameter string equals that of rule, or null if none does. Both strings come from
        /// sorted copies, so parameters a,b match b,a. When onlyActive is set, rules that are
        /// disabled or disabled in all languages are skipped. When includingSameRule is false, the
        /// same instance and any rule with the same UID are skipped.
        /// </summary>
        public ActionDataRule FindRuleByActionAndParams(ActionDataRule rule, bool includingSameRule, bool onlyActive)
        {
            String otherParams = String.Empty;
            if (rule.OthersParamsCount > 0)
            {
                //setrideni
                ActionDataRule clone = new ActionDataRule(rule);
                clone.SortOthersParamsAlphabeticaly();
                otherParams = clone.GetOthersParamsAsString();
            }


            //procházime všechna pravidla - je podmnožina rule obsaženo v jiném pravidle
            foreach (ActionDataRule item in this)
            {
                if (onlyActive && item.Disabled) continue; //only active and it is not actived

                if (onlyActive && item.AllLangDisabled) continue;

                if (!includingSameRule && (item == rule || item.UID == rule.UID)) continue; //ignore same

                if (String.Compare(item.ActionParam.ParamValue, rule.ActionParam.ParamValue, true) == 0)
                {
                    //ostatni paramtery
                    if (item.OthersParamsCount == rule.OthersParamsCount)
                    {
                        ActionDataRule serectedItemSorted = new ActionDataRule(item);
                        serectedItemSorted.SortOthersParamsAlphabeticaly();
                        string testedParams = serectedItemSorted.GetOthersParamsAsString();
                        if (String.Compare(testedParams, otherParams, true) == 0) return item;
                    }
                }
            }

            return null;
        }

    }
}
