/*
 * Translates between six string prefixes such as "__UD__" and the ePropertyMapping values, and
 * splits a prefixed property name into its kind and its bare remainder. Two dictionaries kept by
 * hand hold the two directions, so a new enum member needs an entry in both, or lookups throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.MoneySxConnectors
{
    public static class MoneySxPropertyPrefixMapping
    {
        public enum ePropertyMapping
        {
            UserData,
            ProductKey,
            ProductPLUSPriznakBool,
            ProductPLUSPriznak,
            ProductPLUSStav,
            ProductPLUSTyp
        }

        static readonly Dictionary<string, ePropertyMapping> dStrToEnum = new Dictionary<string, ePropertyMapping>()
        {
            { "__UD__", ePropertyMapping.UserData },
            { "__PK__", ePropertyMapping.ProductKey },
            { "__PLUS_PPB__", ePropertyMapping.ProductPLUSPriznakBool },
            { "__PLUS_PP__", ePropertyMapping.ProductPLUSPriznak },
            { "__PLUS_PS__", ePropertyMapping.ProductPLUSStav },
            { "__PLUS_PT__", ePropertyMapping.ProductPLUSTyp },
        };

        static readonly Dictionary<ePropertyMapping, string> dEnumToStr = new Dictionary<ePropertyMapping, string>()
        {
            { ePropertyMapping.UserData, "__UD__" },
            { ePropertyMapping.ProductKey, "__PK__" },
            { ePropertyMapping.ProductPLUSPriznakBool, "__PLUS_PPB__" },
            { ePropertyMapping.ProductPLUSPriznak, "__PLUS_PP__" },
            { ePropertyMapping.ProductPLUSStav, "__PLUS_PS__" },
            { ePropertyMapping.ProductPLUSTyp, "__PLUS_PT__" }
        };


        public static string EnumToPrefix(ePropertyMapping e)
        {
            return dEnumToStr[e];
        }
        public static ePropertyMapping EnumToPrefix(string prefix)
        {
            // Despite its name, this overload returns the enum value. It throws
            // KeyNotFoundException for any string that is not exactly one of the six prefixes,
            // with no trimming or case folding.
            return dStrToEnum[prefix];
        }
        
        /// <summary>
        /// Tries to Pase the property and its type from the Property Raw string
        /// </summary>
        /// <param name="PrefixedStr">Property Raw value e.g.</param>
        /// <param name="NonPrefixedStr">Output: Non prefixed property name (e.g. from "__UD__Text1" to be "Text1")</param>
        /// <returns>null: Unsuccessful; eXXX otherwise</returns>
        public static ePropertyMapping? GetTypeFromPrefixedString(string PrefixedStr, out string NonPrefixedStr)
        {
            NonPrefixedStr = string.Empty;

            // Values are tried in declaration order, and the first prefix the string starts with
            // wins. No prefix starts another: "__PLUS_PPB__" and "__PLUS_PP__" differ at the tenth
            // character.
            foreach (ePropertyMapping e in Enum.GetValues(typeof(ePropertyMapping)))
            {
                string prefix = EnumToPrefix(e);
                // An empty string never matches, because IndexOf of a non-empty prefix returns -1.
                // The result is then null and NonPrefixedStr stays empty.
                if (PrefixedStr.IndexOf(prefix) == 0 && !string.IsNullOrEmpty(PrefixedStr))
                {
                    // For example, "__PLUS_PS__Kod" gives ProductPLUSStav with "Kod". A string
                    // equal to a prefix gives an empty remainder.
                    NonPrefixedStr = PrefixedStr.Substring(prefix.Length);
                    return e;
                }
            }

            return null;
        }
    }
}
