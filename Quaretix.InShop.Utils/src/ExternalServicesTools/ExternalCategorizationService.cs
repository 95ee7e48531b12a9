/*
 * Loads the definition of one external category service from an XML file that holds several
 * SERVICE elements, picking one by its name attribute without regard to case. The definition gives
 * the data URL, title, format, path separator and an optional column header, plus an optional
 * authentication request. It also carries a part that depends on the format: an XmlTreeDef for
 * XML, a JSONTreeDef for JSON, and for other formats a column list, with a sheet name for XLS or a
 * CsvDef for CSV. ExternalCategoryTree.LoadFromDataFile reads a downloaded file according to this
 * definition.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Utils.ExternalServicesTools
{
    public class ExternalCategorizationService
    {

        /// <summary>
        /// Describes what an authentication response holds: its format, and the field names listed
        /// under data/fields.
        /// </summary>
        public class AuthenticationResultDef
        {
            public string Format;
            public List<string> Fields;

            internal void LoadFromXml(XmlNode node)
            {
                Format = StaticFunctions.GetNodeValue(node, "format");
                // Fields stays null unless both the data element and its fields element exist.
                // Callers must therefore tell "not configured" (null) apart from an empty list.
                XmlNode fields_node = StaticFunctions.GetNode(node, "data");
                if (fields_node != null)
                {
                    XmlNode n = StaticFunctions.GetNodeEx(fields_node, "fields");
                    if (n != null)
                    {
                        Fields = new List<string>();
                        XmlNodeList nl = n.SelectNodes("field");
                        foreach (XmlNode fldN in nl)
                        {
                            string s = fldN.InnerText.Trim();
                            Fields.Add(s);
                        }
                    }
                }

            }
        }

        public class ServiceAuthentication
        {
            public bool Required = false;
            public string Method = "GET";
            public string Url = string.Empty;
            public List<String> Header = new List<String>();
            public string PostData = string.Empty;
            public AuthenticationResultDef Result = new AuthenticationResultDef();
            /// <summary>
            /// Keys ignore case, so element names that differ only in case count as the same key.
            /// </summary>
            public Dictionary<string, string> IdentData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            internal void LoadFromXml(XmlNode node)
            {
                // The false argument is the fallback, so authentication is optional unless the
                // element is present.
                Required = (bool)StaticFunctions.GetNodeValue(node, "required", typeof(bool), false);
                Method = StaticFunctions.GetNodeValue(node, "method");
                Url = StaticFunctions.GetNodeValue(node, "url");
                PostData = StaticFunctions.GetNodeValue(node, "postdata").Trim();
                XmlNode httpHeaders = StaticFunctions.GetNode(node, "header");
                if (httpHeaders != null)
                {
                    // Header lines are kept as raw trimmed strings, in document order, with no
                    // parsing into name and value.
                    XmlNodeList httpHeaderNode = httpHeaders.SelectNodes("field");
                    foreach (XmlNode fieldNode in httpHeaderNode)
                    {
                        string fieldValue = fieldNode.InnerText.Trim();
                        Header.Add(fieldValue);
                    }
                }
                XmlNode identData = StaticFunctions.GetNode(node, "identdata");
                if (identData != null)
                {
                    // Every child element of identdata becomes an entry keyed by its element name.
                    // Dictionary.Add throws on a repeated name, and under this comparer that
                    // includes names that differ only in case.
                    XmlNodeList identDataNodes = identData.SelectNodes("*");
                    foreach (XmlNode itemNode in identDataNodes)
                    {
                        string itemName = itemNode.Name;
                        string itemValue = itemNode.InnerText.Trim();
                        IdentData.Add(itemName, itemValue);
                    }
                }
                XmlNode result = StaticFunctions.GetNode(node, "result");
                if (result != null)
                {
                    // Result is filled in place, on the instance created when the field was
                    // initialized.
                    Result.LoadFromXml(result);
                }
            }
        }

        /// <summary>
        /// Url zdroje požadovaných dat
        /// </summary>
        public string Url;

        /// <summary>
        /// Zobrazovaný název směrníku
        /// </summary>
        public string Title;
        /// <summary>
        /// Požadovaný formát dat (CSV/TXT/XML/XLS/JSON)
        /// </summary>
        public string Format;
        /// <summary>
        /// Read as a nullable bool, so it can hold a third, unset state, unlike RequiresID.
        /// </summary>
        public bool? CategoryHasID;
        /// <summary>
        /// true pokud se mají v datech vyhledávat kategorie podle ID
        /// </summary>
        public bool RequiresID;
        /// <summary>
        /// Obsahuje informace o formátu xml dokumentu. Pouzito u formatu XML.
        /// </summary>
        public XmlTreeDef XmlDefinition;

        public JSONTreeDef JSONDefinition;

        /// <summary>
        /// Zero-based field positions for the XLS reader, parsed from a ';'-separated list. An
        /// entry that is not an integer becomes -1, and the reader leaves an empty slot for it.
        /// </summary>
        public Int32[] Columns;

        /// <summary>
        /// Stays null unless Format is CSV. The CSV loader reads its Encoding and other settings
        /// directly, so it expects this to be set for CSV sources.
        /// </summary>
        public CsvDef CsvDefinition = null;

        /// <summary>
        /// Stays null when the definition has no header element.
        /// </summary>
        public List<string> Header;

        /// <summary>
        /// When this is empty, the XLS reader uses the first sheet of the workbook and stores that
        /// sheet's name back here.
        /// </summary>
        public string XlsSheetName = "";
        /// <summary>
        /// Oddelovac urovni v ceste kategorie. Defaultni nastaveni je " / ".
        /// </summary>
        public string PathSeparator = " / ";



        /// <summary>
        /// Starts as a default instance with Required false. It is replaced only when the
        /// definition has an authentication element.
        /// </summary>
        public ServiceAuthentication Authentication = new ServiceAuthentication();
        /// <summary>
        /// Načte data určitého směrníku definovaného v daném souboru
        /// </summary>
        /// <param name="fileName">Souboreobsahujíc XML data definice směrníků</param>
        /// <param name="name">Název směrníku</param>
        public bool LoadFromXml(string fileName, string name)
        {
            // Only SERVICE elements directly under the root element are considered.
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNodeList nodes = doc.SelectNodes("/*/SERVICE");
            foreach (XmlNode node in nodes)
            {
                string nm = StaticFunctions.GetAttributeValue(node, "name");
                // Both names go through ToLower, so the match ignores case. The first matching
                // SERVICE is loaded and true is returned. False means no element matched, and the
                // fields are left unchanged.
                if (nm.ToLower() == name.ToLower())
                {
                    loadFromXml(node, name);
                    return true;
                }
            }
            return false;
        }

        private void loadFromXml(XmlNode node, string name)
        {
            Url = StaticFunctions.GetNodeValue(node, "url");
            // For a few known service names, an empty url falls back to a built-in address. Other
            // names keep whatever GetNodeValue returned.
            if (string.IsNullOrEmpty(Url))
            {
                switch (name.ToUpper())
                {
                    case "HEUREKA":
                    case "HEUREKACZ":
                    case "HEUREKA.CZ":
                        Url = "http://www.heureka.cz/direct/xml-export/shops/heureka-sekce.xml";
                        break;
                    case "GOOGLE":
                    case "GOOGLECZ":
                    case "GOOGLE.CZ":
                        Url = "http://www.google.com/basepages/producttype/taxonomy-with-ids.cs-CZ.txt";
                        break;
                }
            }
            Title = StaticFunctions.GetNodeValue(node, "title");
            Format = StaticFunctions.GetNodeValue(node, "format");
            if (string.IsNullOrEmpty(Format))
            {
                // Without an explicit format, the URL's file extension decides. Format is then
                // upper-cased, so the comparisons below match regardless of how the definition
                // wrote it.
                Format = getFormat(Url);
            }
            if (!string.IsNullOrEmpty(Format))
                Format = Format.ToUpper();
            CategoryHasID = (bool?)StaticFunctions.GetNodeValue(node, "categoryhasid", typeof(bool?));
            RequiresID = (bool)StaticFunctions.GetNodeValue(node, "requiresid", typeof(bool));
            // The current value, " / ", is passed as the fallback, so it is kept when the element
            // is missing.
            PathSeparator = (string)StaticFunctions.GetNodeValue(node, "pathseparator", typeof(string), PathSeparator);
            XmlNode header = StaticFunctions.GetNode(node, "header");
            if (header != null)
            {
                Header = new List<string>();
                XmlNodeList nds = header.SelectNodes("field");
                foreach (XmlNode fld in nds)
                {
                    string name_of_column = fld.InnerText.Trim();
                    Header.Add(name_of_column);
                }
            }

            XmlNode auth = StaticFunctions.GetNode(node, "authentication");
            if (auth != null)
            {
                Authentication = new ServiceAuthentication();
                Authentication.LoadFromXml(auth);
            }
            if (Format == "XML")
            {
                XmlDefinition = new XmlTreeDef();
                XmlNode defNode = node.SelectSingleNode("xmldef");
                if (defNode != null)
                    XmlDefinition.LoadFromXml(defNode);
                else
                {
                    if (name.ToUpper() == "HEUREKA")
                    { }
                }
            }

            else if (Format == "JSON")
            {
                JSONDefinition = new JSONTreeDef();
                XmlNode defNode = node.SelectSingleNode("jsondef");
                if (defNode != null)
                    JSONDefinition.LoadFromXml(defNode);

            }
            else
            {
                XmlNode columns = node.SelectSingleNode("columns");
                if (columns != null)
                {
                    // Example: "0;x;2" gives Columns {0, -1, 2}. Every format other than XML and
                    // JSON reads this list, whether or not it uses it.
                    string[] intColls = columns.InnerText.Trim().Split(new char[] { ';' });
                    Columns = new Int32[intColls.Length];
                    for (int i = 0; i < intColls.Length; i++)
                    {
                        int it;
                        if (int.TryParse(intColls[i], out it))
                            Columns[i] = it;
                        else
                            Columns[i] = -1;
                    }
                }
                if (Format.ToUpper() == "XLS")
                {
                    // When the xlssheetname element is missing, a built-in default sheet name is
                    // used here rather than the empty value that would trigger picking the first
                    // sheet.
                    XlsSheetName = (StaticFunctions.GetNodeValue(node, "xlssheetname", typeof(System.String), "Kategorie Zboží.cz")) as string;

                }
                else
                if (Format.ToUpper() == "CSV")
                {
                    // CsvDef keeps its own defaults wherever csvdef or any of its children is
                    // missing.
                    CsvDefinition = new CsvDef();
                    XmlNode csvdef = node.SelectSingleNode("csvdef");
                    if (csvdef != null) CsvDefinition.LoadFromXml(csvdef);
                }
            }
        }

        /// <summary>
        /// Example: "categories.txt" gives ".txt", then "txt", then "TXT". A URL with no extension
        /// gives an empty string.
        /// </summary>
        private static string getFormat(string url)
        {
            string sFExt = System.IO.Path.GetExtension(url);
            if (sFExt.StartsWith(".")) sFExt = sFExt.Substring(1);
            sFExt = sFExt.ToUpper();
            return sFExt;
        }
    }
}
