/*
 * Fills tags in a SQL text template with values. Tags written as {name} go to a dictionary that
 * StringUtils.Format expands, and any other tag is swapped in afterwards by plain text
 * replacement. All Replace calls must come before ToString. ToString first re-formats values that
 * themselves contain a brace against the same dictionary, then expands the template.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    internal class QueryBuilder
    {
        private string _query;
        private string _queryName;

        Dictionary<string, string> _dict = new Dictionary<string, string>();
        Dictionary<string, string> _replaceTable = new Dictionary<string, string>();
        bool _needSecondLevel = false;
        List<string> _keysToEvaluate = null;

        int _estimatedLength = 0;

        public QueryBuilder(string query, string queryName)
        {
            _query = query;
            _queryName = queryName;
            _estimatedLength = _query.Length;
        }

        public void Replace(string tagName, string value) {
            if (value == null)
                value = String.Empty;

            // A braced tag needs at least one character between the braces, so "{}" or "@Id" go to
            // the literal table instead. A repeated tag makes either Dictionary.Add throw
            // ArgumentException.
            if (tagName.Length > 2 && tagName[0] == '{' && tagName[tagName.Length - 1] == '}')
            {
                _estimatedLength -= tagName.Length;
                tagName = tagName.Substring(1, tagName.Length - 2);
                _dict.Add(tagName, value);

                // Values containing a brace are remembered so ToString can expand them against the
                // same dictionary before the main pass.
                if (value.IndexOf('{') >= 0)
                {
                    _needSecondLevel = true;

                    if (_keysToEvaluate == null)
                        _keysToEvaluate = new List<string>();

                    _keysToEvaluate.Add(tagName);
                }

                _estimatedLength += value.Length;
            }
            else 
            {
                _replaceTable.Add(tagName, value);
                _estimatedLength -= tagName.Length;
                _estimatedLength += value.Length;
            }
        }

        public override string ToString()
        {
            // evalauce subdictionary
            if (_needSecondLevel)
            {
                foreach (string key in _keysToEvaluate)
                {
                    string value = _dict[key];

                    if (value.IndexOf('{') >= 0)
                   {
                        value = StringUtils.Format(value, _dict);
                        _dict[key] = value; // everride old value with new one
                    }
                }
            }

            string result = StringUtils.Format(_query, "{", "}", _dict, false, null, _estimatedLength);

            if (_replaceTable.Count > 0)
            {
                StringBuilder sb = new StringBuilder(result);
                List<string> keys = new List<string>(_replaceTable.Keys);
                // Longest keys are replaced first so a short key cannot break a longer one that
                // starts with it; for example, "@IdShop" is replaced before "@Id".
                keys.Sort(delegate(string key1, string key2)
                {
                    return key1.Length.CompareTo(key2.Length) * -1;
                });

                foreach (string key in keys)
                {
                    sb.Replace(key, _replaceTable[key]);
                }

                result = sb.ToString();
            }
           

            return result;
        }
    }
}
