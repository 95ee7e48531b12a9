/*
 * Holds query-string parameters in a Hashtable whose string keys match regardless of letter case.
 * It can be built from raw "name=value&..." text, from another dictionary or from a Hashtable, and
 * ToString writes it back out as text.
 */
using System;
using System.Collections;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    public sealed class QueryStringHashtable : Hashtable
    {
        internal QueryStringHashtable()
        {
        }
        internal QueryStringHashtable(IDictionary d) : base(d)
        {
        }
        /// <summary>
        /// Hashes the lowercased form so that keys differing only in case land in the same bucket,
        /// which KeyEquals below needs in order to match them.
        /// </summary>
        protected override int GetHash(object key)
        {
            if (key is string)
                return ((string)key).ToLower().GetHashCode();
            else
                return base.GetHash(key);
        }
        protected override bool KeyEquals(object item, object key)
        {
            if (item is string && key is string)
                return string.Compare((string)item, (string)key, true) == 0;
            else
                return base.KeyEquals(item, key);
        }

        internal QueryStringHashtable(string ParamsStr)
        {
            ParseQueryString(ParamsStr);
        }

        internal QueryStringHashtable(Hashtable Params)
        {
            if (Params != null)
            {
                // Each key is cast to string, so a non-string key throws. When two keys differ
                // only in case, the one enumerated first is kept.
                foreach (string key in Params.Keys)
                {
                    if (!ContainsKey(key))
                        Add(key, Params[key]);
                }
            }
        }

        private string Assemble()
        {
            var QueryStringBuilder = new System.Text.StringBuilder();
            bool FirstPair = true;

            // Pairs come out in Hashtable enumeration order, not in the order they were added, and
            // a null value is written as an empty string.
            foreach (string Element in Keys)
            {
                if (FirstPair)
                    FirstPair = false;
                else
                    QueryStringBuilder.Append("&");

                QueryStringBuilder.Append(Element);
                QueryStringBuilder.Append("=");
                QueryStringBuilder.Append((this[Element] ?? string.Empty).ToString());
            }

            return QueryStringBuilder.ToString();
        }

        private void ParseQueryString(string ParamsStr)
        {
            Clear();

            string Name = null, Value = null;
            if (!string.IsNullOrEmpty(ParamsStr))
            {
                foreach (string NamedValue in ParamsStr.Split('&'))
                {
                    Quaretix.InShop.Misc.General.StringUtils.Divide(NamedValue, "=", true, out Name, out Value);
                    // Only the first occurrence of a name is kept, so "a=1&A=2" stores a=1.
                    if (!ContainsKey(Name))
                        Add(Name, Value);
                }
            }
        }

        public override string ToString()
        {
            return Assemble();
        }
    }
}
