/*
 * Small helpers for the exchange. They join paths, read text files in the windows-1250 code page,
 * decode escaped separators and parse yes/no tokens. They also recognise picture list files by
 * name or by the shape of their first line.
 */
namespace Quaretix.InShop.DataExchange
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    internal static class MyFunctions
    {
        /// <summary>
        /// An empty path is returned as is, so it never becomes a lone backslash; "C:\Data" becomes
        /// "C:\Data\".
        /// </summary>
        public static string AddBackSlash(string Path)
        {
            if (Path != "" && Path.EndsWith("\\") == false)
            {
                return Path + @"\";
            }
            else
            {
                return Path;
            }
        }

        /// <summary>
        /// Any read or encoding error gives an empty string, which the caller cannot tell apart
        /// from an empty file.
        /// </summary>
        public static string LoadTextFile(string filename)
        {
            string Text = "";
            try
            {
                using (StreamReader MySR = new StreamReader(filename, Encoding.GetEncoding("windows-1250")))
                {
                    Text = MySR.ReadToEnd();
                    MySR.Close();
                }
                return Text;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string ReturnSeparators(string value)
        {
            // Values without "&#00" skip the replacements; otherwise each of the four entities is
            // replaced, so "a&#0059b" becomes "a;b".
            if (value.Contains("&#00"))
            {
                return value.Replace("&#0009", "\t").Replace("&#0013", "\n").Replace("&#0044", ",").Replace("&#0059", ";");
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// The listed tokens are compared after lowering case, so "YES" gives true. Anything else
        /// goes through Convert.ToBoolean, which also accepts "true" or "false" with surrounding
        /// spaces, and every other value, such as "2", gives false.
        /// </summary>
        public static bool AsBool(string value)
        {
            string pom = value.ToLower();
            if (pom == "1" || pom == "yes" || pom == "ano" || pom == "true")
            {
                return true;
            }
            else if (pom == "0" || pom == "no" || pom == "ne" || pom == "false")
            {
                return false;
            }
            else
            {
                try
                {
                    return Convert.ToBoolean(pom);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static bool IsPictureFile(string PictureFile)
        {
            if (string.IsNullOrEmpty(PictureFile)) return false;
            // A path containing uploadpictures.txt qualifies on size alone, so any non-empty file
            // is accepted; any other file is judged by its first line only.
            if (PictureFile.ToLower().Contains("uploadpictures.txt"))
            {
                try
                {
                    FileInfo finfo = new FileInfo(PictureFile);
                    return (finfo.Length > 0);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    using (StreamReader sr = new StreamReader(PictureFile))
                    {
                        string FirstLine = sr.ReadLine();
                        return IsLineOfPictureFile(FirstLine);
                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        public static bool IsLineOfPictureFile(string Line)
        {
            if (string.IsNullOrEmpty(Line)) return false;
            // Example: "a.JPG;b;c" has three fields and a .jpg extension, so it passes; "a.jpg;b"
            // has two fields and fails, as does "a.txt;b;c".
            string[] clsFirstLine = Line.Split(';');
            if (clsFirstLine.Length == 3)
            {
                string FirstLineFirstCol = clsFirstLine[0];
                if (string.IsNullOrEmpty(FirstLineFirstCol)) return false;
                string FirstLineFirstColExt = Path.GetExtension(FirstLineFirstCol);
                switch (FirstLineFirstColExt.ToLower())
                {
                    case ".jpg": case ".jpeg": case ".gif": case ".png": case ".tga": case ".bmp":
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        public static string GetAbsolutePath(string FilePath, string RelatedPath)
        {
            // Example: "pics\list.txt" with "C:\Shop" gives "C:\Shop\pics\list.txt", while
            // "D:\list.txt" is returned unchanged.
            if (Path.IsPathRooted(FilePath)) return FilePath;
            return Path.Combine(RelatedPath, FilePath);
        }
    }
}
