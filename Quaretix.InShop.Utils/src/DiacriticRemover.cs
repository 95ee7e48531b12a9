/*
 * Turns text into identifiers. RemoveDiacritic swaps each accented letter for its base letter,
 * matched by position in two parallel strings. NormalizeToStringIdentifier builds on it: it
 * replaces every other character with an underscore, trims and collapses the underscores, then
 * capitalises each word.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quaretix.InShop.Utils
{
    public class DiacriticRemover
    {
        public static string RemoveDiacritic(string str)
        {
            StringBuilder sb = new StringBuilder(str.Length);
            int index;
            foreach (char ch in str)
            {
                // The two strings are aligned character by character, so an index found here picks
                // the base letter at the same index below; for example 'č' at index 2 maps to 'c'.
                // Characters not listed are kept as they are.
                index = "áäčďéěíĺľňóôőöŕšťúůűüýřžÁÄČĎÉĚÍĹĽŇÓÔŐÖŔŠŤÚŮŰÜÝŘŽ"
                          .IndexOf(ch);
                sb.Append(index > -1
                              ? 
                "aacdeeillnoooorstuuuuyrzAACDEEILLNOOOORSTUUUUYRZ"
                                [index]
                              : ch);
            }
            return sb.ToString();
        }


        public static string NormalizeToStringIdentifier(string id)
        {
            string s = RemoveDiacritic(id).Trim();
            string allowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
                if (allowedChars.IndexOf(c) == -1)
                    sb.Append('_');
                else
                    sb.Append(c);
            s = sb.ToString();
            while (s.StartsWith("_"))
                s = s.Remove(0, 1);
            while (s.EndsWith("_"))
                s = s.Remove(s.Length-1, 1);
            while (s.IndexOf("__") > -1)
                s = s.Replace("__", "_");

            // convert to first camel case
            sb = new StringBuilder();
            bool uch = true;
            for (int i = 0; i <= s.Length - 1; i++)
            {
                if (s[i] == ' ')
                {
                    uch = true;
                    continue;
                }
                if (s[i] == '_')
                {
                    uch = true;
                    sb.Append(s[i]);
                    continue;
                }
                // uch is true at the start and after each underscore, so "abc_def" comes out as
                // "Abc_Def"; every other letter keeps its case.
                sb.Append(uch ? Char.ToUpper(s[i]) : s[i]);
                uch = false;
            }
            return sb.ToString();

        }
    }
}
