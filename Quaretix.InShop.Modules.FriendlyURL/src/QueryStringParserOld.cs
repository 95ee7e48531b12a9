/*
 * Holds a URL query string in two forms: the raw text in _QueryString and the parsed
 * NameValueCollection entries, each with a flag telling whether it is current. Reads parse the
 * text on demand. Writes parse first, change the collection and mark the text stale, and
 * QueryString rebuilds the text only when asked. At least one form is current at all times,
 * because every write that clears IsValidQueryString has just made the collection current. Changes
 * raise Changed, which every mutator except Clear skips when ChangeEventEnabled is false.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary> Provides parsing of query string part of URL.</summary>
    public class QueryStringParserOld : NameValueCollection
    {
        // Attributes
        private string _QueryString;

        private bool IsValidQueryString;
        private bool IsValidParsedParams;
        /// <summary>
        /// When false, Add, Set, Remove and the QueryString setter change the data without raising
        /// Changed.
        /// </summary>
        public bool ChangeEventEnabled = true;

        #region Constructors

        /// <summary>
        /// Non-empty text is kept and parsed on first use. Null or empty marks both forms current
        /// and empty, so ParseQueryString only ever runs on non-empty text.
        /// </summary>
        public QueryStringParserOld(string QueryString)
        {
            if (string.IsNullOrEmpty(QueryString))
            {
                _QueryString = "";
                IsValidParsedParams = true;
                IsValidQueryString = true;
            }
            else
            {
                _QueryString = QueryString;
                IsValidParsedParams = false;
                IsValidQueryString = true;
            }
        }
        #endregion

        #region Overriden NameValueCollection methods
        public override void Add(string name, string value)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            // NameValueCollection.Add appends to an existing name instead of replacing it, so
            // after Add("a","2") on a=1 the text assembles as "a=1,2".
            base.Add(name, value);
            IsValidQueryString = false;
            if (ChangeEventEnabled && Changed != null)
                Changed(this, null);
        }
        public override void Clear()
        {
            // Works out, before clearing, whether anything current was non-empty. Changed
            // therefore fires only when there was something to clear, and it fires whether or not
            // ChangeEventEnabled is set.
            bool Changed = (IsValidParsedParams && base.Count > 0) || (IsValidQueryString && !string.IsNullOrEmpty(_QueryString));
            if (base.Count > 0)
                base.Clear();
            IsValidParsedParams = true;
            _QueryString = "";
            IsValidQueryString = true;
            if (this.Changed != null && Changed)
                this.Changed(this, null);
        }
        public override int Count
        {
            get
            {
                if (!IsValidParsedParams)
                    ParseQueryString();
                return base.Count;
            }
        }
        public override string Get(int index)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            return base.Get(index);
        }
        public override string Get(string name)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            return base.Get(name);
        }
        /// <summary>
        /// Parses first, so the enumerated keys reflect the current text.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            return base.GetEnumerator();
        }
        public override string GetKey(int index)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            return base.GetKey(index);
        }
        public override System.Collections.Specialized.NameObjectCollectionBase.KeysCollection Keys
        {
            get
            {
                if (!IsValidParsedParams)
                    ParseQueryString();
                return base.Keys;
            }
        }
        public override void Remove(string name)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            // Compares the counts so that removing a name that wasn't present leaves the text
            // valid and raises nothing.
            int HasCount = base.Count;
            base.Remove(name);
            if (base.Count < HasCount)
            {
                IsValidQueryString = false;
                if (ChangeEventEnabled && Changed != null)
                    Changed(this, null);
            }
        }

        public override void Set(string name, string value)
        {
            if (!IsValidParsedParams)
                ParseQueryString();
            // Set replaces every value under the name, where Add appends.
            base.Set(name, value);
            IsValidQueryString = false;
            if (ChangeEventEnabled && Changed != null)
                Changed(this, null);
        }
        #endregion

        #region Public properties

        /// <summary> Returns whole query string.</summary>
        public string QueryString
        {
            get
            {
                if (!IsValidQueryString)
                    Assemble();
                return _QueryString;
            }
            set
            {
                // When the parsed collection is current or the value is empty it is cleared, and it
                // stays valid only for an empty value. Otherwise the new text is parsed on the next read.
                if (IsValidParsedParams || string.IsNullOrEmpty(value))
                {
                    base.Clear();
                    IsValidParsedParams = string.IsNullOrEmpty(value);
                }

                _QueryString = value;
                IsValidQueryString = true;

                if (ChangeEventEnabled && Changed != null)
                    Changed(this, null);
            }
        }

        public override string ToString()
        {
            return QueryString;
        }


        public event ChangedDelegate Changed;

        public delegate void ChangedDelegate(object Sender, object arg);

        public bool IsEmpty
        {
            get
            {
                // Checks whichever form is current, without parsing or assembling.
                return (IsValidQueryString && string.IsNullOrEmpty(_QueryString)) || (IsValidParsedParams && base.Count == 0);
            }
        }
        #endregion

        #region Private methods
        private void Assemble()
        {
            var QueryStringBuilder = new System.Text.StringBuilder("");
            // Count, GetKey and Get are the overrides here. They never need to parse, because
            // stale text means the collection is already current.
            for (int i = 0, loopTo = Count - 1; i <= loopTo; i++)
            {
                if (i > 0)
                    QueryStringBuilder.Append("&");
                QueryStringBuilder.Append(GetKey(i));
                QueryStringBuilder.Append("=");
                QueryStringBuilder.Append(Get(i));
            }
            _QueryString = QueryStringBuilder.ToString();
            // Append's value is relevant after Assemble -> must be set after it (called also from Get(...) methods).
            IsValidQueryString = true;
        }

        private void ParseQueryString()
        {
            base.Clear();
            string Name = null, Value = null;
            // Each pair is handed to StringUtils.Divide with "=". base.Add then merges repeated
            // names into one entry.
            foreach (string NamedValue in _QueryString.Split('&'))
            {
                Quaretix.InShop.Misc.General.StringUtils.Divide(NamedValue, "=", true, out Name, out Value);
                base.Add(Name, Value);
            }

            IsValidParsedParams = true;
        }
        #endregion
    }
}
