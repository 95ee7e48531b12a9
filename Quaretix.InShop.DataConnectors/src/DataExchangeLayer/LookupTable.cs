using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {

    /// <summary>
    /// Predstavuje vnitrni LookupTabulku pro prirazeni hodnot jedne tabulky k ve vice kriteriich shodujicim se hodnotam jine tabulky
    /// </summary>
    public class LookupTable : Dictionary<string, string> {
        private LookupSqlTable _creatingParameters;

        /// <summary>
        /// V konstruktoru se predaji parametry pro sestaveni Lookup tabulky ze zdrojove databaze
        /// </summary>
        /// <param name="parameters"></param>
        public LookupTable(LookupSqlTable parameters) {
            // A table needs at least one key and one value column; otherwise construction throws.
            _creatingParameters = parameters;

            if (parameters == null || parameters.keys == null || parameters.values == null || parameters.keys.Count == 0 || parameters.values.Count == 0)
                throw new LookupTableException("Lookup tabulka není správně nadefinována", parameters);
        }

        /// <summary>
        /// Prida novou hodnotu do Lookup tabulky
        /// </summary>
        /// <param name="keyValues"></param>
        /// <param name="values"></param>
        public void Add(string[] keyValues, string[] values) {
            // Keys and values are joined with ';', e.g. {"a","b"} becomes "a;b"; an empty array
            // throws in joinValues, and parts containing ';' are not escaped.
            string sName = getKey(keyValues);
            string sValue = joinValues(values);

            //Exchange configu se zamerem slouci data dejme tomu user1 => admin a user2 => admin (vzdy se to prida jen jednou)
            if (!ContainsKey(sName))
                Add(sName, sValue);
        }

        /// <summary>
        /// Dle klice lookup tabulky vrati jeji definovane hodnoty
        /// </summary>
        /// <param name="keyFields"></param>
        /// <returns>Vraci obsazene hodnoty, nebo v případě prazdne identifikačni hodnoty vraci null</returns>
        public string[] getValues(string[] keyFields) {
            // The number of key fields must equal the configured key count.
            if (keyFields == null || keyFields.Length != _creatingParameters.keys.Count) {
                throw new LookupTableException("Nejsou zadány všechny klíčové hodnoty", _creatingParameters);
            }

            string sName = getKey(keyFields);
            if (ContainsKey(sName))
                return splitValues(this[sName]);

            // Returns null when no row has this key.
            return null ;
        }

        private string getKey(string[] keyvalues) {
            return joinValues(keyvalues);
        }

        private string joinValues(string[] values) {
            string val = string.Empty;
            foreach (string value in values) {
                val += value + ";";
            }
            val = val.Substring(0, val.Length - 1);
            return val;
        }

        private string[] splitValues(string value) {
            if (value == null) return null;
            return value.Split(';');
        }

    }
}
