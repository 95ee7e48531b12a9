/*
 * File and directory helpers plus a small CSV splitter. Clear deletes the files directly in a
 * directory, removing the read-only flag first, and lets errors propagate. TryClear and TryDelete
 * swallow errors instead. SplitCSV walks a line field by field with NextCommaPos, which skips
 * commas inside quoted fields and treats doubled quotes as literal quotes.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Utils
{
    public static class ExtensionMethods
    {
        #region Directory

        public static void Clear(this string path)
        {
            Clear(new System.IO.DirectoryInfo(path));
        }

        /// <summary>
        /// GetFiles without options lists only top-level files, so subdirectories and their
        /// contents stay.
        /// </summary>
        public static void Clear(this System.IO.DirectoryInfo directory)
        {
            foreach (System.IO.FileInfo file in directory.GetFiles())
            {
                string sFile = file.FullName;

                // A read-only file would make Delete throw, so that flag is cleared first.
                if ((System.IO.File.GetAttributes(sFile) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly) System.IO.File.SetAttributes(sFile, System.IO.File.GetAttributes(sFile) & ~System.IO.FileAttributes.ReadOnly);
                file.Delete();
            }
        }

        public static void Clear(this System.IO.DirectoryInfo directory, string searchPattern)
        {
            foreach (System.IO.FileInfo file in directory.GetFiles(searchPattern))
            {
                string sFile = file.FullName;

                if ((System.IO.File.GetAttributes(sFile) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly) System.IO.File.SetAttributes(sFile, System.IO.File.GetAttributes(sFile) & ~System.IO.FileAttributes.ReadOnly);
                file.Delete();
            }
        }
        /// <summary>
        /// Any error is swallowed, so a missing directory or undeletable files simply leave things
        /// as they are.
        /// </summary>
        public static void TryClear(this string path)
        {
            try
            {
                TryClear(new System.IO.DirectoryInfo(path));
            }
            catch { }
        }

        /// <summary>
        /// Declared without this, so it is called as a plain static method. Files go through
        /// TryDelete, which does not clear read-only flags, so such files may remain.
        /// </summary>
        public static void TryClear(System.IO.DirectoryInfo directory)
        {
            try
            {
                foreach (System.IO.FileInfo file in directory.GetFiles())
                {
                    string sFile = file.FullName;

                    TryDelete(sFile);
                }
            }
            catch { }
        }

        public static void TryClear(System.IO.DirectoryInfo directory, string searchPattern)
        {
            try
            {
                foreach (System.IO.FileInfo file in directory.GetFiles(searchPattern))
                {
                    string sFile = file.FullName;

                    TryDelete(sFile);
                }
            }
            catch { }
        }
        #endregion

        #region File
        public static void TryDelete(this string path)
        {
            bool result;
            TryDelete(path, out result);
        }

        /// <summary>
        /// result is true whenever File.Delete returns, which includes a path that does not exist,
        /// and false when it throws.
        /// </summary>
        public static void TryDelete(string path, out bool result)
        {
            try
            {
                System.IO.File.Delete(path);
                result = true;
            }
            catch
            {
                result = false;
            }
        }
        #endregion

        #region Csv process

        /// zhleda cislo prvniho vyskytu znaku oddelovace ve formatu csv
        public static int NextCommaPos(string value, int startPos)
        {
            // Returns the index of the comma that ends the field starting at startPos, or -1 if
            // the field runs to the end. Example: for "a""b",c (with the field wrapped in quotes),
            // the quote at 2 is followed by another, so scanning resumes at 3. The quote at 5
            // closes the field, and the comma at 6 is returned.
            if (startPos >= value.Length) return -1;
            if (value[startPos] == '"')
            { 	// ve formatu csv for "aa"" musi mit dve uvozovky
                while (true)
                {
                    int nextStartChar = value.IndexOf('"', startPos + 1);
                    if (nextStartChar > 0 && nextStartChar < value.Length - 1)
                    {
                        if (value[nextStartChar + 1] != '"')
                        {
                            startPos = nextStartChar;
                            break;
                        }
                        else
                        {
                            startPos = nextStartChar + 1;
                        }
                    }
                    else
                    {
                        startPos = nextStartChar;
                        break;
                    }
                }
                // A closing quote that is last in the string, or not followed by a comma, yields
                // -1, and the caller takes the rest of the line as one field.
                if (startPos + 1 < value.Length && value[startPos + 1] == ',')
                    return startPos + 1;
                else return -1;
            }
            else
                return value.IndexOf(',', startPos);
        }

        /// <summary>
        /// Null or empty input gives an empty list. Example: a,"b,c" yields a and b,c. A trailing
        /// comma, as in a, yields a and an empty string.
        /// </summary>
        public static List<string> SplitCSV(this string value)
        {
            List<string> res = new List<string>();

            if (!String.IsNullOrEmpty(value))
            {
                int iPos = 0;
                int iLastPos = -1;
                int iCommaPos = NextCommaPos(value, iPos);

                do
                {
                    int iLen;
                    if (iCommaPos >= 0)
                        iLen = iCommaPos - iLastPos - 1;
                    else
                        iLen = value.Length - iLastPos - 1;

                    string s = value.Substring(iLastPos + 1, iLen);
                    // Only fields that both start and end with a quote are unwrapped, and their
                    // doubled quotes are collapsed to one.
                    if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                        s = s.Substring(1, s.Length - 2).Replace("\"\"", "\"");

                    res.Add(s);
                    iLastPos = iCommaPos;
                    if (iCommaPos < 0)
                        break;
                    iPos = iCommaPos + 1;
                    iCommaPos = NextCommaPos(value, iPos);
                } while (true);
            }

            return res;
        }
        #endregion
    }
}
