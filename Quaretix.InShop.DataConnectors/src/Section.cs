/*
 * A named set of string settings whose keys are matched case-insensitively by lower-casing them on
 * every read, write and lookup. Add rejects duplicates, while the indexer setter silently
 * overwrites. Enumeration yields the stored, lower-cased keys.
 */
namespace Quaretix.InShop.DataConnectors
{
    using System.Collections;
    using System.Collections.Generic;
    using Quaretix.InShop.DataConnectors.Exceptions;

    public class Section : IEnumerable<KeyValuePair<string, string>>
    {
        private string _name;
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public Section(string name)
        {
            this.Name = name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string this[string key]
        {
            get
            {
                // A missing key throws KeyNotFoundException, and a null key throws on ToLower.
                return this.values[key.ToLower()];
            }
            set
            {
                // Adds or overwrites, so writing "Port" replaces an existing "port" without an
                // error.
                this.values[key.ToLower()] = value;
            }
        }

        public bool ExistKey(string key)
        {
            return this.values.ContainsKey(key.ToLower());
        }

        public void Add(string key, string value)
        {
            // For example, Add("Port", ...) after "port" exists throws here before touching the
            // dictionary.
            if (this.ExistKey(key))
                throw new DataConnectorException(string.Format("Klíč {0} v nastavení už existuje", key));
            this.values.Add(key.ToLower(), value);
        }

        #region IEnumerable<KeyValuePair<string,string>> Members

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            foreach (KeyValuePair<string, string> val in values)
            {
                // Keys come out lower-cased, not in the casing they were added with.
                yield return val;
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

    }

}
