/*
 * Conversion helpers used by the condition classes: loose parsing of objects and strings into
 * bool, int and enum values with a fallback default, case-tolerant lookup of a child node's text
 * in XML, and element-wise comparison of string arrays. The XML readers feed asBool, so a missing
 * node and an unparsable value both end in the same default.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.Modules.Custom.AutoGrouping
{
    internal static class Functions
    {
        /// <summary>
        /// Accepts a Boolean as is, the strings "1" and "0", and whatever Boolean.TryParse takes
        /// ("true"/"false" in any case); for example "yes" or "2" returns defValue.
        /// </summary>
        public static Boolean asBool(this Object value, Boolean defValue = false)
        {
            if (value == null) return defValue;
            else if (value is Boolean) return (Boolean)value;
            else
            {
                String sValue = value.ToString();
                if (sValue == "1") return true;
                else if (sValue == "0") return false;
                else
                {
                    Boolean bol;
                    if (Boolean.TryParse(sValue, out bol))
                        return bol;
                    else
                        return defValue;
                }
            }

        }
        /// <summary>
        /// Not an extension method; a boxed Int32 is unboxed directly and anything else goes
        /// through its ToString text, so "12" gives 12 and "12.0" gives defValue.
        /// </summary>
        public static Int32 asInteger(Object value, Int32 defValue)
        {
            if (value == null) return defValue;
            else if (value is Int32) return (int)value;
            else
            {
                Int32 nVal;
                if (Int32.TryParse(value.ToString(), out nVal))
                    return nVal;
                else
                    return defValue;
            }
        }

        public static Boolean asBoolXmlNode(this XmlNode baseNode, String nodeName)
        {
            return asBoolXmlNode(baseNode, nodeName, false);
        }
        public static Boolean asBoolXmlNode(this XmlNode baseNode, String nodeName, Boolean defValue)
        {
            return asBool(getNodeValue(baseNode, nodeName), defValue);
        }

        public static String getNodeValue(this XmlNode baseNode, String nodeName)
        {
            return getNodeValue(baseNode, nodeName, null);
        }

        public static String getNodeValue(this XmlNode baseNode, String nodeName, String defValue)
        {
            XmlNode node = baseNode.SelectSingleNode(nodeName);
            if (node == null && nodeName.ToLower() != nodeName)
                node = baseNode.SelectSingleNode(nodeName.ToLower());
            if (node == null && nodeName.ToUpper() != nodeName)
                node = baseNode.SelectSingleNode(nodeName.ToUpper());

            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return defValue;
            }

        }

        /// <summary>
        /// Parsing ignores case, and null or empty text returns defValue at once. Enum.TryParse
        /// also accepts numeric text, so "7" yields that value even if no member has it.
        /// </summary>
        internal static TEnum asEnum<TEnum>(this String value, TEnum defValue)
            where TEnum : struct
        {
            if (String.IsNullOrEmpty(value))
                return defValue;
            TEnum result;
            if (Enum.TryParse<TEnum>(value, true, out result))
                return result;
            else
                return defValue;
        }

        /// <summary>
        /// Text of the exception with its inner exceptions (StaticFunctions.ExceptionsToString, stack
        /// traces not shortened).
        /// </summary>
        internal static String ExceptionsToString(this Exception exception, Boolean reverseExceptionOrder, Boolean includeData)
        {
            return Quaretix.InShop.Misc.General.StaticFunctions.ExceptionsToString(exception, reverseExceptionOrder, includeData, false);
        }

        /// <summary>
        /// Two nulls are equal and one null is not; otherwise lengths must match and elements are
        /// compared pairwise with ordinal string equality, so order matters: [a,b] and [b,a]
        /// differ.
        /// </summary>
        internal static bool IsEqual(String[] list1, String[] list2)
        {
            if (list1 == null && list2 == null)
                return true;
            else if (list1 == null && list2 != null)
                return false;
            else if (list1 != null && list2 == null)
                return false;
            else if (list1.Length != list2.Length)
                return false;

            for (int i = 0; i < list1.Length; i++)
            {
                if (list1[i] != list2[i])
                    return false;
            }
            return true;
        }
    }
}
