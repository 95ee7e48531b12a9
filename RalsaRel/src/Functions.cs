/*
 * Static helpers for importing data. They load Windows-1250 text files, decode entity-coded
 * separators, strip characters not allowed in XML and rejoin multi-line values with a chosen line
 * break. They also parse yes/no values in several languages, read CSV columns without failing on
 * missing ones, and read nullable SQL columns. The methods keep no state. The address helpers are
 * built only from GetColumnValue and FieldExistsAndIsNotEmpty, so a missing column is treated as
 * empty or absent rather than raising an error.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.IO;
// Csv
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public static class Functions
    {
        // Add a backslash to the Path string
        public static string AddBackSlash(string Path)
        {
            // An empty string stays empty, so no bare "\" is produced. "C:\data" becomes
            // "C:\data\", and a path already ending in a backslash is returned unchanged.
            if (Path != "" && !Path.EndsWith(@"\"))
            {
                return (Path + @"\");
            }
            else
            {
                return Path;
            }

        }

        // velmi jednoduche nacteni textoveho souboru
        public static string LoadTextFile(string filename)
        {
            string s = "";
            try
            {
                // The file is decoded as Windows-1250 unless it starts with a byte order mark,
                // which this StreamReader constructor honours by default.
                using (StreamReader reader = new StreamReader(filename, System.Text.Encoding.GetEncoding("windows-1250")))
                {
                    s = reader.ReadToEnd();
                    reader.Close();
                }

                return s;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or an access error, returns "", so callers
                // cannot tell an unreadable file from an empty one.
                return "";
            }
        }

        // nahradi kodovane oddelovace v textu skutecnymi znaky
        public static string ReturnSeparators(string value)
        {
            // The cheap Contains check skips all seven Replace passes for text with no encoded
            // entities.
            if (value.Contains("&#00"))
            {
                // The combined "&#0013&#0010" pair is replaced first so that a CR LF pair becomes
                // a single "\r\n"; replacing the single codes first would give "\r\n\r\n". Lone CR
                // and LF codes are also widened to "\r\n", while tab, comma, semicolon and double
                // quote decode to themselves.
                return value.Replace("&#0009", "\t").Replace("&#0013&#0010", "\r\n").Replace("&#0010", "\r\n").Replace("&#0013", "\r\n").Replace("&#0044", ",").Replace("&#0059", ";").Replace("&#0034", "\"");
            }
            else { return value; }
        }

        // Removes invalid XML characters from a string.
        public static string RemoveInvalidXmlChars(string S)
        {
            // A null or empty input is returned as it is.
            if (string.IsNullOrEmpty(S)) return S;
            bool foundInvalidChar = false;
            int invalidCharPos = 0;

            // najdi prvni nevalidni znak (break)
            for (int i = 0; i < S.Length; i++)
            {
                int C = (int)S[i];
                // Kept are tab, LF, CR, 0x20 to 0xD7FF and 0xE000 to 0xFFFD; any other character
                // is dropped.
                if ((C < 0x20 || C > 0xd7ff) && C != 0x9 && C != 0xa && C != 0xd && (C < 0xe000 || C > 0xfffd) && (C < 0x10000 || C > 0x10ffff))
                {
                    // invalid char
                    foundInvalidChar = true;
                    invalidCharPos = i;
                    break;
                }
            }

            if (!foundInvalidChar) return S; // ok, vrat nezmenenou hodnotu

            // jinak pokracuj v parsovani a vytvor a vrat vystup ve stringbuilderu
            StringBuilder outputString = new StringBuilder(S.Substring(0, invalidCharPos), S.Length - 1);

            // Scanning resumes just after the invalid character already found and applies the same
            // test to each remaining character.
            for (int i = invalidCharPos + 1; i < S.Length; i++)
            {
                int C = (int)S[i];
                if ((C < 0x20 || C > 0xd7ff) && C != 0x9 && C != 0xa && C != 0xd && (C < 0xe000 || C > 0xfffd) && (C < 0x10000 || C > 0x10ffff))
                {
                    // invalid char - nepripisuj
                }
                else
                {
                    outputString.Append(S[i]);
                }
            }

            // hotovo, vrat vystup
            return outputString.ToString();
        }

        /// <summary>
        /// Removes one space from each end only while both ends are spaces, so unmatched padding
        /// survives. For example, "  ab " becomes " ab", and " " or "  " become "".
        /// </summary>
        private static String SymetricTrimSpaces(String S)
        {
            if (string.IsNullOrEmpty(S)) return S;

            while (S.StartsWith(" ") && S.EndsWith(" "))
            {
                // A single space both starts and ends with " ", so length 1 is handled apart;
                // Substring(1, -1) would throw.
                if (S.Length <= 1) S = "";
                else S = S.Substring(1, S.Length - 2);
            }
            return S;
        }


        // rozdeli text na radky, orizne symetricke mezery a spoji je zadanym oddelovacem radku
        public static string ReturnSeparatorsMem(string value, string NewLine)
        {
            StringBuilder sb = new StringBuilder();

            int indexStart, indexEnd;
            char[] separators = new char[] { '\r', '\n' };

            // Holds the separator that ended the last non-empty segment; '\0' means none has been
            // seen yet.
            char lastSeparatorChar = '\0';

            // Text with no CR or LF is returned unchanged and is not trimmed.
            indexEnd = value.IndexOfAny(separators, 0);
            if (indexEnd >= 0)
            {
                // -1 means "before the start", so the first segment begins at index 0, and a
                // separator at index 0 gives an empty first line.
                indexStart = -1;
                while (indexEnd >= 0)
                {
                    // For adjacent separators, a repeat of the character that ended the last text
                    // segment counts as a blank line, while a different one (the LF of a CR LF
                    // pair) is dropped. Example: "a\r\n\r\nb" and "a\n\nb" both give "a", NewLine,
                    // NewLine, "b".
                    if (indexEnd == indexStart + 1 && indexStart != -1)
                    {
                        // prazdny radek v polozce - opakovany separator stejneho znaku znamena novy radek

                        if (value[indexEnd] == lastSeparatorChar)
                        {
                            // A null NewLine falls back to "\r\n", here and in the branch below.
                            sb.Append(NewLine ?? "\r\n");
                        }

                    }
                    else
                    {
                        string res = value.Substring(indexStart + 1, indexEnd - indexStart - 1);
                        res = SymetricTrimSpaces(res);
                        sb.Append(res);
                        sb.Append(NewLine ?? "\r\n");
                        // This is updated only after a text segment, so within a run of CR LF
                        // pairs the CR stays the character that marks a blank line.
                        lastSeparatorChar = value[indexEnd];
                    }

                    indexStart = indexEnd;
                    indexEnd = value.IndexOfAny(separators, indexStart + 1);
                }


                // The text after the last separator is added with no trailing NewLine, so input
                // ending in a separator ends with NewLine followed by an empty tail.
                string res2 = value.Substring(indexStart + 1, value.Length - indexStart - 1);
                res2 = SymetricTrimSpaces(res2);
                sb.Append(res2);


                return sb.ToString();
            }
            else return value;
        }

        // AsBool convert
        public static bool AsBool(string value)
        {
            // ToLower uses the current culture, and a null value throws here.
            string lower = value.ToLower();
            if (lower == "1" || lower == "yes" || lower == "ano" || lower == "true")
            {
                return true;
            }
            else if (lower == "0" || lower == "no" || lower == "ne" || lower == "false")
            {
                return false;
            }
            else
            {
                try
                {
                    // Text outside both word lists goes to Convert.ToBoolean, which still accepts
                    // "true" or "false" with surrounding whitespace. Anything unparsable returns
                    // false instead of throwing.
                    return Convert.ToBoolean(lower);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        // nacteni hodnoty sloupce, pokud column neexistuje, vraci null
        public static string GetColumnValue(CsvReader Reader, string ColumnName)
        {
            try
            {
                // An ArgumentException from the indexer, such as for an unknown column name,
                // becomes null, which keeps a missing column apart from an empty field.
                return (Reader[ColumnName]);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        // compares two apotential columns and returns if they have the same value
        public static bool CurrentValuesAreEqual(CsvReader Reader, string ColumnName1, string ColumnName2, bool IgnoreCase)
        {
            string v1 = GetColumnValue(Reader, ColumnName1);
            string v2 = GetColumnValue(Reader, ColumnName2);
            // Two missing columns count as equal and one missing column as unequal. Otherwise
            // String.Compare decides, culture-aware and optionally ignoring case.
            if (v1 == null || v2 == null)
            {
                if (v1 == null && v2 == null) return true;
                else return false;
            }
            else
                return String.Compare(v1, v2, IgnoreCase) == 0;
        }

        // shodnost adresy s dodaci adresou
        public static bool AddressesAreEqual(CsvReader Reader, bool IgnoreCase)
        {
            // The && chain stops at the first differing part. A part whose two columns are both
            // absent counts as matching, so a file with none of these columns reports equal
            // addresses.
            return (
            CurrentValuesAreEqual(Reader, "Address", "DeliveringAddress", IgnoreCase)
            && CurrentValuesAreEqual(Reader, "ZIP", "DeliveringZIP", IgnoreCase)
            && CurrentValuesAreEqual(Reader, "City", "DeliveringCity", IgnoreCase)
            && CurrentValuesAreEqual(Reader, "State", "DeliveringState", IgnoreCase)
            && CurrentValuesAreEqual(Reader, "Country", "DeliveringCountry", IgnoreCase));
        }

        // jsou neprazdne hodnoty dodaci adresy (i v jednom poli vraci true)
        public static bool DeliveryAddressIsNotEmpty(CsvReader Reader)
        {
            // One non-blank delivery field is enough to return true; absent columns count as
            // empty.
            if (FieldExistsAndIsNotEmpty(Reader, "DeliveringAddress") ||
            FieldExistsAndIsNotEmpty(Reader, "DeliveringZIP") ||
            FieldExistsAndIsNotEmpty(Reader, "DeliveringCity") ||
            FieldExistsAndIsNotEmpty(Reader, "DeliveringState") ||
            FieldExistsAndIsNotEmpty(Reader, "DeliveringCountry"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // pole existuje a neni v nem jenom prazdna hodnota
        public static bool FieldExistsAndIsNotEmpty(CsvReader Reader, string ColumnName)
        {
            // GetFieldIndex returns a negative index for an unknown column, which is checked here
            // instead of catching an exception from the indexer.
            int colIndex = Reader.GetFieldIndex(ColumnName);
            if (colIndex >= 0)
            {
                // A null field is treated as "", and whitespace-only values count as empty.
                return !string.IsNullOrEmpty((Reader[colIndex] ?? string.Empty).Trim());
            }
            else return false;
        }

        public static string ReadStringFromSqlReader(SqlDataReader Reader, int i)
        {
            // SQL NULL becomes a C# null; GetString would throw on it.
            if (Reader.IsDBNull(i)) return null;
            else return Reader.GetString(i);
        }

        public static int ReadInt32FromSqlReader(SqlDataReader Reader, int i, int DefaultValue)
        {
            // SQL NULL yields DefaultValue, so a caller cannot tell NULL from a stored value equal
            // to the default.
            if (Reader.IsDBNull(i)) return DefaultValue;
            else return Reader.GetInt32(i);
        }
    }
}
