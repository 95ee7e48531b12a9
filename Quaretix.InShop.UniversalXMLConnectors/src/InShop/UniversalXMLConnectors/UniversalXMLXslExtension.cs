/*
 * Extends the data-connector XSL extension with helpers that the universal XML transforms call:
 * price conversion, store-amount text handling, parsing JSON and HTML into XPath data, name
 * cleanup, and reads and writes against the relation database. The database engine, the transfer
 * language ID and its code are resolved lazily on first use and cached in fields. They therefore
 * depend on the preference wrapper loaded by the constructor and on RelationDatabase being
 * available. Most database helpers return an empty string or false when there is no engine.
 * LastImportExchange instead throws, unless the entity name set through EntitesName is
 * "Conversion".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.UniversalXMLConnectors.Utils;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Log;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Quaretix.InShop.Utils.JSON;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    public class UniversalXMLXslExtension : DataConnectorXslExtension
    {
        #region Private fields

        /// <summary>
        /// Connector preferences, read once in the constructor and used by the language and
        /// category helpers.
        /// </summary>
        private UniversalXMLPreferenceWraper preferenceWraper = null;

        #endregion

        #region Constructors

        public UniversalXMLXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            preferenceWraper = (UniversalXMLPreferenceWraper)base.Configuration.GetPreferenceWraper<UniversalXMLPreferenceWraper>();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Entity name that LastImportExchange checks when no database engine is available.
        /// </summary>
        public string EntitesName
        {
            get
            {
                return _EntitesName;
            }
            set
            {
                _EntitesName = value;
            }
        }

    #endregion Public Properties

        #region Private fields

        private List<string> processesLevelsPath = new List<string>();
        private string _EntitesName = null;

        /// <summary>
        /// Zero means the language has not been resolved yet; DBTransferLangueID fills it in.
        /// </summary>
        private int _DBTransferLangueID = 0;
        private string _DBTransferLanguageCode = string.Empty;
        private DBEngine _DBEngine = null;

        /// <summary>
        /// Fetched from RelationDatabase on first access and cached. It stays null, and is fetched
        /// again on each access, while RelationDatabase is null or returns something that is not a
        /// DBEngine.
        /// </summary>
        private DBEngine DBTransferEngine
        {
            get
            {
                if (_DBEngine == null)
                    if (RelationDatabase != null)
                        _DBEngine = RelationDatabase.GetDBEngine() as DBEngine;
                return _DBEngine;
            }
        }
        
        /// <summary>
        /// Uses the language chosen in preferences when ImportWithSelectedLanguague is set, and the
        /// database default otherwise. Because zero marks "unresolved", a result of zero is looked
        /// up again on the next access.
        /// </summary>
        private int DBTransferLangueID
        {
            get
            {
                if (_DBTransferLangueID == 0)
                {
                    if (preferenceWraper.ImportWithSelectedLanguague)
                    {
                        _DBTransferLangueID = preferenceWraper.ImportWithSelectedLanguagueID;
                    }
                    else
                    {
                        if (DBTransferEngine != null)
                        {
                            _DBTransferLangueID = ReadDefaultLanguageIDFromDB(DBTransferEngine);
                        }
                    }
                }
                return _DBTransferLangueID;
            }
        }

        /// <summary>
        /// Reads the code for the resolved language ID once and caches it; an empty result is read
        /// again on later accesses.
        /// </summary>
        public string DBTransferLanguageCode
        {
            get
            {
                if (string.IsNullOrEmpty(_DBTransferLanguageCode))
                {
                    if (DBTransferEngine != null)
                    {
                        _DBTransferLanguageCode = ReadDefaultLanguageCodeFromDB(DBTransferEngine, DBTransferLangueID);
                    }
                }
                return _DBTransferLanguageCode;
            }
        }

        #endregion Private fields

        #region Publics Methods

       #region ===[ Quaretix.ValleTra.UniversalXMLConnectors.UniversalXMLXslExtension ]=============================================================

        #region Param access methods

        /// <summary>
        /// Gives the transform the language code resolved by DBTransferLanguageCode.
        /// </summary>
        public string TransferLanguageCode()
        {
            return DBTransferLanguageCode;
        }        
        #endregion Param access methods

        #region Categories

        /// <summary>
        /// Exposes the UseTreeAsDepartment preference to the transform.
        /// </summary>
        public bool GetUseTreeAsDepartment()
        {
            return preferenceWraper.UseTreeAsDepartment;
        }

        public string NewLevelParentLevel()
        {
            return preferenceWraper.NewLevelParentLevel;
        }

        #endregion Categories

        #region Products

        /// <summary>
        /// Multiplies and rounds to three decimals. For coefficient 1.5 and price 2.3333, the
        /// product 3.49995 becomes 3499.95, rounds to 3500 and returns 3.5. A NaN product returns
        /// 0.
        /// </summary>
        public double CalculateToHomeUnit(double coefficient, double price)
        {
            double dres = (coefficient * price);
            if (!double.IsNaN(dres))
                dres = Math.Round(dres * 1000) / 1000; 
            if (!double.IsNaN(dres))
                return dres;
            else
                return 0d;
        }

        /// <summary>
        /// When condition is false, the price is returned unchanged and unrounded.
        /// </summary>
        public double ConditionCalculateToHomeUnit(bool condition, double coefficient, double price)
        {
            if (condition)
                return CalculateToHomeUnit(coefficient, price);
            else
                return price;
        }

        #endregion Products

        /// <summary>
        /// Returns the 32 hexadecimal digits of a new GUID, with the dashes of the default format
        /// removed.
        /// </summary>
        public string NewGuid()
        {
            return Guid.NewGuid().ToString().Replace("-", "");
        }

        /// <summary>
        /// Null or empty text means no VAT. Text that base.GetBoolean cannot interpret is logged
        /// and also treated as no VAT.
        /// </summary>
        public bool WithVat(string withVat)
        {
            if (string.IsNullOrEmpty(withVat)) return false;       // false = NoVat
            try
            {
                return base.GetBoolean(withVat);
            }
            catch(Exception ex)
            {
                LogInfoMessage(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// True only for the four OnlyChange modes, with or without files and mirror.
        /// </summary>
        public bool IsChangeExchangeMode()
        {
            if ((Mode == Mode.OnlyChange) ||
                (Mode == Mode.OnlyChangeWithFiles) ||
                (Mode == Mode.OnlyChangeMirror) ||
                (Mode == Mode.OnlyChangeWithFilesMirror))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads the stored moment without recording a new Temp time.
        /// </summary>
        public string LastImportExchangeOnlyRead(string entityName)
        {
            return LastImportExchange(entityName, true);
        }

        public string LastImportExchange(string entityName)
        {
            return LastImportExchange(entityName, false);
        }
          
        /// <summary>
        /// Unless onlyReadDateTime is set, first records the current time under the key entityName
        /// plus "Temp". It then returns the moment stored under entityName itself, formatted as
        /// yyyy-MM-ddTHH:mm:ss. The two keys differ, so the write does not change the value
        /// returned.
        /// </summary>
        public string LastImportExchange(string entityName, bool onlyReadDateTime)
        {
            DBEngine DBEngine = RelationDatabase.GetDBEngine() as DBEngine;
            if (DBEngine == null)
            {
                // Without a database engine, the Conversion entity gets the minimum SQL date as
                // "1753-01-01T00:00:00", and any other entity throws.
                if (EntitesName == "Conversion")
                {
                    return ((DateTime)SqlDateTime.MinValue).ToString("yyyy-MM-ddTHH:mm:ss");
                }
                
                throw new Exception("Cannot initialize dbEngine for LastImportExchange");
            }

            if (!onlyReadDateTime)
            {
                DBLastTransfer.setLastTransfer(DBEngine, "UniXMLConnector", (entityName + "Temp"), new SqlDateTime(DateTime.Now));
            }

            SqlDateTime LastTransferMoment = DBLastTransfer.getLastTransfer(DBEngine, "UniXMLConnector", entityName);
            DateTime lastTransfer = (DateTime)LastTransferMoment;
            string resLastTransfer = lastTransfer.ToString("yyyy-MM-ddTHH:mm:ss");

            return resLastTransfer;
        }

        /// <summary>
        /// Returns "-2147483648" as text.
        /// </summary>
        public string GetDefaultIntMinValue()
        {
            return
                int.MinValue.ToString();
        }
         
        /// <summary>
        /// Merges ';'-separated "key:value" entries, with a local entry winning over a global one
        /// for the same key. The result is sorted by key using the default string comparer. For
        /// example, local "A:1;B:2" and global "B:5;C:3" give "A:1;B:2;C:3".
        /// </summary>
        public string UpdateTextStoreStates(string globalTextStoreStates, string localTextStoreStates)
        {
            SortedDictionary<string, string> lbsDStores = new SortedDictionary<string, string>();             

            string[] ltextLocalStores = localTextStoreStates.Split(new char[] { ';' });
            for (int i = 0; i < ltextLocalStores.Length; i++)
            {
                string[] lstore = ltextLocalStores[i].Split(new char[] { ':' });
                // Entries that do not split into exactly two parts, such as empty ones or "A:1:2",
                // are dropped.
                if (lstore.Length == 2)
                {
                    // If a key repeats within the same list, the first entry for it is kept.
                    if (!lbsDStores.ContainsKey(lstore[0]))
                    {
                        lbsDStores.Add(lstore[0], ltextLocalStores[i]);
                    }
                }
            }

            string[] ltextGlobalStores = globalTextStoreStates.Split(new char[] { ';' });
            for (int i = 0; i < ltextGlobalStores.Length; i++)
            {
                string[] lstore = ltextGlobalStores[i].Split(new char[] { ':' });
                if (lstore.Length == 2)
                {
                    if (!lbsDStores.ContainsKey(lstore[0]))
                    {
                        lbsDStores.Add(lstore[0], ltextGlobalStores[i]);
                    }
                }
            }

            string resTextStoreStates = string.Empty;

            foreach (KeyValuePair<string, string> kvp in lbsDStores) 
            {
                if (string.IsNullOrEmpty(resTextStoreStates))
                {
                    resTextStoreStates += kvp.Value;
                }
                else
                {
                    resTextStoreStates += ";" + kvp.Value;
                }
            }

            return resTextStoreStates;
        }

        /// <summary>
        /// Sums the numeric values of "key:value" entries. For example, "A:3;B:x;C:4" gives "7",
        /// because "B:x" does not parse and is skipped.
        /// </summary>
        public string GetComputedCountTextAmountInStore(string TextAmountInStore)
        {
            int count = 0;

            string[] ltextLocalStores = TextAmountInStore.Split(new char[] { ';' });
            for (int i = 0; i < ltextLocalStores.Length; i++)
            {
                string[] lstore = ltextLocalStores[i].Split(new char[] { ':' });
                if (lstore.Length == 2)
                {
                    int lvalue;
                    if (int.TryParse(lstore[1], out lvalue))
                    {
                        count = count + lvalue;
                    }                    
                }
            }

            return count.ToString();
        }

        /// <summary>
        /// Sums entries whose store key equals one of the ';'-separated defined stores. An entry
        /// matching several defined stores is counted once per match, and an empty DefinedStore
        /// matches every entry.
        /// </summary>
        public string GetComputedCountTextAmountInDefinedStore(string TextAmountInStore, string DefinedStore)
        {
            int count = 0;

            string[] lDS = DefinedStore.Split(new char[] { ';' });
            if (lDS.Length == 0) return GetComputedCountTextAmountInStore(TextAmountInStore);
            
            // For example, DefinedStore "A;C" over "A:3;B:5;C:4" gives "7", since only the A and C
            // entries match.
            foreach(string ls in lDS)
            {
                string[] ltextLocalStores = TextAmountInStore.Split(new char[] { ';' });
                for (int i = 0; i < ltextLocalStores.Length; i++)
                {
                    string[] lstore = ltextLocalStores[i].Split(new char[] { ':' });
                    if (lstore.Length == 2)
                    {
                        if (lstore[0] == ls || ls == string.Empty)
                        {
                            int lvalue;
                            if (int.TryParse(lstore[1], out lvalue))
                            {
                                count = count + lvalue;
                            }
                        }           
                    }
                }
            }

            return count.ToString();
        }

        /// <summary>
        /// Collects every anchor as a file element holding its link target and text, so &lt;a
        /// href="x.pdf"&gt;Doc&lt;/a&gt; yields fileName "Doc" and href "x.pdf". The iterator walks
        /// the children of the files root and is empty when the HTML has no anchors.
        /// </summary>
        public XPathNodeIterator ParseFileFromHtmlHRef(string html)
        {
            XmlDocument lxdoc = new XmlDocument();
            lxdoc.AppendChild(lxdoc.CreateElement("files"));
            string pattern = @"<a[\s]+[^>]*?href[\s]?=[\s\""']+(?<href>.*?)[\""\']+.*?>(?<fileName>[^<]+|.*?)?<\/a>";
            MatchCollection mc = Regex.Matches(html, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled
                                        | RegexOptions.IgnorePatternWhitespace);
            if (mc.Count > 0)
            {
                foreach (Match m in mc)
                {
                    XmlElement lfile = lxdoc.CreateElement("file");
                    lfile.SetAttribute("fileName", m.Groups["fileName"].Value);
                    lfile.SetAttribute("href", m.Groups["href"].Value);
                    lxdoc.DocumentElement.AppendChild(lfile);
                }
            }

            return lxdoc.DocumentElement.CreateNavigator().Select("*");
        }

        /// <summary>
        /// Returns an empty string when there is no engine, when the language ID resolves to zero,
        /// or when the base read yields null.
        /// </summary>
        public string ReadProductLanguagePropertyByCatalogueNumberFromDB(string CatalogueNumber, string property)
        {
            if (DBTransferEngine != null && DBTransferLangueID != 0)
            {
                object lres = base.ReadProductLanguagePropertyByCatalogueNumberFromDB(DBTransferEngine, CatalogueNumber, property, DBTransferLangueID);
                try
                {
                    if (lres != null) return lres.ToString();
                }
                catch { }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns false without touching the database when there is no engine; otherwise it
        /// returns the base method's result.
        /// </summary>
        public bool SetDBOrderState(string guid, int state)
        {
            bool lres = false;
            if (DBTransferEngine != null)
            {
                lres = base.SetDBOrderState(DBTransferEngine, guid, state);
            }
            return lres;
        }

        /// <summary>
        /// Works like the language-specific read above but takes no language; returns an empty
        /// string when there is no engine or no value.
        /// </summary>
        public string ReadProductNumberPropertyByCatalogueNumberFromDB(string CatalogueNumber, string property)
        {
            if (DBTransferEngine != null)
            {
                object lres = base.ReadProductNumberPropertyByCatalogueNumberFromDB(DBTransferEngine, CatalogueNumber, property);
                try
                {
                    if (lres != null) return lres.ToString();
                }
                catch { }
            }
            return string.Empty;
        }

        /// <summary>
        /// Any parse failure yields a navigator over an empty document instead of an exception.
        /// </summary>
        public XPathNavigator TryJsonToXPathData(string jsonText)
        {
            try
            {
                return JsonToXPathData(jsonText);
            }
            catch {                
                XmlDocument xdoc = new XmlDocument();
                return xdoc.CreateNavigator();
            }
        }

        /// <summary>
        /// The returned navigator is positioned on the document element built from the parsed JSON.
        /// </summary>
        public XPathNavigator JsonToXPathData(string jsonText)
        {
            JSONObject json = JSONParser.Parse2(jsonText);
            XmlDocument xdoc = json.ToXmlDocument();
            XPathNavigator result = xdoc.DocumentElement.CreateNavigator();
            return result;
        }

        /// <summary>
        /// Wraps the given JSON value under an "items" key, so "[1,2]" is parsed as
        /// {"items":[1,2]}.
        /// </summary>
        public XPathNavigator AddValueHeaderAndJsonToXPathData(string jsonValueText)
        {
            string jsonText = "{" + "\"items\":" + jsonValueText + "}";
            return
                JsonToXPathData(jsonText);
        }

        /// <summary>
        /// Failures while reading the file are not caught here; only JSON parsing falls back to an
        /// empty document.
        /// </summary>
        public XPathNavigator TryReadJsonOutputFileAsXPathData(string fileName)
        {
            string jsonText = this.ReadOutputFileToString(fileName);
            try
            {
                return JsonToXPathData(jsonText);
            }
            catch
            {
                XmlDocument xdoc = new XmlDocument();
                return xdoc.CreateNavigator();
            }
        }

        /// <summary>
        /// Trims the firm name and cuts it to 96 characters. The surname fallback applies only when
        /// GetSurnameToCompaneyName returns true, which it does not here.
        /// </summary>
        public string GetSafeCompanyName(string firmName, string surname)
        {
            string lres = string.Empty;

            if (firmName != null)
                firmName = firmName.Trim();

            if (string.IsNullOrEmpty(firmName) && GetSurnameToCompaneyName())
                lres = surname.Trim();
            else
                lres = firmName;

            //record length limitation
            if (lres.Length > 96)
                lres = lres.Substring(0, 96);
            
            return lres;
        }

        public bool GetSurnameToCompaneyName()
        { 
            return false;
        }

        /// <summary>
        /// Joins the trimmed first name and surname with a space when both are non-empty, so "First
        /// " and "Last" give "First Last".
        /// </summary>
        public string GetSafeCustomerName(string firstName, string surname)
        {
            string lres = firstName.Trim();
            if (!string.IsNullOrEmpty(lres) && !string.IsNullOrEmpty(surname)) lres += " ";
            lres += surname.Trim();
            return lres;
        }

        /// <summary>
        /// Sends the text to the log manager as a data-provider warning.
        /// </summary>
        public void WarningDataProviderMessage(string warning)
        {
            LogManager.DataProviderMessage(MessageType.Warning, warning);
        }

        /// <summary>
        /// Returns the external IDs of non-deleted ISObjects linked, through subjects and accounts,
        /// to the firm with this company ID, each as a guid element with an ID attribute. Null or
        /// empty IDs are skipped, and the iterator is empty when there is no engine.
        /// </summary>
        public XPathNodeIterator GetAccountGUIDsByCompanyID(string CompanyID)
        {
            XmlDocument guidsdoc = new XmlDocument();
            guidsdoc.AppendChild(guidsdoc.CreateElement("guids"));
            if (DBTransferEngine != null)
            {
                String strSql = "";
                strSql += @"Select ISO.strExternalID ";
                strSql += @"From Firm as F ";
                strSql += @"left join [Subject] as Sub on Sub.intIDFirm = F.intIDFirm ";
                strSql += @"left join [Account] as A on A.intIDSubject = Sub.intIDSubject ";
                strSql += @"left join [ISObject] as ISO on ISO.intIDISObject = A.intIDISObject ";
                // Single quotes in the company ID are doubled so the value stays inside the SQL
                // string literal; a null ID is searched as an empty string.
                strSql += @"Where F.strCompanyID = '" + (CompanyID ?? string.Empty).Replace("'", "''") + "' and ISO.bitIsDeleted = 0";

                using (SqlDataReader lreader = DBTransferEngine.ExecuteReader(System.Data.CommandType.Text, strSql))
                {
                    while (lreader.Read())
                    {
                        XmlElement isoxelement = guidsdoc.CreateElement("guid");
                        string strGUID = lreader.IsDBNull(0) ? null : lreader.GetString(0);
                        if (!String.IsNullOrEmpty(strGUID))
                        {
                            isoxelement.SetAttribute("ID", strGUID);
                            guidsdoc.DocumentElement.AppendChild(isoxelement);
                        }
                    }
                }
            }

            XPathNavigator guids = guidsdoc.CreateNavigator();
            XPathNodeIterator guidsIter = guids.Select("/guids/guid");
            return guidsIter;
        }

        /// <summary>
        /// Fills in only a Transform or Route that is still null, so an existing Route keeps its
        /// own DefaultRelationTable.
        /// </summary>
        public void SetTransformRouteForAnalyzeUpdateResult(string DefaultRelationTable)
        {
            if (Transform == null)
            {
                Transform lTransform = new Transform();
                Transform = lTransform;
            }

            if (Route == null)
            {
                Route lroute = new Route();
                lroute.DefaultRelationTable = DefaultRelationTable;
                Route = lroute;
            }
        }
        #endregion ===[ Quaretix.ValleTra.UniversalXMLConnectors.UniversalXMLXslExtension ]=============================================================

        #endregion   
    }
}
