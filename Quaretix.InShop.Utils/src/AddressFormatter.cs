/*
 * Builds one string from a template whose bracketed and unbracketed parts are separate fields,
 * each filled by string.Format with the same args. Fields marked '!' or '?' appear only beside
 * non-empty neighbours, and line breaks end as CR LF.
 */
using System;
using System.Linq;
using System.Text;

namespace Quaretix.InShop.Utils {
  public class AddressFormatter {
    public static string Format(string Format, object[] args) {
        StringBuilder sb = new StringBuilder();
        string[] fields = Format.Split(new char[] { ']', '[' }, StringSplitOptions.RemoveEmptyEntries);
        string[] parsed = new string[fields.Length];
        for (int i = 0; i < fields.Length; i++) {         
            parsed[i] = string.Format(fields[i], args);
        }
        for (int i = 0; i < parsed.Length; i++) {
            if (parsed[i].Length > 0) {
                if (parsed[i][0] == '!') {
                    // '!' text is kept only before a non-empty single-line field, and '?' text
                    // only between two non-empty fields: "{0}[?, ]{1}" with "A" and "" gives "A".
                    if (i + 1 < parsed.Length && !string.IsNullOrEmpty(parsed[i + 1]) && parsed[i + 1].IndexOf("\n") == -1)
                        sb.Append(parsed[i].Substring(1));
                } else if (parsed[i][0] == '?') {
                    if (i + 1 < parsed.Length && !string.IsNullOrEmpty(parsed[i + 1]) && i - 1 >= 0 && !string.IsNullOrEmpty(parsed[i - 1]))
                        sb.Append(parsed[i].Substring(1));
                } else {
                    sb.Append(parsed[i]);
                }
            }
        }
        return sb.ToString().Replace("\r", string.Empty).Replace("\n", "\r\n");

    }
  }
}
