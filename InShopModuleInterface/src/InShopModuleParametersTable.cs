using System;
using System.Collections;
using System.Web.UI;
using Quaretix.InShop.Utils;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Keys are compared by their ToString() lower-cased with the current culture, so "PageSize",
    /// "pagesize" and an integer key 5 versus the string "5" all count as the same key. A null key
    /// throws.
    /// </summary>
    class CaseInsensitiveEqualityComparer : IEqualityComparer
    {
        #region IEqualityComparer Members

        public new bool Equals(object x, object y)
        {
            return x.ToString().ToLower().Equals(y.ToString().ToLower());
        }

        public int GetHashCode(object obj)
        {
            // The hash must use the same lower-casing as Equals, otherwise keys that differ only
            // in case would land in different buckets and never match.
            string toHash = obj.ToString().ToLower();
            return toHash.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// Zakladni kontejner pro parametry modulu - pouzivame Hashtable.
    /// </summary>
    public class InShopModuleParametersTable : Hashtable
    {
        /// <summary>
        ///  Vychozi konstruktor.
        /// </summary>
        public InShopModuleParametersTable() : base(new CaseInsensitiveEqualityComparer()) {}

        /// <summary>
        /// Konstruktor, ktery ocekava retezec(&key1=value1&key2=value2) se seznamem klicu,
        ///  jejichz hodnotami jsou naplneny slozky objektu Hashtable.
        /// </summary>
        /// <param name="line">Retezec ve tvaru: &key1=value1&key2=value2</param>
        public InShopModuleParametersTable(string line) : this()
        {
            // Duplicate names in the line are resolved by SplitLineToDictionary first; AddDistinct
            // then keeps whichever value reached this table first.
            System.Collections.Generic.Dictionary<string, string> dictParams = StaticFunctions.SplitLineToDictionary(line, '&');

            foreach (string k in dictParams.Keys)
            {
                this.AddDistinct(k, dictParams[k]);
            }
        }

        /// <summary>
        /// Umoznuje pridat klic - hodnotu.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, object value)
        {
            base.Add(key, value);
        }

        /// <summary>
        /// Umoznuje pridat klic - hodnotu v pripade, ze je klic unikatni.
        /// </summary>
        /// <param name="key">Klic</param>
        /// <param name="value">Hodnota</param>
        public void AddDistinct(string key, object value)
        {
            // The key is silently ignored when it already exists (in any letter case); no
            // exception is thrown, unlike Add.
            if (!ContainsKey(key)) this.Add(key, value);
        }

        /// <summary>
        /// Vraceni hodnoty pro klic ve tvaru stringu.
        /// </summary>
        /// <param name="key">Klic</param>
        /// <param name="defaultValue">Defaultni hodnota, ktera se vraci v pripade, ze klic neexistuje.</param>
        /// <returns>Hodnota pro zadany klic.</returns>
        public string GetValue(string key, string defaultValue)
        {
            return (string) GetValue(key, typeof(string), defaultValue);
        }

        /// <summary>
        /// Vraceni hodnoty pro klic ve tvaru boolean.
        /// </summary>
        /// <param name="key">Klic</param>
        /// <param name="defaultValue">Defaultni hodnota, ktera se vraci v pripade, ze klic neexistuje.</param>
        /// <returns>Hodnota pro zadany klic.</returns>
        public bool GetBool(string key, bool defaultValue)
        {
            return (bool) GetValue(key, typeof(bool), defaultValue);
        }
        /// <summary>
        /// Metoda, ktera se pokusi danou hodnotu exportovat na danem typu a vratit.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <param name="defaultvalue">Defaultni hodnota.</param>
        /// <returns>Hodnota pro zadany klic ve tvaru daneho Systemovaho typu.</returns>
        public object GetValue(object key, Type type, object defaultvalue)
        {
            return GetValue(key, null, type, defaultvalue);
        }
        /// <summary>
        /// Metoda, ktera se pokusi danou hodnotu exportovat na danem typu a vratit.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defKey">Klic, ktery se pouzije v pripade, ze key nebude nalezen</param>
        /// <param name="type"></param>
        /// <param name="defaultvalue">Defaultni hodnota.</param>
        /// <returns>Hodnota pro zadany klic ve tvaru daneho Systemovaho typu.</returns>
        public object GetValue(object key, object defKey, Type type, object defaultvalue)
        {
            // The fallback key is tried only when the primary key is absent. A present key holding
            // null still returns defaultvalue and does not fall back.
            if ((defKey != null) && (!base.ContainsKey(key))) return GetValue(defKey, null, type, defaultvalue);

            object result = defaultvalue;

            if (base.Contains(key))
            {
                object val = base[key];
                if (val == null) return defaultvalue;

                // Enum types are detected by their direct base type. An int value must be a
                // defined member, and any other value is parsed by name or number, ignoring case.
                if (type.BaseType == typeof (Enum))
                {
                    if ((val is string) && ((string) val == string.Empty))
                    {
                        result = defaultvalue;
                    }
                    else
                    {
                        // Only a boxed int is checked with IsDefined. A boxed long, or a value of
                        // another enum type, falls through to Enum.Parse on its text.
                        if (val is int)
                        {
                            if (Enum.IsDefined(type, val))
                            {
                                result = val;
                            }
                            else result = defaultvalue;
                        }
                        else
                        {
                            try
                            {
                                result = Enum.Parse(type, val.ToString(), true);
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                        }
                    }
                }
                else
                {
                    switch (Type.GetTypeCode(type))
                    {
                        case TypeCode.Boolean:
                            try
                            {
                            	// Accepted true values are "true", "on" and "1", ignoring case for
                            	// the words. Any other text, including "yes" or "2", gives false
                            	// rather than the default.
                            	if (val is bool) result = (bool) val;
                            	else
                            	{
                            	    string strBool = val.ToString();
                            	    result =
                            	        ((strBool.ToLower().CompareTo("true") == 0) || (strBool.ToLower().CompareTo("on") == 0) ||
                            	         (strBool.CompareTo("1") == 0)
                            	             ? 1
                            	             : 0) == 1;
                            	}
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                            break;
                        case TypeCode.Byte:
                            try
                            {
                                result = Convert.ToByte(val);
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                            break;
                        case TypeCode.DateTime:
                            try
                            {
                                result = Convert.ToDateTime(val);
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                            break;
                        case TypeCode.Double:
                            // A boxed double returns at once. This skips the parsing and also the
                            // default handling below.
                            if (val is double) 
                                return (double) val;
                            
                            string strDouble = val.ToString();
                            // A dot in the text forces en-US parsing, so "1.5" reads as 1.5
                            // whatever the server culture is. Without a dot the current culture
                            // applies, so "1,5" is 1.5 under a comma-decimal culture.
                            System.Globalization.CultureInfo prov = strDouble.Contains(".")
                                                                        ? new System.Globalization.CultureInfo("en-US")
                                                                        : System.Globalization.CultureInfo.CurrentCulture;
                            System.Globalization.NumberFormatInfo nfi = prov.NumberFormat;
                            
                            double convertedResult;
                            if (Double.TryParse(strDouble, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent,
                                                nfi, out convertedResult))
                            {
                                result = convertedResult;
                            }
                            else
                            {
                                // The default is converted as well, so a non-double default such
                                // as the string "0" or an int still yields a double. If the
                                // default cannot be read either, 0.0 is returned.
                                if (defaultvalue is double)
                                    result = (double) defaultvalue;
                                else
                                {
                                    if (Double.TryParse(defaultvalue.ToString(), System.Globalization.NumberStyles.Any, nfi, out convertedResult))
                                        result = convertedResult;
                                    else
                                        result = 0.0;
                                }
                            }
                            break;
                        case TypeCode.Int32:
                            if (val is int) return (int) val;

                            // An empty string returns the default directly. The default must be a
                            // boxed int here, because the cast throws for any other type.
                            if ((val is string) && ((string) (val) == string.Empty)) return (int) defaultvalue;

                            try
                            {
                                result = Convert.ToInt32(val);
                            }
                            catch
                            {
                                result = (int) defaultvalue;
                            }
                            break;
                        case TypeCode.Int64:
                            try
                            {
                                result = Convert.ToInt64(val);
                            }
                            catch
                            {
                                // The fallback converts the default to Int64, so callers asking
                                // for Int64 always get a long in this case.
                                result = Convert.ToInt64(defaultvalue);
                            }
                            break;
                        case TypeCode.String:
                            if (val is string) result = (string) val;
                            else
                            {
                                try
                                {
                                    result = Convert.ToString(val);
                                }
                                catch
                                {
                                    result = defaultvalue.ToString();
                                }
                            }
                            break;
                        case TypeCode.UInt32:
                            try
                            {
                                result = Convert.ToUInt32(val);
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                            break;
                        default:
                            try
                            {
                                // For types without a conversion case, the stored object is
                                // returned as it is and is not converted to the requested type.
                                result = base[key];
                            }
                            catch
                            {
                                result = defaultvalue;
                            }
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Obdoba GetValue, pouziva se v pripade, kdy si potrebujeme overit, zda se data na dany parametr nachazi.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <param name="defaultvalue">Defaultni hodnota.</param>
        /// <param name="result">Navratova hodnota.</param>
        /// <returns>Vraci boolean - TRUE/FALSE - nasel, nenasel.</returns>
        public bool TryGetValue(object key, Type type, object defaultvalue, out object result)
        {
            // Unlike GetValue, this has no fallback key and no null check on the stored value.
            // Here Boolean accepts only "true" and "1", not "on".
            bool found = true;

            if (base.Contains(key))
            {
                if (type.BaseType == typeof (Enum))
                {
                    try
                    {
                        result = Enum.Parse(type, base[key].ToString(), true);
                    }
                    catch
                    {
                        result = defaultvalue;
                        found = false;
                    }
                }
                else
                {
                    switch (Type.GetTypeCode(type))
                    {
                        case TypeCode.Boolean:
                            try
                            {
                                result =
                                    ((base[key].ToString().ToLower().CompareTo("true") == 0) ||
                                     (base[key].ToString().CompareTo("1") == 0)
                                         ? 1
                                         : 0) == 1;
                            }
                            catch
                            {
                                result = defaultvalue;
                                found = false;
                            }
                            break;
                        case TypeCode.Byte:
                            try
                            {
                                result = Convert.ToByte(base[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                found = false;
                            }
                            break;
                        case TypeCode.DateTime:
                            try
                            {
                                result = Convert.ToDateTime(base[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                found = false;
                            }
                            break;
                        case TypeCode.Double:
                            String s = base[key].ToString();
                            System.Globalization.CultureInfo prov = s.Contains(".")
                                                                        ? new System.Globalization.CultureInfo("en-US")
                                                                        : System.Globalization.CultureInfo.CurrentCulture;
                            System.Globalization.NumberFormatInfo nfi = prov.NumberFormat;

                            double convertedResult;
                            if (Double.TryParse(s, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent,
                                                nfi, out convertedResult))
                            {
                                result = convertedResult;
                            }
                            else
                            {
                                // A failed double parse still reports found = true. The result is
                                // then the parsed default, or 0.0.
                                if (Double.TryParse(defaultvalue.ToString(), System.Globalization.NumberStyles.Any, nfi, out convertedResult))
                                    result = convertedResult;
                                else
                                    result = 0.0;
                            }
                            break;
                        case TypeCode.Int32:
                            try
                            {
                                result = Convert.ToInt32(base[key]);
                            }
                            catch
                            {
                                result = (int) defaultvalue;
                                found = false;
                            }
                            break;
                        case TypeCode.String:
                            try
                            {
                                result = Convert.ToString(base[key]);
                            }
                            catch
                            {
                                result = defaultvalue.ToString();
                                found = false;
                            }
                            break;
                        case TypeCode.UInt32:
                            try
                            {
                                result = Convert.ToUInt32(base[key]);
                            }
                            catch
                            {
                                result = defaultvalue;
                                found = false;
                            }
                            break;
                        default:
                            result = base[key];
                            break;
                    }
                }
            }
            else
            {
                result = defaultvalue;
                found = false;
            }

            return found;
        }

        /// <summary>
        /// Overeni existence daneho klice.
        /// </summary>
        /// <param name="key">Klic</param>
        /// <returns>Existuje/neexistuje</returns>
        public bool ContainsKey(string key)
        {
            return base.ContainsKey(key);
        }

        /// <summary>
        /// Smazani daneho klice.
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            base.Remove(key);
        }

        /// <summary>
        /// Funkce, ktera prevadi hodnoty HashTable do jednoho podoby stringu.
        /// </summary>
        /// <returns>koncovy retezec</returns>
        public override string ToString()
        {
            string results = string.Empty;
            


            // The pairs are joined as key=value with '&', in Hashtable order, which is not stable.
            // ISObjectBase values are written as a type name and UniqueID instead of their own
            // ToString. A null value is written as an empty string.
            foreach (string key in this.Keys)
            {
                object item = this[key];
                string str = null;

                if (item is ISObjectBase)
                {
                    ISObjectBase isob = (ISObjectBase) item;
                    str = "{"+((ISObjectTypeEnum)isob.ISObject.IDISObjectType).ToString()+" UniqueID:\"" + isob.UniqueID + "\"}";
                }
                else
                    str = item == null ? string.Empty : item.ToString();

                if (!string.IsNullOrEmpty(results)) results += "&";
                results += key + "=" + str;
            }

            return results;
        }

        /// <summary>
        /// Prepare for private calls for methods eligend in inShopModuleExecuteSQL
        /// </summary>
        public bool PrivateCall
        { set; get; }

        /// <summary>
        /// This sorts DictionaryEntry items by key text, using a culture-sensitive comparison that
        /// respects case.
        /// </summary>
        private class DictionaryComparer : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return String.Compare(((DictionaryEntry)x).Key.ToString(), ((DictionaryEntry)y).Key.ToString());
            }
        }
        /// <summary>
        /// Zjisti, zda ma dany parametr (key) prirazenu nejakou hodnotu nebo neni empty.
        /// Metoda se lisi od metod IsDefined a IsAnyDefined: pokouci se kazdy parametr castnou na string a odstrani prebytecne mezery na zacatku a konci
        /// Pri porovnani s defaultni hodnotou
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool IsDefinedEx(string key, object defaultValue)
        {
            bool defined = false;

            if (this.Contains(key))
            {
                if (defaultValue == null)
                {
                    if (this[key] != null)
                        defined = true;
                }
                else
                    if (!this[key].ToString().Trim().Equals(defaultValue.ToString(), StringComparison.OrdinalIgnoreCase)) 
                        defined = true;
            }


            return defined;
        }

        /// <summary>
        /// Zjisti, zda ma dany parametr (key) prirazenu nejakou hodnotu nebo neni empty
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool IsDefined(string key, object defaultValue)
        {
            bool defined = false;

            if (this.Contains(key))
            {
                if (defaultValue == null)
                {
                    if (this[key] != null)
                        defined = true;
                }
                else
                    if (!this[key].ToString().Equals(defaultValue.ToString(), StringComparison.OrdinalIgnoreCase)) 
                        defined = true;
            }

            return defined;
        }

        /// <summary>
        /// Overi, zda je v tabulce definovana libovolna hodnota pro libovolny klíc zacinajici prefixem
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <returns></returns>
        public bool IsAnyDefined(string keyPrefix)
        {
            bool anyDefined = false;

            foreach (DictionaryEntry de in this)
            {
                if (de.Key.ToString().StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    anyDefined = true;
                    break;
                }
            }

            return anyDefined;
        }

        /// <summary>
        /// Overi, zda je jeden z parametru v tabulce definovan s hodnotou se zadany prefixem, ktera se nerovna parametru defaultValue
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool IsAnyDefined(string keyPrefix, object defaultValue)
        {
            bool anyDefined = false;

            foreach (DictionaryEntry de in this)
            {
                // This comparison respects case and does not trim, unlike IsAnyDefinedExcept. A
                // null value or a null defaultValue throws.
                if (de.Key.ToString().StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase) && !de.Value.ToString().Equals(defaultValue.ToString()))
                {
                    anyDefined = true;
                    break;
                }
            }

            return anyDefined;
        }

        /// <summary>
        /// Overi, zda je jeden z parametru v tabulce definovan s hodnotou se zadany prefixem, ktera se nerovna parametru defaultValue a nenachazi se v seznamu vyjimek
        /// </summary>
        /// <param name="keyPrefix"></param>
        /// <param name="defaultValue"></param>
        /// <param name="exceptList"></param>
        /// <returns></returns>
        public bool IsAnyDefinedExcept(string keyPrefix, object defaultValue, string exceptList)
        {
            bool anyDefined = false;
            string key;
            string strValue;
            string defValue = defaultValue.ToString().Trim();
            // Exception keys are separated by ';' and matched whole, ignoring case.
            string[] exceptArray = exceptList.Split(new char[] { ';' });

            foreach (DictionaryEntry de in this)
            {
                key = de.Key.ToString();
                // A null value is treated as an empty string, so it counts as undefined only when
                // the default trims to empty.
                strValue = de.Value == null ? string.Empty : de.Value.ToString().Trim();

                if (key.StartsWith(keyPrefix, StringComparison.OrdinalIgnoreCase) && !strValue.Equals(defValue, StringComparison.OrdinalIgnoreCase) && !IsInList(de.Key.ToString(), exceptArray))
                {
                    anyDefined = true;
                    break;
                }
            }

            return anyDefined;
        }

        private bool IsInList(string key, string[] array)
        {
            bool inList = false;

            foreach (string item in array)
            {
                if (String.Compare(key, item, true) == 0)
                {
                    inList = true;
                    break;
                }
            }

            return inList;
        }

        /// <summary>
        /// Porovnava dva InShopModuleParametersTable, pro ucely funkci IndexOf
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two tables are equal when their ToString texts match, ignoring case. This makes the
            // result depend on enumeration order. GetHashCode is not overridden to match.
            int result = (this.ToString().ToLower().CompareTo(obj.ToString().ToLower()) == 0 ? 1 : 0);
            return result != 0;
        }

        /// <summary>
        /// Vraci true, pokud nektery klic zacina retezcem prefix (bez ohledu na velikost pismen)
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public bool HasKeyPrefix(string prefix)
        {
            bool hasKeyPrefix = false;
            foreach (DictionaryEntry de in this)
                if (de.Key.ToString().ToLower().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    hasKeyPrefix = true;
                    break;
                }
            return hasKeyPrefix;
        }

        /// <summary>
        /// vrati serazene neprazdne hodnoty polozek this, jejichz klic zacina retezcem prefix
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public ArrayList GetValuesWithKeyPrefix(string prefix)
        {
            // Returns null, not an empty list, when no non-empty value matches the prefix. The
            // values are sorted as strings.
            ArrayList params_ = null;
            foreach (DictionaryEntry de in this)
            {
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    string val = de.Value.ToString();
                    if (val != string.Empty)
                    {
                        if (params_ == null)
                            params_ = new ArrayList();
                        params_.Add(de.Value.ToString());
                    }
                }
            }

            if (params_ != null)
                params_.Sort();

            return params_;
        }

        /// <summary>
        /// vrati vsechny polozky z this, jejichz klic zacina retezcem prefix s ignorovanim velikosti pismen
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public Hashtable GetParamsWithKeyPrefix(string prefix)
        {
            // The result is a plain Hashtable, so key lookups in it are case-sensitive, unlike
            // this table.
            Hashtable ht = new Hashtable();
            foreach (DictionaryEntry de in this)
            {
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    ht.Add(de.Key, de.Value);
            }
            
            return ht;
        }

        /// <summary>
        /// vrati hodnoty vsech polozek z this, jejichz klic zacina retezcem prefix s ignorovanim velikosti pismen, vzestupne serazene dle klice
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public ArrayList GetSortParamsWithKeyPrefix(string prefix)
        {
            ArrayList al = new ArrayList();
            foreach (DictionaryEntry de in this)
            {
                if (de.Key.ToString().StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    al.Add(de);
            }

            al.Sort(new DictionaryComparer());
            ArrayList ht = new ArrayList();
            for (int i = 0; i < al.Count; i++)
            {
                ht.Add(((DictionaryEntry)al[i]).Value);
            }
            
            return ht;
        }

        /// <summary>
        /// Vraci tabulku vsech polozek z this, jejichz klic zacina retezcem prefix s ignorovanim velikosti pismen. Pri removeFromOriginalTable se polozky z this odstrani.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public Hashtable GetAndRemoveParamsWithKeyPrefix(string prefix, bool removeFromOriginalTable)
        {
            Hashtable ht = new Hashtable();
            // The entries are copied into an array first, because removing keys from the table
            // while enumerating it directly would invalidate the enumerator.
            DictionaryEntry[] dict = new DictionaryEntry[this.Count];
            this.CopyTo(dict, 0);
            foreach (DictionaryEntry de in dict)
            {
                if (de.Key.ToString().StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
                {
                    ht.Add(de.Key, de.Value);
                    if (removeFromOriginalTable)
                        this.Remove(de.Key);
                }
            }
            return ht;
        }

        /// <summary>
        /// Nastavi novou hodnotu, pokud klic neexistuje, tak prida novy prvek
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Update(object key, object value)
        {
            if (this.ContainsKey(key))
                this[key] = value;
            else
                this.Add(key, value);
        }

        /// <summary>
        /// Metoda vytvori kopii daneho kontejneru (hodnoty se nekopiruji, prebiraji se odkazy).
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // This is a shallow copy: values are shared by reference, and PrivateCall is carried
            // over.
            InShopModuleParametersTable ret = new InShopModuleParametersTable();
            ret.PrivateCall = this.PrivateCall;
            IDictionaryEnumerator node = GetEnumerator();
            while (node.MoveNext())
            {
                ret[node.Key] = node.Value;
            }
            return ret;
        }

        /// <summary>
        /// metoda klonuje kontejner krome zadanych parametru
        /// </summary>
        /// <param name="except">string [] klicu, ktere se nebudou klonovat.</param>
        /// <param name="omitEmpty">Parametry nebudou klonovany pokud maji hodnotu null nebo int.minvalue nebo empty nebo rovno int.minvalue</param>
        /// <returns></returns>
        public InShopModuleParametersTable cloneExcept(string[] except, bool omitEmpty)
        {
            InShopModuleParametersTable ret = new InShopModuleParametersTable();
            ret.PrivateCall = this.PrivateCall;
            foreach (string key in Keys)
            {
                bool processed = true;

                if (except != null)
                {
                    string lParameter = key.ToLower();
                    // Matching ignores case, so the except list can use any letter case.
                    processed = !Array.Exists<string>(except, item => (String.Compare(lParameter, item, true) == 0));
                }

                if (processed)
                {
                    object param = this[key];
                    // A value is omitted when it is null, an int equal to int.MinValue, an empty
                    // string, or the string form of int.MinValue ("-2147483648").
                    if (omitEmpty)
                    {
                        if (param == null) processed = false;
                        else
                            if ((param is int) && ((int) param == int.MinValue)) processed = false;
                            else
                                if ((param is string) && ((string) param == string.Empty)) processed = false;
                                else
                                    if ((param is string) && ((string) param == int.MinValue.ToString())) processed = false;
                    }

                    if (processed)
                        ret.Add(key, param);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns attribute value for given name from AttributeCollection for <a href ...> tag if exists. Otherwise null
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetAttribute(string name)
        {
            // Attributes are read only when "HasAttributes" is true and "Attributes" holds a
            // System.Web.UI.AttributeCollection. Otherwise null is returned.
            bool hasAttributes = (bool)GetValue("HasAttributes", typeof(bool), false);
            if (hasAttributes)
            {
                try
                {
                    AttributeCollection attrCollection = this["Attributes"] as AttributeCollection;
                    if (attrCollection != null)
                    {
                        string result = attrCollection[name];
                        return result;
                    }
                }
                catch
                {
                    // nevhodny typ, vratime null
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Merges present dictionary with another dictionary. Allows to add or update values. Be careful with DataSets.
        /// </summary>
        /// <param name="items">Dictionary to merge with</param>
        /// <param name="update">Update conflict keys (key will be overwritten with new value). True will overwrite conflicts with new value. False will leave old value.</param>
        public void Add(InShopModuleParametersTable items, bool update)
        {
            // With update false, the existing values win; with update true, the incoming values
            // overwrite them. Values are not cloned.
            if (items != null)
            {
                foreach (string key in items.Keys)
                {
                    if (!this.ContainsKey(key))
                        Add(key, items[key]);
                    else if (update)
                    {
                        this[key] = items[key];
                    }
                }
            }
        }
    }
}
