/*
 * Indexes a list of script rules three ways when it is built: by script name, by numeric ID and by
 * the value of the native URL's action parameter. The three FindRule overloads then each answer
 * with one dictionary read and return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules.FriendlyURL.URLActionScriptRule;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Vyhledavani pravidel skriptu (ScriptDataRule): podle jmena skriptu, podle ID a podle hodnoty
    /// parametru action nativni URL (bez ohledu na velikost pismen; plati prvni pravidlo).
    /// </summary>
    internal class ScriptsData
    {
        private readonly FileLog _DebugLog;
        /// <summary>
        /// Name and action keys ignore case, so "Cart" and "cart" find the same rule.
        /// </summary>
        private readonly Dictionary<string, ScriptDataRule> _RulesByScript = new Dictionary<string, ScriptDataRule>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, ScriptDataRule> _RulesByAction = new Dictionary<string, ScriptDataRule>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, ScriptDataRule> _RulesByID = new Dictionary<int, ScriptDataRule>();

        public ScriptsData(List<ScriptDataRule> Rules, FileLog DebugLog)
        {
            _DebugLog = DebugLog;
            foreach (ScriptDataRule rule in Rules)
            {
                // For a duplicate script name or action value the first rule in the list wins, and
                // later rules with that key are skipped in this index.
                if (!_RulesByScript.ContainsKey(rule.ScriptName))
                    _RulesByScript.Add(rule.ScriptName, rule);
                if (!_RulesByAction.ContainsKey(rule.ActionParam.ParamValue))
                    _RulesByAction.Add(rule.ActionParam.ParamValue, rule);
                // IDs go through the indexer, so a duplicate ID keeps the last rule, unlike the
                // two name indexes.
                _RulesByID[rule.ID] = rule;
            }
        }

        public ScriptDataRule FindRule(string ScriptName)
        {
            ScriptDataRule rule;
            // The null test is needed because a dictionary lookup with a null key throws
            // ArgumentNullException.
            return ScriptName != null && _RulesByScript.TryGetValue(ScriptName, out rule) ? rule : null;
        }

        public ScriptDataRule FindRule(int ScriptID)
        {
            ScriptDataRule rule;
            return _RulesByID.TryGetValue(ScriptID, out rule) ? rule : null;
        }

        public ScriptDataRule FindRule(QueryStringParser_Lazy QueryString)
        {
            // A missing query string or an empty action value yields null without touching the
            // index.
            string action = QueryString == null ? null : QueryString["action"];
            ScriptDataRule rule;
            return !string.IsNullOrEmpty(action) && _RulesByAction.TryGetValue(action, out rule) ? rule : null;
        }
    }
}
