/*
 * Static helpers for loose conversions that turn paths, files, objects and HTML into strings,
 * booleans or integers. On null, empty or unparsable input they fall back to an empty string,
 * false or a given default instead of throwing. The methods are independent of one another, apart
 * from overloads that delegate to their fuller versions.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Quaretix.InShop.Misc.Utils
{
    public static class Functions
    {
        /// <summary>
        /// Func appends back slash if needed
        /// </summary>
        /// <param name="Path">Original path</param>
        public static string AddBackSlash(string Path)
        {
            // An empty path is returned unchanged rather than becoming "\\", while "C:\\Temp"
            // gives "C:\\Temp\\".
            if (Path != "" && !Path.EndsWith("\\"))
            {
                return Path + "\\";
            }
            return Path;
        }

        public static string LoadTextFile(string filename)
        {
            // Defaults to code page 1250 when no encoding is given.
            return LoadTextFile(filename, Encoding.GetEncoding(1250));
        }

        public static string LoadTextFile(string filename, Encoding encoding)
        {
            string s = "";

            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(filename, encoding))
                {
                    s = reader.ReadToEnd();
                    reader.Close();
                }
                return s;
            }
            catch (Exception)
            {
                // Any read failure, such as a missing file, yields "", the same result as an empty
                // file.
                return "";
            }
        }

        public static string ReturnSeparators(string value)
        {
            // Only values holding the "&#00" marker are rewritten; for example "a&#0044b" becomes
            // "a,b".
            if (value.Contains("&#00"))
            {
                return value.Replace("&#0009", "\t").Replace("&#0013", "\n").Replace("&#0044", ",").Replace("&#0059", ";");
            }
            else
            {
                return value;
            }
        }

        public static bool AsBool(object value)
        {
            if (value == null)
                return false;
            String s = value.ToString().ToLower();
            // Comparison is on the lowercased text, so "Ano" or "TRUE" give true. Anything
            // unrecognised, such as "maybe", falls through to Convert.ToBoolean, which throws, so
            // the result is false.
            if (s == "1" || s == "yes" || s == "ano" || s == "true")
                return true;
            if (s == "0" || s == "no" || s == "ne" || s == "false" || s == "")
                return false;

            try
            {
                return Convert.ToBoolean(s);
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static bool AsBoolDef(object value, bool defValue)
        {
            if (value == null)
                return defValue;
            String s = value.ToString().ToLower();
            // Only null or empty input returns defValue; unrecognised text such as "maybe" still
            // gives false.
            if (s == "")
                return defValue;
            if (s == "1" || s == "yes" || s == "ano" || s == "true")
                return true;
            if (s == "0" || s == "no" || s == "ne" || s == "false" || s == "")
                return false;

            try
            {
                return Convert.ToBoolean(s);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int AsIntegerDef(object value, int defValue)
        {
            if (value == null)
                return defValue;
            // A boxed int is returned directly. Other values go through Convert.ToInt32, so "42"
            // gives 42, while "abc" or an overflowing value gives defValue.
            if (value.GetType() == typeof(int))
                return Convert.ToInt32(value);
            String s = value.ToString().ToLower();
            if (s == "")
                return defValue;

            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        public static string StrToSql(string value)
        {
            if (value == null)
                return "";
            // Doubles each single quote, so "O'Brien" becomes "O''Brien"; null gives an empty
            // string.
            return value.Replace("'", "''");
        }

        public static string AsString(object value, string defValue)
        {
            if (value == null)
                return defValue;
            return value.ToString();
        }

        public static string AsString(object value)
        {
            return AsString(value, "");
        }

        public static string HtmlToStr(string html)
        {
            string s = html;
            // The body's inner content is taken from just after the '>' that closes the opening
            // body tag up to "</body>"; without a body tag the whole input is kept.
            int i1 = s.IndexOf("<body", StringComparison.InvariantCultureIgnoreCase);
            if (i1 > -1)
            {
                i1 = s.IndexOf('>', i1 + 1);
                int i2 = s.IndexOf("</body>", i1 + 1, StringComparison.InvariantCultureIgnoreCase);
                if (i2 > 0)
                {
                    s = s.Substring(i1 + 1, i2 - i1 - 1);

                }
            }
            // Only bare lowercase p, div and span tags are handled: opening tags are dropped and
            // closing tags become line breaks, so "<p>Hi</p>" becomes "Hi\n". Tags with attributes
            // stay as they are.
            s = s.Replace("<p>", "");
            s = s.Replace("</p>", "\n");
            s = s.Replace("<div>", "");
            s = s.Replace("</div>", "\n");
            s = s.Replace("<span>", "");
            s = s.Replace("</span>", "\n");
            return s;
        }



    }
}
