/*
 * Static helpers that read and write XML nodes and attributes by case-insensitive name, coerce
 * loosely typed values (strings, DBNull, SQL BIT bytes, registry data) into CLR types, format
 * numbers, durations and SQL timestamps, render Web Forms controls to HTML, and describe
 * exceptions as text. Typed XML reads flow GetNodeValue → ConvertValueFromString →
 * XmlFormatter.Parse, with GetNullValue supplying per-type sentinels. ConvertTo<T>, ConvertToBool,
 * ConvertToInt and ConvertToDateTime funnel into ConvertToSystemType. Exception text comes from
 * ExceptionsToString walking the InnerException chain and ExceptionToString formatting each
 * exception, optionally re-parsing StackTrace through StackTraceReader to shorten it. The only
 * static field is an en-US culture used for number parsing.
 */
using System;
using System.Data.SqlTypes;

using System.Web.UI;

using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.Win32;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.Logging;
using System.Xml;
using HtmlAgilityPack;
using System.Collections;
using System.Collections.Generic;

using System.Globalization;

namespace Quaretix.InShop.Misc.General
{
    public static class StaticFunctions
    {

        /// <summary>
        /// Used for the first parse attempt in ConvertToFloat, ConvertToDouble and
        /// ConvertToDecimal, so "3.25" reads as 3.25 whatever the thread culture is; only when that
        /// parse throws do those methods fall back to the current culture.
        /// </summary>
        static CultureInfo ENUSCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Extension form, so callers can write node.GetAttributeValue("id"). Names are compared
        /// ignoring case, and a missing attribute yields an empty string.
        /// </summary>
        public static string GetAttributeValue(this XmlNode node, string name)
        {
            return StaticFunctions.GetAttributeValue(node, name, string.Empty);
        }

        /// <summary>
        /// Because GetNullValue maps string to string.Empty, a missing node or a node with empty
        /// text comes back as "" rather than null.
        /// </summary>
        public static string GetNodeValue(XmlNode ParentNode, string name)
        {
            return (string)StaticFunctions.GetNodeValue(ParentNode, name, typeof(string));
        }

        /// <summary>
        /// No default is passed, so a missing node produces the per-type sentinel from
        /// GetNullValue, for example int.MinValue when type is int.
        /// </summary>
        public static object GetNodeValue(XmlNode ParentNode, string name, Type type)
        {
            return StaticFunctions.GetNodeValue(ParentNode, name, type, null);
        }

        public static object GetNodeValue(XmlNode ParentNode, string name, Type type, object defValue)
        {
            string RetStr = string.Empty;
            // Only a slash after the first character splits the path; a slash at position 0 leaves
            // the whole name, slash included, as one literal segment.
            int slashPos = name.IndexOf('/');
            if (slashPos > 0)
            {
                RetStr = name.Substring(slashPos + 1);
                name = name.Substring(0, slashPos);
            }

            // An @ segment returns the attribute text as a string through the two-argument
            // GetAttributeValue, so type and defValue are not applied and a missing attribute
            // gives "" even when a default was passed. Anything after a slash following the @ name
            // was already cut off above and is ignored.
            if (name.StartsWith("@"))
            {
                string s_name = name.Substring(1);
                return GetAttributeValue(ParentNode, s_name);
            }

            // Only direct children are scanned, in document order, and the first name match wins;
            // later siblings with the same name are never reached.
            foreach (XmlNode nd in ParentNode.ChildNodes)
            {
                if (nd.Name.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    // An element that exists but has empty text goes through
                    // ConvertValueFromString and returns the GetNullValue sentinel, not defValue.
                    if (RetStr == string.Empty)
                        return ConvertValueFromString(nd.InnerText, type);
                    else
                        return StaticFunctions.GetNodeValue(nd, RetStr, type, defValue);
                }
            }

            if (defValue == null)
                return GetNullValue(type);
            else
                return defValue;
        }

        /// <summary>
        /// Case-insensitive presence test. It needs an element node: XmlNode.Attributes is null for
        /// other node kinds, and the foreach would then throw.
        /// </summary>
        public static bool GetAttributeExists(XmlNode node, string name)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name.ToLower().CompareTo(name.ToLower()) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the value of the first attribute whose name matches ignoring case, or
        /// DefaultValue, which may be null, when none does.
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string name, string DefaultValue)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name.ToLower().CompareTo(name.ToLower()) == 0)
                    return attr.Value;
            }
            return DefaultValue;
        }

        /// <summary>
        /// Detects a file's encoding from its byte order mark by comparing the leading bytes with
        /// each candidate's preamble: big-endian UTF-16, then little-endian UTF-16, then UTF-8.
        /// Files with no recognised mark, and files that raise IOException (a missing file
        /// included, since FileNotFoundException derives from it), get Encoding.Default.
        /// </summary>
        public static Encoding GetFileEncoding(string FileName)
        {
            Encoding codePage = null;
            FileInfo fInfo = new FileInfo(FileName);
            FileStream fs = null;

            try
            {
                Encoding[] encodingTypes = new Encoding[] { Encoding.BigEndianUnicode, Encoding.Unicode, Encoding.UTF8 };

                fs = fInfo.OpenRead();

                // The loop condition stops at the first candidate whose whole preamble matched.
                for (int i = 0; (codePage == null) && (i < encodingTypes.Length); i++)
                {
                    // Rewind before every candidate, because the previous comparison consumed
                    // bytes.
                    fs.Position = 0;

                    byte[] preamble = encodingTypes[i].GetPreamble();

                    bool rowMatched = true;
                    for (int j = 0; rowMatched && (j < preamble.Length); j++)
                    {
                        // ReadByte returns -1 at end of file, which never equals a preamble byte,
                        // so a file shorter than a preamble simply fails that candidate instead of
                        // throwing.
                        rowMatched = preamble[j] == fs.ReadByte();
                    }

                    if (rowMatched)
                    {
                        codePage = encodingTypes[i];
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            if (codePage == null)
            {
                codePage = Encoding.Default;
            }

            return codePage;
        }

        /// <summary>
        /// Returns the text between the first tag and the last matching closing tag of a string
        /// that starts with '&lt;'. The tag name is everything between '&lt;' and the first '&gt;',
        /// so an opening tag with attributes yields a closing tag that is not found, and the result
        /// is empty. LastIndexOf keeps nested elements of the same name inside the result. Null,
        /// empty or non-'&lt;' input returns "".
        /// </summary>
        public static string getInnerXml(string xmlSource)
        {
            if (!String.IsNullOrEmpty(xmlSource))
            {
                if (xmlSource[0] == '<')
                {
                    int endNameIndex = xmlSource.IndexOf('>');
                    if (endNameIndex > 0)
                    {
                        string tagName = xmlSource.Substring(1, endNameIndex - 1);
                        // Ordinal search, so the closing tag must match the opening name exactly,
                        // including case.
                        int closingTagIndex = xmlSource.LastIndexOf("</" + tagName + ">", StringComparison.Ordinal);
                        if (closingTagIndex > 0)
                        {
                            // The length is the distance from just after '>' to the closing tag,
                            // because endNameIndex equals tagName.Length + 1. For "<a>x</a>":
                            // endNameIndex 2, tagName "a", closingTagIndex 4, so Substring(3, 4 -
                            // 1 - 2 = 1) gives "x".
                            string retVal = xmlSource.Substring(endNameIndex + 1, closingTagIndex - tagName.Length - 2);
                            return retVal;
                        }
                    }
                }
            }

            return string.Empty;
        }

        public static string[] SplitNameValue(string nameValue)
        {
            return StaticFunctions.SplitNameValue(nameValue, '=');
        }

        /// <summary>
        /// Builds a case-insensitive map from text such as "a=1;B=2;A=3" split on separator, each
        /// piece then split at its first '=' (always '=', whatever separator is). A repeated key
        /// keeps the last value but the first key's spelling, giving {a=3, B=2} here. A piece with
        /// no '=' becomes a key with an empty value, and an empty piece from ";;" becomes the key
        /// "". Null or empty input gives an empty map; Join writes the reverse form.
        /// </summary>
        public static Dictionary<string, string> SplitLineToDictionary(string line, char separator)
        {
            Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(line))
                return result;

            //vrati dictionary
            string[] arrLine = line.Split(new char[] { separator });
            foreach (string lineToken in arrLine)
            {
                string[] arrData = SplitNameValue(lineToken);
                if (arrData.Length == 2)
                {
                    string nm = arrData[0];
                    string val = arrData[1];
                    if (result.ContainsKey(nm))
                        result[nm] = val;
                    else
                        result.Add(nm, val);
                }
            }

            return result;
        }

        /// <summary>
        /// Splits at the first occurrence of sep only: "a=b=c" gives ["a", "b=c"], "=x" gives ["",
        /// "x"] and "abc" gives ["abc", ""]. The result always has two elements; a null nameValue
        /// throws NullReferenceException at IndexOf.
        /// </summary>
        public static string[] SplitNameValue(string nameValue, char sep)
        {
            string[] retVal = new string[2];
            int EqualsPos = nameValue.IndexOf(sep);
            if (EqualsPos > -1)
            {
                if (EqualsPos > 0)
                    retVal[0] = nameValue.Substring(0, EqualsPos);
                else
                    retVal[0] = string.Empty;
                retVal[1] = nameValue.Substring(EqualsPos + 1);
            }
            else
            {
                retVal[0] = nameValue;
                retVal[1] = string.Empty;
            }
            return retVal;
        }

        /// <summary>
        /// Typed attribute read with case-insensitive name matching. A missing attribute or an
        /// empty value returns DefaultValue without parsing. Otherwise XmlFormatter.Parse converts
        /// the text; if it throws, bool targets still accept "1" as true and "0" as false, and
        /// every other failure returns DefaultValue, so parse errors are not passed to the caller.
        /// </summary>
        public static object GetAttributeValue(XmlNode node, string name, Type ValueType, object DefaultValue)
        {
            string name_lower = name.ToLower();
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name.ToLower().CompareTo(name_lower) == 0)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(attr.Value))
                            return DefaultValue;
                        return XmlFormatter.Parse(attr.Value, ValueType);
                    }
                    catch
                    {
                        if (ValueType == typeof(bool))
                        {
                            if (attr.Value == "1")
                                return true;
                            if (attr.Value == "0")
                                return false;
                        }

                        return DefaultValue;
                    }
                }
            }
            return DefaultValue;
        }

        /// <summary>
        /// Size in bytes; FileInfo.Length throws FileNotFoundException when the file does not
        /// exist, and nothing here catches it.
        /// </summary>
        public static long GetFileLength(string fileName)
        {
            // Create a new file info object.
            FileInfo fileInfo = new FileInfo(fileName);

            // Return the file size.
            return fileInfo.Length;

        }

        /// <summary>
        /// Updates or adds an attribute. An existing attribute is found ignoring case and keeps its
        /// original spelling; only a new attribute uses name as given. The text comes from
        /// XmlFormatter.Format. node must be an element inside a document: OwnerDocument creates
        /// new attributes, and Attributes must be non-null for the search.
        /// </summary>
        public static void SetAttributeValue(this XmlNode node, string name, object Value)
        {
            XmlAttribute foundAttr = null;
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (String.Compare(attr.Name, name, true) == 0)
                {
                    foundAttr = attr;
                    break;
                }
            }

            if (foundAttr == null)
            {
                foundAttr = node.OwnerDocument.CreateAttribute(name);
                node.Attributes.Append(foundAttr);
            }

            foundAttr.Value = XmlFormatter.Format(Value);
        }

        /// <summary>
        /// First direct child whose name matches ignoring case, or null; deeper descendants are not
        /// searched.
        /// </summary>
        public static XmlNode GetNode(XmlNode ParentNode, string name)
        {
            foreach (XmlNode nd in ParentNode.ChildNodes)
            {
                if (String.Compare(nd.Name, name, true) == 0)
                    return nd;
            }
            return null;
        }

        /// <summary>
        /// All direct children whose names match ignoring case, in document order; an empty list,
        /// not null, when none match.
        /// </summary>
        public static List<XmlNode> GetNodes(XmlNode ParentNode, string name)
        {
            List<XmlNode> lst = new List<XmlNode>();

            foreach (XmlNode nd in ParentNode.ChildNodes)
            {
                if (String.Compare(nd.Name, name, true) == 0)
                    lst.Add(nd);
            }

            return lst;
        }

        /// <summary>
        /// Same lookup as GetNode, but the match is cast to XmlElement, so a matching child that is
        /// not an element makes the cast throw InvalidCastException.
        /// </summary>
        public static XmlElement GetNodeEx(XmlNode ParentNode, string name)
        {
            foreach (XmlNode nd in ParentNode.ChildNodes)
            {
                if (String.Compare(nd.Name, name, true) == 0)
                    return (XmlElement)nd;
            }
            return null;
        }

        /// <summary>
        /// Walks the BaseType chain upward from CompareType. A type counts as its own ancestor, and
        /// interfaces never match because they are not on that chain.
        /// </summary>
        public static bool IsAncestorType(Type CompareType, Type AncestorType)
        {
            if (CompareType == AncestorType)
                return true;
            else if (CompareType.BaseType != null)
                return IsAncestorType(CompareType.BaseType, AncestorType);
            else
                return false;
        }

        /// <summary>
        /// Null or empty text maps to the GetNullValue sentinel for propType. Guid is built with
        /// the Guid constructor, which throws FormatException on malformed text; every other type
        /// goes to XmlFormatter.Parse, whose failures also propagate.
        /// </summary>
        public static object ConvertValueFromString(string Value, Type propType)
        {
            if (Value == null || Value == string.Empty)
            {
                return GetNullValue(propType);
            }
            else
            {
                if (propType == typeof(Guid))
                {
                    Guid a = new Guid(Value);
                    return a;
                }
                else
                    return XmlFormatter.Parse(Value, propType);
            }
        }

        /// <summary>
        /// Per-type "no value" sentinels for absent XML text: int.MinValue for int and, cast, for
        /// double and float; 0 for short; "" for string; false for bool;
        /// DBEngine.DATETIME_NULL_VALUE for DateTime. Every other type, including long, decimal and
        /// Guid, gets null, so a caller that unboxes the result into one of those value types gets
        /// a NullReferenceException.
        /// </summary>
        static object GetNullValue(Type propType)
        {
            if (propType == typeof(int))
                return int.MinValue;
            else if (propType == typeof(short))
                return (short)0;
            else if (propType == typeof(string))
                return string.Empty;
            else if (propType == typeof(DateTime))
                return DBEngine.DATETIME_NULL_VALUE;
            else if (propType == typeof(double))
                return (double)int.MinValue;
            else if (propType == typeof(float))
                return (float)int.MinValue;
            else if (propType == typeof(bool))
                return false;
            else
                return null;
        }

        /// <summary>
        /// Extension cast over ConvertToSystemType. When that method cannot convert, it hands back
        /// the input unchanged and this cast fails: ConvertTo&lt;int&gt;("abc") swallows the
        /// FormatException inside, gets "abc" back and throws InvalidCastException here. A null
        /// input to a value type throws NullReferenceException for the same reason.
        /// </summary>
        public static T ConvertTo<T>(this object value)
        {
            return (T) ConvertToSystemType(value, typeof (T));
        }

        /// <summary>
        /// Non-extension variant that turns any conversion or cast failure into defValue, so
        /// ConvertTo&lt;int&gt;("abc", -1) returns -1.
        /// </summary>
        public static T ConvertTo<T>(object value, T defValue)
        {
            try
            {
                return (T)ConvertToSystemType(value, typeof(T));
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        /// <summary>
        /// Converts a value (string, boxed number, DBNull, SQL BIT bytes) to propertyType: Guid
        /// from strings, enums, TimeSpan and the type codes in the switch. retVal starts as the
        /// input, so unsupported targets (decimal, float, Nullable&lt;T&gt; and other unlisted type
        /// codes) and failed conversions return the input untouched, which callers that cast the
        /// result see as InvalidCastException. Apart from the Guid and string-enum paths,
        /// conversion errors are swallowed.
        /// </summary>
        public static object ConvertToSystemType(object propertyValue, Type propertyType)
        {

            object retVal = propertyValue;


            // Guid only from strings; the constructor throws FormatException on malformed text and
            // nothing here catches it. A Guid passed for a Guid target falls through every branch
            // and is returned as is.
            if (propertyType == typeof(Guid) && propertyValue is string)
            {
                Guid g = new Guid((string)propertyValue);
                return g;
            }

            // Enum names are tried three ways: Enum.Parse as given (which also accepts numeric
            // text and comma-separated flag names), then upper-cased, then a case-insensitive
            // comparison with each defined name. For an enum with member Red, "red" fails the
            // first two and is found by the loop.
            if (propertyType.IsEnum)
            {
                if (propertyValue is string)
                {
                    try
                    {
                        retVal = Enum.Parse(propertyType, propertyValue.ToString());
                    }
                    catch (Exception)
                    {
                        try
                        {
                            retVal = Enum.Parse(propertyType, propertyValue.ToString().ToUpper());
                        }
                        catch (Exception)
                        {
                            //parsovat i jako STRING
                            Array values = System.Enum.GetValues(propertyType);
                            // Last resort over every defined value; if none matches ignoring case,
                            // the exception from the upper-case attempt is rethrown to the caller.
                            foreach (var value in values)
                            {
                                string svalue = value.ToString();
                                if (String.Compare(svalue, propertyValue.ToString(), true) == 0)
                                    return value;
                            }
                            //musi vyhodit nastavaeni pro metodu parse i kdyz je chyba v nasleujici
                            throw;
                        }
                    }
                }
                else
                {
                    // Non-string input such as a boxed int goes through Enum.ToObject, which
                    // accepts numbers that are not defined members too; any failure there, a null
                    // input included, is swallowed and the input is returned unchanged.
                    try
                    {
                        retVal = Enum.ToObject(propertyType, propertyValue);
                    }
                    catch (Exception)
                    {
                        if (propertyValue is string)
                        {
                            retVal = System.Enum.Parse(propertyType, propertyValue.ToString());
                        }
                    }
                }
            }
            else
            {
                // TimeSpan: null or empty gives zero, a TimeSpan passes through, other values are
                // parsed from their text, and unparseable text also gives zero rather than an
                // error; "01:30:00" becomes 90 minutes.
                if (propertyType == typeof(TimeSpan))
                {
                    if (propertyValue == null || propertyValue.ToString() == string.Empty)
                        return new TimeSpan(0);
                    if (propertyValue is TimeSpan)
                        return (TimeSpan)propertyValue;
                    TimeSpan s;
                    if (TimeSpan.TryParse(propertyValue.ToString(), out s))
                        return s;
                    return new TimeSpan(0);
                }

                // Dispatch on TypeCode. Enums were handled above, and codes with no case here
                // (Object, Decimal, Single, UInt64, Char and the rest) leave retVal as the input.
                TypeCode TC = Type.GetTypeCode(propertyType);
                switch (TC)
                {
                    case TypeCode.Boolean:
                        try
                        {
                            // Boolean rules: null, DBNull and "" are false; a byte array is true
                            // only when it holds exactly one byte equal to 1; otherwise the
                            // value's text is true for "true" in any case, or exactly "1", "on" or
                            // "yes". So boxed int 1 is true, 2 is false, and "Yes" is false
                            // because only "true" is compared lower-cased.
                            if (propertyValue == null || propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (bool)false;
                            else if (propertyValue is bool)
                                retVal = (bool) propertyValue;
                            else if (propertyValue is byte[])  //BIT k SQL
                            {
                                byte[] aBytes = (byte[]) propertyValue;
                                retVal = (aBytes.Length == 1) && (aBytes[0] == 1);
                            }
                            else
                            {
                                bool rVal = (propertyValue.ToString().ToLower().CompareTo("true") == 0 || propertyValue.ToString().CompareTo("1") == 0 || propertyValue.ToString().CompareTo("on") == 0 || propertyValue.ToString().CompareTo("yes") == 0);
                                retVal = rVal;
                            }
                        }
                        catch { }
                        break;
                    // The numeric cases share one pattern: DBNull or empty text gives zero of the
                    // target type, anything else goes through Convert in the current culture. A
                    // null input throws at ToString inside the try and is swallowed, so null comes
                    // back; non-numeric or out-of-range values also come back unchanged, for
                    // example int 300 for a byte target.
                    case TypeCode.Byte:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (byte)0;
                            else
                                retVal = Convert.ToByte(propertyValue);
                        }
                        catch { }
                        break;
                    // Empty or DBNull gives DateTime.MinValue here, not the DBEngine sentinel
                    // GetNullValue uses for XML reads; text is parsed by Convert.ToDateTime in the
                    // current culture.
                    case TypeCode.DateTime:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = DateTime.MinValue;
                            else
                                retVal = Convert.ToDateTime(propertyValue);
                        }
                        catch { }
                        break;
                    // The current culture applies, so "3.25" under a culture that uses ',' as
                    // decimal separator does not give 3.25; ConvertToDouble tries en-US first
                    // instead.
                    case TypeCode.Double:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (double)0.0;
                            else
                                retVal = Convert.ToDouble(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.Int64:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (Int64) 0;
                            else
                                retVal = Convert.ToInt64(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.Int32:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (int)0;
                            else
                                retVal = Convert.ToInt32(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.Int16:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (short)0;
                            else
                                retVal = Convert.ToInt16(propertyValue);
                        }
                        catch { }
                        break;
                    // DBNull becomes ""; everything else, null included, goes through
                    // Convert.ToString(object), which returns "" for null.
                    case TypeCode.String:
                        try
                        {
                            if (propertyValue == DBNull.Value)
                                retVal = string.Empty;
                            else
                                retVal = Convert.ToString(propertyValue);
                        }
                        catch { }
                        break;
                    case TypeCode.UInt32:
                        try
                        {
                            if (propertyValue == DBNull.Value || propertyValue.ToString() == string.Empty)
                                retVal = (uint)0;
                            else
                                retVal = Convert.ToUInt32(propertyValue);
                        }
                        catch { }
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads a value from a fixed subkey of HKEY_LOCAL_MACHINE\SOFTWARE plus section, which may
        /// itself contain backslashes for deeper keys. Returns null when the key or the named value
        /// is absent; otherwise the value keeps its registry type, such as int for a DWORD or
        /// string for REG_SZ.
        /// </summary>
        public static object GetRegistryValue(string section, string name)
        {
            string regKey = @"SOFTWARE\QUARETIX\INSHOP\";
            string RegistryKeyPath = regKey + section;
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegistryKeyPath);
            if (rk != null)
            {
                object retVal = rk.GetValue(name);
                return retVal;
            }
            else
                return null;
        }

        /// <summary>
        /// Any non-null value is rendered with ToString, so a DWORD 5 comes back as "5".
        /// </summary>
        public static string GetRegistryValue(string section, string name, string defValue)
        {
            object v = GetRegistryValue(section, name);
            if (v == null)
                return defValue;
            else
                return v.ToString();
        }

        /// <summary>
        /// Non-null values go through ConvertToBool, so a DWORD 1 or the string "true" reads as
        /// true, while a string such as "maybe" reads as false rather than defValue.
        /// </summary>
        public static bool GetRegistryValue(string section, string name, bool defValue)
        {
            object v = GetRegistryValue(section, name);
            if (v == null)
                return defValue;
            else
                return ConvertToBool(v, defValue);
        }

        /// <summary>
        /// Only null and "" fall back to defValue; everything else follows the Boolean rules of
        /// ConvertToSystemType, where unrecognised text is false, so ConvertToBool("maybe", true)
        /// returns false. DBNull also gives false.
        /// </summary>
        public static bool ConvertToBool(object value, bool defValue)
        {
            if (value == null || value is string && value.ToString() == string.Empty)
                return defValue;

            try
            {
                return (bool)ConvertToSystemType(value, typeof(bool));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Null and "" give defValue. Other input goes through the Int32 case: "42" gives 42 and
        /// DBNull gives 0, while "abc" or an out-of-range long comes back unchanged from
        /// ConvertToSystemType, fails the (int) cast and is caught, giving defValue.
        /// </summary>
        public static int ConvertToInt(this object value, int defValue)
        {
            if (value == null || (value is string && value.ToString() == string.Empty))
                return defValue;

            try
            {
                return (int)ConvertToSystemType(value, typeof(int));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// Only null maps to defValue up front; "" and DBNull become DateTime.MinValue through
        /// ConvertToSystemType, and unparseable text fails the cast and returns defValue.
        /// </summary>
        public static DateTime ConvertToDateTime(this object value, DateTime defValue)
        {
            if (value == null)
                return defValue;
            try
            {
                return (DateTime) ConvertToSystemType(value, typeof (DateTime));
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// True only for "on" or "checked" in any case; "true", "1" and null are all false.
        /// </summary>
        public static bool IsCheckBoxChecked(object value)
        {
            string[] checkedValues = new string[] { "on", "checked" };

            if (value != null)
                return Array.IndexOf(checkedValues, value.ToString().ToLower()) > -1;
            else
                return false;
        }

        /// <summary>
        /// Parses with en-US rules first. If that throws, the fallback swaps ',' and '.' in Value
        /// depending on whether the current culture's text for 0.0 contains '.', then parses with
        /// Convert.ToSingle in the current culture, and an error there propagates. A null Value
        /// throws.
        /// </summary>
        public static float ConvertToFloat(string Value)
        {
            string Value2 = Value;
            try
            {
                return float.Parse((string)Value2, ENUSCulture);
            }
            catch
            {
                double v = (double)0.0;
                string val = v.ToString();
                if (val.IndexOf('.') > -1)
                    Value2 = Value.Replace(',', '.');
                else
                    Value2 = Value.Replace('.', ',');
                return Convert.ToSingle(Value2);
            }
            
        }

        /// <summary>
        /// Any failure from either parse attempt, null input included, returns defaultValue.
        /// </summary>
        public static double ConvertToDouble(string Value, double defaultValue)
        {
            try
            {
                return StaticFunctions.ConvertToDouble(Value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static double ConvertToDouble(string Value)
        {
            string Value2 = Value;
            try
            {
                return double.Parse((string)Value2, ENUSCulture);
            }
            catch
            {
                double v = (double)0.0;
                string val = v.ToString();
                if (val.IndexOf('.') > -1)
                    Value2 = Value.Replace(',', '.');
                else
                    Value2 = Value.Replace('.', ',');
                return Convert.ToDouble(Value2);
            }
        }

        /// <summary>
        /// Same scheme for decimal. decimal.Parse's default style allows a sign, thousands
        /// separators and a decimal point but no exponent, so "1e3" goes to the fallback.
        /// </summary>
        public static decimal ConvertToDecimal(string Value)
        {
            string Value2 = Value;
            try
            {
                return decimal.Parse((string)Value2, ENUSCulture);
            }
            catch
            {
                double v = (double)0.0;
                string val = v.ToString();
                if (val.IndexOf('.') > -1)
                    Value2 = Value.Replace(',', '.');
                else
                    Value2 = Value.Replace('.', ',');
                return Convert.ToDecimal(Value2);
            }
        }

        /// <summary>
        /// Converts XML text to type. Enums accept an exact defined name, else a name ignoring
        /// case; anything else, numeric text such as "1" included, throws InvalidCastException
        /// naming the value and type. bool uses BoolFromString, Type uses Type.GetType (null when
        /// the name does not resolve), Nullable&lt;T&gt; maps null or "" to null and otherwise
        /// converts to T, and remaining types go through Convert.ChangeType in the current culture.
        /// </summary>
        public static object ConvertFromXmlValueType(string Value, Type type)
        {
            if (type == typeof(Guid))
            {
                Guid a = new Guid(Value);
                return a;
            }
            else if (type.IsEnum)
            {
                if (Enum.IsDefined(type, Value))
                {
                    object retVal = Enum.Parse(type, Value);
                    return retVal;
                }
                else
                {
                    foreach (object val in Enum.GetValues(type))
                    {
                        if (string.Compare(val.ToString(), Value, true) == 0)
                            return val;
                    }
                    throw new InvalidCastException("Value " + Value + " is not valid for " + type.Name + " type");
                }
            }
            //nutno je tohle nektery z nizsich pretizit - jinak se to vraci false asi
            else if (type == typeof(bool))
                return StaticFunctions.BoolFromString(Value);
            else if (type == typeof(string))
                return Value;
            else if (type == typeof(Type))
            {
                return Type.GetType(Value);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && Nullable.GetUnderlyingType(type) != null)
            {
                Type tType = Nullable.GetUnderlyingType(type);
                if (Value == null || Value.ToString() == string.Empty)
                    return null;
                else if (tType != null)
                    return Convert.ChangeType(Value, tType);
                else
                    return Value;
            }
            else
                return Convert.ChangeType(Value, type);
        }

        /// <summary>
        /// Unrecognised text and null read as false.
        /// </summary>
        public static bool BoolFromString(string Value)
        {
            return StaticFunctions.BoolFromString(Value, false);
        }

        /// <summary>
        /// Accepts only "true"/"1" and "false"/"0", ignoring case; "yes" or "on" return
        /// DefaultValue. This is narrower than the Boolean rules of ConvertToSystemType, which also
        /// accept "on" and "yes".
        /// </summary>
        public static bool BoolFromString(string Value, bool DefaultValue)
        {
            if (Value != null)
            {
                string value_lower = Value.ToLower();
                if (value_lower.CompareTo("true") == 0 || value_lower.CompareTo("1") == 0)
                    return true;
                else if (value_lower.CompareTo("false") == 0 || value_lower.CompareTo("0") == 0)
                    return false;
                else
                    return DefaultValue;
            }
            else
                return DefaultValue;
        }

        /// <summary>
        /// Precision shrinks as the duration grows. 1 day 2 h 3 min 4 s gives "1 d 2:03:04" (h is
        /// the hour component, so whole days are printed separately); 90 min gives "1:30:00"; 75 s
        /// gives "1:15"; 5.25 s gives "0:05,2" with tenths; 250 ms gives "250.00 ms" in en-US,
        /// using the current culture's number format. A FormatException from a custom format falls
        /// back to the "g" form.
        /// </summary>
        public static string FormatDuration(this TimeSpan value)
        {
            string retVal = string.Empty;
            try
            {
                if (value.TotalDays > 1)
                {
                    retVal += Math.Floor(value.TotalDays).ToString() + " d";
                    retVal += " ";
                    retVal += value.ToString(@"h\:mm\:ss");
                    
                }
                else
                {
                    if (value.TotalHours > 1)
                        retVal = value.ToString(@"h\:mm\:ss");
                    else if (value.TotalSeconds > 10)
                        retVal = value.ToString(@"m\:ss");
                    else if (value.TotalSeconds > 1)
                        retVal = value.ToString(@"m\:ss\,f");
                    else
                    {
                        retVal = value.TotalMilliseconds.ToString("f") + " ms";
                    }
                }
            }
            catch (Exception)
            {
                retVal = value.ToString("g");
            }

            return retVal;
        }
        

        /// <summary>
        /// Produces an ODBC timestamp escape, {ts 'Y-MM-DD hh:mm:ss.fff'}, with month, day, hour,
        /// minute and second padded to two digits, milliseconds to three, and the 24-hour Hour
        /// value. Values earlier than SqlDateTime.MinValue are clamped to it, so the literal stays
        /// inside the SqlDateTime range.
        /// </summary>
        public static string DateTimeToSql(DateTime Value)
        {
            DateTime sqlDMin = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            if (Value < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
            {
                sqlDMin = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
                Value = sqlDMin;
            }

            return "{" + string.Format("ts '{0}-{1}-{2} {3}:{4}:{5}.{6}'", Value.Year, Value.Month.ToString().PadLeft(2, '0'), Value.Day.ToString().PadLeft(2, '0'), Value.Hour.ToString().PadLeft(2, '0'), Value.Minute.ToString().PadLeft(2, '0'), Value.Second.ToString().PadLeft(2, '0'), Value.Millisecond.ToString().PadLeft(3, '0')) + "}";
        }
        
        /// <summary>
        /// Concatenates each element's ToString with delim between neighbours and none after the
        /// last; a null or empty delim simply concatenates. [1, 2, 3] with "," gives "1,2,3". A
        /// null element throws NullReferenceException.
        /// </summary>
        public static string ArrayToString(ArrayList arrObj, string delim)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arrObj.Count; i++)
            {
                sb.Append(arrObj[i].ToString());
                if (i < arrObj.Count - 1)
                    if (delim != null && delim != string.Empty)
                        sb.Append(delim);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Shallow copy into a new Hashtable: keys and values are the same object references, and
        /// the source's comparer is not carried over, so lookups in the copy use default key
        /// equality.
        /// </summary>
        public static Hashtable CloneTable(Hashtable inTable)
        {
            Hashtable retVal = new Hashtable();
            IDictionaryEnumerator en = inTable.GetEnumerator();
            while (en.MoveNext())
            {
                retVal[en.Key] = en.Value;
            }

            return retVal;
        }

        /// <summary>
        /// Applies each removal, in array order, to the result of the previous one, so later
        /// entries can match text joined by earlier removals: "abcabc" with ["b", "ac"] becomes
        /// "acac" and then "". An empty string in arrToRemove makes String.Replace throw
        /// ArgumentException.
        /// </summary>
        public static string RemoveFromString(string str, string[] arrToRemove)
        {
            string retVal = str;
            foreach (string s in arrToRemove)
            {
                retVal = retVal.Replace(s, string.Empty);
            }

            return retVal;
        }

        /// <summary>
        /// Decomposes to Unicode form D and drops combining marks, so "é" becomes "e". The result
        /// stays decomposed, and letters with no decomposition, such as "ł" or "ø", pass through
        /// unchanged.
        /// </summary>
        public static string RemoveDiacritics(string s)
        {
            s = s.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; ++i)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(s[i]) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    result.Append(s[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Also normalises to form D first, so precomposed letters in s are split before matching:
        /// removing 'é' from "café" leaves "cafe" followed by a combining accent, because 'é' no
        /// longer occurs as one char. The returned text stays decomposed even when nothing is
        /// removed.
        /// </summary>
        public static string RemoveChars(string s, Char[] chars)
        {
            s = s.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; ++i)
            {
                Char chr = s[i];
                if (Array.IndexOf(chars, chr) == -1)
                    result.Append(s[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// Depth-first, pre-order search starting with Root itself; returns the first control whose
        /// ID equals Id exactly, case-sensitive, across naming-container boundaries. A null Id
        /// matches the first control whose ID is null.
        /// </summary>
        public static Control FindControlRecursive(Control Root, string Id)
        {
            if (Root.ID == Id)
                return Root;

            foreach (Control Ctl in Root.Controls)
            {
                Control FoundCtl = FindControlRecursive(Ctl, Id);
                if (FoundCtl != null)
                    return FoundCtl;
            }

            return null;
        }

        /// <summary>
        /// Renders ctrl and its children into a string through an HtmlTextWriter over a
        /// StringWriter backed by sb.
        /// </summary>
        public static string RenderControl(Control ctrl)
        {

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            HtmlTextWriter htWr = new HtmlTextWriter(sw);
            ctrl.RenderControl(htWr);
            return sb.ToString();
        }

        /// <summary>
        /// Renders each direct child of mainControl, with its descendants, into one string;
        /// mainControl's own tag is not written. Most children render through the shared writer,
        /// but HtmlLink children render separately so the href in their markup can be replaced with
        /// the control's Href property, where a leading "~/" becomes appRoot plus one slash:
        /// appRoot "/shop" and Href "~/css/site.css" give href="/shop/css/site.css".
        /// </summary>
        public static string RenderControlContent(Control mainControl, string appRoot)
        {
            
            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                using (HtmlTextWriter htWr = new HtmlTextWriter(sw))
                {
                    foreach (Control ctrl in mainControl.Controls)
                    {
                        bool isLink = false;
                        string hrefVal = string.Empty;
                        if (ctrl is System.Web.UI.HtmlControls.HtmlLink)
                        {
                            isLink = true;
                            hrefVal = ((System.Web.UI.HtmlControls.HtmlLink)ctrl).Href;
                        }
                        
                        if (isLink)
                        {
                            StringBuilder sb2 = new StringBuilder();
                            string tmpRet2;
                            using (StringWriter sw2 = new StringWriter(sb2))
                            {
                                using (HtmlTextWriter htWr2 = new HtmlTextWriter(sw2))
                                {
                                    ctrl.RenderControl(htWr2);
                                }
                            }
                            tmpRet2 = sb2.ToString();

                            //analyza href
                            int href_pos = tmpRet2.IndexOf("href=\"");
                            // A rendered link tag starts with "<link", so a found href is past
                            // position 0; the +6 skips the six characters of href=" to reach the
                            // URL and find its closing quote.
                            if (href_pos > 0)
                            {
                                int EndOfLink_pos = tmpRet2.IndexOf('"', href_pos + 6);
                                if (EndOfLink_pos > 0)
                                {
                                    // oldPath spans href=" plus the rendered URL, without the
                                    // closing quote, so the replacement keeps the original quote;
                                    // String.Replace changes every occurrence of that text in the
                                    // tag.
                                    string oldPath = tmpRet2.Substring(href_pos, EndOfLink_pos - href_pos);
                                    string newPath = hrefVal;

                                    // An Href without "~/" is written exactly as the property
                                    // holds it, which can differ from what the control rendered.
                                    if (hrefVal.StartsWith("~/"))
                                    {
                                        newPath = appRoot;
                                        if (!appRoot.EndsWith("/")) newPath += "/";
                                        newPath += hrefVal.Substring(2);
                                    }

                                    tmpRet2 = tmpRet2.Replace(oldPath, "href=\"" + newPath);
                                }
                            }

                            // Written straight to the StringWriter so the rewritten tag lands in
                            // the same StringBuilder as the other children.
                            sw.Write(tmpRet2);
                        }
                        else
                            ctrl.RenderControl(htWr);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads a whole file as text; File.OpenText reads UTF-8 unless a byte order mark says
        /// otherwise. Exceptions such as FileNotFoundException reach the caller.
        /// </summary>
        public static string GetHtml(string filePath)
        {
            TextReader tr = null;

            try
            {
                tr = File.OpenText(filePath);
                string val = tr.ReadToEnd();
                tr.Close();

                return val;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds one entry per title, each an ArrayList [title, link, description] plus an image
        /// URL as a fourth element when one exists. When links or descriptions are shorter than
        /// titles the last one is reused; with no descriptions the third element is null. Titles A,
        /// B, C with links L1, L2, no descriptions and images [null, "b.png"] give [A, L1, null],
        /// [B, L2, null, "b.png"], [C, L2, null]. arrLinks must be non-empty when there are titles,
        /// and arrDescripts non-null.
        /// </summary>
        public static ArrayList CreateCrumbLinks(ArrayList arrTitles, ArrayList arrLinks, ArrayList arrDescripts, ArrayList arrImgs)
        {
            //musi to byt minimalne dlouhe jako odkazy
            ArrayList arrCrumbLinks = new ArrayList();
            for (int i = 0; i < arrTitles.Count; i++)
            {
                ArrayList arrCrumbLink = new ArrayList();
                arrCrumbLink.Add(arrTitles[i]);
                if (i > arrLinks.Count - 1)
                    arrCrumbLink.Add(arrLinks[arrLinks.Count - 1]);
                else
                    arrCrumbLink.Add(arrLinks[i]);

                
                //pridej i text co je za odkazem - pokud existuje
                if (arrDescripts.Count > 0)
                {
                    if (i > arrDescripts.Count - 1)
                        arrCrumbLink.Add(arrDescripts[arrDescripts.Count - 1]);
                    else
                        arrCrumbLink.Add(arrDescripts[i]);
                }
                else
                    arrCrumbLink.Add(null);
                
                // Added before the image is appended; the entry is held by reference, so the later
                // Add still shows in the result.
                arrCrumbLinks.Add(arrCrumbLink);

                //pokud existuje image, pridame ho jako 4. prvek v poli
                string imgUrl = string.Empty;
                if (arrImgs != null)
                {
                    if (arrImgs.Count > i)
                    {
                        imgUrl = arrImgs[i] as string;
                        if (!string.IsNullOrEmpty(imgUrl))
                            arrCrumbLink.Add(imgUrl);
                    }
                }
            }
            return arrCrumbLinks;
        }

        /// <summary>
        /// Describes one stack frame as "File.cs (42) - Method". frameLevel counts from this
        /// method: 0 is StackSnapshot itself, 1 its caller. Without debugging symbols the file name
        /// is null and prints as empty, and the line is 0; a level past the stack's depth gives an
        /// empty method name.
        /// </summary>
        public static string StackSnapshot(int frameLevel)
        {
            System.Diagnostics.StackFrame sf = new System.Diagnostics.StackFrame(frameLevel, true);
            System.Reflection.MethodBase mb = sf.GetMethod();
            string methodName = ((mb != null) ? mb.Name : "");

            string sfn = sf.GetFileName();
            if (sfn != null) sfn = Path.GetFileName(sfn);

            int ln = sf.GetFileLineNumber();

             // The format indices reorder the arguments: {1} is the file, {2} the line, {0} the
             // method.
             return string.Format("{1} ({2}) - {0}", methodName, Convert.ToString(sfn), Convert.ToString(ln));
        }

        /// <summary>
        /// Follows a dot-separated path of fields from O: "a.b" reads field a of O, then field b of
        /// that value, public or not, instance or static. Properties are not resolved, private
        /// fields declared on a base class are not found, and an unknown name or a null
        /// intermediate value throws NullReferenceException. The final cast must match the runtime
        /// type, so a boxed int needs ResultType int.
        /// </summary>
        public static ResultType ReadValueByReflection<ResultType>(object O, string PropertyPath)
        {
            string[] DotSeparatedFields = PropertyPath.Split('.');

            object CurrentObject = O;

            for (int I = 0; I < DotSeparatedFields.Length; I++)
            {
                System.Reflection.FieldInfo CurrentFieldInfo = CurrentObject.GetType().GetField(DotSeparatedFields[I], System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty);
                CurrentObject = CurrentFieldInfo.GetValue(CurrentObject);
            }
            return (ResultType)CurrentObject;
        }

        /// <summary>
        /// Formats E and every exception in its InnerException chain. One tracking list is shared
        /// by all of them, including exceptions nested in Data, so reaching the same exception
        /// object twice throws "Circular exception references." instead of recursing without end.
        /// </summary>
        public static string ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace)
        {
            StringBuilder Result = new StringBuilder();
            List<Exception> ProcessedExceptionsList = new List<Exception>();   //kvuli detekci soudobych referenci exceptiony na sebe
            ExceptionsToString(E, ReverseExceptionOrder, IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
            return Result.ToString();
        }

        /// <summary>
        /// Collects the chain outermost first, optionally reverses it so the innermost leads, and
        /// joins the parts with a line break and a position marker. For A wrapping B the default
        /// output is A's text, a newline, then ". INNER1:" and B's text; reversed it is B first,
        /// then ". OUTER1:" and A. The number is the position in the list, starting at 1 for the
        /// second entry.
        /// </summary>
        static void ExceptionsToString(Exception E, bool ReverseExceptionOrder, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
        {
            List<Exception> ExceptionsList = new List<Exception>();

            //zkonstruuj seznam exceptionu od vsech podrizenych az k nadrizene
            for (Exception CurrentException = E; CurrentException != null; CurrentException = CurrentException.InnerException)
            {
                ExceptionsList.Add(CurrentException);
            }

            //pokud to chceme ve spravnem poradi (od nedrizene po vsechny podrizene)
            if (ReverseExceptionOrder)
            {
                ExceptionsList.Reverse();
            }

            //a pak zmerveni
            for (int I = 0; I < ExceptionsList.Count; I++)
            {
                if (I > 0)
                {
                    if (ReverseExceptionOrder)
                        Result.Append(". OUTER");
                    else
                        Result.Append(". INNER");
                    Result.Append(I);
                    Result.Append(":");
                }

                ExceptionToString(ExceptionsList[I], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);

                if (I < ExceptionsList.Count - 1)
                    Result.AppendLine();
            }
        }

        /// <summary>
        /// Formats E alone and does not follow InnerException; no tracking list is passed, so a
        /// repeated exception inside Data is not detected here.
        /// </summary>
        public static string ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace)
        {
            StringBuilder Result = new StringBuilder();
            ExceptionToString(E, IncludeData, ShortenStackTrace, Result, null);
            return Result.ToString();
        }

        /// <summary>
        /// Writes "TypeName:Message", then optional extras, then the stack trace with no separator:
        /// ", Status:" for WebException, ",ErrorCode:" for types whose name contains
        /// Win32Exception, ",Data={...}" when IncludeData is set, then the full or shortened
        /// StackTrace. A null E writes "NULL". A default message that starts "Exception of type"
        /// and ends "was thrown." is left out, so only the type name shows.
        /// </summary>
        static void ExceptionToString(Exception E, bool IncludeData, bool ShortenStackTrace, StringBuilder Result, List<Exception> ProcessedExceptionsList)
        {
            if (E == null)
            {
                Result.Append("NULL");
            }
            else
            {
                if (ProcessedExceptionsList != null)
                {
                    if (ProcessedExceptionsList.Contains(E))
                        throw new Exception("Circular exception references.");
                    ProcessedExceptionsList.Add(E);
                }

                Result.Append(E.GetType().Name);
                Result.Append(":");
                //pokud se nejedna o standardni message
                if (!(E.Message.StartsWith("Exception of type") && E.Message.EndsWith("was thrown.")))
                {
                    Result.Append(E.Message);
                }
                
                //je request exception - ma dalsi promennou - status - pridame navic
                if (E is System.Net.WebException)
                {
                    Result.Append(", Status:");
                    Result.Append(((System.Net.WebException)E).Status);
                }

                // Matched by type name, so any exception type whose name contains that text takes
                // this path. ",ErrorCode:" is appended before the reflective read, so if
                // ReadValueByReflection throws, the label stays in the output without a number.
                if (E.GetType().Name.Contains("Win32Exception"))
                {
                    try
                    {
                        Result.Append(",ErrorCode:");
                        Result.Append(ReadValueByReflection<int>(E, "ErrorCode"));
                    }
                    catch { }
                }

                // Only string keys are written, and keys starting "HelpLink." are skipped.
                // Exception values are formatted inline with the same flags and tracking list,
                // object[] values as a count plus at most four items, and null values as "key="
                // with nothing after. An entry Items holding {1, null, 3, 4, 5} is written as
                // Items=(5){1,NULL,3,4,...}.
                if (IncludeData)
                {
                    if (E.Data != null)
                    {
                        if (E.Data.Count > 0)
                        {
                            string strKey;
                            bool IsFirst = true;
                            //prohledej vsechny klice
                            foreach (object key in E.Data.Keys)
                            {
                                strKey = key as string;
                                if (strKey != null)
                                {
                                    if (!strKey.StartsWith("HelpLink."))
                                    {
                                        if (IsFirst)
                                        {
                                            Result.Append(",Data={");
                                            IsFirst = false;
                                        }
                                        else
                                            Result.Append(',');

                                        Result.Append(strKey);
                                        Result.Append('=');

                                        //Ziskej hodnotu, pokud neni NULL, tak jde na konverzi na string
                                        if (E.Data[key] != null)
                                        {
                                            if (E.Data[key] is Exception)
                                            {
                                                ExceptionToString((Exception)E.Data[key], IncludeData, ShortenStackTrace, Result, ProcessedExceptionsList);
                                            }
                                            else if (E.Data[key] is object[])
                                            {
                                                ArrayToString((object[])E.Data[key], 4/*Max 4 item pro ArrayToString*/, Result);
                                            }
                                            else
                                            {
                                                if (E.Data[key] != null)
                                                    Result.Append(E.Data[key].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            // The braces appear only if at least one key qualified, so Data
                            // holding only non-string or HelpLink keys adds nothing to the output.
                            if (!IsFirst)
                                Result.Append('}');
                        }
                    }
                }

                if (ShortenStackTrace)
                {
                    try
                    {
                        Result.Append(DoShortenStackTrace(E.StackTrace));
                    }
                    catch
                    {
                        //pokud se nepodari zkratit, tak klidne vratime dlouhy stack
                        Result.Append(E.StackTrace);
                    }
                }
                else
                    Result.Append(E.StackTrace);
            }
        }

        
        /// <summary>
        /// Porovnava domenu (napr. "www.example.com" s podadomenou (napr. "*.example.com"). V pripade detekce "superior" domeny, ktera zacina "*" to vraci take TRUE
        /// </summary>
        /// <param name="domain">Domena kterou porovnavame</param>
        /// <param name="domainPart">Domena s kterou se porovnava. Pokuda je v te to vzorek jako * (*.example.com atp., tak to vraci true)</param>
        /// <returns>True, pokud se shoduje domena. Pokud ano, tak TRUE</returns>
        public static bool MatchDomain(string domain, string domainPart)
        {
            // Upper levels are allowed by default, so ("shop.example.com", "example.com") is true
            // through this overload.
            return MatchDomain(domain, domainPart, true);
        }

        /// <summary>
        /// Porovnava domenu (napr. "www.example.com" s podadomenou (napr. "*.example.com"). V pripade detekce "superior" domeny, ktera zacina "*" to vraci take TRUE
        /// </summary>
        /// <param name="domain">Domena kterou porovnavame</param>
        /// <param name="domainPart">Domena s kterou se porovnava. Pokuda je v te to vzorek jako * (*.example.com atp., tak to vraci true)</param>
        /// <param name="allowUpperLevels">Pokud je druha doamena tvaru example.com, tak vraci True, pokud draha nema vedouci tecku (staci ze se jen zkonci na example.com)</param>
        /// <returns>True, pokud se shoduje domena. Pokud ano, tak TRUE</returns>
        public static bool MatchDomain(string domain, string domainPart, bool allowUpperLevels)
        {
            if (string.Compare(domain, domainPart, true) == 0)
                return true;                //cele jsou stejne

            if (domainPart.StartsWith("*."))
            {
                // Dropping only the '*' keeps the dot, which forces the match to start at a label
                // boundary.
                domainPart = domainPart.Substring(1);
                //pokud je to superior domena (jako *.example.com a zkusime proti nici zkontrolovat www.example.com, tak true)
                if (domain.ToLower().EndsWith(domainPart.ToLower()))
                    return true;
            }
            else
            {
                //takto uz prichazeji domeny, ktere maji "zadanou" podreizenou domenu (ne jen wildacard) ale muze to byt i jen example.com - pokud je povolena takovato (default DA)
                if (allowUpperLevels)
                {
                    // A part that already begins with '.' is used as is, so ".example.com" behaves
                    // the same as "example.com".
                    if (!domainPart.StartsWith("."))
                        domainPart = "." + domainPart;
                    //pokud neobsahuje wilcard, tak domena se musi koncit domenou, jinak to nevadi
                    if (domain.ToLower().EndsWith(domainPart.ToLower()))
                        return true;
                }

            }
            return false;
        }
        
        /// <summary>
        /// Rewrites a parsed stack trace as one line of entries such as "at Type.Method(a,b) in
        /// File.cs:42" separated by spaces, printing parameter names only and shortened method and
        /// file names. Frames whose method name starts with "System." (except the "System.IO.Win32"
        /// prefix) count as framework frames; runs of them are replaced, for the most part, by an "
        /// at [...omitted N system methods...]" marker placed before the next other frame or at the
        /// end of the trace.
        /// </summary>
        static string DoShortenStackTrace(string StackTrace)
        {
            StackTraceInfo I = ParseStackTrace(StackTrace);

            StringBuilder Result = new StringBuilder();

            // Nullable run counter: null means a non-framework frame or a marker was just handled
            // and the next framework frame restarts the count at 0; a number counts framework
            // frames in the current run.
            int? SystemLibsCount = 0;
            bool IsSystemLib;
            bool IsFirst = true;

            for (int JJ = 0; JJ < I.Count; JJ++)
            {
                StackTraceMethodInfo M = I[JJ];

                IsSystemLib = M.Name.StartsWith("System.") && !M.Name.StartsWith("System.IO.Win32");
                if (IsSystemLib)
                {
                    if (SystemLibsCount == null)
                        SystemLibsCount = 0;
                    else
                        SystemLibsCount++;
                }

                // A marker is emitted when a run ends at a non-framework frame, or at the last
                // frame, provided the counter is above zero; resetting to null starts a fresh run.
                if ((!IsSystemLib) || (JJ == I.Count - 1))
                {
                    if (SystemLibsCount > 0)
                    {
                        Result.Append(" at [...omitted ");
                        Result.Append(SystemLibsCount.Value.ToString());
                        if (SystemLibsCount.Value > 1)
                            Result.Append(" system methods...]");
                        else
                            Result.Append(" system method...]");
                    }

                    SystemLibsCount = null;
                }

                // A frame is printed when it is not a framework frame, or when it is the framework
                // frame that brings the run counter to 1.
                if ((!IsSystemLib) || (SystemLibsCount == 1))
                {
                    if (IsFirst)
                        IsFirst = false;
                    else
                        Result.Append(" ");

                    Result.Append("at ");
                    Result.Append(M.ShortName);
                    Result.Append("(");


                    bool IsFirstParam = true;
                    foreach (StackTraceMethodParamInfo Param in M.Params)
                    {
                        if (IsFirstParam)
                            IsFirstParam = false;
                        else
                            Result.Append(",");
                        Result.Append(Param.Name);
                    }

                    Result.Append(")");
                    // File and line appear only when the trace text carried them.
                    if (!string.IsNullOrEmpty(M.SourceFileName))
                    {
                        Result.Append(" in ");
                        Result.Append(M.ShortSourceFileName);
                        if (!string.IsNullOrEmpty(M.SourceLineNumber))
                        {
                            Result.Append(":");
                            Result.Append(M.SourceLineNumber);
                        }
                    }
                }
            }
            return Result.ToString();
        }

        /// <summary>
        /// Turns StackTrace text into a list of frames by reading method entries until the tokens
        /// run out; null or empty text gives an empty list. Malformed text throws from
        /// StackTraceReader, and ExceptionToString catches that to print the raw trace.
        /// </summary>
        static StackTraceInfo ParseStackTrace(string StackTrace)
        {
            StackTraceInfo Result = new StackTraceInfo();
            if (string.IsNullOrEmpty(StackTrace))
                return Result;

            StackTraceReader Reader = new StackTraceReader(StackTrace);
            StackTraceMethodInfo? Method;
            while ((Method = Reader.ReadMethod()) != null)
            {
                Result.Add(Method.Value);
            }
            return Result;
        }

        /// <summary>
        /// One parsed frame: the qualified method name, its parameters, and the optional source
        /// file and line, the line kept as text.
        /// </summary>
        struct StackTraceMethodInfo
        {
            public string Name;
            public StackTraceMethodParamInfo[] Params;
            public string SourceFileName;
            public string SourceLineNumber;

            /// <summary>
            /// Keeps the last two dot-separated parts, normally Type.Method.
            /// </summary>
            public string ShortName { get { return GetTextAfterSemifinalDot(Name); } }
            /// <summary>
            /// Only ".cs" paths are cut to the bare file name; other file names are shown in full.
            /// </summary>
            public string ShortSourceFileName {
            get
            {
                //zobrazovat jen jmeno souboru - KonstrukceUdaju.cs
                if ((SourceFileName != null) && SourceFileName.EndsWith(".cs"))
                    return GetTextAfterFinalBackslash(SourceFileName);
                else
                    return SourceFileName;
            }
                }

            /// <summary>
            /// Returns the text after the second-to-last dot: "Ns.Sub.Type.Method" gives
            /// "Type.Method". With one dot ("Type.Method"), no dot, or a dot only at position 0,
            /// the text is returned whole.
            /// </summary>
            static string GetTextAfterSemifinalDot(string Text)
            {
                if (Text == null)
                    return null;
                int DotPos = Text.LastIndexOf('.');
                if (DotPos > 0)
                {
                    DotPos = Text.LastIndexOf('.', DotPos - 1);
                    if (DotPos >= 0)
                        return Text.Substring(DotPos + 1);
                    return Text;
                }
                else
                    return Text;
            }

            /// <summary>
            /// Returns the part after the last backslash: "C:\src\Orders.cs" gives "Orders.cs". A
            /// path with no backslash, one only at position 0, or a trailing backslash comes back
            /// whole; forward slashes are not treated as separators.
            /// </summary>
            static string GetTextAfterFinalBackslash(string Text)
            {
                if (Text == null)
                    return null;
                int BackslashPos = Text.LastIndexOf('\\');
                if (BackslashPos > 0)
                {
                    if (BackslashPos < Text.Length - 1)
                        return Text.Substring(BackslashPos + 1);
                    return Text;
                }
                else
                    return Text;
            }
        }

        /// <summary>
        /// Named list type for parsed frames, kept in trace order.
        /// </summary>
        class StackTraceInfo : List<StackTraceMethodInfo>
        {
        }

        /// <summary>
        /// Tokenizer over stack trace text with one token of lookahead. Whitespace separates
        /// tokens, and '(', ')', ',' and ':' are single-character tokens. Mode decides how a colon
        /// inside a word is treated; a peeked token is cut under the Mode in force at peek time, so
        /// Mode must be changed before the next token is peeked.
        /// </summary>
        class StackTraceReader
        {
            string _StackTrace;
            public enum ModeEnum
            {
                Method,
                FileName
            }
            /// <summary>
            /// Method mode ends a word at any colon. FileName mode lets a colon directly after the
            /// first character stay inside the word, so drive-letter paths such as "C:\src\a.cs"
            /// remain one token.
            /// </summary>
            public ModeEnum Mode = ModeEnum.Method;


            /// <summary>
            /// Token read ahead by PeekToken; null means nothing is buffered, so end of input,
            /// which is also null, is simply detected again on the next call.
            /// </summary>
            string _PeekedToken = null;
            public StackTraceReader(string StackTrace)
            {
                _StackTrace = StackTrace;
            }

            int _Pos = 0;
            string _CurrentToken = null;
            public string CurrentToken { get { return _CurrentToken; } }

            /// <summary>
            /// Repeated peeks return the same buffered token without advancing.
            /// </summary>
            public string PeekToken()
            {
                if (_PeekedToken != null)
                    return _PeekedToken;

                _PeekedToken = ReadTokenInternal();
                return _PeekedToken;
            }

            /// <summary>
            /// Consumes the buffered token first, so a peek followed by a read returns that token
            /// once.
            /// </summary>
            public string ReadToken()
            {
                if (_PeekedToken != null)
                {
                    _CurrentToken = _PeekedToken;
                    _PeekedToken = null;
                    return _CurrentToken;
                }

                _CurrentToken = ReadTokenInternal();
                return _CurrentToken;
            }

            /// <summary>
            /// Reads the next raw token from _Pos, or null at end of text. After skipping
            /// whitespace, a bracket, comma or colon is returned on its own; otherwise characters
            /// are collected until whitespace, a bracket, a comma, or a colon that the current Mode
            /// treats as a boundary.
            /// </summary>
            string ReadTokenInternal()
            {
                if (!(_Pos < _StackTrace.Length))
                    return null;

                //preskakuj bile znaky
                while (_Pos < _StackTrace.Length && ((_StackTrace[_Pos] == ' ') || (_StackTrace[_Pos] == '\t') || (_StackTrace[_Pos] == '\n') || (_StackTrace[_Pos] == '\r')))
                {
                    _Pos++;
                }

                //zavorky, carky a dvojtecky jsou samostatne tokeny
                if ((_StackTrace[_Pos] == '(') || (_StackTrace[_Pos] == ')') || (_StackTrace[_Pos] == ',') || (_StackTrace[_Pos] == ':'))
                    return _StackTrace[_Pos++].ToString();

                int StartPos = _Pos;
                int ColonCount = 0;

                while (_Pos < _StackTrace.Length)
                {
                    if (_StackTrace[_Pos] == ':')
                    {
                        if (Mode == ModeEnum.Method)
                        {
                            break;
                        }
                        else if (Mode == ModeEnum.FileName)
                        {
                            ColonCount++;
                            if (ColonCount > 1)
                            {
                                break;
                            }
                            if (_Pos - StartPos == 5 && _StackTrace.Substring(StartPos, 4) != @"\\?\")
                            {
                                break;
                            }
                            if (_Pos - StartPos != 1)
                            {
                                break;
                            }
                        }
                    }

                    if ((_StackTrace[_Pos] == '(') || (_StackTrace[_Pos] == ')') || (_StackTrace[_Pos] == ','))
                        break;

                    if ((_StackTrace[_Pos] == ' ') || (_StackTrace[_Pos] == '\t') || (_StackTrace[_Pos] == '\n') || (_StackTrace[_Pos] == '\r'))
                        break;

                    _Pos++;
                }

                // Nothing collected means no token.
                if (StartPos == _Pos)
                    return null;
                else
                    return _StackTrace.Substring(StartPos, _Pos - StartPos);
            }



            /// <summary>
            /// Parses one frame of the form "at Name(Type name, ...) in File:line N", returning
            /// null when no tokens remain; "at" or "v" may open a frame and "in" or "v" may precede
            /// the file. A parameter followed directly by a comma uses its type as its name. A
            /// missing '(' or ')', or a missing "line" keyword after the file's colon, throws.
            /// </summary>
            public StackTraceMethodInfo? ReadMethod()
            {
                if (PeekToken() == null)
                    return null;
                ReadToken();
                if ((CurrentToken == "at") || (CurrentToken == "v") || CurrentToken == "")
                    Mode = ModeEnum.Method;
                else
                    throw new Exception("StackTraceParser expected token 'at' or 'v'.");

                StackTraceMethodInfo RetVal = new StackTraceMethodInfo();
                RetVal.Name = ReadToken();
                if (RetVal.Name == null)
                    throw new Exception("StackTraceParser expected MethodName, but EOF was found.");

                List<StackTraceMethodParamInfo> Params = new List<StackTraceMethodParamInfo>();

                if (ReadToken() != "(")
                    throw new Exception("StackTraceParser expected token '('.");

                while (PeekToken() != ")" && PeekToken() != null)
                {
                    if (Params.Count > 0)
                    {
                        if (ReadToken() != ",")
                            throw new Exception("StackTraceParser expected token ')' or ','.");
                    }

                    StackTraceMethodParamInfo Param = new StackTraceMethodParamInfo();

                    Param.Type = ReadToken();

                    if (PeekToken() == ",")     //pokud neni uvedeno jmeno parametru
                    {
                        Param.Name = Param.Type;
                    }
                    else
                        Param.Name = ReadToken();

                    Params.Add(Param);
                }

                // Running out of tokens inside the parameter list throws here rather than
                // returning a partial frame.
                if (PeekToken() == null)
                {
                    if (PeekToken() == null)
                        throw new Exception("StackTraceParser expected ')' or ',', but EOF was found.");
                }

                if (ReadToken() != ")")
                    throw new Exception("StackTraceParser expected ')'.");

                RetVal.Params = Params.ToArray();

                // The "in" token was peeked in Method mode, which is harmless because it holds no
                // colon; switching Mode before ReadToken consumes it means the file name, read
                // fresh, is cut under the drive-letter rule.
                if (PeekToken() == "in" || PeekToken() == "v")
                {
                    Mode = ModeEnum.FileName;
                    ReadToken();
                    RetVal.SourceFileName = ReadToken();
                    if (PeekToken() == ":")
                    {
                        ReadToken();
                        if (ReadToken() != "line")
                            throw new Exception("StackTraceParser expected token 'line'.");
                        // The line number stays a string such as "42"; no numeric parse is done.
                        RetVal.SourceLineNumber = ReadToken();
                    }
                }

                return RetVal;
            }
        }
        /// <summary>
        /// Parameter entry; Name equals Type when the trace gave no name before a comma.
        /// </summary>
        struct StackTraceMethodParamInfo
        {
            public string Type;
            public string Name;
        }

        /// <summary>
        /// Case-insensitive linear search returning the first matching index, or -1 for a null
        /// array or no match. A null value matches a null item, since String.Compare treats two
        /// nulls as equal.
        /// </summary>
        public static int IndexInArray(string[] arr, string value)
        {
            if (arr == null)
                return -1;

            for (int I = 0; I < arr.Length; I++)
            {
                string item = arr[I];
                if (String.Compare(item, value, true) == 0)
                    return I;
            }

            return -1;
        }

        //Vypise pole jako (Length)Item1,Item2...
        static void ArrayToString(object[] A, int? MaxItems, StringBuilder Result)
        {
            //Kolik Itemu vypsat (nejvice MaxItems, ale ne vice napr. nez A.Length)
            int ItemsCountToWrite = MaxItems ?? int.MaxValue;
            //Pokud by pocet itemu k vypsani byl vetsi, nez pocet, kolik jich je v poly, tak pouzij delku pole
            if (A.Length < MaxItems)
                ItemsCountToWrite = A.Length;

            //Vypis poctu itemu v poli
            Result.Append('(');
            // For A with 6 items and MaxItems 4 the output is (6){a,b,c,d,...}; with 3 items it is
            // (3){a,b,c}.
            Result.Append(A.Length);
            Result.Append(')');

            //Vypis itemu v poli
            Result.Append('{');
            for (int I = 0; I < ItemsCountToWrite; I++)
            {
                if (I > 0)
                    Result.Append(',');
                //Pokud je item v pole empty, tak tam jde "NULL"
                Result.Append((A[I] ?? "NULL").ToString());
            }
            //Pokud je tam vice itemu nez MaxItems, tak tam kod pripoji suffix ",...}"
            if (A.Length > ItemsCountToWrite)
            {
                Result.Append(",...");
            }
            Result.Append('}');
        }

        //Detekuje, jestli exception E je typu type, nebo je typu typu type. Pokud je vnitrni exception typu typu type, tak vraci true, jinak false
        public static bool IsExceptionOfType(Exception E, Type type)
        {
            // Walks the InnerException chain and returns true at the first exception whose type is
            // type or derives from it: an ArgumentNullException wrapped in another exception
            // matches typeof(ArgumentException). Interface types never match, because IsSubclassOf
            // covers class inheritance only.
            if (E == null)
                return false;

            if (E.GetType() == type || E.GetType().IsSubclassOf(type))
                return true;
            else
                return IsExceptionOfType(E.InnerException, type);
        }

        //Proveri, jestli se string StringToSearchFor vyskytuje v plnem jmenu typu nebo ve zprave exception E ci nektere
        //z jejich vnitrnich exception, bez ohledu na velikost pismen.
        public static bool ExceptionDeepSearch(Exception E, string StringToSearchFor)
        {
            // Defaults: search the type's full name and the message, ignore case, skip source,
            // stack trace and Data, and apply no depth limit.
            return ExceptionDeepSearch(E, StringToSearchFor, true, true, false, false, false, true, null);
        }

        //Proveri, jestli se string StringToSearchFor vyskytuje v parametru E, podle parametru Include* - jestli prohledavat full name, message, source, stack nebo data. 
        //Pokud v E.InnerExcetion existuje dalsi exception, jde se do ni prohledavat. Pokio MaxDepth pro exceptiony je nula, tak se to zastavi.
        //Priznak IgnoreCase rika, jestli je case sensitive nebo nes
        public static bool ExceptionDeepSearch(Exception E, string StringToSearchFor, bool IncludeFullName, bool IncludeMessage, bool IncludeSource, bool IncludeStackTrace, bool IncludeData, bool IgnoreCase, int? MaxDepth)
        {
            // A null E returns false before the argument check, so an empty search string is
            // rejected only when there is an exception to search.
            if (E == null)
                return false;

            if (String.IsNullOrEmpty(StringToSearchFor))
                throw new ArgumentException("Argument can't be empty.", "StringToSearchFor");

            // A null MaxDepth becomes Int32.MaxValue; the fresh tracking list makes a repeated
            // exception object throw instead of looping.
            return ExceptionDeepSearch(E, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth ?? Int32.MaxValue, new List<Exception>());
        }

        /// <summary>
        /// Depth counts exception levels: each step into an InnerException or an exception held in
        /// Data costs one, so MaxDepth 1 searches E alone. E's own fields are tested before
        /// anything nested, in the order full name, message, source, stack trace, Data.
        /// </summary>
        static bool ExceptionDeepSearch(Exception E, string StringToSearchFor, bool IncludeFullName, bool IncludeMessage, bool IncludeSource, bool IncludeStackTrace, bool IncludeData, bool IgnoreCase, int MaxDepth, List<Exception> ProcessedExceptionsList)
        {
            if (MaxDepth <= 0)
                return false;

            if (ProcessedExceptionsList != null)
            {
                if (ProcessedExceptionsList.Contains(E))
                    throw new Exception("Circular exception references.");
                ProcessedExceptionsList.Add(E);
            }

            if (IncludeFullName)
            {
                if (IsSubstring(StringToSearchFor, E.GetType().FullName, IgnoreCase))
                    return true;
            }
            if (IncludeMessage)
            {
                if (IsSubstring(StringToSearchFor, E.Message, IgnoreCase))
                    return true;
            }
            if (IncludeSource)
            {
                if (IsSubstring(StringToSearchFor, E.Source, IgnoreCase))
                    return true;
            }
            if (IncludeStackTrace)
            {
                if (IsSubstring(StringToSearchFor, E.StackTrace, IgnoreCase))
                    return true;
            }
            if (IncludeData)
            {
                if (E.Data != null)
                {
                    foreach (object key in E.Data.Keys)
                    {
                        // Data keys and values are both searched by their text, and any that are
                        // exceptions are searched in full with the same flags, one level deeper.
                        if (key != null)
                        {
                            if (IsSubstring(StringToSearchFor, key.ToString(), IgnoreCase))
                                return true;
                            if (key is Exception)
                            {
                                if (ExceptionDeepSearch((Exception)key, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                                    return true;
                            }
                        }
                        object Value = E.Data[key];
                        if (Value != null)
                        {
                            if (IsSubstring(StringToSearchFor, Value.ToString(), IgnoreCase))
                                return true;
                            if (Value is Exception)
                            {
                                if (ExceptionDeepSearch((Exception)Value, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                                    return true;
                            }
                        }
                    }
                }
            }
            if (E.InnerException != null)
            {
                if (ExceptionDeepSearch(E.InnerException, StringToSearchFor, IncludeFullName, IncludeMessage, IncludeSource, IncludeStackTrace, IncludeData, IgnoreCase, MaxDepth - 1, ProcessedExceptionsList))
                    return true;
            }
            return false;
        }
     
        //Detekuje, jestli approximatelly ve whole string easwer
        static bool IsSubstring(string Substring, string WholeString, bool IgnoreCase)
        {
            // Null text never matches. Case folding uses ToUpper in the current culture on both
            // strings.
            if (WholeString == null)
                return false;
            if (IgnoreCase)
            {
                return WholeString.ToUpper().Contains(Substring.ToUpper());
            }
            else
                return WholeString.Contains(Substring);
        }

        public static bool isEmail(string inputEmail)
        {
            if (!string.IsNullOrEmpty(inputEmail))
            {
                string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" + @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" + @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                Regex re = new Regex(strRegex);
                return re.IsMatch(inputEmail);
            }
            return false;
        }

        public static bool IsUrl(string inputUrl)
        {
            if (!string.IsNullOrEmpty(inputUrl))
            {
                Regex regex = new Regex(@"(((file|news|(ht|f|nn)tp(s?))://)|(www\.))+" +
                    @"[\w()*\-!_%]+.[\w()*\-/.!_#%]+[\w()*\-/.!_#%]*" +
                    @"((\?\w+(\=[\w()*\-/.!_#%]*)?)" +
                    @"(((&|&(?!\w+;))(\w+(\=[\w()*\-/.!_#%]*)?))+)?)?",
                    RegexOptions.IgnoreCase);
                return regex.IsMatch(inputUrl);
            }
            return false;
        }

        /// <summary>
        /// REMOTE_ADDR is the address of the immediate peer of the current request, so behind a
        /// proxy it is the proxy's address. Without a current request context the result is "".
        /// </summary>
        public static string GetIPClient()
        {
            if (System.Web.HttpContext.Current != null && System.Web.HttpContext.Current.Request != null)
                return System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            return string.Empty;
        }

        /// <summary>
        /// Splits on '&amp;' and divides each part at '=' through StringUtils.Divide. Hashtable.Add
        /// throws ArgumentException on a repeated key, so "a=1&amp;a=2" fails rather than keeping
        /// one value. Null or empty input gives an empty table.
        /// </summary>
        public static Hashtable ParseQueryString(string ParamsStr)
        {
            Hashtable retVal = new Hashtable();
            if (!string.IsNullOrEmpty(ParamsStr))
            {
                string param;
                string value;
                foreach (string retStr in ParamsStr.Split('&'))
                {
                    StringUtils.Divide(retStr, "=", true, out param, out value);
                    retVal.Add(param, value);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Joins with ';' despite the method name. The separator is added only once RetVal is
        /// non-empty, so leading empty items vanish: ["", "a"] gives "a", while ["a", "", "b"]
        /// gives "a;;b".
        /// </summary>
        public static string StringListToCommaString(List<string> Values)
        {
            string RetVal = string.Empty;
            for (int I = 0; I < Values.Count; I++)
            {
                if (RetVal.Length > 0)
                    RetVal += ";";
                RetVal += Values[I];
            }
            return RetVal;
        }

        /// <summary>
        /// Only a real null is replaced; DBNull.Value and empty strings pass through unchanged.
        /// </summary>
        public static object isNull(object value, object defValue)
        {
            if (value == null)
                return defValue;
            else
                return value;
        }

        /// <summary>
        /// Writes key=value pairs in the dictionary's enumeration order, separated by separator;
        /// the reverse of SplitLineToDictionary. {a:1, b:2} with ';' gives "a=1;b=2". Keys or
        /// values containing separator or '=' are not escaped. A null table returns null.
        /// </summary>
        public static string Join(Dictionary<string, string> table, char separator)
        {
            if (table == null)
                return null;

            string r = string.Empty;
            foreach (string key in table.Keys)
            {
                if (!string.IsNullOrEmpty(r))
                    r += separator.ToString();
                r += key + "=" + table[key];
            }
            return r;
        }

        /// <summary>
        /// Like FormatDuration but without the sub-ten-second forms: 5.25 s gives "0:05" and 250 ms
        /// gives "0:00", while longer values give the same text. This one is not an extension
        /// method.
        /// </summary>
        public static string FomatDuration(TimeSpan value)
        {
            string retVal = string.Empty;
            try
            {
                if (value.TotalDays > 1)
                {
                    retVal += Math.Floor(value.TotalDays).ToString() + " d";
                    retVal += " ";
                    retVal += value.ToString(@"h\:mm\:ss");

                }
                else
                {
                    if (value.TotalHours > 1)
                        retVal = value.ToString(@"h\:mm\:ss");
                    else
                        retVal = value.ToString(@"m\:ss");
                }
            }
            catch (Exception)
            {
                retVal = value.ToString("g");
            }

            return retVal;
        }

        
        //Nevrati seznam vsech hodnot jako prvnich ale jen distinct veci - tedy nevrati duplicitni hodnoty
        public static List<int> MergeListsUniq(List<int> list1, List<int> list2)
        {
            // Keeps the first occurrence of each value in order, list1 before list2: [3, 1, 3] and
            // [1, 2] give [3, 1, 2]. The dictionary serves only as a seen-set.
            List<int> _tempNew = new List<int>();
            Dictionary<int, bool> _added = new Dictionary<int, bool>();
            foreach (int newID in list1)
            {
                if (!_added.ContainsKey(newID))
                {
                    _added.Add(newID, true);
                    _tempNew.Add(newID);
                }
            }
            foreach (int newID in list2)
            {
                if (!_added.ContainsKey(newID))
                {
                    _added.Add(newID, true);
                    _tempNew.Add(newID);
                }
            }
            return _tempNew;
        }

        /// <summary>
        /// Selects a format string by count. With formats ["no items", "{0} item", "{0} items"], 0
        /// gives "no items", 1 gives "1 item", and 5 lies past the end, so the last format gives "5
        /// items". A non-integral count such as 2.5 uses the last format; with no formats the
        /// number is printed through "{0}". An integral count is used directly as an index, so it
        /// must be non-negative.
        /// </summary>
        public static string FormatCount(double count, params string[] formats)
        {
            string val = "{0}";
            if (formats == null || formats.Length == 0)
            {
                return String.Format(val, count);
            }
            else if (count == Math.Floor(count)) //musi byt cele cislo (int)
            {
                int icount = Convert.ToInt32(count);
                if (icount >= formats.Length)
                {
                    val = formats[formats.Length - 1];
                }
                else
                {
                    val = formats[icount];
                }
                return String.Format(val, icount);
            }
            else
            {
                val = formats[formats.Length - 1];
                return String.Format(val, count);
            }
        }
    }
}
