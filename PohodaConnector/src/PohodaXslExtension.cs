/*
 * Supplies helper functions that XSL transformations call while moving data between the Pohoda
 * side and the shop. The helpers cover copying image and product files, building and splitting
 * composite product IDs, turning level paths into node sets, price and discount arithmetic, stock
 * sums, choosing addresses, splitting and joining customer names, formatting order texts,
 * last-transfer timestamps and joining several stock-list XML files into one. Most methods read
 * the Pohoda preference wrapper that the constructor takes from the configuration. A few methods
 * keep state between calls: CreateLevels remembers the paths it has already emitted,
 * ParseFullNameBySetting must run before the name getters, and merging needs BeginMergeFiles, then
 * AppendMergeFile, then MergeFiles. The database readers share an engine and a language ID that
 * are each fetched lazily.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Xml;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.PohodaConnectors.Utils;

namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaXslExtension : DataConnectorXslExtension
    {        
        /// <summary>
        /// Separator between the stock GUID and the card GUID inside a composite product ID.
        /// IsStockItem, GetProductID and GetStockID all split on it, so changing it breaks IDs that
        /// were produced earlier.
        /// </summary>
        const char StockDelimeter = '#';
        
        /// <summary>
        /// Pohoda-specific preferences, fetched once in the constructor. Nearly every
        /// setting-driven method reads this field.
        /// </summary>
        PohodaPreferenceWraper preferenceWraper;

        public PohodaXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            preferenceWraper = Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
        }

        /// <summary>
        /// Lower-cased level paths that CreateLevels has already emitted in this instance. A path
        /// requested again in any letter case produces its nodes only the first time.
        /// </summary>
        private List<string> processesLevelsPath = new List<string>();

        private string _EntitesName;
        /// <summary>
        /// Only LastImportExchange reads this. When it equals "Conversion" and no database engine
        /// is available, that method returns the SQL minimum date instead of throwing.
        /// </summary>
        public string EntitesName
        {
            get { return _EntitesName; }
            set { _EntitesName = value; }
        }

        /// <summary>
        /// Cached language ID for the database reads. Zero means not yet resolved, so a lookup that
        /// yields zero is repeated on every access.
        /// </summary>
        private int _DBTransferLangueID = 0;
        /// <summary>
        /// Engine cache filled by DBTransferEngine. It stays null while RelationDatabase is null or
        /// its engine is not a DBEngine, and the getter then tries again on the next access.
        /// </summary>
        private DBEngine _DBEngine = null;

        private DBEngine DBTransferEngine
        {
            get
            {
                if (_DBEngine == null && RelationDatabase != null)
                {
                    _DBEngine = RelationDatabase.GetDBEngine() as DBEngine;
                }
                return _DBEngine;
            }
        }

        /// <summary>
        /// Resolves the language once: the configured import language when that option is on,
        /// otherwise the default language read from the database. If neither gives a non-zero
        /// value, ReadProductLanguagePropertyByCatalogueNumberFromDB returns an empty string
        /// without querying.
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
        /// Copies an image from the "Obrázky" subfolder of the import source location into the
        /// target data location and returns the target path. On any failure it logs a warning and
        /// returns an empty string instead of throwing, so a missing picture never stops the
        /// transform.
        /// </summary>
        public override string GetFullThumbPath(string file)
        {
            if (String.IsNullOrEmpty(file)) return string.Empty;
            string srcPath;
            try {
                // Path.Combine throws on a null location or on invalid path characters. The catch
                // turns that into a logged warning and an empty result.
                srcPath = Path.Combine(Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, "Obrázky"), file);
            } catch {
                LogWarningMessage("Cestu k zdrojovému souboru obrázku nelze vytvořit: '" 
                    + Configuration.Channels.Import.Locations.SourceFileLocation + "'\\Obrázky\\'" + file + "'");
                return string.Empty;
            }
            if (!File.Exists(srcPath))
            {
                LogWarningMessage("Soubor obrázku nenalezen: " + srcPath);
                return string.Empty;
            }
            string dstPath;
            try {
                dstPath = Path.Combine(Configuration.Channels.Import.Locations.TargetDataLocation, file);
            } catch {
                LogWarningMessage("Cestu k cílovému souboru obrázku nelze vytvořit: '"
                    + Configuration.Channels.Import.Locations.TargetDataLocation + "'\\'" + file + "'");
                return string.Empty;
            }
            // An existing target file is returned as it is and never overwritten, so a changed
            // source image is not copied again while the old copy remains.
            if (File.Exists(dstPath)) return dstPath;
            try
            {
                File.Copy(srcPath, dstPath);
                return dstPath;
            }
            catch (Exception ex)
            {
                LogWarningMessage(ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same copy-and-return flow as GetFullThumbPath, but the source subfolder
        /// depends on the installed language version. An empty file name is not rejected up front:
        /// Path.Combine then yields the folder itself, File.Exists is false for a directory, and
        /// the method logs a warning and returns an empty string.
        /// </summary>
        public string GetFullProductFilePath(string file)
        {
            string ESFolderName;
            switch (preferenceWraper.ESInstalledLanguageVersion)
            {
                case ESLanguageVersion.CZ:
                    ESFolderName = "Související soubory";
                    break;
                case ESLanguageVersion.SK:
                    ESFolderName = "Súvisiace súbory";
                    break;
                // Any other language version uses the same folder as CZ.
                default:
                    ESFolderName = "Související soubory";
                    break;
            }
            string srcPath;
            try {
                srcPath = Path.Combine(Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, ESFolderName), file);
            } catch {
                LogWarningMessage("Cestu k zdrojovému souvisejícímu souboru nelze vytvořit: '"
                    + Configuration.Channels.Import.Locations.SourceFileLocation + "'\\"+ ESFolderName + "\\'" + file + "'");
                return string.Empty;
            }
            if (!File.Exists(srcPath))
            {
                LogWarningMessage("Soubor k produktu nenalezen: " + srcPath);
                return string.Empty;
            }
            string dstPath;
            try {
                dstPath = Path.Combine(Configuration.Channels.Import.Locations.TargetDataLocation, file);
            } catch {
                LogWarningMessage("Cestu k cílovému souvisejícímu souboru nelze vytvořit: '"
                    + Configuration.Channels.Import.Locations.TargetDataLocation + "'\\'" + file + "'");
                return string.Empty;
            }
            if (File.Exists(dstPath)) return dstPath;
            try
            {
                File.Copy(srcPath, dstPath);
                return dstPath;
            }
            catch (Exception ex)
            {
                LogWarningMessage(ex.ToString());
                return string.Empty;
            }
        }

        public bool InstalledLanguageVersionIsCZ()
        {
            return preferenceWraper.ESInstalledLanguageVersion == ESLanguageVersion.CZ;
        }

        #region Products

        /// <summary>
        /// Builds the ID as stock GUID, delimiter, card GUID, in that order even though the card
        /// GUID is the first parameter. For example ("K9", "S1") gives "S1#K9". Each call also
        /// writes a transform log message.
        /// </summary>
        public string CreateProductInShopID(string kmKartaGUID, string skladGUID)
        {
            string s = string.Format("{0}{1}{2}", skladGUID, StockDelimeter.ToString(), kmKartaGUID);

            LogManager.TransformMessage(string.Format("Vytvořeno nové InShop ID produktu '{0}'.", s));

            return s;
        }

        public bool IsStockItem(string inShopID)
        {
            // A delimiter anywhere in the text marks a composite ID. Without one, the two getters
            // below throw DataConnectorException.
            return inShopID.Contains(StockDelimeter.ToString());
        }

        public string GetProductID(string inShopID)
        {
            if (!IsStockItem(inShopID)) throw new DataConnectorException(String.Format("Produkt s InShop ID '{0}' nepochází z Pohoda.", inShopID));
            // Index 1 is the card GUID, so "S1#K9" gives "K9". Any further '#' sections are
            // ignored.
            return inShopID.Split(StockDelimeter)[1];
        }

        public string GetStockID(string inShopID)
        {
            if (!IsStockItem(inShopID)) throw new DataConnectorException(String.Format("Produkt s InShop ID '{0}' nepochází z Pohoda.", inShopID));
            // Index 0 is the stock GUID, so "S1#K9" gives "S1".
            return inShopID.Split(StockDelimeter)[0];
        }
                
        #endregion

        #region Users

        public string GetIco()
        {
            return preferenceWraper.Ico;
        }

        public string GenerateUserName(string id, string email)
        {
            // Produces "<email>.<id>" and uses "user" when the email is null or empty, so id "42"
            // with no email gives "user.42".
            return string.Format("{0}.{1}", string.IsNullOrEmpty(email) ? "user" : email, id);
        }

        #endregion

        #region Levels

        public string NewLevelParentLevel()
        {
            return preferenceWraper.NewLevelParentLevel;
        }

        /// <summary>
        /// Turns a '/'-separated level path into a flat list of value elements, one per segment.
        /// Each element carries the previous element's id as its parent, so the XSL can rebuild the
        /// hierarchy. The first segment hangs under the configured root level. A null or empty path
        /// yields an empty node set.
        /// </summary>
        public XPathNodeIterator GetLevels(string levelsPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateElement("values"));

            XmlElement node;

            // Parent of the first segment. After each node is added it is replaced by that node's
            // id, so the chain descends one level per segment.
            string ParentId = preferenceWraper.RootLevel;

            // Hashes already emitted in this call. Only the keys matter; the values stay null.
            Dictionary<string, object> hashesLevelsPath = new Dictionary<string, object>();

            if (!String.IsNullOrEmpty(levelsPath))
            {
                //orderifier etalon
                List<string> etalon = new List<string>() { "a", "á", "b", "c", "č", "d", "ď", "e", "é", "ě", "f", "g", "h", "ch", "i", "í", "j", "k", "l", "m", "n", "ň", "o", "ó", "p", "q", "r", "ř", "s", "š", "t", "ť", "u", "ú", "ů", "v", "w", "x", "y", "ý", "z", "ž" };

                // Level type written on each node: 3 for the first segment, 2 for the second, and
                // 1 for the third and every deeper one. For example "a/b/c/d" gives 3, 2, 1, 1.
                int Type = 3;

                //StringBuilder path contains actual path, e.g. "4" for level Pohoda "4" 
                //or "4/1" for level Pohoda "4 - 1" including "4" with same attributes
                //or "4/1/0+0" for Pohoda "4 - 1 - 0+0"
                //this is hierarchical path, checked for unique level
                StringBuilder path = new StringBuilder();
                foreach (string levelName in levelsPath.Split('/'))
                {
                    //add pohoda part of path
                    path.Append(levelName);

                    //get hash
                    string hash = path.ToString().GetHashCodeInvariant().ToString();

                    // The id is a hash of the accumulated segment text, and the segments are
                    // appended with no separator, so "4/1" accumulates "41". The same prefix
                    // therefore always gives the same id, which lets shared ancestors line up
                    // across products. A hash already seen in this call skips the segment without
                    // changing the parent or the type. That is what happens to an empty segment
                    // that follows a non-empty one.
                    if (hashesLevelsPath.ContainsKey(hash))
                    {
                        continue;
                    }
                    hashesLevelsPath.Add(hash, null);

                    //levelName part of pohoda type level

                    node = xmlDoc.CreateElement("value");

                    node.SetAttribute("id", hash);
                    node.SetAttribute("parentId", ParentId);
                    node.SetAttribute("type", Type.ToString());
                    // The order is the index of the segment's lower-cased first character in the
                    // etalon list, so "Bread" gives 2. Only one character is looked up: a name
                    // starting with "Ch" gets the index of "c", and a character not in the list,
                    // such as a digit, gives -1. An empty first segment throws here.
                    node.SetAttribute("order", etalon.IndexOf(levelName.ToLower()[0].ToString()).ToString());

                    node.AppendChild(xmlDoc.CreateTextNode(levelName));

                    xmlDoc.DocumentElement.AppendChild(node);

                    ParentId = hash;
                    if (Type > 1) Type--;
                }
            }

            // Select("*") returns the value children in the order they were appended, which is the
            // order of the path segments.
            return xmlDoc.DocumentElement.CreateNavigator().Select("*");
        }

        /// <summary>
        /// De-duplicates whole paths per instance, ignoring letter case. The first call for a path
        /// returns GetLevels' nodes and later calls return an empty node set, so each path is
        /// emitted once however many products share it. A null path throws at ToLower.
        /// </summary>
        public XPathNodeIterator CreateLevels(string levelsPath)
        {
            if (processesLevelsPath.Contains(levelsPath.ToLower()))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.AppendChild(xmlDoc.CreateElement("values"));
                return xmlDoc.DocumentElement.CreateNavigator().Select("*");
            }
            else
            {
                processesLevelsPath.Add(levelsPath.ToLower());
                return GetLevels(levelsPath);
            }
        }

        #endregion

        #region Units

        ///<summary>Kalkuluj pohoda merna jednotka a kurz na domácí jednotku  </summary>
        public double CalculateToHomeUnit(double coefficient, double price)
        {
            // Multiplies and rounds to three decimals using Math.Round's default
            // round-half-to-even rule. For example 1.5 × 2.3456 = 3.5184 becomes 3.518.
            double result = coefficient * price;
            if (result != double.NaN) result = System.Math.Round(result * 1000) / 1000;
            if (result != double.NaN) return result; else return 0;
        }

        ///<summary>Kalkuluj pohoda merna jednotka a kurz na domácí jednotku </summary>
        public double ConditionCalculateToHomeUnit(bool condition, double coefficient, double price)
        {
            // When the condition is false, the price passes through unrounded.
            if (condition) return CalculateToHomeUnit(coefficient, price);
            else return price;
        }

        ///<summary>Vrat informaci zda pracujeme s atributem nastaveni UseStorageTreeAsLevels</summary>
        public bool GetUseStorageTreeAsLevels()
        {
            return this.preferenceWraper.UseStorageTreeAsLevels;
        }

        ///<summary>Vrat informaci zda pracujeme s atributem nastaveni UseTreeAsDepartment</summary>
        public bool GetUseTreeAsDepartment()
        {
            return this.preferenceWraper.UseTreeAsDepartment;
        }

        ///<summary>Zalozeni noveho GUID</summary>
        public string NewGuid()
        {
            // Produces 32 hexadecimal digits with no hyphens.
            return Guid.NewGuid().ToString().Replace("-", "");
        }

        public bool WithVat(string withVat)
        {
            // Null or empty input means false without calling GetBoolean. Any exception from the
            // conversion is logged at info level and also read as false, so an unparsable flag
            // does not stop a transform.
            if (string.IsNullOrEmpty(withVat)) return false;
            try {
                return GetBoolean(withVat);
            } catch (Exception ex) {
                LogInfoMessage(ex.ToString());
                return false;
            }
        }

        ///<summary>Vraci nastavenou jednotku pro prodej</summary>
        public string GetMeasureUnitNameForSale()
        {
            return this.preferenceWraper.MeasureUnitNameForSale;
        }

        ///<summary>Porovnáni ceníkové jednotky s jednotkou zadanou v Pohodě pro export (vyhovující je pouze jednotka bez koeficienty a stejného názvu)</summary>
        ///<return>0 - neporovnáno: jednotky jsou nestejné, 1 - první jednotka je pro export v Pohodě vyhovující, 2 - druhá jednotka je pro export v Pohodě vyhovující</return>
        private int CompareMeasureUnits(string UnitName1, string UnitName2, string PredefinedMeasureUnit)
        {
            // The first unit wins when both match. The comparison is case-sensitive and ordinal,
            // and an empty unit name never matches, so an empty predefined name always gives 0.
            if (!String.IsNullOrEmpty(UnitName1) && UnitName1 == PredefinedMeasureUnit) return 1;
            else if (!String.IsNullOrEmpty(UnitName2) && UnitName2 == PredefinedMeasureUnit) return 2;
            else return 0; //jednotky jsou nestejné
        }

        ///<summary>Porovnáni ceníkové jednotky s jednotkou zadanou v Pohodě pro import prodejní jednotky (vyhovující je pouze jednotka bez koeficienty a stejného názvu)</summary>
        ///<return>0 - neporovnáno: jednotky jsou nestejné, 1 - první jednotka je pro export v Pohodě vyhovující, 2 - druhá jednotka je pro export v Pohodě vyhovující</return>
        public int MeasureUnitNameForSale(string UnitName1, string UnitName2)
        {
            return CompareMeasureUnits(UnitName1, UnitName2, this.preferenceWraper.MeasureUnitNameForSale);
        }

        ///<summary>Porovnáni ceníkové jednotky s jednotkou zadanou v Pohodě pro import prodejní ceny (vyhovující je pouze jednotka bez koeficienty a stejného názvu)</summary>
        ///<return>0 - neporovnáno: jednotky jsou nestejné, 1 - první jednotka je pro export v Pohodě vyhovující, 2 - druhá jednotka je pro export v Pohodě vyhovující</return>
        public int MeasureUnitNameForSalePrice(string UnitName1, string UnitName2)
        {
            return CompareMeasureUnits(UnitName1, UnitName2, this.preferenceWraper.MeasureUnitNameForSalePrice);
        }

        ///<summary>Vypocita procento pouzite slevy na zaklade metody "Sleva nebo cenova hladina v akcich", "Sleva")</summary>
        ///<return> "0.000000" - neporovnáno</return>
        public string GetActionDiscountValue(string value1, string value2, int index, bool isSaleIndex, string priceEndCustomer)
        {
            // Commas become dots so that both decimal notations parse with the invariant culture
            // below. These replacements run before the try, so a null argument throws a
            // NullReferenceException that is not wrapped.
            value1 = value1.Replace(",", ".");
            value2 = value2.Replace(",", ".");
            priceEndCustomer = priceEndCustomer.Replace(",", ".");

            // In sale-index mode the selected raw value is returned as the discount itself. An
            // index other than 1 or 2 falls through to the empty string at the end.
            if (isSaleIndex)
            {
                if (index == 1) return value1;
                if (index == 2) return value2;
            }
            else
            {
                try
                {
                    // The discount percent is 100 − 100·val/pec. For example a price of 200 and a
                    // selected value of 150 gives "25.000000". An index other than 1 or 2 leaves
                    // val equal to the price, which gives "0.000000".
                    double pec = double.Parse(priceEndCustomer, CultureInfo.InvariantCulture);
                    double val = pec;

                    if (index == 1) val = double.Parse(value1, CultureInfo.InvariantCulture);
                    if (index == 2) val = double.Parse(value2, CultureInfo.InvariantCulture);

                    return (100 - 100 * val / pec).ToString("0.000000", CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    // A parse failure is rethrown with all three inputs in the message, with
                    // "EMPTY!" marking empty ones, and the original exception kept as the inner
                    // exception.
                    throw new Exception(string.Format("Double counting error. Input param: {0}, {1}, {2}", 
                        string.IsNullOrEmpty(value1) ? "EMPTY!" : value1, 
                        string.IsNullOrEmpty(value2) ? "EMPTY!" : value2, 
                        string.IsNullOrEmpty(priceEndCustomer) ? "EMPTY!" : priceEndCustomer), e);
                }
            }
            return String.Empty;
        }

        ///<summary>Vypocita procento pouzite slevy dle toho zda je nastaveno UseSaleAsPreferValue</summary>
        ///<return> "0.000000" - neporovnáno</return>
        public string ChoiceActionDiscountValue(string value1, string value2, int ActionSaleIndex, int ActionSalePriceIndex, string priceEndCustomer)
        {
            // With UseSaleAsPreferValue on, the sale index picks a raw value. Otherwise the
            // price-list index drives the percentage calculated against the end-customer price.
            if (preferenceWraper.UseSaleAsPreferValue)
            {
                return GetActionDiscountValue(value1, value2, ActionSaleIndex, true, priceEndCustomer);
            }
            else
            {
                return GetActionDiscountValue(value1, value2, ActionSalePriceIndex, false, priceEndCustomer);
            }
        }
        #endregion

        #region Pricelist


        ///<summary>Vraci preferenci containing "ExternalPricelist" pro zadane jmeno</summary>
        public string GetProductImportRequestType()
        {
            // Returns the name of the enum value.
            return preferenceWraper.ProductImportRequestType.ToString();
        }

        ///<summary>Vraci preferenci containing list status pro zadane jmeno</summary>
        public string GetProductImportRequestValue()
        {
            return preferenceWraper.ProductImportRequestValue;
        }
        #endregion

        #region Customers

        ///<summary>Vrat informaci zda pracujeme s atributem nastaveni SurnameToCompaneyName</summary>
        public bool GetSurnameToCompaneyName()
        {
            return this.preferenceWraper.SurnameToCompaneyName;
        }

        ///<summary>Vrat informaci zda pracujeme s atributem nastaveni UnregisteredToAddressbook</summary>
        public bool GetUnregisteredToAddressbook()
        {
            return this.preferenceWraper.UnregisteredToAddressbook;
        }

        ///<summary>Vraci cislo pohoda skladu stavu skladu</summary>
        public int CatalogueNumberFrom()
        {
            return this.preferenceWraper.CatalogueNumberFrom;
        }

        ///<summary>Vraci name pohoda skladu</summary>
        public string GetNameFrom(string Name, string ShortName, string Text)
        {
            // An unrecognised setting falls back to Name.
            switch (preferenceWraper.NameFrom)
            {
                case ProductImportNameFrom.Name:
                    return Name;
                case ProductImportNameFrom.ShortName:
                    return ShortName;
                case ProductImportNameFrom.Text:
                    return Text;
                default:
                    return Name;
            }
        }

        ///<summary>Vraci popisek pohoda skladu </summary>
        private string GetDescription(ProductImportDescriptionFrom desc, ProductImportDescriptionFrom descDefault, string Description, string EnhancedDescription, string Note)
        {
            // Both callers pass one of the three handled values as the fallback, so the default
            // branch recurses exactly once.
            switch (desc)
            {
                case ProductImportDescriptionFrom.Description:
                    return Description;
                case ProductImportDescriptionFrom.EnhancedDescription:
                    return EnhancedDescription;
                case ProductImportDescriptionFrom.Note:
                    return Note;
                default:
                    return GetDescription(descDefault, descDefault, Description, EnhancedDescription, Note);
            }
        }

        ///<summary>Vraci popisek pohoda skladu podle vyberu z prerwards</summary>
        public string GetDescriptionFrom(string Description, string EnhancedDescription, string Note)
        {
            // An unrecognised setting falls back to the plain Description text.
            return GetDescription(preferenceWraper.DescriptionFrom, ProductImportDescriptionFrom.Description, Description, EnhancedDescription, Note);
        }

        ///<summary>Vraci enhanced popisek pohoda skladu podle vyberu z prerwards</summary>
        public string GetEnhancedDescriptionFrom(string Description, string EnhancedDescription, string Note)
        {
            // An unrecognised setting falls back to the EnhancedDescription text.
            return GetDescription(preferenceWraper.EnhancedDescriptionFrom, ProductImportDescriptionFrom.EnhancedDescription, Description, EnhancedDescription, Note);
        }
        #endregion

        #region Batches

        ///<summary> pokud je zde true, vypisuje se sarze z db jako product, jinak jako physical store</summary>
        public bool GetUseBatchAsProduct()
        {
            return this.preferenceWraper.UseBatchAsProduct;
        }
        #endregion

        #region Orders

        public XPathNodeIterator GetAddressFromTo(XPathNodeIterator lNodeContactAdress, XPathNodeIterator lNodeInvoiceAdress)
        {
            // In invoice-address mode, the invoice iterator is returned only when its first node
            // has child nodes. An empty iterator or a childless first node falls back to the
            // contact address, as does any other setting.
            switch (preferenceWraper.AddressFromTo)
            {
                case CustomerImportExportAddressFromTo.ContactAddress:
                    return lNodeContactAdress;
                case CustomerImportExportAddressFromTo.InvoiceAddress:
                    bool isNextNode = true;
                    if (lNodeInvoiceAdress.MoveNext())
                    {
                        if (lNodeInvoiceAdress.Current.HasChildren)
                            isNextNode = false;
                    }
                    if (isNextNode) return lNodeContactAdress;
                    return lNodeInvoiceAdress;
            }
            return lNodeContactAdress;
        }

        public bool IsAddressInvoiceAddress()
        {
            if (preferenceWraper.AddressFromTo == CustomerImportExportAddressFromTo.InvoiceAddress) return true;
            else return false;
        }

        public XPathNodeIterator GetSafeDeliveryAddress(XPathNodeIterator lNodeDeliveryAdress, XPathNodeIterator lNodeContactAdress)
        {
            // The delivery iterator is used only when its first node has children. Otherwise the
            // contact address is used, so the caller always gets an address node set.
            bool condition = true; 
            
            if (lNodeDeliveryAdress.MoveNext())
            {
                if (lNodeDeliveryAdress.Current.HasChildren) condition = false;
            }
            
            if (condition) return lNodeContactAdress;
            else return lNodeDeliveryAdress;
        }

        ///<summary>Vraci true kdyz se ma vskladovat cena v cizi mene do pohody jako v cizi mene</summary>
        public bool OrderCurrencyToDefaultCurrency()
        {
            return this.preferenceWraper.OrderCurrencyToDefaultCurrency;
        }

        ///<summary>Vraci true kdyz se ma vskladovat cena v cizi mene do pohody prepoctena na domaci menu</summary>
        public bool OrderCurrencyNotToDefaultCurrency()
        {
            // Always the negation of OrderCurrencyToDefaultCurrency, for XSL tests that need the
            // opposite branch.
            return !this.preferenceWraper.OrderCurrencyToDefaultCurrency;
        }

        ///<summary>Vraci vypocitany nebo surovy stav skladu</summary>
        public string GetComputedCount(float Count, float CountReceivedOrders, float CountReservation)
        {
            // Starts from the raw count and subtracts received orders and reservations only when
            // their settings are on. A negative result becomes zero only when UseNotNegativeCount
            // is on. For example 10, 3 and 8 with both subtractions give -1, which becomes 0 when
            // clamping is on.
            float computedCount = Count;

            if (preferenceWraper.UseCountMinusReceivedOrders)
            {
                computedCount -= CountReceivedOrders;
            }

            if (preferenceWraper.UseCountMinusReservation)
            {
                computedCount -= CountReservation;
            }

            if (computedCount < 0 && preferenceWraper.UseNotNegativeCount)
            {
                computedCount = 0;
            }

            return computedCount.ToString(); //na výstupu musí být parsovatelný double
        }

        ///<summary>Vraci typ pouzity pro sarze (zdruzeny nebo sarze jako produkt)</summary>
        public int GetBatchProductType()
        {
            return preferenceWraper.BatchProductType;
        }

        ///<summary>Vraci true pokud je ID produktu ve tvaru IDZbozi-CisloSarze </summary>
        public bool IsBatchProductID(string PohodaID) 
        {
            // Any '-' marks a batch ID, including a leading or trailing one.
            int spacer = PohodaID.IndexOf('-');
            if (spacer != -1) return true;
            else return false;
        }

        ///<summary>Vraci cast IDProduct pred znakem "-" (pro sarzi link na produkt), pokud znak "-" neexistuje vraci preda ID, neprovadi se kontrola zda je platna pohoda sarza - to je cilem jine metody (nemam zadne informace o strukture sarze)</summary>
        public string GetIDFromBatchProductID(string PohodaID)
        {
            // Cuts at the first '-', so "ABC-12-X" gives "ABC". Without a '-' the whole ID is
            // returned.
            int spacer = PohodaID.IndexOf('-');
            if (spacer == -1) return PohodaID;
            else return PohodaID.Substring(0, spacer);
        }

        ///<summary>Vraci cast IDProduct za znakem "-" (pro sarzi link - SerialNumber), pokud znak "-" neexistuje vraci celou ID, neprovadi se kontrola zda je platna pohoda sarza - to je cilem jine metody (nemam zadne informace o strukture sarze)</summary>
        public string GetSerialNumberFromBatchProductID(string PohodaID)
        {
            int spacer = PohodaID.IndexOf('-');
            if (spacer == -1) return PohodaID;
            else
            {
                // Steps past the '-' itself, so "ABC-12-X" gives "12-X". A trailing '-' gives an
                // empty string.
                ++spacer;
                return PohodaID.Substring(spacer, PohodaID.Length - spacer);
            }
        }

        ///<summary>Vraci platne cislo dokumentu objednavky, z textoveho retezce vrati maximalni podretezec numerickych znaku</summary>
        public string ValidDocumentNumberOfOrder(string testDocumentNumber)
        {
            long i_testDocNumber;

            // Text that already parses as a long is returned unchanged. The default integer style
            // also accepts a leading sign and surrounding whitespace.
            if (long.TryParse(testDocumentNumber, out i_testDocNumber)) return testDocumentNumber;

            string cis = string.Empty;
            string max_cis = string.Empty;

            // Scans the text for runs of digit characters and keeps the longest one. On a tie the
            // earlier run stays, because only a strictly longer run replaces it. For example
            // "OBJ12-345" yields "345".
            foreach (char c in testDocumentNumber) {

                if (long.TryParse(c.ToString(), out i_testDocNumber)) {
                    cis += c.ToString();
                } else {
                    if (cis.Length > max_cis.Length) max_cis = cis;
                    cis = string.Empty;
                }
            }

            // The run still open at the end of the string is checked too; without this, trailing
            // digits would never count.
            if (cis.Length > max_cis.Length) max_cis = cis;

            // Text with no digits at all is returned unchanged.
            return max_cis.Length > 0 ? max_cis : testDocumentNumber;
        }
        
        #endregion

        ///<summary>Vraci valne jmeno firmy, pokud je firma prazdna bere se surove prijmeni</summary>
        public string GetSafeCompanyName(string firmName, string surname)
        {
            string res = String.Empty;
            if (firmName != null) firmName = firmName.Trim(); 
            // The trimmed surname replaces an empty or whitespace-only company name only when
            // SurnameToCompaneyName is on.
            if (String.IsNullOrEmpty(firmName) && GetSurnameToCompaneyName()) res = surname.Trim(); else res = firmName;

            // The company name is capped at 96 characters.
            if (res.Length > 96) res = res.Substring(0, 96);

            return res;
        }

        ///<summary>Vraci jmeno tarifu pro pristusovani poplatku a dani (v prerwards pro pohodu)</summary>
        public string GetSettlingExtraPayCodes()
        {
            // A null setting becomes empty. The value is lower-cased and trimmed, so XSL
            // comparisons can rely on that form.
            return (preferenceWraper.SettlingExtraPayCodes ?? string.Empty).ToLower().Trim();
        }

        ///<summary>Vraci jmeno tarifu pro autora poplatku a dani (v prerwards pro pohodu)</summary>
        public string GetAuthorExtraPayCodes()
        {
            return (preferenceWraper.AuthorExtraPayCodes ?? string.Empty).ToLower().Trim();
        }

        ///<summary>Vraci jde o datove poplatky a dane v cene s nebo bez DPH (v prerwards pro pohodu)</summary>
        public bool GetIsExtraPayWithVat()
        {
            return preferenceWraper.IsExtraPayWithVat;
        }

        /// <summary>Vrací unikátní ID discountu, který má být výstupem konektoru na základě ID pricelistu, ceny produktu a typu</summary>
        /// <param name="id">ID pricelistu z Pohody</param>
        /// <param name="price">Cena produktu</param>
        /// <param name="type">Typ pricelistu</param>
        /// <returns>Unikátní ID pricelistu, který je výstupem konektoru</returns>
        public string CreateDiscountID(string id, string price, string type)
        {
            // Joined as type-id-price, so ("7", "100", "A") gives "A-7-100".
            return String.Format("{0}-{1}-{2}", type, id, price);
        }

        #region Orderformatter

        public string UseOrderCommentFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, bool LineBreaksAsEntities, string deliveryPointId)
        {
            // Passes null as the EET record.
            return UseOrderCommentFormator(comment, paymentName, deliveryName, lNodeDeliveryAdress, taxPaperNeeded, null, LineBreaksAsEntities, deliveryPointId);
        }

        /// <summary>
        /// Fills a formatter with the order values and applies it to the configured order comment
        /// template. With LineBreaksAsEntities, each CR and LF becomes a numeric character
        /// reference, so "\r\n" turns into "&amp;#xD;&amp;#xA;". Unlike WithVat, an exception from
        /// GetBoolean is not caught here.
        /// </summary>
        public string UseOrderCommentFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, XPathNodeIterator lNodeEetLastRecord, bool LineBreaksAsEntities, string deliveryPointId)
        {
            OrderDescribeFormator format = new OrderDescribeFormator();
            format.ShowComment = comment;
            format.ShowPaymentName = paymentName;
            format.ShowDeliveryName = deliveryName;
            format.DeliveryAddressOrder = lNodeDeliveryAdress;
            format.TaxPaperNeeded = GetBoolean(taxPaperNeeded);
            format.ShowDeliveryPointId = deliveryPointId;
            format.EETLastTransferRecord = lNodeEetLastRecord;
            format.EETFormatString = preferenceWraper.OrderEetFormatString;
            string formatedComment = format.Format(preferenceWraper.OrderComment);
            if (LineBreaksAsEntities) formatedComment = formatedComment.Replace("\r", "&#xD;").Replace("\n", "&#xA;");
            return formatedComment;
        }

        public string UseOrderTextFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, bool LineBreaksAsEntities, string deliveryPointId)
        {
            // Passes null as the EET record.
            return UseOrderTextFormator(comment, paymentName, deliveryName, lNodeDeliveryAdress, taxPaperNeeded, null, LineBreaksAsEntities, deliveryPointId);
        }

        /// <summary>
        /// Same steps as UseOrderCommentFormator, but applied to the order text template. Keep the
        /// two methods in step when either one changes.
        /// </summary>
        public string UseOrderTextFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, XPathNodeIterator lNodeEetLastRecord, bool LineBreaksAsEntities, string deliveryPointId)
        {
            OrderDescribeFormator format = new OrderDescribeFormator();
            format.ShowComment = comment;
            format.ShowPaymentName = paymentName;
            format.ShowDeliveryName = deliveryName;
            format.DeliveryAddressOrder = lNodeDeliveryAdress;
            format.TaxPaperNeeded = GetBoolean(taxPaperNeeded);
            format.ShowDeliveryPointId = deliveryPointId;
            format.EETLastTransferRecord = lNodeEetLastRecord;
            format.EETFormatString = preferenceWraper.OrderEetFormatString;
            string formatedComment = format.Format(preferenceWraper.OrderText);
            if (LineBreaksAsEntities) formatedComment = formatedComment.Replace("\r", "&#xD;").Replace("\n", "&#xA;");
            return formatedComment;
        }
        
        #endregion

        #region Sendbilityadds

        public bool IsChangeExchangeMode()
        {
            // True for the modes that transfer only changes, with or without files and mirroring.
            if (Mode == Mode.OnlyChange ||
                Mode == Mode.OnlyChangeWithFiles ||
                Mode == Mode.OnlyChangeMirror ||
                Mode == Mode.OnlyChangeWithFilesMirror) return true;
            else return false;
        }

        public string LastImportExchangeOnlyRead(string entityName)
        {
            // Reads the stored time without recording a new one.
            return this.LastImportExchange(entityName, true);
        }

        public string LastImportExchange(string entityName)
        {
            return this.LastImportExchange(entityName, false);
        }

        /// <summary>
        /// Returns the stored last-transfer time for the entity as "yyyy-MM-ddTHH:mm:ss". Unless
        /// onlyReadDateTime is set, it first stores the current local time under the separate key
        /// entityName + "Temp", so the value read afterwards is still the previous one.
        /// </summary>
        public string LastImportExchange(string entityName, bool onlyReadDateTime)
        {
            DBEngine dbEngine = RelationDatabase.GetDBEngine() as DBEngine;
            if (dbEngine == null)
            {
                // A missing engine gives the SQL minimum date only for the "Conversion" entity
                // set. In every other case it throws.
                if(EntitesName == "Conversion")
                {
                    return SqlDateTime.MinValue.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                throw new Exception("Cannot initialize dbEngine for LastImportExchange");
            }

            if (!onlyReadDateTime)
            {
                DBLastTransfer.setLastTransfer(dbEngine, "PohodaConnector", entityName + "Temp", DateTime.Now);
            }

            SqlDateTime lastTransfer = DBLastTransfer.getLastTransfer(dbEngine, "PohodaConnector", entityName);
            // The explicit cast throws SqlNullValueException if the returned SqlDateTime is null.
            DateTime dt = (DateTime)lastTransfer;

            string lastTransferStr = dt.ToString("yyyy-MM-ddTHH:mm:ss");

            return lastTransferStr;
        }

        #endregion

        #region Min Min

        public string GetDefaultIntMinValue()
        {
            return int.MinValue.ToString();
        }
        #endregion

        #region others

        ///<summary>Upravi glocalni setu nebo locální setu v produktu podle nelocalny produkt</summary>
        public string UpdateTextStoreStates(string globalTextStoreStates, string localTextStoreStates)
        {
            // Entries have the form "store:amount" and are separated by ';'. The dictionary keeps
            // one entry per store, keyed and sorted by the text before the colon, and stores the
            // whole entry as its value.
            SortedDictionary<string, string> textAmountInStoreSorted = new SortedDictionary<string, string>();

            // 1. nastavime polozky z localTextStoreStates
            string[] setInfo = localTextStoreStates.Split(new char[] { ';' });
            // Local entries are added first, so they win over global ones for the same store.
            // Entries without exactly one colon are dropped, and a repeated store keeps its first
            // occurrence.
            for (int i = 0; i < setInfo.Length; i++)
            {
                string[] setInfoTmp = setInfo[i].Split(new char[] { (char)58 }); // (char)58  == ":"
                if (setInfoTmp.Length == 2)
                {
                    if (!textAmountInStoreSorted.ContainsKey(setInfoTmp[0]))
                    {
                        textAmountInStoreSorted.Add(setInfoTmp[0], setInfo[i]);
                    }
                }
            }

            // 2. nastavime poplozky z globalTextStoreStates ktere jsou nove
            string[] setInfo2 = globalTextStoreStates.Split(new char[] { ';' });
            // Global entries only add stores that the local text lacks.
            for (int i = 0; i < setInfo2.Length; i++)
            {
                string[] setInfoTmp = setInfo2[i].Split(new char[] { (char)58 });
                if (setInfoTmp.Length == 2)
                {
                    if (!textAmountInStoreSorted.ContainsKey(setInfoTmp[0]))
                    {
                        textAmountInStoreSorted.Add(setInfoTmp[0], setInfo2[i]);
                    }
                }
            }


            string retVal = "";

            // Rejoins the whole entries with ';' in key order. For example local "2:5;1:3" and
            // global "1:9;3:4" give "1:3;2:5;3:4". Keys sort as strings, so "10" comes before "2".
            foreach (KeyValuePair<string, string> setInfoSortedTmp in textAmountInStoreSorted)
            {
                if (string.IsNullOrEmpty(retVal))
                {
                    retVal += setInfoSortedTmp.Value;
                }
                else
                {
                    retVal += (char)59 + setInfoSortedTmp.Value;
                }

            }

            return retVal;
        }

        ///<summary>Kalkuluj sumu onHandAmount z TextAmountInStore retezce </summary>
        public string GetComputedCountTextAmountInStore(string TextAmountInStore)
        {
            // Sums the amount after the colon over all entries, skipping malformed entries and
            // amounts that are not whole int numbers. For example "1:5;2:x;3:7" gives "12", and
            // "2:2.5" adds nothing.
            int onHandAmount = 0;
            string[] setInfo = TextAmountInStore.Split(new char[] { ';' });
            for (int i = 0; i < setInfo.Length; i++)
            {
                string[] setInfoTmp = setInfo[i].Split(new char[] { (char)58 });
                if (setInfoTmp.Length == 2)
                {
                    int pomInt;
                    if (int.TryParse(setInfoTmp[1], out pomInt))
                    {
                        onHandAmount += pomInt;
                    }
                }
            }
            return onHandAmount.ToString();
        }

        ///<summary>Kalkuluj sumu onHandAmount v definovanem setu</summary>
        public string GetComputedCountTextAmountInDefinedStore(string TextAmountInStore, string DefinedStore)
        {
            // Sums only the stores listed in DefinedStore, separated by ';'. For example
            // "1:5;2:3;3:7" with "1;3" gives "12". Each listed store is summed in its own pass, so
            // a store listed twice counts twice. An empty list entry matches every store: an empty
            // DefinedStore gives the full total, and "1;" gives 5 + 15 = 20.
            int onHandAmount = 0;
            string[] DefinedStores = DefinedStore.Split(new char[] { ';' });
            if(DefinedStores.Length == 0) return GetComputedCountTextAmountInStore(TextAmountInStore);
            foreach (string storeNum in DefinedStores)
            {
                string[] setInfo = TextAmountInStore.Split(new char[] { ';' });
                for (int i = 0; i < setInfo.Length; i++)
                {
                    string[] setInfoTmp = setInfo[i].Split(new char[] { (char)58 });
                    if (setInfoTmp.Length == 2)
                    {                        
                        if (setInfoTmp[0] == storeNum || storeNum == string.Empty)
                        {
                            int pomInt;
                            if (int.TryParse(setInfoTmp[1], out pomInt))
                            {
                                onHandAmount += pomInt;
                            }
                        }
                    }
                }
            }

            return onHandAmount.ToString();
        }
        #endregion
        #region note fabriková cena

        ///<summary>Vraci preferenci na importu individualni ceny</summary>
        public bool ImportIndividualPrice()
        {
            // Reads the flag through Configuration.PreferenceWraper instead of the cached Pohoda
            // wrapper field.
            return Configuration.PreferenceWraper.ImportIndividualPrice;
        }
        ///<summary>Vraci preferenci na importu actionpricelist</summary>
        public bool UseActionPriceList()
        {
            return this.preferenceWraper.UseActionPriceList;
        }

        public bool UseActionSales()
        {
            // Always the negation of UseActionPriceList.
            return !this.preferenceWraper.UseActionPriceList;
        }

        public bool UseSalePriceAsPreferValue()
        {
            // Always the negation of UseSaleAsPreferValue.
            return !this.preferenceWraper.UseSaleAsPreferValue;
        }

        #endregion

        #region Images

        /// <summary>
        /// Získání obrázků z href
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public XPathNodeIterator ParseFileFromHtmlHRef(string html)
        {
            // Collects every anchor in the HTML into "file" elements carrying fileName and href
            // attributes, returned as a node set. No match gives an empty set.
            var xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateElement("files"));

            // After "href=", any mix of whitespace and quote characters is skipped. The href group
            // then takes the shortest text up to the next quote. The fileName group takes the link
            // text, preferring text without '<' and otherwise the shortest text up to "</a>".
            string m_hrefRegex = @"<a[\s]+[^>]*?href[\s]?=[\s\""']+" +
                         @"(?<href>.*?)[\""\']+.*?>" +
                         @"(?<fileName>[^<]+|.*?)?<\/a>";
            var matches = Regex.Matches(html, m_hrefRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

            if (matches.Count > 0)
            {
                XmlElement node;
                foreach (Match match in matches)
                {
                    node = xmlDoc.CreateElement("file");
                    node.SetAttribute("fileName", match.Groups["fileName"].Value);
                    node.SetAttribute("href", match.Groups["href"].Value);
                    xmlDoc.DocumentElement.AppendChild(node);
                }
            }

            return xmlDoc.DocumentElement.CreateNavigator().Select("*");
        }

        #endregion

        #region Settling extra pay

        public bool ImportSettlingExtraPay()
        {
            return preferenceWraper.ImportSettlingExtraPay;
        }

        #endregion

        #region User filterfor Customers

        public bool IsUserFilterForCustomersUsed()
        {
            return preferenceWraper.IsUserFilterForCustomersUsed;
        }

        public string GetUserFilterNameForCustomers()
        {
            return preferenceWraper.UserFilterNameForCustomers;
        }

        #endregion

        #region DBTransfer

        public string ReadProductLanguagePropertyByCatalogueNumberFromDB(string CatalogueNumber, string property)
        {
            // Nothing is queried unless both an engine and a non-zero language ID are available. A
            // failure while turning the result into text is swallowed and gives the empty string.
            if (DBTransferEngine != null && DBTransferLangueID != 0)
            {
                object val = ReadProductLanguagePropertyByCatalogueNumberFromDB(DBTransferEngine, CatalogueNumber, property, DBTransferLangueID);
                try
                {
                    if (val != null) return val.ToString();
                }
                catch { }
            }
            return String.Empty;
        }

        public string ReadProductNumberPropertyByCatalogueNumberFromDB(string CatalogueNumber, string property)
        {
            // Same shape as the language reader above, but needs only the engine.
            if (DBTransferEngine != null)
            {
                object val = ReadProductNumberPropertyByCatalogueNumberFromDB(DBTransferEngine, CatalogueNumber, property);
                try
                {
                    if (val != null) return val.ToString();
                }
                catch { }
            }
            return String.Empty;
        }
        #endregion

        #region Parse and merge name
        /// <summary>
        /// Words of the last name split by ParseFullNameBySetting while title parsing is off. The
        /// BySetting getters read it, so ParseFullNameBySetting must run for a name before its
        /// getters. While title parsing is on, the array keeps the previous name's words but is not
        /// read.
        /// </summary>
        string[] _actualPartNames = new string[] { };

        /// <summary>
        /// With title parsing on, the full parser always runs. With it off, a name of exactly two
        /// space-separated words is kept as a first-name and surname pair, and anything else goes
        /// to the full parser. For example "First Last" is kept as is, while "Ing. First Last" has
        /// three words and is parsed.
        /// </summary>
        public void ParseFullNameBySetting(string fullName)
        {
            if (preferenceWraper.ParseNameTitles)
            {
                ParseFullName(fullName);
            }
            else
            {
                _actualPartNames = fullName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                if (_actualPartNames.Length != 2)
                {
                    ParseFullName(fullName);
                }
            }
        }

        public string GetActualTitlesBySetting()
        {
            // Titles come out separately only when both flags are on. Otherwise this is empty,
            // because the titles then travel inside the first name and surname.
            return preferenceWraper.ParseNameTitles && preferenceWraper.ParseNameTitlesIndependently ? GetActualTitles() : string.Empty;
        }

        /// <summary>
        /// Independent title parsing returns the bare first name, and dependent parsing returns the
        /// first name with the titles. With parsing off, the first word of a two-word name is
        /// returned, or else the parser's first name with titles.
        /// </summary>
        public string GetActualFirstNameBySetting()
        {
            if (preferenceWraper.ParseNameTitles)
            {
                if (preferenceWraper.ParseNameTitlesIndependently)
                {
                    return GetActualFirstName();
                }
                else
                {
                    return GetActualFirstNameWithActualTitles();
                }
            }
            else
            {
                if (_actualPartNames.Length == 2)
                {
                    return _actualPartNames[0];
                }
                else
                {
                    return GetActualFirstNameWithActualTitles();
                }
            }
        }

        /// <summary>
        /// Mirrors GetActualFirstNameBySetting: the bare surname, the surname with suffix titles,
        /// or the second word of a two-word name.
        /// </summary>
        public string GetActualSurNameBySetting()
        {
            if (preferenceWraper.ParseNameTitles)
            {
                if (preferenceWraper.ParseNameTitlesIndependently)
                {
                    return GetActualSurName();
                }
                else
                {
                    return GetActualSurNameWithActualTitlesSuff();
                }
            }
            else
            {
                if (_actualPartNames.Length == 2)
                {
                    return _actualPartNames[1];
                }
                else
                {
                    return GetActualSurNameWithActualTitlesSuff();
                }
            }
        }

        public string GetActualTitlesSuffBySetting()
        {
            // Suffix titles come out separately only when both flags are on. Otherwise they travel
            // inside the surname.
            return preferenceWraper.ParseNameTitles && preferenceWraper.ParseNameTitlesIndependently ? GetActualTitlesSuff() : string.Empty;
        }

        /// <summary>Sestavi plne jmeno ze zadanych casti oriznutych a centralizovanych na 32 znaku</summary>
        public string GetSafeCustomerNameEx(string titles, string firstName, string surname, string titlesSuff)
        {
            // Joins titles, first name and surname with spaces, and puts ", " before the suffix
            // titles. A separator is added only when text already exists and the next part is
            // non-empty. For example "Ing.", "A", "B", "Ph.D." gives "Ing. A B, Ph.D.". A null
            // argument throws at Trim.
            string res = titles.Trim();
            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(firstName))
            {
                res += " ";
            }
            res += firstName.Trim();
            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(surname))
            {
                res += " ";
            }
            res += surname.Trim();
            if (!string.IsNullOrEmpty(res) && !string.IsNullOrEmpty(titlesSuff))
            {
                res += ", ";
            }
            res += titlesSuff.Trim();
            // The joined name is cut to its first 32 characters.
            return res.Length > 32 ? res.Substring(0, 32) : res;
        }

        /// <summary>OBSOLETE vraci cast od prvni mezery</summary>
        public string GetSurname(string name)
        {
            // Finds the first space, not the last, and the returned part includes that space: "A B
            // C" gives " B C". A name without a space is returned whole.
            int lastSpace = name.IndexOf(' ');
            return lastSpace < 0 ? name : name.Substring(lastSpace);
        }

        /// <summary>OBSOLETE sestavi plne jmeno z casti ktere jsou oriznute a centralizovane na 32 znaku</summary>
        public string GetSafeCustomerName(string firstName, string surname)
        {
            // Two-part form of GetSafeCustomerNameEx, also cut to 32 characters.
            string res = firstName.Trim();
            if (!String.IsNullOrEmpty(res) && !String.IsNullOrEmpty(surname)) res += " ";
            res += surname.Trim();
            return res.Length > 32 ? res.Substring(0, 32) : res;
        }
        #endregion

        #region Override

        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            // Delegates to the base overload with both extra flags set to true.
            return base.CanTranslateExternalPricelistType(externalCode, true, true);
        }

        public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            return base.TranslateExternalPricelistType(externalCode, true, true);
        }

        public string GetCurencyByInShopAndExternalCodeMapping(string inshopCode, string externalCode)
        {
            // Falls back to the configured external home currency when the mapping gives null or
            // an empty string.
            string currency = GetSuffixMappingByInShopAndExternalCode(Configuration.PricelistMapping, inshopCode, externalCode);
            if (string.IsNullOrEmpty(currency)) {
                return Configuration.PreferenceWraper.ExternalHomeCurrency;
            }
            return currency;
        }
        #endregion

        #region for SendOrder from InShop to Pohoda should not be "001/E400" but "001"

        /// <summary>If there is '/' for storeID like "001/E400" then result will be part before '/' - "001"</summary>
        public string GetStoreIdFromIds(string pIds)
        {
            // "001/E400" gives "001", text without '/' is returned unchanged, and a leading '/'
            // gives an empty string.
            String sStoreId = pIds;
            if (pIds.Contains("/"))
            {
                string[] lStoreIds = pIds.Split('/');
                if (lStoreIds.Count() > 0)
                {
                    sStoreId = lStoreIds[0];
                }
            }
            return sStoreId;
        }
        #endregion

        #region Merge files

        /// <summary>
        /// State for the merge sequence: BeginMergeFiles sets the output file and a fresh list,
        /// AppendMergeFile adds inputs in order, and MergeFiles writes the result. AppendMergeFile
        /// called before BeginMergeFiles throws, because the list is still null.
        /// </summary>
        string _mergeOutputFileName = String.Empty;
        List<string> _mergeInputXmlFiles = null;

        public void BeginMergeFiles(string outputFileName)
        {
            _mergeOutputFileName = outputFileName;
            _mergeInputXmlFiles = new List<string>();
        }

        public void AppendMergeFile(string inputXMLFile)
        {
            _mergeInputXmlFiles.Add(inputXMLFile);
        }

        /// <summary>
        /// Output is the first file's header, opening listStock element and items, followed by each
        /// later file's items. The last file also supplies the closing element. With three inputs
        /// this gives header+open+items1, items2, items3+close. The output is overwritten, and a
        /// call with no inputs creates an empty file.
        /// </summary>
        public void MergeFiles()
        {
            // Reads and writes with code page 1250. ReadLine and WriteLine replace the original
            // line endings with Environment.NewLine.
            using (StreamWriter sw = new StreamWriter(_mergeOutputFileName, false, System.Text.Encoding.GetEncoding("Windows-1250")))
            {
                for (int i = 0; i < _mergeInputXmlFiles.Count; i++)
                {
                    using (StreamReader sr = new StreamReader(_mergeInputXmlFiles[i], System.Text.Encoding.GetEncoding("Windows-1250")))
                    {
                        // The position in the list decides how MergeDataFile treats each input.
                        bool firstFile = (i == 0);
                        bool lastFile = (i == _mergeInputXmlFiles.Count - 1);
                        MergeDataFile(sw, sr, firstFile, lastFile);
                    }
                }
            }
        }

        /// <summary>
        /// The markers are matched as plain text within lines, without XML parsing, so the prefix
        /// and letter case must match the input exactly.
        /// </summary>
        const string c_MergeBeginElement = "<lStk:listStock";
        const string c_MergeBeginElementEnd = ">";
        const string c_MergeEndElement = "</lStk:listStock>";

        /// <summary>
        /// Copies one input line by line while watching for searchvalue. found says whether output
        /// is currently on. A null searchvalue copies every remaining line unchanged.
        /// </summary>
        void MergeDataFile(StreamWriter sw, StreamReader sr, bool firstfile, bool lastfile)
        {
            string searchvalue = null;
            bool found = false;

            if (firstfile & lastfile)
            {
                //jedna se o jediny soubor - nebudeme slouceni provadet, test nemuze nastat v praci protoze je osetrge jinde: zamezeni volani updateru pokud je jeden vstupni soubor 
                searchvalue = String.Empty;
                found = true;
            }
            else if (firstfile)
            {
                //jedna se o prvni cast soubor musime ukoncit koncovym elementem aby jsme vypsali to co je jejeho souaste a vzapeti vypneme vypisovani a co je v dalsich souborech bude korektni v tomto souboru nevypiseme - tim zustane first
                searchvalue = c_MergeEndElement;
                // For the first file, output is on from the start and stops at the closing
                // element, so this file gives its header, opening element and items but not the
                // closing tag.
                found = true;
            }
            else
            {
                //budeme hledat znacku, kde se v souboru konci uvodni cast lstk:list s vlastni instrukci <lStk:ListStock> aby se dala do vystupu - aby jsou stejne soubory - pak se vlastni data uz kopiruji pokud neni uveden koncovy element, pokud je, jedna se o posledni soubor v poradi opet neni
                searchvalue = c_MergeBeginElement;
                // For later files, output stays off until this file's opening listStock element
                // has been passed, which drops their header.
                found = false;
            }

            //projdeme radky a zapisujem do vystupu tak dlouho, dokud nenarazime na hledanou znacku, jak vypcneme nebo zapiname tisk?
            while (sr.Peek() >= 0)
            {
                string line = sr.ReadLine();

                //hledani znacky
                if (searchvalue != null)
                {
                    // Lines without the marker are written only while output is on.
                    int index = line.IndexOf(searchvalue);
                    if (index == -1) // not found
                    {
                        if (found)
                        {
                            //je tisk zapnut
                            sw.WriteLine(line);
                        }
                        continue;
                    }
                    else
                    {
                        // Text before the marker on the same line is kept when output is on,
                        // written as a line of its own.
                        string linehead = line.Substring(0, index);
                        if (found)
                        {
                            //pokud je nalezne takova znacka, je treba pohlidat co je pred znackou aby se vsechno vytisklo
                            sw.WriteLine(linehead);
                        }

                        // najdena koncova znacka => ukoncime - tato by mela byt v poslednim souboru - v prvnich dvou pripadech se vypinaji soubory
                        if (searchvalue == c_MergeEndElement)
                        {
                            // The closing tag ends this file's contribution, and anything after it
                            // in the file is discarded.
                            return;
                        }
                        else
                        {
                            //najden znak ukoncujici deklaraci listStock - tento se pouze vlozi jako konec listu a je vyresen i zbytek za znakem, pak je potreba nastavit ze uz budeme zapinat tisk a koncovou znacku vypnout, 
                            found = true;

                            // je treba najit konec elemntu otevreni uzlu listStock
                            int endindex = line.IndexOf(c_MergeBeginElementEnd, index);
                            // The opening tag may span several lines when it carries attributes,
                            // so reading continues until a line holds '>'. The first line is
                            // searched from the marker onwards, later lines from their start.
                            while (endindex == -1 && sr.Peek() >= 0)
                            {
                                line = sr.ReadLine();
                                endindex = line.IndexOf(c_MergeBeginElementEnd);
                            }
                            // Text after the '>' is the start of the item data and is written.
                            // After this, the last file copies everything to its end, closing tag
                            // included, while a middle file stops at its own closing tag.
                            if (endindex + 1 < line.Length)
                            {
                                linehead = line.Substring(endindex + 1);
                                if (found)
                                {
                                    sw.WriteLine(linehead);
                                }
                            }

                            //je to posledni soubor - cely tisk se zapina
                            if (lastfile) searchvalue = null;
                            // jde o soubor, a neni posledni, hledame koncovou znacku
                            else searchvalue = c_MergeEndElement;
                        }
                    }
                }
                else
                {
                    // Reached only in the last file once its opening tag has passed: every
                    // remaining line goes out unchanged.
                    sw.WriteLine(line);
                }
            }
        }
        #endregion
    }
}
