/*
 * Converts text values read from CSV import files into the values stored in target fields.
 * initImportTable runs first for each table: it stores the normalized table name in ActualTable
 * and, for Inshop3 imports, picks quote handling by looking at the file itself. getField reads
 * ActualTable later for the storeparams case. getField branches on the target type (bool, int,
 * short, string with level-path cleanup, decimal, double, DateTime), and any other type gets the
 * text back. The static and instance helpers below have the same converter signature and produce
 * hashes, new GUIDs, catalogue prices or a constant.
 */
using System;
using LumenWorks.Framework.IO.Csv;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace RalsaRel
{
    /// <summary>
    /// Overrides two members of Conversions_Base. The base getField returns the raw column of the
    /// current row, while this override converts the value it is given and never reads ActualRow.
    /// </summary>
    public class CSVImportConversions : Conversions_Base
    {
        /// <summary>
        /// The base constructor stores the context and builds PicturesLocation from its Inshop3
        /// flag, source directory and picture file.
        /// </summary>
        public CSVImportConversions(ZI3Context context) : base(context) { }

        /// <summary>
        /// Strips ".txt" and lowercases the name, so "StoreParams.txt" becomes "storeparams". Quote
        /// handling is chosen from the first line of that file, but only for Inshop3 imports.
        /// </summary>
        public override void initImportTable(string table, ref String CSVQuote, ref QuoteHandlingMethod CSVQuoteHandling)
        {
            // ActualTable is instance state that getField reads later, so this method must run
            // before the table's fields are converted.
            ActualTable = table.ToLower();
            if (ActualTable.EndsWith(".txt"))
            {
                ActualTable = ActualTable.Substring(0, ActualTable.Length - 4);
            }

            // For imports that are not from Inshop3, CSVQuote and CSVQuoteHandling keep the values
            // the caller passed in.
            if (Context.ImportFromInshop3)
            {
                CSVQuote = "\"";
                // The path is rebuilt from the lowercased name plus ".txt". IsQuoteEnclosedCSV
                // returns true for a missing or empty file, so that case gets RequireQuotes.
                if (IsQuoteEnclosedCSV(Path.Combine(Context.SourceDataDir, ActualTable + ".txt")))
                {
                    CSVQuoteHandling = QuoteHandlingMethod.RequireQuotes;
                }
                else
                {
                    CSVQuoteHandling = QuoteHandlingMethod.Standard;
                }
            }
        }

        private static char[] LevelPathSplitChars = new char[] { '/' };
        /// <summary>
        /// Only the ends of each segment are trimmed, so inner spaces stay: " A B " becomes "A B".
        /// </summary>
        private static char[] LevelPathTrimChars = new char[] { '\\', ' ', '\t', '\n', '\r' };

        /// <summary>
        /// Only string values are converted; other types are returned unchanged. A value of "***"
        /// sets ignored and is returned without conversion.
        /// </summary>
        public override object getField(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // The lowercase copy is used only for the "properties" check in the integer branch.
            string lowerSourceField = sourceField.ToLower();
            // The type must be exactly string. Any other value skips all conversion and is
            // returned at the end. A null value throws here, because GetType is called on it.
            if (value.GetType() == typeof(string))
            {
                // The "***" marker and every conversion below see the text after
                // Functions.ReturnSeparators has processed it.
                string strValue = Functions.ReturnSeparators(value.ToString());
                if (targetType == typeof(string)) strValue = Functions.RemoveInvalidXmlChars(strValue);

                ignored = strValue == "***";
                if (ignored) return strValue;
                // Bool targets are handled before the empty-text checks, so an empty string also
                // goes to Functions.AsBool.
                if (targetType == typeof(bool))
                {
                    object boolvalue = Functions.AsBool(strValue);
                    return boolvalue;
                }

                // intValue and convValue carry the int and short results to the shared block that
                // starts at convValue below.
                int intValue = 0;
                bool convValue = false;

                if (targetType == typeof(int))
                {
                    // An empty int becomes int.MinValue here, but the empty check below then
                    // resets it and returns null. Non-numeric text makes Convert.ToInt32 throw.
                    if (strValue == "") { intValue = int.MinValue; convValue = true; }
                    else
                    {
                        intValue = Convert.ToInt32(strValue);
                        convValue = true;
                    }

                }
                // Convert.ToInt16 throws for non-numeric text or text outside -32768..32767. The
                // result is widened into intValue, so a short target gets a boxed int back.
                if (targetType == typeof(short))
                {
                    if (strValue != "")
                    {
                        intValue = Convert.ToInt16(strValue);
                        convValue = true;
                    }
                    else
                    {
                        intValue = 0;
                        convValue = true;
                    }
                }


                // A string target that is not levelpath skips the int and number branches. If it
                // is non-empty, it ends up at the final return of the text.
                if (targetType == typeof(string))
                {
                    strValue = Functions.RemoveInvalidXmlChars(strValue);
                    // Normalizes a level path: each segment is trimmed of backslashes and
                    // whitespace, and empty segments are dropped. For example, " /A \\/ /B/"
                    // becomes "A/B".
                    if (string.Compare(targetField, "levelpath", true) == 0)
                    {
                        string[] stringParts = strValue.Split(LevelPathSplitChars);
                        // The output is never longer than the input, so the input length is enough
                        // capacity.
                        StringBuilder NewLevelPath = new StringBuilder(strValue.Length);
                        bool first = true;
                        for (int i = 0; i < stringParts.Length; i++)
                        {
                            stringParts[i] = stringParts[i].Trim(LevelPathTrimChars);
                            if (!string.IsNullOrEmpty(stringParts[i]))
                            {
                                // A '/' is added only between kept segments, so the result has no
                                // leading or trailing slash.
                                if (first) first = false;
                                else NewLevelPath.Append('/');
                                NewLevelPath.Append(stringParts[i]);
                            }
                        }
                        // A path made only of separators and whitespace, such as "/ /", returns ""
                        // rather than null, unlike other empty strings.
                        return NewLevelPath.ToString();
                    }
                }
                // This flag separates empty input from a real zero: "0" returns 0, but "" returns
                // null for both int and short.
                bool convValueDefValue = false;
                if (convValue)
                {
                    if (strValue == "")
                    {
                        intValue = 0;
                        convValueDefValue = true;
                    }

                    // The remap applies to int and short targets alike. For example, "1" is parsed
                    // to 1, changed to 2, and 2 is returned.
                    if (lowerSourceField == "properties")
                    {
                        // In the "properties" column, an integer 1 is stored as 2.
                        if (intValue == 1) intValue = 2;
                    }

                    // For example, "15" for an int field returns 15, and "" sets the flag and
                    // returns null.
                    if (!convValueDefValue)
                    {
                        return intValue;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    // Empty text for decimal, double, DateTime, string or any other non-integer
                    // target returns null.
                    if (strValue == "")
                    {
                        return null;
                    }
                    else
                    {
                        if (targetType == typeof(decimal))
                        {
                            decimal Pom;

                            // First tries the current culture with the user's overrides. The
                            // fallbacks below guess the separator from the text.
                            if (decimal.TryParse(strValue, System.Globalization.NumberStyles.Number, Culture_WindowsLocaleUserOverrides, out Pom))
                            {
                                return Pom;
                            }

                            string DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                            // When both '.' and ',' are present, the one that comes last is taken
                            // as the decimal separator. "1,234.5" is parsed with en-US as 1234.5,
                            // and "1.234,5" with a ',' decimal and '.' group format as 1234.5.
                            if (strValue.Contains(".") && strValue.Contains(","))
                            {
                                // IndexOf finds the first occurrence of each character.
                                // "1,234,567.8" has its first comma at 1 and its dot at 9, so it
                                // goes to en-US. "1.234.567,8" has its first dot at 1 and its
                                // comma at 9, so it takes the comma branch.
                                int idxDot = strValue.IndexOf('.');
                                int idxComma = strValue.IndexOf(',');
                                if (idxDot > idxComma)
                                {
                                    // Convert.ToDecimal throws FormatException when the text still
                                    // does not parse, for example "1.2,3.4".
                                    value = Convert.ToDecimal(strValue, new System.Globalization.CultureInfo("en-US", false));
                                    return value;
                                }
                                else
                                {
                                    // Only the two separators are set, and the other number
                                    // settings keep the defaults of a new NumberFormatInfo.
                                    value = Convert.ToDecimal(strValue, new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
                                    return value;
                                }
                            }
                            else
                            {
                                // A single kind of separator that differs from the local one is
                                // read with the culture that uses it: "3.5" with en-US, "3,5" with
                                // cs-CZ.
                                if (strValue.Contains(".") && DecimalSeparator != ".")
                                {
                                    // This runs only after the local parse failed. In a locale
                                    // with ',' as its decimal separator, "1.234" becomes 1.234
                                    // here, not 1234.
                                    value = Convert.ToDecimal(strValue, new System.Globalization.CultureInfo("en-US"));
                                    return value;
                                }
                                if (strValue.Contains(",") && DecimalSeparator != ",")
                                {
                                    value = Convert.ToDecimal(strValue, new System.Globalization.CultureInfo("cs-CZ"));
                                    return value;
                                }
                                // Text with no '.' or ',' is read with the current culture, and
                                // non-numeric text throws FormatException.
                                value = Convert.ToDecimal(strValue);
                                return value;
                            }
                        }
                        else
                        {
                            if (targetType == typeof(double))
                            {
                                double Pom;
                                // The double path follows the same steps as the decimal path
                                // above.
                                if (double.TryParse(strValue, System.Globalization.NumberStyles.Number, Culture_WindowsLocaleUserOverrides, out Pom))
                                {
                                    return Pom;
                                }

                                string DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                                if (strValue.Contains(".") && strValue.Contains(","))
                                {
                                    int idxDot = strValue.IndexOf('.');
                                    int idxComma = strValue.IndexOf(',');
                                    if (idxDot > idxComma)
                                    {
                                        // Unlike the decimal path, this en-US culture is created
                                        // without false, so user overrides apply when the user's
                                        // culture is en-US.
                                        value = Convert.ToDouble(strValue, new System.Globalization.CultureInfo("en-US"));
                                        return value;
                                    }
                                    else
                                    {
                                        value = Convert.ToDouble(strValue, new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
                                        return value;
                                    }
                                }
                                else
                                {
                                    if (strValue.Contains(".") && DecimalSeparator != ".")
                                    {
                                        value = Convert.ToDouble(strValue, new System.Globalization.CultureInfo("en-US"));
                                        return value;
                                    }
                                    if (strValue.Contains(",") && DecimalSeparator != ",")
                                    {
                                        value = Convert.ToDouble(strValue, new System.Globalization.CultureInfo("cs-CZ"));
                                        return value;
                                    }
                                    value = Convert.ToDouble(strValue);
                                    return value;
                                }
                            }
                            else
                            {
                                if (targetType == typeof(DateTime))
                                {
                                    DateTime Date;
                                    // These styles allow whitespace anywhere in the text, and a
                                    // time without a zone is treated as local.
                                    System.Globalization.DateTimeStyles Styles = System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite | System.Globalization.DateTimeStyles.AssumeLocal;
                                    // Dates are tried with the user-override locale first, then
                                    // "/" forces en-US and "." forces cs-CZ. Those two conversions
                                    // throw when the text does not parse. Text that matches no
                                    // culture returns DateTime.MinValue, not an error.
                                    if (DateTime.TryParse(strValue, Culture_WindowsLocaleUserOverrides, Styles, out Date))
                                    {
                                        return Date;
                                    }
                                    else
                                    {
                                        // "/" is checked before ".", so text that has both, such
                                        // as "1.2/3", is read as en-US.
                                        if (strValue.Contains("/"))
                                        {
                                            value = Convert.ToDateTime(strValue, Culture_EN);
                                            return value;
                                        }
                                        if (strValue.Contains("."))
                                        {
                                            value = Convert.ToDateTime(strValue, Culture_CZ);
                                            return value;
                                        }
                                        // Only text with neither "/" nor "." reaches these
                                        // fallbacks, for example "2020-01-05" after the
                                        // user-override parse failed. The first culture tried here
                                        // ignores user overrides.
                                        if (DateTime.TryParse(strValue, Culture_WindowsLocale, Styles, out Date))
                                        {
                                            return Date;
                                        }
                                        else if (DateTime.TryParse(strValue, Culture_CZ, Styles, out Date))
                                        {
                                            return Date;
                                        }
                                        else if (DateTime.TryParse(strValue, Culture_SK, Styles, out Date))
                                        {
                                            return Date;
                                        }
                                        else if (DateTime.TryParse(strValue, Culture_EN, Styles, out Date))
                                        {
                                            return Date;
                                        }
                                        else if (DateTime.TryParse(strValue, Culture_Invariant, Styles, out Date))
                                        {
                                            return Date;
                                        }
                                        else return DateTime.MinValue;
                                    }
                                }
                                else
                                {

                                    // For string targets the text was already cleaned above. When
                                    // the target type is another type, for example object, this is
                                    // the only XML cleaning.
                                    if (ActualTable == "storeparams" && string.Compare(targetField, "ParamValue", true) == 0)
                                    {
                                        strValue = Functions.RemoveInvalidXmlChars(strValue);
                                    }
                                    // Any target type not handled above, such as long or object,
                                    // gets the cleaned text back without conversion.
                                    return strValue;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A non-string value, for example an int that is already boxed, is returned
                // unchanged and ignored stays false.
                return value;
            }
        }

        /// <summary>
        /// Returns the MD5 of the UTF-8 text as 32 uppercase hex digits. Targets other than string
        /// or object are ignored.
        /// </summary>
        public static object getHash(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // A null value returns null with ignored left false, whatever the target type.
            if (value == null) return null;
            else if (targetType != typeof(string) && targetType != typeof(object))
            {
                ignored = true;
                return null;
            }
            else
            {
                string sValue = value.ToString();
                using (MD5 md5Hash = MD5.Create())
                {
                    // The text is encoded as UTF-8, so the same text gives the same hash whatever
                    // code page the source file used.
                    byte[] sourceBytes = Encoding.UTF8.GetBytes(sValue);
                    byte[] hashBytes = md5Hash.ComputeHash(sourceBytes);
                    // BitConverter writes uppercase pairs joined by '-', so 16 bytes with the
                    // hyphens removed give 32 characters.
                    string hash = BitConverter.ToString(hashBytes).Replace("-", "");
                    return hash;
                }
            }
        }

        public static object NewGuid(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // The incoming value is not used, so every call returns a different identifier.
            return getNewGuid(sourceField, targetField, value, targetType, out ignored);
        }

        public static object getNewGuid(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // Only string or object targets get an identifier. For other targets, ignored is set
            // and null is returned.
            if (targetType != typeof(string) && targetType != typeof(object))
            {
                ignored = true;
                return null;
            }
            else
            {
                // The "N" format already has no hyphens, so the result is 32 hex digits.
                string guid = Guid.NewGuid().ToString("N");
                string guidv2 = guid.Replace("-", "");
                return guidv2;
            }
        }

        /// <summary>
        /// An empty value or "0" gives int.MinValue. A null value throws on ToString.
        /// </summary>
        public object getCataloguePrice(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // A null value throws here, before the empty check.
            string sValue = value.ToString();
            // The int.MinValue result comes back with ignored still false, unlike
            // getIgnoredIfEmpty, which sets ignored.
            if (string.IsNullOrEmpty(sValue)) value = int.MinValue; else
            {
                // The comparison trims first, so " 0 " also gives int.MinValue. Other text goes
                // through this class's getField as a string, for example "12.5" to a decimal
                // target.
                if (((string)value).Trim() == "0") value = int.MinValue;
                else value = getField(sourceField, targetField, sValue, targetType, out ignored);
            }
            return value;
        }


        public object getConstant1(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // All arguments are ignored, and the boxed int 1 is returned for any field.
            return 1;
        }
    }
}
