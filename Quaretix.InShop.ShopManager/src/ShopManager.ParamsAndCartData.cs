/*
 * Converts module parameter values into typed values and copies properties between business
 * objects and parameter tables by reflection. It also builds product and level URLs, falling back
 * to an encoded action URL, and stores cart data by running the GetCart, SetCartData,
 * SetCartDataSet and SaveUpdatedCart tags through ProcessTag. It also manages temporary product
 * reservations kept in the static _ProductsTempReservationsTable, which a background load fills
 * from the database. While that load runs, amount lookups throw for products not yet complete. The
 * define makes System.Diagnostics.Debug.Assert calls in this file take effect even in builds that
 * do not otherwise define DEBUG.
 */
#define DEBUG

using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;


using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Utility tridy pro Business Logic Layer - jsou to rozsirujici metody pro businessove tridy
    /// </summary>
	public partial class ShopManager : IDisposable, IBaseShopManager
    {
        /// <summary>
        /// Returns defaultValue when the key is absent or its value is null, returns the value as
        /// is when its type already matches, and stringifies anything when a string is requested. A
        /// non-empty string is first tried with TryParse for double, int and bool, then handed to
        /// the infrastructure parser and ConvertToSystemType. For example "12" requested as int
        /// gives 12, while "" requested as int gives defaultValue.
        /// </summary>
        public object EvalParameterValue(InShopModuleParametersTable parameters, string paramName, Type type, object defaultValue)
        {
            if (!parameters.ContainsKey(paramName)) return defaultValue;

            object objParamValue = parameters[paramName];
            if (objParamValue == null) return defaultValue;

            if ((objParamValue is int) && (type == typeof(int))) return (int)objParamValue;
            if ((objParamValue is double) && (type == typeof(double))) return (double)objParamValue;
            // Any exact runtime type match, including types such as DateTime or enums, returns the
            // stored object unchanged.
            if ((objParamValue.GetType() == type)) return objParamValue;
            // Any non-string value becomes its ToString text here, so an int 5 requested as string
            // yields "5".
            if ((type == typeof(string))) return objParamValue.ToString();

            if ((objParamValue is string))
            {
                string strParamValue = objParamValue.ToString();
                // An empty string is treated as unset and yields defaultValue rather than 0 or
                // false.
                if (string.IsNullOrEmpty(strParamValue))
                    return defaultValue;

                // Nejdrive se pokusime o explicitui konverzi do cilove systemove hodnoty
                if (type == typeof(double))
                {
                    double doubleValue;
                    // double.TryParse without a format provider uses the current thread culture,
                    // so whether "1.5" or "1,5" parses depends on that culture.
                    if (double.TryParse(strParamValue, out doubleValue))
                        return doubleValue;
                }
                
                if (type == typeof(int))
                {
                    int intValue;
                    if (int.TryParse(strParamValue, out intValue))
                        return intValue;
                }

                if (type == typeof(bool))
                {
                    bool boolValue;
                    // bool.TryParse accepts only "true" or "false" in any letter case, so values
                    // such as "1" or "on" fall through to the parser path below.
                    if (bool.TryParse(strParamValue, out boolValue))
                        return boolValue;
                }

                // pokud explicitni konverze selhala, zkusime si zparsovat param value
                IInshopParser parser = GetParser(infrastructure);
                // If ConvertToSystemType cannot convert the parsed value, it returns that value
                // unconverted, so the result is not guaranteed to be of the requested type.
                objParamValue = parser.Parse(strParamValue);
                objParamValue = ConvertToSystemType(objParamValue, type);
                return objParamValue;
            }
            else
            {
                // Non-string values of another type, for example a long requested as int, are
                // converted through ConvertToSystemType, with the same unconverted fallback on
                // failure.
                object objProperValue = ConvertToSystemType(objParamValue, type);
                return objProperValue;
            }

        }

		public ParseType GetTagParameterParsingType(string tagName, string paramName)
		{
			// Delegates to the module manager, which decides how the named parameter of the named
			// tag is parsed.
			ParseType result = this.moduleManager.GetTagParameterParsingType(tagName, paramName);
			return result;
		}


        /// <summary>
        /// Copies parameters whose key is "prefix.Property" onto obj. The key is split at its last
        /// dot and the part before it is compared case-insensitively with objPrefix. With objPrefix
        /// "Order.Address", the key "order.address.Street" sets Street, while "Street" without a
        /// dot and "Order.Name" are skipped. Unknown property names and failed conversions are
        /// silently ignored by SetPropertyValue.
        /// </summary>
        public void AssignPropsFromParams(object obj, string objPrefix, InShopModuleParametersTable parameters)
        {
            if (parameters.Count > 0)
            {
                // For Address and Firm the TaxID before assignment is captured, so the
                // verification fields can be reset only if the assignment changes it.
                bool addOrRefreshTaxIDVerificationState = false;
                string oldTaxID = string.Empty;
                if (obj is Address)
                {
                    addOrRefreshTaxIDVerificationState = true;
                    oldTaxID = (obj as Address).TaxID;
                }
                if (obj is Firm)
                {
                    addOrRefreshTaxIDVerificationState = true;
                    oldTaxID = (obj as Firm).TaxID;
                }

                IDictionaryEnumerator enumParams = parameters.GetEnumerator();
                // The two-element buffer is reused across iterations and holds the prefix and the
                // property name of the current key.
                string[] s = new string[2];
                while (enumParams.MoveNext())
                {
                    //Jestlize za prefixem je tecka, je za ni nazev tag parametru. Pokud ne, jedna se o vlastni tag prvek
                    int dotPos = enumParams.Key.ToString().LastIndexOf('.');
                    if (dotPos != -1)
                    {
                        s[0] = enumParams.Key.ToString().Substring(0, dotPos);
                        s[1] = enumParams.Key.ToString().Substring(dotPos + 1);
                        // Only exact prefix matches count; a longer prefix such as "Order.Address"
                        // does not match objPrefix "Order".
                        if (objPrefix.ToLower().CompareTo(s[0].ToLower()) == 0)
                            SetPropertyValue(obj, s[1], enumParams.Value);
                    }
                }

                // The comparison is an ordinary string equality, so a change only in letter case
                // or whitespace also counts as a new TaxID and clears the verification. An
                // identical TaxID keeps the earlier verification state.
                if (addOrRefreshTaxIDVerificationState)
                {
                    // Pole TaxIDVerificationState by mel byt v aplikaci nastavovan pouze v pripade, ze doslo k zadani verifikovaneho DIC na formulari

                    string newTaxID = string.Empty;
                    if (obj is Address)
                    {
                        Address addr = obj as Address;
                        newTaxID = addr.TaxID;

                        if (newTaxID != oldTaxID)
                        {
                            addr.TaxPayerVerification = (short)0;
                            addr.TaxIDVerificationState = EnumTaxIDVerificationState.Unknown;
                        }
                    }

                    if (obj is Firm)
                    {
                        Firm firm = obj as Firm;
                        newTaxID = firm.TaxID;

                        if (newTaxID != oldTaxID)
                        {
                            firm.TaxPayerVerification = (short)0;
                            firm.TaxIDVerificationState = EnumTaxIDVerificationState.Unknown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the public readable and writable properties of obj into parameters under
        /// "prefix.Name" keys, or under "Name" alone when the prefix is empty. Nested
        /// BaseBusinessObject properties are walked recursively when withChildObjects is true, so
        /// an Address child of an object with prefix "Order" yields keys like
        /// "Order.Address.Street". Only value types and strings are added. Other reference types
        /// are neither written nor walked.
        /// </summary>
        public void AssignPropsToParams(object obj, string objPrefix, InShopModuleParametersTable parameters, bool withChildObjects)
        {
            // Because of the define at the top of the file this assert runs in every build of this
            // file. A null table would otherwise fail later at parameters.Add.
            System.Diagnostics.Debug.Assert(parameters != null, "Parameters table is null!");

            PropertyInfo[] properties = obj.GetType().GetProperties();

            foreach (PropertyInfo objInfo in properties)
            {
                // Skipping properties that cannot be both read and written keeps the output
                // limited to properties that AssignPropsFromParams could write back.
                if (!objInfo.CanWrite || !objInfo.CanRead)
                {
                    continue;
                }

                string name = objPrefix;
                if (!string.IsNullOrEmpty(name))
                    name += ".";
                name += objInfo.Name;

                // A null child object is skipped, so none of its keys appear in the table.
                if (objInfo.PropertyType.IsClass && objInfo.PropertyType.IsSubclassOf(typeof(BaseBusinessObject)))
                {
                    if (withChildObjects)
                    {
                        BaseBusinessObject child = objInfo.GetValue(obj, null) as BaseBusinessObject;

                        if (child != null)
                        {
                            AssignPropsToParams(child, name, parameters, withChildObjects);
                        }
                    }
                }
                else if (objInfo.PropertyType.IsValueType || objInfo.PropertyType == typeof(string))
                {
                    // Nullable value types also take this branch, and a null value is simply left
                    // out.
                    object propValue = objInfo.GetValue(obj, null);

                    if (propValue != null)
                    {
                        bool isDefaultValue = false;
                        // int.MinValue and short 0 are treated as unset markers and omitted. Other
                        // values such as int 0 or an empty string are still added in this
                        // overload.
                        if (propValue is int && (int)propValue == int.MinValue)
                            isDefaultValue = true;
                        else if (propValue is short && (short)propValue == 0)
                            isDefaultValue = true;

                        if (!isDefaultValue)
                            parameters.Add(name, propValue);
                    }
                }
            }
        }
        /// <summary>
        /// Reads only the listed property names through obj.GetValue and does not recurse into
        /// child objects. Unlike the reflection overload, an empty string is also treated as unset,
        /// so { "Name", "Count" } with Name "" and Count int.MinValue adds nothing.
        /// </summary>
        public void AssignPropsToParams(BaseBusinessObject obj, string objPrefix, InShopModuleParametersTable parameters, string[] properties)
        {
            System.Diagnostics.Debug.Assert(parameters != null, "Parameters table is null!");

            foreach (string property in properties)
            {
                string name = objPrefix;
                if (!string.IsNullOrEmpty(name))
                    name += ".";
                name += property;

                object propValue = obj.GetValue(property);

                if (propValue != null)
                {
                    bool isDefaultValue = false;
                    if (propValue is int && (int)propValue == int.MinValue)
                        isDefaultValue = true;
                    else if (propValue is short && (short)propValue == 0)
                        isDefaultValue = true;
                    else if (propValue is string && (string)propValue == string.Empty)
                        isDefaultValue = true;

                    if (!isDefaultValue)
                        parameters.Add(name, propValue);
                }
            }
        }

        /// <summary>
        /// Looks up a public instance property case-insensitively and throws EPropertyNotFound when
        /// it does not exist or cannot be read, rather than returning null.
        /// </summary>
        private object GetPropertyValue(object parentObject, string name)
        {
            object result = null;

            Type type = parentObject.GetType();
            PropertyInfo objInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (objInfo != null && objInfo.CanRead)
                result = objInfo.GetValue(parentObject, null);
            else
                throw new EPropertyNotFound();

            return result;
        }

        /// <summary>
        /// The name is matched case-insensitively against public instance properties. When no
        /// property matches, the call does nothing.
        /// </summary>
        public void SetPropertyValue(object parentObj, string name, object propertyValue)
        {
            Type type = parentObj.GetType();
            PropertyInfo objInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (objInfo != null)
                SetPropertyValue(parentObj, objInfo, propertyValue);
        }

        /// <summary>
        /// Converts the value through ConvertToSystemType unless it is already non-null, not DBNull
        /// and of exactly the property type. Any exception from conversion or from the setter is
        /// swallowed, so a failed assignment leaves the property as it was. For example "5"
        /// assigned to an int property is converted to 5.
        /// </summary>
        public void SetPropertyValue(object parentObj, PropertyInfo pInfo, object propertyValue)
        {
            if (pInfo != null)
            {
                try
                {
                    object val = propertyValue;
                    if (!((val != null) && (val != DBNull.Value) && (pInfo.PropertyType == val.GetType())))
                        val = ConvertToSystemType(propertyValue, pInfo.PropertyType);
                    pInfo.SetValue(parentObj, val, null);
                }
                catch
                {
                    // neprevadet exception, muze se objevit, napr. pokud je hodnota ObjectID z QS
                }
            }

        }

        /// <summary>
        /// Auto-property holding the result of tag precompilation for this manager. No logic is
        /// attached to reading or writing it.
        /// </summary>
        public InShopTagPrecompilationResult TagPrecompilationResult
        {
            get;
            set;
        }

        /// <summary>
        /// Reports whether a value counts as unset for its declared type: a null or empty string,
        /// an int equal to int.MinValue, or an InShopBoolean whose value unboxes to -1. Every other
        /// type returns false. The int and InShopBoolean branches unbox directly, so the value must
        /// be boxed as that type.
        /// </summary>
        private bool HasDefaultValue(Type propertyType, object propertyValue)
        {
            bool result = false;

           if(propertyType.Equals(typeof(string)))
           {
               if( (propertyValue == null) || ((string)propertyValue == "") )
                   result = true;
           }
           else if (propertyType.Equals(typeof(int)))
           {
               if( (int)propertyValue == int.MinValue )
                   result = true;
           }
           else if (propertyType.Equals(typeof(InShopBoolean)))
           {
               if( (int)propertyValue == -1 )
                   result = true;
           }

            return result;
        }

        /// <summary>
        /// Converts a value to the given target type. On failure it returns the input unchanged,
        /// because every conversion catch is empty and ret starts as the input. DBNull and empty
        /// text map to zero, false, DateTime.MinValue or string.Empty depending on the target.
        /// Types without a case below, such as long, decimal or Guid, are returned unconverted.
        /// </summary>
        public object ConvertToSystemType(object propertyValue, Type propertyType)
        {
            object ret = propertyValue;

            if (propertyType.IsEnum)
            {
                // Enum.ToObject expects an integral value. This branch has no catch, so a string
                // or other non-integral value reaches the caller as an exception.
                ret = Enum.ToObject(propertyType, propertyValue);
            }
            else
            {
                // A string target with a non-string value falls through to the TypeCode.String
                // case, which uses Convert.ToString.
                if (propertyType == typeof(string))
                {
                    if (propertyValue != null && propertyValue is string)
                        return (string)propertyValue;
                }
                else if (propertyType == typeof(string[]))
                {
                    if (propertyValue != null)
                    {
                        if (propertyValue is string[])
                            return (string[])propertyValue;

                        if (propertyValue is string)
                        {
                            string param = (string)propertyValue;
                            // A single string is split on semicolons, so "a;b;c" becomes three
                            // items and "a;;b" keeps an empty middle item. Other values fall
                            // through to the switch, where string[] has no case and the value is
                            // returned unchanged.
                            return param.Split(';');
                        }
                    }
                }

                switch (Type.GetTypeCode(propertyType))
                {
                    case TypeCode.Boolean:
                        try
                        {
                            // A null value passes this check and then throws on ToString below.
                            // The empty catch leaves ret as null.
                            if (propertyValue != null && propertyValue is bool)
                                return (bool)propertyValue;

                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = false;
                            else
                            {
                                string sValue = propertyValue.ToString().ToLower();
                                // Only "true", "1" and "on", in any letter case, give true. Any
                                // other text, such as "yes" or "0", gives false.
                                ret = (sValue.CompareTo("true") == 0) || (sValue.CompareTo("1") == 0) || (sValue.CompareTo("on") == 0);
                            }
                        }
                        catch { }
                        break;

                    case TypeCode.Byte:
                        try
                        {
                            // Convert.ToByte throws for values above 255 or for non-numeric text.
                            // The input is then returned unconverted.
                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = (Byte)0;
                            else
                                ret = Convert.ToByte(propertyValue);
                        }
                        catch { }
                        break;

                    case TypeCode.DateTime:
                        try
                        {
                            // DBNull or empty text becomes DateTime.MinValue. Other text is parsed
                            // by Convert.ToDateTime with the current culture.
                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = DateTime.MinValue;
                            else
                                ret = Convert.ToDateTime(propertyValue);
                        }
                        catch { }
                        break;

                    case TypeCode.Double:
                        try
                        {
                            if (propertyValue != null && propertyValue is Double)
                                return (Double)propertyValue;
                            
                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = (double)0.0;
                            else
                                ret = (double)(Convert.ToDouble(propertyValue));
                        }
                        catch { }
                        break;

                    case TypeCode.Int32:
                        try
                        {
                            if (propertyValue != null && propertyValue is int)
                                return (int)propertyValue;

                            // DBNull or empty text becomes 0. Text such as "12" becomes 12, while
                            // "12.5" or a value outside the int range makes Convert.ToInt32 throw,
                            // and the original input is returned.
                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = (int)0;
                            else
                                ret = Convert.ToInt32(propertyValue);
                        }
                        catch { }
                        break;

                    case TypeCode.String:
                        try
                        {
                            if (propertyValue != null && propertyValue is string)
                                return (string)propertyValue;

                            // DBNull maps to an empty string. Other values, for example 3.5, go
                            // through Convert.ToString with the current culture.
                            if (propertyValue == DBNull.Value)
                                ret = string.Empty;
                            else
                                ret = Convert.ToString(propertyValue);
                        }
                        catch { }
                        break;
                        
                    case TypeCode.UInt32:
                        try
                        {
                            // Negative numbers make Convert.ToUInt32 throw, so they come back
                            // unconverted rather than as 0.
                            if ((propertyValue == DBNull.Value) || (propertyValue.ToString() == string.Empty))
                                ret = (uint)0;
                            else
                                ret = Convert.ToUInt32(propertyValue);
                        }
                        catch { }
                        break;

                }
            }

            return ret;
        }
        /// <summary>
        /// Vytvari formatovane URL pro konkretni produkt a akci.
        /// PokouSi se nejprve pouSit regularni vyraz nadefinovany v katalogu,
        /// v pripade, Se nenastavi vychozi hodnotu
        /// </summary>
        /// <param name="SM">Instance ShopManageru</param>
        /// <param name="product">Produkt, k ktere URL upravujeme</param>
        /// <param name="action">Cilova akce v aplikaci (ShowProductDetail, ShowProductGraphPreview, atp)</param>
        /// <param name="parameters">Parametry ulozene v hash table. Key musi byt string, muze se jednat o primitivni a referencni typy</param>
        /// <returns>URL formatovana v souladu s vyse uvedenym, nebo vychozi URL akce v pripade, ze friendly URL nelze vytvorit</returns>
        public static string CreateFriendlyUrl(ShopManager SM, SelectedProduct product, string action, Hashtable parameters)
        {
            string result = string.Empty;
            // When no friendly URL manager is registered, or the product or manager is null, the
            // code goes straight to the encoded action URL built below.
            IFriendlyURLManager urlManager = FriendlyURLManagerAccessor.Current;
            if (urlManager != null)
            {
                if ((product != null) && (SM != null))
                {
                    // The boolean result decides success. On failure result is cleared, so the
                    // empty check below builds the fallback even if the out value held text.
                    if (urlManager.CreateFriendlyURLForObject(product.Product, true, parameters, null, SM.Infrastructure, true, out result))
                        return result;
                    else
                        result = null;
                }
            }

            // v pripade, ze nemame nastaven regularni vyraz pro skupinu, nastavime vychozi hodnotu (falzifikovane URL)
            if (string.IsNullOrEmpty(result))
            {
                // The fallback is built from the same action and parameter table that were offered
                // to the friendly URL manager.
                UrlBuilder urlBuilder = new UrlBuilder(action, parameters, true);
                // Like the level overload, this overload uses the builder's EncodedUrl.
                result = urlBuilder.EncodedUrl;
            }

            return result;
        }
        /// <summary>
        /// Same flow as the product overload, but SM is not checked for null. A non-null SM is
        /// therefore required whenever a friendly URL manager is registered, because
        /// SM.Infrastructure is read.
        /// </summary>
        public static string CreateFriendlyUrl(ShopManager SM, Level level, string action, Hashtable parameters)
        {
            string result = string.Empty;
            IFriendlyURLManager urlManager = FriendlyURLManagerAccessor.Current;
            if (urlManager != null)
            {
                // A failed friendly URL creation nulls the result, so the fallback URL below is
                // used.
                if (!urlManager.CreateFriendlyURLForObject(level, true, parameters, null, SM.Infrastructure, true, out result))
                    result = null;
            }

            // v pripade, ze nemame nastaven regularni vyraz pro skupinu, nastavime vychozi hodnotu (falzifikovane URL)
            if (string.IsNullOrEmpty(result))
            {
                UrlBuilder urlBuilder = new UrlBuilder(action, parameters, true);
                result = urlBuilder.EncodedUrl;
            }

            return result;
        }

        #region "shoppingCart data support"

        /// <summary>
        /// Reads the "ShoppingCart.CartDataSupported" setting once through getWebConfigValue with
        /// true as its second argument and caches it in a static nullable. Later configuration
        /// changes are not seen for the life of the process. All cart data methods below check this
        /// first.
        /// </summary>
        public static bool IsCartDataSupported
        {
            get
            {
                if (!_IsCartDataSupported.HasValue)
                {
                    _IsCartDataSupported = getWebConfigValue("ShoppingCart.CartDataSupported", true);
                }

                return _IsCartDataSupported.Value;
            }
        }


        /// <summary>
        /// Reads a single named value from the cart by running the GetCart tag with Property
        /// "Data-" + name. It returns null when cart data is disabled or when the tag result is not
        /// a string.
        /// </summary>
        public string GetCartData(string name)
        {
            if (!IsCartDataSupported)
                return null;

            InShopModuleParametersTable parameters = new InShopModuleParametersTable();            
            parameters.Add("Property", "Data-" + name);

            // po dobu volani vypneme JSON vysledek, tag ma vratit retezec
            bool jsonResultSiteState = _jsonResult; 
            // The saved state is restored in the finally block even if ProcessTag throws, so a
            // failing read does not leave JSON output switched off for later tags.
            _jsonResult = false;
            try
            {
                string data;
                data = ProcessTag("GetCart", parameters) as string;
                return data;
            }
            finally
            {
                _jsonResult = jsonResultSiteState;
            }
            
        }
        public void SetCartData(string name, string value, int? validForDays)
        {
            // Shorthand that saves the cart immediately after setting the value.
            SetCartData(name, value, validForDays, true);
        }
        /// <summary>
        /// Writes one named value through the SetCartData tag. An expiry in days is passed only
        /// when validForDays has a value. With save set, the cart is then persisted by
        /// SaveUpdatedCart.
        /// </summary>
        public void SetCartData(string name, string value, int? validForDays, bool save)
        {
            if (!IsCartDataSupported)
                return;

            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("name", name);
            parameters.Add("value", value);
            if (validForDays.HasValue)
                parameters.Add("validfordays", validForDays.Value);

            // Exceptions from both tags are swallowed, so the caller cannot tell whether the value
            // or the save went through.
            try
            {
                //do not check result
                ProcessTag("SetCartData", parameters);

                if (save)
                    ProcessTag("SaveUpdatedCart", new InShopModuleParametersTable());
            }
            catch (Exception)
            {
                // neosetreni vyjimky
            }
        }
        /// <summary>
        /// Shorthand that saves the cart immediately after setting the temporary value.
        /// </summary>
        public void SetTempCartData(string name, string value, int validForMinutes)
        {
            SetTempCartData(name, value, validForMinutes, true);
        }

        /// <summary>
        /// Unlike SetCartData, this version has no try block, so exceptions from either tag reach
        /// the caller.
        /// </summary>
        public void SetTempCartData(string name, string value, int validForMinutes, bool save)
        {
            if (!IsCartDataSupported)
                return;

            // Non-positive lifetimes fall back to five minutes, so 0 or -3 both become 5.
            if (validForMinutes <= 0)
                validForMinutes = 5;

            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("name", name);
            parameters.Add("value", value);
            parameters.Add("validforminutes", validForMinutes);

            ProcessTag("SetCartData", parameters);

            if (save)
                ProcessTag("SaveUpdatedCart", new InShopModuleParametersTable());

        }
        /// <summary>
        /// Uklada sadu dat v kosiku. Data v sade jsou serializovana samostane. Hlavni vyuziti pro udrzeni modulu. Data vznikla jako parametry v tagu nebo otvoreni mimo bezny tag
        /// </summary>
        /// <param name="prefix">Prefix setu dat</param>
        /// <param name="data">vlastni data</param>
        /// <param name="validForDays">doba platnosti v dnech</param>
        public void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays)
        {
            // Shorthand that saves the cart after writing the whole data set.
            SetCartData(prefix, data, validForDays, true);
        }
        public void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays, bool save)
        {
            // Shorthand that keeps existing entries under the prefix.
            SetCartData(prefix, data, validForDays, save, false);
        }
        /// <summary>
        /// Unlike the temporary variant, the whole dictionary goes to the SetCartDataSet tag as one
        /// parameter, and the prefix and clearExisting handling is left to that tag. The prefix is
        /// passed as given, without adding a trailing dot.
        /// </summary>
        public void SetCartData(string prefix, Dictionary<string, string> data, int? validForDays, bool save, bool clearExisting)
        {
            if (!IsCartDataSupported)
                return;
            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("prefix", prefix);
            parameters.Add("data", data);
            parameters.Add("clearExisting", clearExisting);
            if (validForDays.HasValue)
                parameters.Add("validfordays", validForDays.Value);

            ProcessTag("SetCartDataSet", parameters);

            if (save)
                ProcessTag("SaveUpdatedCart", new InShopModuleParametersTable());
        }
        public void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes)
        {
            // Shorthand that saves the cart after writing the set.
            SetTempCartData(prefix, data, validForMinutes, true);
        }
        /// <summary>
        /// Uklada sadu dat v dat do kosiku. Data v sade jsou serializovana samostane. Hlavni vyuziti pro udrzeni modulu. Data vznikla jako parametry v tagu nebo otvoreni mimo bezny tag
        /// </summary>
        /// <param name="prefix">Prefix setu dat</param>
        /// <param name="data">vlastni data</param>
        /// <param name="validForMinutes">doba platnosti v minutach</param>
        public void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes, bool save)
        {
            // Shorthand that keeps the entries already stored under the prefix.
            SetTempCartData(prefix, data, validForMinutes, save, false);
        }

        /// <summary>
        /// Uklada sadu dat v dat do kosiku. Data v sade jsou serializovana samostane. Hlavni vyuziti pro udrzeni modulu. Data vznikla jako parametry v tagu nebo otvoreni mimo bezny tag
        /// </summary>
        /// <param name="prefix">Prefix setu dat</param>
        /// <param name="data">vlastni data</param>
        /// <param name="validForMinutes">doba platnosti v minutach</param>
        public void SetTempCartData(string prefix, Dictionary<string, string> data, int validForMinutes, bool save, bool clearExisting)
        {
            // Writes each entry as its own SetCartData call named prefix.key, with the expiry in
            // minutes. With clearExisting it then writes null for keys that were stored before but
            // are absent from the new data. A single save follows when requested.
            if (!IsCartDataSupported)
                return;

            //z nazvu je zrejme, ze metoda ma docasna data a tedy ani nemaji byt drzena
            //vse s prefixem bude smazano - tj. je to komplet dataset konkretniho modulu
            Dictionary<string, string> existingValues = null;
            if(clearExisting)
            {
                //ziskame ale aktualni hodnoty v dataset - ty co se budou klicem prekryvat vzdy prepiseme
                //ty ostatni (co do noveho datasetu nepridame se odeberou coz je taky zadouc)
                existingValues = GetCartDataSetInternal(prefix, true);
            }

            // Normalising the prefix makes "mod" and "mod." both yield names like "mod.key". An
            // empty or null prefix leaves the keys unprefixed.
            if (!string.IsNullOrEmpty(prefix) && !prefix.EndsWith("."))
                prefix += ".";

            if (validForMinutes <= 0)
                validForMinutes = 5;

            // For example, with existing keys {a, b} and new data {b, c}, this loop writes b and c
            // and drops b from existingValues, leaving only a to be cleared below.
            foreach (string key in data.Keys)
            {
                InShopModuleParametersTable parameters = new InShopModuleParametersTable();

                string name = key;
                if (!string.IsNullOrEmpty(prefix))
                {
                    name = prefix + key;
                }
                parameters.Add("name", name);

                string value = data[key];                
                parameters.Add("value", value);
                parameters.Add("validforminutes", validForMinutes);

                ProcessTag("SetCartData", parameters);

                if (existingValues != null && existingValues.ContainsKey(key))
                {
                    existingValues.Remove(key);
                }
            }

            // The keys from the existing set are prefixed again here, so the code treats them as
            // relative to the prefix. These writes carry no expiry parameter.
            if(clearExisting && existingValues != null)
            {
                foreach (string key in existingValues.Keys)
                {
                    InShopModuleParametersTable parameters = new InShopModuleParametersTable();

                    string name = key;
                    if (!string.IsNullOrEmpty(prefix))
                        name = prefix + key;
                    parameters.Add("name", name);
                    //value=NULL - tj. odebrani prvku ze session
                    parameters.Add("value", null);

                    ProcessTag("SetCartData", parameters);
                }

            }

            // Saving once after all writes, rather than per entry, persists the whole set
            // together.
            if (save)
                ProcessTag("SaveUpdatedCart", new InShopModuleParametersTable());

        }
        /// <summary>
        /// Vrari konkretni set dat. Data v sade jsou serializovana samostane. Hlavni vyuziti pro udrzeni modulu. Data vznikla jako parametry v tagu nebo otvoreni mimo bezny tag
        /// </summary>
        /// <param name="prefix">Prefix set dat</param>
        /// <returns>sada dat</returns>
        public Dictionary<string,string> GetCartDataSet(string prefix)
        {
            // Public reads run with PrivateCall false. The internal read made before clearing a
            // set uses true.
            return GetCartDataSetInternal(prefix, false);
        }

        /// <summary>
        /// Returns an empty dictionary when cart data is disabled. It returns null when the GetCart
        /// tag yields something other than a string dictionary. The prefix is used as passed,
        /// without dot normalisation.
        /// </summary>
        private Dictionary<string, string> GetCartDataSetInternal(string prefix, bool internalCall)
        {
            if (!IsCartDataSupported)
                return new Dictionary<string, string>();

            InShopModuleParametersTable parameters = new InShopModuleParametersTable();
            parameters.Add("Property", "dataset-" + prefix);
            parameters.PrivateCall = internalCall;

            Dictionary<string, string> data;
            data = ProcessTag("GetCart", parameters) as Dictionary<string, string>;
            return data;
        }
        #endregion

        #region "TempProductReservations"

        /// <summary>
        /// Combines a configuration switch, read once and cached statically, with the business
        /// core's reservation settings, which are checked on every access. Both must be enabled.
        /// </summary>
        public bool TempProductReservationsEnabled
        {
            get
            {
                if (!_TempReservationsEnabled.HasValue)
                    _TempReservationsEnabled = getWebConfigValue("ShoppingCart.TempProductReservations.Enabled", true);
                return _TempReservationsEnabled.Value && businessCore.TempProductReservationsSettings.Enabled;
            }
        }
        
        public bool IsTempProductReservationRequired(Product product)
        {
            // Wraps the product in a SelectedProduct so that the same settings lookup as the other
            // overload applies.
            SelectedProduct selProduct = new SelectedProduct(this.BusinessCore, product);
            return IsTempProductReservationRequired(selProduct);
        }

        public bool IsTempProductReservationRequired(SelectedProduct product)
        {
            if (TempProductReservationsEnabled)
            {
                // Only the existence of a setting for the current user account and product matters
                // here. Its contents are not examined.
                Quaretix.InShop.BusinessLayer.TempProductReservations.TempProductReservationsSetting settings =
                    BusinessCore.TempProductReservationsSettings.GetSetting(BusinessCore.UserSession.UserAccount, product);
                if (settings == null)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Looks up the reservation by product ID and then by cart item ID, and reports whether it
        /// is still valid. It does not check whether reservations are enabled or whether the table
        /// has finished loading, so a product not yet loaded simply gives false.
        /// </summary>
        public bool HasValidTempProductReservation(ICartItem cartItem)
        {
            Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationList productReservations = null;
            if (_ProductsTempReservationsTable.TryGetValue(cartItem.Product.IDProduct, out productReservations))
            {
                Quaretix.InShop.ShopManager.TempProductReservations.ProductReservation itemReservation = null;
                if (productReservations.TryGetValue(cartItem.IDCartItem, out itemReservation))
                {
                    return itemReservation.IsValid();
                }
            }

            return false;
        }

        /// <summary>
        /// Same two-level lookup, but returns the expiry time. It returns null when there is no
        /// reservation or the reservation is no longer valid.
        /// </summary>
        public DateTime? GetTempProductReservationValidTo(ICartItem cartItem)
        {
            Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationList productReservations = null;
            if (_ProductsTempReservationsTable.TryGetValue(cartItem.Product.IDProduct, out productReservations))
            {
                Quaretix.InShop.ShopManager.TempProductReservations.ProductReservation itemReservation = null;
                if (productReservations.TryGetValue(cartItem.IDCartItem, out itemReservation))
                {
                    if (itemReservation.IsValid())
                        return itemReservation.ValidTo;
                }
            }

            return null;
        }
        private static IProductReservationTransaction createNewProductReservationTransaction()
        {
            return new Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationTransaction();
        }

        /// <summary>
        /// Callers get null when reservations are disabled. The Prepare methods below return early
        /// in that case and do not touch the transaction.
        /// </summary>
        public IProductReservationTransaction CreateNewProductReservationTransaction()
        {
            if (this.TempProductReservationsEnabled)
                return createNewProductReservationTransaction();
            else
                return null;
        }

        /// <summary>
        /// Returns the summed reserved amount for a product, or 0 when reservations are disabled or
        /// the product has none. While the static table is still loading, it throws for products
        /// beyond the last fully loaded product ID.
        /// </summary>
        public double GetTempProductReservationsAmount(int IDProduct)
        {
            if (!this.TempProductReservationsEnabled)
                return 0.0;

            // Rows are loaded in product order, and LastLoadedIDProduct is recorded only when the
            // next product begins. IDs up to it are therefore complete. For example, with
            // LastLoadedIDProduct 120 a request for 100 is answered, while 150 throws.
            if (!_ProductsTempReservationsTable.Loaded && (_ProductsTempReservationsTable.LastLoadedIDProduct < IDProduct))
            {
                // zkontrolujeme cas od zacatku nacitani tabulky - pokud je starsi nez 2 minuty, uplne to vzdame
                if ((DateTime.Now - _ProductsTempReservationsTable.CreationTime).TotalSeconds > 120)
                    _ProductsTempReservationsTable.Loaded = true;

                throw new EProductsTempReservationsTableLoading();
            }

            Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationList productReservations = null;
            if (_ProductsTempReservationsTable.TryGetValue(IDProduct, out productReservations))
                return productReservations.AmountSum;
            else
                return 0.0;
        }

        private static async Task startLoadProductReservationsTableAsync(string connectionString)
        {
            // Starts the load as attempt 0 of the retry sequence.
            await startLoadProductReservationsTableAsync(connectionString, 0);
        }
        /// <summary>
        /// Each failure is logged with level 7. Attempts 0 to 4 schedule a retry after 100, 200,
        /// 300, 400 and 500 ms, for up to six attempts in total. The delay is not awaited, so this
        /// method returns before the retry runs, and each retry opens its own DBEngine.
        /// </summary>
        private static async Task startLoadProductReservationsTableAsync(string connectionString, int attempt)
        {
                using (DBEngine dbEngine = new DBEngine(connectionString))
                {
                    try
                    {
                        await loadProductsTempReservationsTableAsync(dbEngine);
                    }
                    catch (Exception ex)
                    {                   
                        if (attempt < 5)
                            Task.Delay(100 * (attempt + 1)).ContinueWith(n => startLoadProductReservationsTableAsync(connectionString, attempt + 1));
                        else
                        {
                            // After the last attempt fails, the error is stored and Loaded is set.
                            // GetTempProductReservationsAmount then stops throwing and answers
                            // from whatever rows are present.
                            _ProductsTempReservationsTable.LoadingFailed = true;
                            _ProductsTempReservationsTable.LoadingError = ex;
                            _ProductsTempReservationsTable.Loaded = true;
                        }

                        await LogErrorAsync(dbEngine, ex, 7, "TempProductReservations", "loadProductsTempReservationsTable");
                    }
                }                
        }

        private static async Task loadProductsTempReservationsTableAsync(DBEngine dbEngine)
        {
            // Selects reservations that have not expired, treating a NULL datValidTo as 7 days
            // after datCreatedOn. Ordering by intIDProduct keeps each product's rows together,
            // which the grouping and the LastLoadedIDProduct progress marker below rely on.
            string cmd = @"Select intIDReservation, intIDProduct, intIDCartItem, datCreatedOn, datValidTo, numAmount, bitRemoveFromCartOnExpire
FROM dbo.TempProductReservation 
WHERE GetDate() < IsNull(datValidTo, DateAdd(day, 7, datCreatedOn))
ORDER BY intIDProduct";
            Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationList productReservations = null;
            // Tracks the smallest reservation ID among the still-valid rows for the cleanup call.
            // If no rows are read, long.MaxValue is passed.
            long minIDReservation = long.MaxValue;
            using (SqlDataReader reader = await dbEngine.ExecuteReaderAsync(CommandType.Text, cmd))
            {
                while (await reader.ReadAsync())
                {
                    // GetFieldValueAsync does not convert types, so the columns must be exactly
                    // bigint, int, int, datetime, float and bit in this order, or an
                    // InvalidCastException ends the load.
                    long IDReservation = await reader.GetFieldValueAsync<long>(0);
                    if (IDReservation < minIDReservation)
                        minIDReservation = IDReservation;

                    int IDProduct = await reader.GetFieldValueAsync<int>(1);
                    // A new product ID marks the previous product as complete. GetOrAdd returns an
                    // existing list if a previous load attempt already created one.
                    if (productReservations == null || IDProduct != productReservations.IDProduct)
                    {
                        if (productReservations != null)
                            _ProductsTempReservationsTable.LastLoadedIDProduct = productReservations.IDProduct;

                        productReservations = _ProductsTempReservationsTable.GetOrAdd(IDProduct, 
                            new Quaretix.InShop.ShopManager.TempProductReservations.ProductReservationList(IDProduct));
                    }

                    int IDCartItem = await reader.GetFieldValueAsync<int>(2);
                    DateTime createdOn = await reader.GetFieldValueAsync<DateTime>(3);
                    // A NULL datValidTo is taken as 7 days after datCreatedOn, as in the query.
                    DateTime validTo = await reader.IsDBNullAsync(4) ? createdOn.AddDays(7) : await reader.GetFieldValueAsync<DateTime>(4);
                    double amount = await reader.GetFieldValueAsync<double>(5);
                    bool removeFromCart = await reader.GetFieldValueAsync<bool>(6);
                    Quaretix.InShop.ShopManager.TempProductReservations.ProductReservation reservation = new Quaretix.InShop.ShopManager.TempProductReservations.ProductReservation(IDReservation,
                        IDProduct, IDCartItem, createdOn, validTo, amount, removeFromCart);
                    productReservations.Add(reservation);
                }

                // Loaded is set only after every row has been read. An exception before this point
                // leaves Loaded false and goes to the retry handling.
                _ProductsTempReservationsTable.Loaded = true;
            }

            // smazeme neplatne zaznamy, nejdrive je vsak nevytahneme do pameti (nechceme zamykat tabulku pro dalsi operace, kdyz na ni jede select)
            cmd = @"sp_remove_Old_TempProductReservations";
            try
            {
                // Cleanup errors are logged with level 3 and swallowed, so they do not trigger the
                // retry sequence for a load that already succeeded.
                await dbEngine.ExecuteNonQueryAsync(CommandType.StoredProcedure, cmd,
                    new SqlParameter("@intFirstIDReservation", minIDReservation));
            }
            catch (Exception ex)
            {
                await LogErrorAsync(dbEngine, ex, 3, "TempProductReservations", "RemoveOldReservations");
            }
        }
        
        public void RemoveTempProductReservations(List<ICartItem> cartItems, bool removeFromDB)
        {
            // Does nothing when reservations are disabled. Otherwise it removes the reservation of
            // each cart item's main product, identified by product ID and cart item ID.
            if (!TempProductReservationsEnabled)
                return;

            foreach (ICartItem cartItem in cartItems)
            {
                removeTempProductReservation(cartItem.Product.IDProduct, cartItem.IDCartItem, removeFromDB);
            }

        }

        public void AddTempProductReservation(ICartItem cartItem)
        {
            bool removeFromCart = false;
            // Uses the default validity and never removes the item from the cart on expiry.
            this.AddTempProductReservation(cartItem, this.DefTempProductReservationValidity, removeFromCart);
        }
        public void AddTempProductReservation(ICartItem cartItem, TimeSpan validity, bool removeFromCart)
        {
            if (!TempProductReservationsEnabled)
                return;

            // Reserves only the main product in the quantity of cartItem.Count, without the
            // selected components that the Prepare variants include.
            addTempProductReservation(cartItem.Product.IDProduct, cartItem.IDCartItem, cartItem.Count, validity, removeFromCart);
        }

        /// <summary>
        /// Takes the validity and the remove-on-expiry flag from the reservation setting for the
        /// current user account and product. Without a setting, it uses the default validity and
        /// does not remove the item on expiry.
        /// </summary>
        public void PrepareAddTempProductReservation(ICartItem cartItem, IProductReservationTransaction transaction)
        {
            SelectedProduct selProduct = new SelectedProduct(BusinessCore, cartItem.Product);
            Quaretix.InShop.BusinessLayer.TempProductReservations.TempProductReservationsSetting settings =
                BusinessCore.TempProductReservationsSettings.GetSetting(BusinessCore.UserSession.UserAccount, selProduct);

            TimeSpan validity;
            bool removeFromCart = false;
            if (settings != null)
            {
                validity = settings.GetReservationValidity();
                removeFromCart = settings.RemoveFromCartOnExpire;
            }
            else
                validity = this.DefTempProductReservationValidity;

            this.PrepareAddTempProductReservation(cartItem, validity, removeFromCart, transaction);
        }

        public void PrepareAddTempProductReservation(ICartItem cartItem, TimeSpan validity, bool removeFromCart,
            IProductReservationTransaction transaction)
        {
            if (!TempProductReservationsEnabled)
                return;

            // rezervujeme produkt vybrany v kosiku
            prepareAddTempProductReservation(cartItem, cartItem.Product, cartItem.Count, validity, removeFromCart, transaction);

            // a takt si projdeme vsechny vybrane volitelne produkty z kosiku
            if (cartItem.HasComponents)
            {
                // Component quantities are multiplied by the cart item count. For example, 3 items
                // with a component count of 2 reserve 6 units of that component. Components
                // without a product are skipped.
                IComponentCollection selectedComponents = cartItem.GetSelectedComponents();
                for (int i = 0; i < selectedComponents.Count; i++)
                {
                    ICompItemForPriceCalc comp = selectedComponents[i];
                    if (comp.Product != null)
                    {
                        prepareAddTempProductReservation(cartItem, comp.Product, cartItem.Count * comp.Count, validity, removeFromCart, transaction);
                    }
                }
            }
        }

        
        public void PrepareUpdateTempProductReservation(ICartItem cartItem, IProductReservationTransaction transaction)
        {
            // Queues updated quantities for the main product and its selected components into the
            // transaction. Nothing happens when reservations are disabled.
            if (!TempProductReservationsEnabled)
                return;

            // aktualizujeme produktu v kosiku
            prepareUpdateTempProductReservation(cartItem, cartItem.Product, cartItem.Count, transaction);

            // a takt si projdeme vsechny vybrane volitelne produkty z kosiku
            if (cartItem.HasComponents)
            {
                IComponentCollection selectedComponents = cartItem.GetSelectedComponents();
                for (int i = 0; i < selectedComponents.Count; i++)
                {
                    ICompItemForPriceCalc comp = selectedComponents[i];
                    if (comp.Product != null)
                    {
                        // Uses the same quantity rule as the add path, cart item count times
                        // component count, so an update matches what was reserved.
                        prepareUpdateTempProductReservation(cartItem, comp.Product, cartItem.Count * comp.Count, transaction);
                    }
                }
            }
        }

        public void PrepareRemoveTempProductReservations(List<ICartItem> cartItems, bool removeFromDB, IProductReservationTransaction transaction)
        {
            // Queues the removal of each cart item's reservation into the shared transaction,
            // keyed by the main product's ID.
            if (!TempProductReservationsEnabled)
                return;

            foreach (ICartItem cartItem in cartItems)
            {
                prepareRemoveTempProductReservation(cartItem.Product.IDProduct, cartItem, removeFromDB, transaction);
            }

        }
        public void PrepareRemoveTempProductReservation(ICartItem cartItem, bool removeFromDB, IProductReservationTransaction transaction)
        {
            // Single-item form of the removal above, with the same enabled check.
            if (!TempProductReservationsEnabled)
                return;

            prepareRemoveTempProductReservation(cartItem.Product.IDProduct, cartItem, removeFromDB, transaction);
        }
#endregion
    }

}
