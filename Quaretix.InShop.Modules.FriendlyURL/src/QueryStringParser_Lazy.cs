/*
 * Keeps a query string as raw text and as parsed NameValueCollection entries, but the text itself
 * can be supplied by an owning ILazyMaster<string>. Three flags track what is current: IsValid
 * says whether the text still matches the master, IsValidQueryString whether _QueryString matches
 * the entries, and IsValidParsedParams whether the entries match the text. Members first pull
 * fresh text through UpdateInstanceContent when IsValid is false, then parse if needed. Changes
 * mark the text stale and send SlaveChangedNotification(this) to the master.
 */
using System;
using System.Collections.Specialized;

namespace Quaretix.InShop.Modules.FriendlyURL
{
    public class QueryStringParser_Lazy : NameValueCollection, ILazySlave
    {

        // Attributes
        protected string _QueryString;

        /// <summary>
        /// At least one of these two is always true. Every write that clears IsValidQueryString
        /// parses first, and every text write leaves IsValidQueryString true.
        /// </summary>
        protected bool IsValidQueryString;
        protected bool IsValidParsedParams;

        /// <summary>
        /// Cleared only by Invalidate. It is set again when text is pulled from the master,
        /// assigned through QueryString, or cleared.
        /// </summary>
        protected bool IsValid;
        protected ILazyMaster<string> LazyMaster;

        /// <summary>
        /// Names are compared by ordinal ignore-case rules, so "ID" and "id" address one entry.
        /// </summary>
        public QueryStringParser_Lazy(ILazyMaster<string> LazyMaster) : base(StringComparer.OrdinalIgnoreCase)
        {
            // Constructs query string as an empty string
            _QueryString = "";
            IsValidParsedParams = true;
            IsValidQueryString = true;
            this.LazyMaster = LazyMaster;
            IsValid = true;
        }

        /// <summary>
        /// Non-empty text is parsed on first use. Null or empty starts with both forms current and
        /// empty.
        /// </summary>
        public QueryStringParser_Lazy(string QueryString, ILazyMaster<string> LazyMaster) : base(StringComparer.OrdinalIgnoreCase)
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

            this.LazyMaster = LazyMaster;
            IsValid = true;
        }
        #region Overriden NameValueCollection methods
        public override void Add(string name, string value)
        {
            // The pull from the master comes before the parse check, because UpdateInstanceContent
            // may leave the entries stale with the new text.
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();

            // Adding to an existing name appends the value, so a=1 plus Add("a","2") assembles as
            // "a=1,2".
            base.Add(name, value);

            IsValidQueryString = false;

            if (LazyMaster != null)
                LazyMaster.SlaveChangedNotification(this);
        }

        /// <summary>
        /// Declared with new, these indexers hide the base ones for callers typed as this class, so
        /// the refresh and parse run before the base lookup.
        /// </summary>
        public new string this[int index]
        {
            get
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidParsedParams))
                    ParseQueryString();
                return base[index];
            }
        }
        public new string this[string name]
        {
            get
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidParsedParams))
                    ParseQueryString();
                return base[name];
            }
            set
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidParsedParams))
                    ParseQueryString();
                base[name] = value;

                if (LazyMaster != null)
                    LazyMaster.SlaveChangedNotification(this);
            }
        }

        /// <summary>
        /// Provides appending raw query string to existing one.
        /// The Params string must be formated query string valid string.
        /// </summary>
        /// <param name="Params">The string containing additional query string parameters.</param>
        public void Append(string Params)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            // Assembling first folds any pending entry changes into the text. Without it, edits
            // made through Add, Set or Remove would be lost when the entries are reparsed from the
            // appended text.
            if ((!IsValidQueryString))
                Assemble();

            // Empty current text takes Params as it is, which avoids a leading '&'. With a=1 and
            // Params "b=2", the text becomes "a=1&b=2", and it is parsed on the next read.
            if (string.IsNullOrEmpty(_QueryString))
                _QueryString = Params;
            else
                _QueryString = _QueryString + "&" + Params;

            IsValidParsedParams = false;

            if (LazyMaster != null)
                LazyMaster.SlaveChangedNotification(this);
        }

        public override void Clear()
        {
            // An out-of-date instance counts as changed, because the master's text is unknown.
            // Setting IsValid afterwards keeps a later read from pulling that text back over the
            // cleared state.
            bool Changed = !IsValid || (IsValidParsedParams && base.Count > 0) || (IsValidQueryString && !string.IsNullOrEmpty(_QueryString));
            if (base.Count > 0)
                base.Clear();
            IsValidParsedParams = true;
            _QueryString = "";
            IsValidQueryString = true;
            IsValid = true;
            if (Changed)
                if (LazyMaster != null)
                    LazyMaster.SlaveChangedNotification(this);
        }

        public override int Count
        {
            get
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidParsedParams))
                    ParseQueryString();
                return base.Count;
            }
        }

        public override string Get(int index)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            return base.Get(index);
        }
        public override string Get(string name)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            return base.Get(name);
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            return base.GetEnumerator();
        }

        public override string GetKey(int index)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            return base.GetKey(index);
        }

        public override System.Collections.Specialized.NameObjectCollectionBase.KeysCollection Keys
        {
            get
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidParsedParams))
                    ParseQueryString();
                return base.Keys;
            }
        }

        public override void Remove(string name)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            // Removing a name that wasn't present leaves the text valid and sends no notice.
            int HasCount = base.Count;
            base.Remove(name);
            if (base.Count < HasCount)
            {
                IsValidQueryString = false;
                if (LazyMaster != null)
                    LazyMaster.SlaveChangedNotification(this);
            }
        }

        public override void Set(string name, string value)
        {
            if ((!IsValid))
                UpdateInstanceContent(LazyMaster.GetActualValue(this));

            if ((!IsValidParsedParams))
                ParseQueryString();
            // Set replaces all values under the name, where Add appends.
            base.Set(name, value);
            IsValidQueryString = false;
            if (LazyMaster != null)
                LazyMaster.SlaveChangedNotification(this);
        }
        #endregion

        #region Public properties

        /// <summary> Returns whole query string.</summary>
        public string QueryString
        {
            get
            {
                if ((!IsValid))
                    UpdateInstanceContent(LazyMaster.GetActualValue(this));

                if ((!IsValidQueryString))
                    Assemble();

                return _QueryString;
            }
            set
            {
                // Only a current collection is cleared, and an empty value keeps it current. A
                // collection that was already stale stays stale, and ParseQueryString's empty
                // check turns empty text into no entries.
                if (IsValidParsedParams)
                {
                    base.Clear();
                    IsValidParsedParams = string.IsNullOrEmpty(value);
                }

                _QueryString = value;
                // Assigned text counts as current with the master, so no pull overwrites it until
                // the next Invalidate.
                IsValid = true;
                IsValidQueryString = true;

                if (LazyMaster != null)
                    LazyMaster.SlaveChangedNotification(this);
            }
        }

        public override string ToString()
        {
            return QueryString;
        }

        public bool IsEmpty
        {
            get
            {
                // Reads local state only, without pulling from the master or parsing.
                return (IsValidQueryString && string.IsNullOrEmpty(_QueryString)) || (IsValidParsedParams && base.Count == 0);
            }
        }
        #endregion

        #region Private methods
        private void Assemble()
        {
            var QueryStringBuilder = new System.Text.StringBuilder("");
            // Count is the override here, but both callers refresh from the master first. It
            // therefore only reads the entries, which are current whenever the text is stale.
            for (int i = 0, loopTo = Count - 1; i <= loopTo; i++)
            {
                if (i > 0)
                    QueryStringBuilder.Append("&");
                QueryStringBuilder.Append(base.GetKey(i));
                QueryStringBuilder.Append("=");
                QueryStringBuilder.Append(base.Get(i));
            }
            // Append's value is relevant after Assemble -> must be set after it (called also from Get(...) methods).
            _QueryString = QueryStringBuilder.ToString();
            IsValidQueryString = true;
        }

        private void ParseQueryString()
        {
            base.Clear();
            string Name = null, Value = null;
            // Empty text yields no entries, instead of handing an empty piece to Divide.
            if (!string.IsNullOrEmpty(_QueryString))
            {
                foreach (string NamedValue in _QueryString.Split('&'))
                {
                    Quaretix.InShop.Misc.General.StringUtils.Divide(NamedValue, "=", true, out Name, out Value);
                    base.Add(Name, Value);
                }
            }

            IsValidParsedParams = true;
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Takes the master's text as the new current text without notifying the master, since the
        /// change came from there. A current collection is cleared and stays current only for empty
        /// text. A stale one is left for ParseQueryString to rebuild.
        /// </summary>
        protected void UpdateInstanceContent(string NewValue)
        {
            if (IsValidParsedParams)
            {
                base.Clear();
                IsValidParsedParams = string.IsNullOrEmpty(NewValue);
            }

            _QueryString = NewValue;
            IsValid = true;
            IsValidQueryString = true;
        }
        #endregion

        #region ILazySlave Members
        /// <summary>
        /// Implemented explicitly, so callers reach it only through an ILazySlave reference.
        /// </summary>
        void ILazySlave.Invalidate()
        {
            // Target need not be processed unless validity is asked for in one of properties.
            IsValid = false;
        }
        #endregion
    }
}
