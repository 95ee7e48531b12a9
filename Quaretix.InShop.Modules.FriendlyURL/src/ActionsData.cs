/*
 * Indexes the action rules three ways for the friendly-URL module. The constructor builds two
 * segment trees, one for product rules and one for all other rules, plus lookups by rule ID and by
 * action value. FindRule walks a tree with the segments of a friendly path, preferring exact
 * segments over placeholders and retrying without a file extension. It returns the rule together
 * with the placeholder values and the language. FindRuleInHashTree_URLToFriendlyURL goes the other
 * way, picking the most specific rule whose action and fixed parameters match a native query
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.Modules.FriendlyURL.URLActionBaseClasses;
using Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Vyhledavani pravidel akci (ActionDataRule): strom hashovanych segmentu pratelskych cest vsech
    /// jazyku (segment ve slozenych zavorkach je zastupny, klic "{*}") pro preklad pratelske URL na
    /// akci, tabulka hodnot parametru action pro opacny smer a tabulka podle ID pravidla.
    /// </summary>
    internal class ActionsData
    {
        /// <summary>
        /// Uzel stromu: dalsi segmenty (bez ohledu na velikost pismen) a pravidla, jejichz cesta v nem konci.
        /// </summary>
        private class PathNode
        {
            /// <summary>
            /// Children are keyed case-insensitively, so a wrongly cased segment still matches and
            /// is only flagged afterwards in FindRule.
            /// </summary>
            public readonly Dictionary<string, PathNode> Children = new Dictionary<string, PathNode>(StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Several rules or languages may end at one node; Walk only ever returns the first,
            /// which the rank-ordered build put there.
            /// </summary>
            public readonly List<PathEnd> Ends = new List<PathEnd>();
        }

        /// <summary>
        /// Konec cesty: pravidlo s jazykem a segmenty cesty (pro hodnoty zastupnych segmentu).
        /// </summary>
        private class PathEnd
        {
            public ActionDataRule Rule;
            public int LanguageID;
            public List<ActName> Names;
        }

        private readonly FileLog _DebugLog;
        /// <summary>
        /// A duplicate rule ID keeps the rule that comes last in the sorted order.
        /// </summary>
        private readonly Dictionary<int, ActionDataRule> _RulesByID = new Dictionary<int, ActionDataRule>();
        /// <summary>
        /// Each list keeps the sorted order from least to most specific, which the reverse loop in
        /// FindRuleInHashTree_URLToFriendlyURL relies on.
        /// </summary>
        private readonly Dictionary<string, List<ActionDataRule>> _RulesByAction = new Dictionary<string, List<ActionDataRule>>(StringComparer.OrdinalIgnoreCase);
        private readonly PathNode _UndefinedTree = new PathNode();
        private readonly PathNode _ProductTree = new PathNode();

        public ActionsData(List<ActionDataRule> Rules, FileLog DebugLog)
        {
            _DebugLog = DebugLog;
            // Od nejmene konkretnich (mene parametru, nizsi priorita); hledani URL -> pratelska URL jde od konce.
            List<ActionDataRule> sorted = new List<ActionDataRule>(Rules);
            sorted.Sort(ActionDataRule.CompareRuleByParamLengthAndRank);
            foreach (ActionDataRule rule in sorted)
            {
                _RulesByID[rule.ID] = rule;
                List<ActionDataRule> byAction;
                if (!_RulesByAction.TryGetValue(rule.ActionParam.ParamValue, out byAction))
                    _RulesByAction.Add(rule.ActionParam.ParamValue, byAction = new List<ActionDataRule>());
                byAction.Add(rule);
            }
            // Ve stromu ma prednost pravidlo s nejnizsim poradim (prvni v souboru).
            List<ActionDataRule> byRank = new List<ActionDataRule>(Rules);
            // List.Sort is not stable, so rules of equal rank have no fixed order among
            // themselves.
            byRank.Sort(delegate (ActionDataRule x, ActionDataRule y) { return x.Rank.CompareTo(y.Rank); });
            foreach (ActionDataRule rule in byRank)
            {
                // Product rules go into their own tree, which is searched only for the path after
                // a product.
                PathNode root = rule.ActionObjectType == ActionObjectTypeEnum.Product ? _ProductTree : _UndefinedTree;
                foreach (ActionsDataLanguageItem item in rule.LanguageItems)
                {
                    // A language item without friendly names adds no path, so the rule cannot be
                    // found from a friendly URL in that language.
                    if (item.FriendlyNames == null || item.FriendlyNames.Count == 0)
                        continue;
                    PathNode node = root;
                    foreach (ActName name in item.FriendlyNames)
                    {
                        // All placeholder segments share one universal key, so placeholders with
                        // different names at the same depth share a node.
                        string key = name is ActNameEx ? ActNameEx.GetUniversalKey() : name.Name;
                        PathNode child;
                        if (!node.Children.TryGetValue(key, out child))
                            node.Children.Add(key, child = new PathNode());
                        node = child;
                    }
                    // The node reached sits at the depth of the name list, so Names lines up
                    // one-to-one with the matched segments.
                    node.Ends.Add(new PathEnd { Rule = rule, LanguageID = item.LanguagueID, Names = item.FriendlyNames });
                }
            }
        }

        /// <summary>
        /// Pravidlo bez typu objektu, jehoz pratelska cesta je zbytek cesty URL od aktualni pozice.
        /// </summary>
        public ActionDataRule FindRuleInHashTree_FriendlyURLToURL_Undefined(IForwardBackwardEnumerator<string> PathItems, UrlErrors Errors, out Hashtable UnusedNameValuePairs, out int LanguageID)
        {
            return FindRule(_UndefinedTree, PathItems, Errors, out UnusedNameValuePairs, out LanguageID);
        }

        /// <summary>
        /// Pravidlo vyrobku, jehoz pratelska cesta je zbytek cesty za vyrobkem.
        /// </summary>
        public ActionDataRule FindRuleInHashTree_FriendlyURLToURL_Product(IForwardBackwardEnumerator<string> PathItems, UrlErrors Errors, out Hashtable UnusedNameValuePairs, out int LanguageID)
        {
            return FindRule(_ProductTree, PathItems, Errors, out UnusedNameValuePairs, out LanguageID);
        }

        /// <summary>
        /// Nejkonkretnejsi pravidlo pro parametry nativni URL: stejna akce, pevne parametry pravidla se
        /// stejnou hodnotou, zastupne parametry pritomne (pravidlo vyrobku i s ID vyrobku).
        /// </summary>
        public ActionDataRule FindRuleInHashTree_URLToFriendlyURL(IDictionary<string, string> QueryStringParams)
        {
            if (QueryStringParams == null)
                return null;
            // Copied into a case-insensitive dictionary, so keys differing only in case collapse
            // to the last one.
            Dictionary<string, string> qs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, string> item in QueryStringParams)
                qs[item.Key] = item.Value;
            string action;
            List<ActionDataRule> rules;
            if (!qs.TryGetValue("action", out action) || string.IsNullOrEmpty(action) || !_RulesByAction.TryGetValue(action, out rules))
                return null;
            // Walking from the end tries rules with the most parameters and the highest rank
            // first.
            for (int i = rules.Count - 1; i >= 0; i--)
                if (Matches(rules[i], qs))
                    return rules[i];
            return null;
        }

        public ActionDataRule FindRuleInHashTree(int ActionRuleID)
        {
            ActionDataRule rule;
            return _RulesByID.TryGetValue(ActionRuleID, out rule) ? rule : null;
        }

        private static bool Matches(ActionDataRule Rule, Dictionary<string, string> QueryStringParams)
        {
            foreach (ActName name in Rule.GetOthersParamsAsListActNames())
            {
                // A name like sort=price is a fixed parameter that must match ignoring case (price
                // or Price, but not name); a placeholder, or a name without =, only needs the key
                // to be present.
                string text = name.Name;
                int eq = text.IndexOf('=');
                string paramName = eq < 0 ? text : text.Substring(0, eq);
                string value;
                if (!QueryStringParams.TryGetValue(paramName, out value))
                    return false;
                if (!(name is ActNameEx) && eq >= 0 && string.Compare(text.Substring(eq + 1), value ?? string.Empty, true) != 0)
                    return false;
            }
            // A product rule also needs one of the two product-ID keys in the query.
            if (Rule.ActionObjectType == ActionObjectTypeEnum.Product)
                return QueryStringParams.ContainsKey(ActionDataRule.C_ParamProductIdName) || QueryStringParams.ContainsKey(ActionDataRule.C_ActionParamProductIdName);
            return true;
        }

        private ActionDataRule FindRule(PathNode Root, IForwardBackwardEnumerator<string> PathItems, UrlErrors Errors, out Hashtable UnusedNameValuePairs, out int LanguageID)
        {
            UnusedNameValuePairs = null;
            LanguageID = 0;
            List<string> segments = new List<string>();
            // Drains the enumerator from its current position, leaving it at the end.
            while (PathItems.MoveNext())
                segments.Add(PathItems.Current);
            // A trailing slash gives an empty last segment, which is dropped so that a/b/ and a/b
            // find the same rule.
            if (segments.Count > 0 && segments[segments.Count - 1].Length == 0)
                segments.RemoveAt(segments.Count - 1);
            if (segments.Count == 0)
                return null;
            PathEnd end = Walk(Root, segments, 0);
            if (end == null)
            {
                // posledni segment bez pripony dokumentu (kosik.html -> kosik)
                string last = segments[segments.Count - 1];
                // Example: cart.html fails, then cart is tried; a name without a dot, or one
                // starting with a dot, gets no second try.
                int dot = last.LastIndexOf('.');
                if (dot <= 0)
                    return null;
                segments[segments.Count - 1] = last.Substring(0, dot);
                end = Walk(Root, segments, 0);
                if (end == null)
                    return null;
            }
            UnusedNameValuePairs = new Hashtable();
            // Placeholder values are returned under the placeholder's name; a fixed segment that
            // matched only by ignoring case sets BadLetterCase, e.g. Cart against cart.
            for (int i = 0; i < end.Names.Count; i++)
            {
                if (end.Names[i] is ActNameEx)
                    UnusedNameValuePairs[end.Names[i].Name] = segments[i];
                else if (!string.Equals(end.Names[i].Name, segments[i], StringComparison.Ordinal) && Errors != null)
                    Errors.BadLetterCase = true;
            }
            LanguageID = end.LanguageID;
            if (_DebugLog != null)
                _DebugLog.Write("ActionsData: " + string.Join("/", segments.ToArray()) + " => " + end.Rule.ToString(), LoggingPriority.DEBUG);
            return end.Rule;
        }

        private static PathEnd Walk(PathNode Node, List<string> Segments, int Index)
        {
            // A path matches only where a rule ends exactly at this depth; a prefix of a longer
            // rule does not match.
            if (Index == Segments.Count)
                return Node.Ends.Count > 0 ? Node.Ends[0] : null;
            PathNode child;
            // The literal child is tried first, and if its subtree fails the placeholder child
            // gets the same segment. Example: with rules shop/{x} and shop/cart, shop/cart picks
            // the literal rule and shop/shoes the placeholder rule.
            if (Node.Children.TryGetValue(Segments[Index], out child))
            {
                PathEnd end = Walk(child, Segments, Index + 1);
                if (end != null)
                    return end;
            }
            // An empty segment, e.g. from a//b, never fills a placeholder.
            if (Segments[Index].Length > 0 && Node.Children.TryGetValue(ActNameEx.GetUniversalKey(), out child))
                return Walk(child, Segments, Index + 1);
            return null;
        }
    }
}
