using System;
using System.Linq;
using System.Globalization;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Misc.Xml
{
    /// <summary>
    /// Provides functions to parse and format values.
    /// also uses the special value known from SQL to set/get null.
    /// The value that is set for null enambles to identify subitem in the structure subproperty
    /// where is <null/> tag present
    /// </summary>
    public class XmlFormatter
    {

        /// <summary>
        /// Int32.MinValue marks null for int, long, decimal, double and float alike, so that real
        /// value cannot be stored.
        /// </summary>
        const int INT_NULL_VALUE = Int32.MinValue;
        /// <summary>
        /// A short equal to 0 is treated as null, so FormatWithNull returns null for a genuine
        /// zero.
        /// </summary>
        const int SMALLINT_NULL_VALUE = 0;

        public XmlFormatter() { }
        /// <summary>
        /// Formats the value to string.
        /// </summary>
        /// <param name="Value">Value to format.</param>
        /// <returns>String representation of value formatted with the "en-US" format provider</returns>
        public static string FormatWithNull(object Value)
        {
            CultureInfo culture = new CultureInfo("en-US");

            // Checked before GetType, which would fail on null.
            if (Value == null) return null;

            Type valueType = Value.GetType();

            // Check the supported datatypes on null
            if (IsValueNull(Value, valueType)) return null;

            if (valueType == typeof(string))
            {
                string s = ((string)Value).ToString(culture);
                return s;
            }
            if (valueType == typeof(int)) return ((int)Value).ToString(culture);
            if (valueType == typeof(short)) return ((short)Value).ToString(culture);
            if (valueType == typeof(long)) return ((long)Value).ToString(culture);
            if (valueType == typeof(decimal)) return ((decimal)Value).ToString(culture);
            // "R" keeps enough digits for the text to parse back to the same double.
            if (valueType == typeof(double)) return ((double)Value).ToString("R", culture);
            // "s" writes a sortable form like 2000-01-31T13:45:00 with no time zone.
            if (valueType == typeof(DateTime)) return ((DateTime)Value).ToString("s", culture);
            if (valueType == typeof(float)) return ((float)Value).ToString("R", culture);
            return Value.ToString();
        }
        /// <summary>
        ///  Helper method to check if the object value is set to null value
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        private static bool IsValueNull(object Value, Type valueType)
        {
            // Check the supported datatypes on null
            if (valueType == typeof(string))
            {
                return Value == null;
            }
            if (valueType == typeof(int))
            {
                // The null markers are compared only when the boxed type matches exactly; an int
                // boxed as object is not checked against the long rule.
                return ((int)Value == INT_NULL_VALUE);
            }
            if (valueType == typeof(short))
            {
                return ((short)Value == SMALLINT_NULL_VALUE);
            }
            if (valueType == typeof(long))
            {
                return ((long)Value == (long)INT_NULL_VALUE);
            }
            if (valueType == typeof(decimal))
            {
                return ((decimal)Value == new decimal(INT_NULL_VALUE));
            }
            if (valueType == typeof(double))
            {
                return ((double)Value == (double)INT_NULL_VALUE);
            }
            if (valueType == typeof(float))
            {
                return ((float)Value == (float)INT_NULL_VALUE);
            }
            if (valueType == typeof(DateTime))
            {
                return ((DateTime)Value == DateTime.MinValue);
            }
            return false;
        }
        /// <summary>
        /// Formats the specified value. No check is provided for null values unlike to the FormatWithNull()
        /// </summary>
        /// <param name="Value">Value to format.</param>
        /// <returns>String representation of value formatted with the "en-US" format provider</returns>
        public static string Format(object Value)
        {
            CultureInfo culture = new CultureInfo("en-US");

            if (Value == null) return null;

            Type valueType = Value.GetType();

            if (valueType == typeof(string))
            {
                string s = ((string)Value).ToString(culture);
                return s;
            }
            if (valueType == typeof(int)) return ((int)Value).ToString(culture);
            if (valueType == typeof(short)) return ((short)Value).ToString(culture);
            if (valueType == typeof(long)) return ((long)Value).ToString(culture);
            if (valueType == typeof(decimal)) return ((decimal)Value).ToString(culture);
            if (valueType == typeof(double)) return ((double)Value).ToString("R", culture);
            if (valueType == typeof(DateTime)) return ((DateTime)Value).ToString("s", culture);
            if (valueType == typeof(float)) return ((float)Value).ToString("R", culture);
            return Value.ToString();
        }

        /// <summary>
        /// Encapsulates the Parse(value, type) call and returns the success state and raw value.
        /// </summary>
        /// <param name="Value">String value to parse.</param>
        /// <param name="type">The type to parse value into.</param>
        /// <param name="OutValue">Out value resulted from parsing.</param>
        /// <returns></returns>
        public static bool TryParse(string Value, Type type, out object OutValue)
        {
            OutValue = null;
            bool ok = false;
            try
            {
                OutValue = ParseInner(Value, type);

                ok = true;
            }
            catch { }
            return ok;
        }
        /// <summary>
        /// Parses string value to OutValue (boxed value) of type.
        /// </summary>
        /// <param name="Value">>String value to parse</param>
        /// <param name="type">The type to parse value into.</param>
        /// <returns>Boxed value of the given type.</returns>
        public static object Parse(string Value, Type type)
        {

            return ParseInner(Value, type);
        }

        /// <summary>
        /// Core method to parse the Value into type.
        /// </summary>
        /// <param name="Value">Value to parse.</param>
        /// <param name="type">Type to parse it into.</param>
        /// <returns>Boxed object or null type</returns>
        private static object ParseInner(string Value, Type type)
        {
            // Fixed culture so decimal points and dates read the same whatever culture the server
            // runs in.
            var culture = CultureInfo.GetCultureInfo("en-US");
            if (type == typeof(string)) return Value;
            if (type == typeof(int)) return int.Parse(Value, culture);
            if (type == typeof(short)) return short.Parse(Value, culture);
            if (type == typeof(long)) return long.Parse(Value, culture);
            if (type == typeof(decimal)) return decimal.Parse(Value, culture);
            if (type == typeof(float)) return StaticFunctions.ConvertToFloat(Value);
            if (type == typeof(double)) return StaticFunctions.ConvertToDouble(Value);
            // Times with an offset are converted to UTC; values without one are taken as given.
            if (type == typeof(DateTime)) return DateTime.Parse(Value, culture, System.Globalization.DateTimeStyles.AdjustToUniversal);
            // Empty text reads as false here, while TryParse catches any exception and reports
            // failure.
            if (type == typeof(bool) || type == typeof(bool?)) return XmlFormatter.BoolParse(Value);
            if (type.IsEnum) { return Enum.Parse(type, Value); }
           return Value;
            
        }

        public static object BoolParse(string Value)
        {
            if (Value.Trim() == String.Empty)
                return false;

            if (Value.ToLower() == bool.FalseString.ToLower())
                return false;

            if (Value.ToLower() == bool.TrueString.ToLower())
                return true;

            // Any other text must be an integer, and any nonzero number means true, so "2" gives
            // true.
            return Convert.ToBoolean(int.Parse(Value));
        }
        public static bool TryBoolParse(string Value, out bool boolValue)
        {
            boolValue = false;

            try
            {
                switch (Value.ToLower().Trim())
                {
                    case "0":
                    case "false":
                        boolValue = false;
                        break;
                    case "1":
                    case "true":
                        boolValue = true;
                        break;
                    default:
                        // Parses the raw Value, so input with surrounding spaces that missed the
                        // cases above falls through to int.Parse.
                        boolValue = Convert.ToBoolean(int.Parse(Value));
                        break;
                }
                return true;

            }
            catch { }
            return false;
        }
    }
}
