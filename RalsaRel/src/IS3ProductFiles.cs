/*
 * Maps product file and link rows to target codes and paths. The columns AsUrl, InMainFrame,
 * Target, Picture, Url and FileType are read from Conversion.ActualRow rather than from the passed
 * value. Local files are resolved through Conversion.PicturesLocation, relative to a directory two
 * levels above the source data directory. Only files that exist are returned, as full paths.
 */
using System;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.DatabaseLayer;
using System.IO;

namespace RalsaRel
{
    public class IS3ProductFiles : CsvTransformObject
    {
        public IS3ProductFiles(Conversions_Base conversion) : base(conversion)
        {
        }

        public string GetReferenceType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;

            int AsURL = 0;
            // A missing or non-numeric AsUrl parses as 0 and yields the fixed-link code "2"; any
            // other number yields "8".
            int.TryParse(Conversion.ActualRow["AsUrl"], out AsURL);

            return AsURL == 0 ? "2" : "8"; // rychly odkaz 8 - bezp.odkaz 4 - odkaz = pro URL je hodnota 8  pro pevny odkaz 2      
        }

        public string GetWindowType(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            int InMainFrame = 0;
            int.TryParse(Conversion.ActualRow["InMainFrame"], out InMainFrame);

            // A non-empty Target takes precedence over InMainFrame. Otherwise an InMainFrame of 0
            // or an unparsable value gives "2", and any other number gives "1".
            if (!string.IsNullOrEmpty(Conversion.ActualRow["Target"])) return "3";
            else if (InMainFrame == 0) return "2";
            else return "1";
        }

        public string GetIcon(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            // FileInfo.FullName turns the ".." segments into an absolute path.
            string PictureDir = Conversion.Context.SourceDataDir + "\\..\\..";
            string Picture = Conversion.ActualRow["Picture"];

            if (!string.IsNullOrEmpty(Picture))
            {
                if (Conversion.PicturesLocation.ContainsPathForPicture(Picture))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(System.IO.Path.Combine(PictureDir, Conversion.PicturesLocation[Picture].ToString()));
                    if (fi.Exists) return fi.FullName;
                }
            }
            // This is the fallback when no picture is set or its file is missing; for example,
            // FileType "pdf" gives "Layout\Img\FileIcons\pdf.png".
            return "Layout\\Img\\FileIcons\\" + Conversion.ActualRow["FileType"] + ".png";

        }

        public string GetURLAddress(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string PictureDir = Conversion.Context.SourceDataDir + "\\..\\..";
            int AsURL = 0;
            string Url = Conversion.ActualRow["Url"];
            int.TryParse(Conversion.ActualRow["AsUrl"], out AsURL);

            // Only an AsUrl of exactly 1 returns the raw Url. For 0, unparsable or other numbers,
            // Url is treated as a picture key, and the result is the existing file's full path or
            // "".
            if (AsURL == 1)
                return Url;
            else
            {
                if (Conversion.PicturesLocation.ContainsPathForPicture(Url))
                {
                    FileInfo fi = new FileInfo(Path.Combine(PictureDir, Conversion.PicturesLocation[Url].ToString()));
                    if (fi.Exists) return fi.FullName;
                }
                return string.Empty;
            }
        }

        public string GetFileList(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            ignored = false;
            string PictureDir = Conversion.Context.SourceDataDir + "\\..\\..";
            int AsURL = 0;
            string Url = Conversion.ActualRow["Url"];
            int.TryParse(Conversion.ActualRow["AsUrl"], out AsURL);

            // Resolves the same way as GetURLAddress except that AsUrl 1 gives "", so for any
            // other value both methods return the same path.
            if (AsURL == 1)
                return string.Empty;
            else
            {
                if (Conversion.PicturesLocation.ContainsPathForPicture(Url))
                {
                    FileInfo fi = new FileInfo(Path.Combine(PictureDir, Conversion.PicturesLocation[Url].ToString()));
                    if (fi.Exists) return fi.FullName;
                }
                return string.Empty;
            }
        }
    }
}
