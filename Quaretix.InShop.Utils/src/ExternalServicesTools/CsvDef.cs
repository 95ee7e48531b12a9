/*
 * Holds the settings used to read a category list from a CSV file: the text encoding, whether the
 * first record is a header, the field delimiter, and a column name or a zero-based column index
 * for each of id, name and path. LoadFromXml changes a default only when the matching child
 * element is present.
 */
using System;
using System.Text;
using System.Xml;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class CsvDef
    {

        public void LoadFromXml(XmlNode rootNode)
        {
            XmlNode hH = rootNode.SelectSingleNode("hasheader");
            if (hH != null)
            {
                HasHeader = StaticFunctions.BoolFromString(hH.InnerText.Trim());
            }
            XmlNode delim = rootNode.SelectSingleNode("delimiter");
            // Only the first character of the trimmed text is kept, so ";;" gives ';'. A delimiter
            // made only of whitespace, such as a tab, trims to empty and leaves the default in
            // place.
            if (delim != null && !string.IsNullOrEmpty(delim.InnerText.Trim()))
                Delimiter = delim.InnerText.Trim()[0];
            idColName = StaticFunctions.GetNodeValue(rootNode, "idcolname");
            nameColName = StaticFunctions.GetNodeValue(rootNode, "namecolname");
            pathColName = StaticFunctions.GetNodeValue(rootNode, "pathcolname");
            idColIndex = (int)StaticFunctions.ConvertToInt(StaticFunctions.GetNodeValue(rootNode, "idcolindex"), idColIndex);
            nameColIndex = (int)StaticFunctions.ConvertToInt(StaticFunctions.GetNodeValue(rootNode, "namecolindex"), nameColIndex);
            pathColIndex = (int)StaticFunctions.ConvertToInt(StaticFunctions.GetNodeValue(rootNode, "pathcolindex"), pathColIndex);
            string encds = StaticFunctions.GetNodeValue(rootNode, "encoding");
            if (!string.IsNullOrEmpty(encds))
            {
                int cp;
                // A purely numeric value is taken as a code page number and anything else as an
                // encoding name such as utf-8. GetEncoding throws for either if it does not know
                // the value.
                if (int.TryParse(encds, out cp))
                {
                    Encoding = System.Text.Encoding.GetEncoding(cp);
                }
                else
                    Encoding = System.Text.Encoding.GetEncoding(encds);
            }
        }

        public System.Text.Encoding Encoding = System.Text.Encoding.GetEncoding(1250);
        public bool HasHeader = true;
        public Char Delimiter = ';';

        public string idColName = "";
        public string nameColName = "";
        public string pathColName = "";
        /// <summary>
        /// The CSV loader prefers a non-empty column name over these indices. Only the id index
        /// treats -1 as having no column, and in that case each row gets a new GUID.
        /// </summary>
        public Int32 idColIndex = 0;
        public Int32 nameColIndex = 1;
        public Int32 pathColIndex = 2;
    }
}
