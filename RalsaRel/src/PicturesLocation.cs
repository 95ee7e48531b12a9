/*
 * Builds a lookup from picture file name to the full path listed in a picture list file. The list
 * is the custom CSV file when the import is not from Inshop3 and that name is set; otherwise it is
 * UploadPictures.txt in the parent of the source data directory. ArePictures starts as whether
 * that file exists, and other code can switch it off.
 */
using System;
using System.Text;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Collections.Generic;
namespace RalsaRel
{
    public class PicturesLocation
    {
        private Dictionary<string, string> _picturesLocation;
        private bool _arePictures;

        public PicturesLocation(bool importFromInshop3, string sourceDataDir, string csvImportPictureFile)
        {
            string fileName;
            if (!importFromInshop3 && !string.IsNullOrEmpty(csvImportPictureFile)) fileName = csvImportPictureFile;
            else fileName = Path.Combine(sourceDataDir, @"..\UploadPictures.txt");

            this._arePictures = File.Exists(fileName);
            _picturesLocation = LoadPicturesToTable(fileName, false, ';', '"', QuoteHandlingMethod.RequireQuotes, '\\', '#', true);
        }

        public string this[string name]
        {
            // Returns null for unknown names instead of throwing.
            get { return _picturesLocation.ContainsKey(name) ? _picturesLocation[name] : null; }
        }

        public bool ArePictures
        {
            get { return _arePictures; }
            set { _arePictures = value; }
        }
        public bool ContainsPathForPicture(string picture)
        {
            return this._picturesLocation.ContainsKey(picture);
        }
        /// <summary>
        /// Reads the first column of each record, with no header row, in code page 1250. The key is
        /// the file-name part of the path, and the first path listed for a name wins. Example:
        /// "C:\pics\a.jpg" is stored under "a.jpg". A missing file gives an empty map.
        /// </summary>
        private Dictionary<string, string> LoadPicturesToTable(string pictFileName, bool hasHeaders, char delimiter, char quote, QuoteHandlingMethod quote_handling, char escape, char comment, bool trim_spaces)
        {
            Dictionary<string, string> _picturesLocation = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(pictFileName) || !File.Exists(pictFileName)) return _picturesLocation;
            using (StreamReader sr = new StreamReader(pictFileName, Encoding.GetEncoding(1250)))
            using (CsvReader lumenreader = new CsvReader(sr, hasHeaders, delimiter, quote, quote_handling, escape, comment, trim_spaces))
            {
                lumenreader.SupportsMultiline = false;
                while (lumenreader.ReadNextRecord())
                {
                    String tpom = lumenreader[0].ToString();
                    String pom = Path.GetFileName(tpom);
                    if (!_picturesLocation.ContainsKey(pom)) _picturesLocation.Add(pom, tpom);
                }
            }
            return _picturesLocation;
        }
    }
}
