/*
 * Helpers for filtering a DataTable by a row-filter expression, escaping text for a LIKE pattern,
 * reading a query-string value and stripping accent marks.
 */
using System;
using System.Text;
using System.Data;
using System.Web;

namespace Quaretix.InShop.Modules.WebAdmin
{
    public class HelperMethods
    {
        /// <summary>
        /// Returns a new table built from a view over the current rows that match the filter
        /// expression; a null table returns null.
        /// </summary>
        public static DataTable FilterDataTable(DataTable table, string filter)
        {
            if (table == null)
                return null;

            DataView view = new DataView(table);
            view.RowStateFilter = (DataViewRowState.CurrentRows | DataViewRowState.ModifiedCurrent | DataViewRowState.Added);
            view.RowFilter = filter;
            return view.ToTable();
        }

        /// <summary>
        /// Escapes text for a DataColumn LIKE expression: wildcard and bracket characters are
        /// wrapped in brackets and single quotes are doubled, so "50% O'K" becomes "50[%] O''K".
        /// </summary>
        public string EscapeLikeValue(string valueWithoutWildcards)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++)
            {
                char c = valueWithoutWildcards[i];
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append("[").Append(c).Append("]");
                else if (c == '\'')
                    sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The parameter must be present in the current request's query string.
        /// </summary>
        public static string GetObjectIDByParameter(string parameter)
        {
            return HttpContext.Current.Request.QueryString[parameter].ToString();
        }

        /// <summary>
        /// Decomposes the string to Unicode form D and drops the non-spacing marks, so "é" becomes
        /// "e".
        /// </summary>
        public string RemoveDiacritics(string s)
        {
            s = s.Normalize(System.Text.NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < s.Length; i++)
            {
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(s[i]) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    sb.Append(s[i]);
            }
            
            return sb.ToString();
        }

    }
}
