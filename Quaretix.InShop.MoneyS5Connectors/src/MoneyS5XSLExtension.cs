/*
 * Serves as the Money S5 extension object for XSLT transforms. Identifiers move through the
 * relation database between the Money S5 form, an uppercase 36-character dashed GUID, and the
 * InShop form, 32 lowercase characters without dashes. A translating lookup that finds no pair
 * inserts a new one. Other members map codes, compute an order's price difference, choose product
 * image paths and write image or attachment bytes from the database into the import folder. The
 * constructor reads preferences and the eShop GUID; lookup tables and the shop setting load lazily
 * through the connector's SQL provider and are kept per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Text;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.Xml.Xsl;
using Quaretix.InShop.DataConnectors.XsltExtensions;
using System.Data.SqlTypes;
using Quaretix.InShop.DataConnectors.XsltExtensions.XPath;
using System.Data;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.MoneyS5Connectors.Utils;
using Quaretix.InShop.DataConnectors.Dictionary;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using System.IO;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// The overriding Translate methods decide which ID formats are accepted and how a missing ID
    /// is created.
    /// </summary>
    public class MoneyS5XslExtension : DataConnectorXslExtension
    {
        /// <summary>
        /// Money S5 preferences, read once in the constructor; they drive image import choices,
        /// product type numbers, the default delivery time and the temp-file size threshold.
        /// </summary>
        private MoneyS5PreferenceWraper preferenceWraper;
        /// <summary>
        /// Value of the export binding parameter "eShopGUID", uppercased; GetGUIDeShop returns it
        /// and the shop-setting query uses it.
        /// </summary>
        private string eShopGUID;

        /// <summary>
        /// Sets only the base state, preferences and eShop GUID; _connector and _sqlProvider stay
        /// null, so progress reporting, lookup tables, shop settings and bind-parameter searches
        /// need the public constructor.
        /// </summary>
        private MoneyS5XslExtension(Configuration configuration, Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase)
: base(configuration, relationDatabase)
        {
            preferenceWraper = Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
            eShopGUID = Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopGUID = eShopGUID.ToUpper();
        }
        /// <summary>
        /// Takes the connector so progress can reach its transformator and SQL lookups can use its
        /// data provider.
        /// </summary>
        public MoneyS5XslExtension(Configuration configuration, Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase, MoneyS5Connector connector)
            : base(configuration, relationDatabase)
        {
            _connector = connector;
            _sqlProvider = connector.getSqlDataProvider();
            preferenceWraper = Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
            eShopGUID = Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopGUID = eShopGUID.ToUpper();
        }

        private MoneyS5Connector _connector;
        private MoneyS5SQLDataProvider _sqlProvider;

        /// <summary>
        /// Cache of lookup tables keyed by "&lt;lookup type&gt;_&lt;direction&gt;", e.g.
        /// "DeliveryPayment_Forward"; getLookupTable creates it on first use.
        /// </summary>
        Dictionary<string, LookupTable> _lookupTables = null;

        /// <summary>
        /// Filled by the first GetShopPricesWithVat call and reused afterwards.
        /// </summary>
        private MoneyS5ShopSetting _ShopSetting; 

        /// <summary>
        /// Counts ReportProgress() calls over this instance's life.
        /// </summary>
        private int _ProgressPosition = 0;

        /// <summary>
        /// Called once per processed item, but only every 50th call is forwarded (calls 50, 100,
        /// 150...); the empty return adds no text to the transform output.
        /// </summary>
        public string ReportProgress()
        {
            _ProgressPosition++;
            if (_ProgressPosition % 50 == 0)
                _connector.DataTransformator.ReportTransformProgress(this, _ProgressPosition);
            return string.Empty;
        }

        /// <summary>
        /// Forwards every call, with explicit position and total, to the transformator.
        /// </summary>
        public string ReportProgress(int index, int count)
        {
            _connector.DataTransformator.ReportTransformProgress(this, index, count);
            return string.Empty;
        }

        /// <summary>
        /// Asks the extended relation database whether the external ID was already updated and
        /// negates the answer; a relation database without IExtendRelationDatabase gives false, so
        /// every record counts as existing.
        /// </summary>
        public override bool IsNewRecordByExternalID(string externalID, string relationTable)
        {
            if (RelationDatabase is IExtendRelationDatabase)
            {               
                return !(RelationDatabase as IExtendRelationDatabase).UpdatedByExternalID(externalID, relationTable);
            }
            else
                return false;

        }

        /// <summary>
        /// Stamps the record with the current local time.
        /// </summary>
        public override void UpdateTimeRecordByInshopID(string inshopID, string relationTable)
        {
            UpdateTimeRecordByInshopID(inshopID, relationTable, DateTime.Now);
        }

        public void UpdateTimeRecordByInshopID(string inshopID, string relationTable, DateTime dateTime)
        {
            // Resolves through the base two-argument translation; when it yields null or empty, no
            // time is written.
            string externalId = base.TranslateInShopID(inshopID, relationTable);
            if (!string.IsNullOrEmpty(externalId))
            {
                RelationDatabase.UpdateLastTransferTime(inshopID, externalId, relationTable, dateTime);
            }
        }

        /// <summary>
        /// Strict path: the external ID must be 36 characters, and a missing pair is stored with
        /// the dashes removed and the ID lowercased as its InShop ID.
        /// </summary>
        public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.ConvertToInshopID);
        }

        /// <summary>
        /// For IDs not in Money GUID form: no length check, and a missing pair gets a freshly
        /// generated InShop ID unless a default is given.
        /// </summary>
        public string TranslateNonMoneyExternalID(string externalID, string relationTable)
        {
            return TranslateNonMoneyExternalID(externalID, relationTable, null);
        }

        public string TranslateNonMoneyExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.GenereteNewInshopID, false);
        }

        /// <summary>
        /// Keeps the format check, which applies only when newGUID is ConvertToInshopID.
        /// </summary>
        public string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, newGUID, true);
        }

        /* Jednoduchý překlad bez konverzí ID, jen pro ImgFilePath */ 
        public string TranslateExternalIDAsImgFilePath(string externalID, string relationTable, string ImgFilePath)
        {
            // Stores the image path as the InShop side of the pair, so TryTranslateExternalID
            // later returns the path; an existing pair keeps its old path.
            return TranslateExternalID(externalID, relationTable, ImgFilePath, GenerateInshopID.NoAction, false);
        }

        /// <summary>
        /// Removing the pair lets the next TranslateExternalIDAsImgFilePath store a new path.
        /// </summary>
        public void DeleteExternalIDAsImgFilePath(string externalID, string relationTable)
        {
            if (RelationDatabase.ExistsByExternalID(externalID, relationTable))
                RelationDatabase.DeleteByExternalID(externalID, relationTable);
        }

        /* Najte dle externalID, vrátí '' pokud nic nenajde */
        public string TryTranslateExternalID(string externalID, string relationTable)
        {
            // Unlike the translating methods, a miss inserts nothing.
            Record record = RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            if (record != null)
                return record.InShopID;
            else
                return String.Empty;
        }

        /// <summary>
        /// Steps run in order: optional format check, lookup, insert on a miss, log, trimmed
        /// return. On a miss a non-empty defaultInShopID wins; otherwise NoAction reuses the
        /// external ID, ConvertToInshopID reformats it and GenereteNewInshopID makes a random one.
        /// Example: "0A1B2C3D-0000-0000-0000-000000000001" with no record inserts and returns
        /// "0a1b2c3d000000000000000000000001".
        /// </summary>
        private string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID, bool CheckInShopFormat)
        {
            // Only length is checked, not content: null, empty or any string not exactly 36
            // characters throws, e.g. a 32-character dashless GUID.
            if (CheckInShopFormat && (newGUID == GenerateInshopID.ConvertToInshopID) && (string.IsNullOrEmpty(externalID) || !(externalID.Length == 36)))
                throw new EmptyOrBadInshopIDException(string.Format("ExternalID: \"{0}\" je prázdné nebo má špatný formát.", externalID));

            Record record = RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            if (record == null)
            {
                string sExternalID;
                if (string.IsNullOrEmpty(defaultInShopID))
                {
                    switch (newGUID)
                    {
                        case GenerateInshopID.NoAction:
                            sExternalID = externalID;
                            break;
                        case GenerateInshopID.ConvertToInshopID:
                            sExternalID = GetAsInShopGUID(externalID);
                            break;
                        case GenerateInshopID.GenereteNewInshopID:
                            sExternalID = CreateNewInshopID();
                            break;
                        default:
                            sExternalID = externalID;
                            break;
                    }
                }
                else
                    sExternalID = defaultInShopID;

                // Insert takes the InShop ID first, so sExternalID fills the InShop side of the
                // new pair.
                record = RelationDatabase.Insert(sExternalID, externalID, relationTable);
            };

            LogManager.TransformMessage(string.Format("Překlad externího ID : '{0}' => '{1}'", externalID, record.InShopID));
            // Trimmed, so surrounding spaces in the stored ID never reach the transform output.
            return record.InShopID.Trim();
        }

        public string TranslateInShopIDAsNewID(string inShopID)
        {
            // Uses the route's default relation table.
            return TranslateInShopIDAsNewID(inShopID, Route.DefaultRelationTable);
        }
        public string TranslateInShopIDAsNewID(string inShopID, string relationTable)
        {
            // With no default, a missing pair gets a freshly generated Money ID, never one derived
            // from the InShop ID; the 32-character check is skipped because it applies only to
            // ConvertToMoneyID.
            return TranslateInShopID(inShopID, relationTable, null, GenerateMoneyS5ID.GenereteNewMoneyID, true);
        }

        /// <summary>
        /// Strict path: the InShop ID must be 32 characters without dashes, and a missing pair is
        /// stored with the ID reformatted as a Money GUID unless a default is given.
        /// </summary>
        public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneyS5ID.ConvertToMoneyID, true);
        }

        public string TranslateNonInShopID(string inShopID, string relationTable)
        {
            return TranslateNonInShopID(inShopID, relationTable, string.Empty);
        }

        /// <summary>
        /// No format check; a missing pair gets the given default or a new Money ID.
        /// </summary>
        public string TranslateNonInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneyS5ID.GenereteNewMoneyID, false);
        }

        /// <summary>
        /// Lookup only; a miss inserts nothing and returns an empty string.
        /// </summary>
        public string TryTranslateInShopID(string inShopID, string relationTable)
        {
            Record record = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            if (record != null)
                return record.ExternalID;
            else
                return String.Empty;
        }

        /// <summary>
        /// Mirror of the external-to-InShop translation, and a non-empty defaultExternalID again
        /// wins on a miss. Example: "0a1b2c3d000000000000000000000001" with no record in a table
        /// other than "Customers" stores and returns "0A1B2C3D-0000-0000-0000-000000000001".
        /// </summary>
        public string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID, GenerateMoneyS5ID newGUID, bool CheckInShopFormat)
        {
            // Null, empty, not-32-long or dashed IDs are rejected only when converting; in the
            // "Customers" table they switch to a new random Money ID instead, so such a customer
            // still gets a pair.
            if (CheckInShopFormat && (string.IsNullOrEmpty(inShopID) || ((inShopID.Length != 32) || inShopID.Contains("-"))) && (newGUID == GenerateMoneyS5ID.ConvertToMoneyID))
            {
                if (relationTable == "Customers")
                {
                    newGUID = GenerateMoneyS5ID.GenereteNewMoneyID;
                }
                else
                    throw new EmptyOrBadInshopIDException(string.Format("InshopID: \"{0}\" je prázdné nebo má špatný formát.", inShopID));
            }

            Record record = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            if (record == null)
            {
                string sExternalID;
                if (string.IsNullOrEmpty(defaultExternalID))
                {
                    switch (newGUID)
                    {
                        case GenerateMoneyS5ID.NoAction:
                            sExternalID = inShopID;
                            break;
                        case GenerateMoneyS5ID.ConvertToMoneyID:
                            sExternalID = GetAsMoneyGUID(inShopID);
                            break;
                        case GenerateMoneyS5ID.GenereteNewMoneyID:
                            sExternalID = CreateNewExternalID();
                            break;
                        default:
                            sExternalID = inShopID;
                            break;
                    }
                }
                else
                    sExternalID = defaultExternalID;

                // The InShop ID is stored as given, even when it failed the format check for
                // Customers.
                record = RelationDatabase.Insert(inShopID, sExternalID, relationTable);
            }

            LogManager.TransformMessage(string.Format("Překlad InShop ID : '{0}' => '{1}'", inShopID, record.ExternalID));
            return record.ExternalID.Trim();
        }

        public override string CreateNewExternalID()
        {
            // A random GUID with dashes stripped goes through GetAsMoneyGUID, giving an uppercase
            // 36-character Money ID.
            string guid = GetAsMoneyGUID(System.Guid.NewGuid().ToString().Replace("-", ""));
            LogManager.TransformMessage(string.Format("Bylo vygenerováno nové MoneyID '{0}'.", guid));
            return guid;
        }

        public string CreateNewInshopID()
        {
            // Gives 32 lowercase hex characters without dashes, the InShop form.
            string guid = System.Guid.NewGuid().ToString().Replace("-", "");
            LogManager.TransformMessage(string.Format("Bylo vygenerováno nové InshopID '{0}'.", guid));
            return guid;
        }

        public override string TranslateExternalCurrencyType(string externalCode)
        {
            // An empty code falls back to the Money home currency, and UnmappingValueException is
            // thrown if that is empty too, before the base mapping runs.
            if (string.IsNullOrEmpty(externalCode))
            {
                externalCode = GetExternalHomeCurrency();
                if (string.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není nastavena základní měna Money.");
            }

            return base.TranslateExternalCurrencyType(externalCode);
        }

        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            return base.CanTranslateExternalPricelistType(externalCode);
        }

        /// <summary>
        /// True at the first node whose inner XML has a price-list mapping; an empty node set gives
        /// false. Inner XML is used as is, so a node with child elements passes markup.
        /// </summary>
        public bool ExistAnyPriceListMapping(XPathNodeIterator nodes)
        {
            foreach (XPathNavigator node in nodes)
            {
                string sMSPriceList = node.InnerXml;
                if (CanTranslateExternalPricelistType(sMSPriceList))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same scan as ExistAnyPriceListMapping, for language codes.
        /// </summary>
        public bool ExistAnyLanguageMapping(XPathNodeIterator nodes)
        {
            foreach (XPathNavigator node in nodes)
            {
                string sMSCountry = node.InnerXml;
                if (CanTranslateExternalLanguageCode(sMSCountry))
                    return true;
            }
            return false;
        }


        public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            return base.TranslateExternalPricelistType(externalCode);
        }

        /// <summary>
        /// An unmapped country code passes through unchanged instead of failing the transform.
        /// </summary>
        public override string TranslateInShopCountryType(string inShopCode)
        {
            try
            {
                return base.TranslateInShopCountryType(inShopCode);
            }
            catch (UnmappingValueException)
            {
                return inShopCode;
            }
        }


        public string GetGUIDeShop()
        {
            return eShopGUID;
        }

        /// <summary>
        /// Matching is case-insensitive through ToLower, and accented and plain spellings match
        /// alike, e.g. "Expedována" and "EXPEDOVANA" both give "8"; any other text, including
        /// empty, gives "5", and a null state throws.
        /// </summary>
        public override string TranslateExternalOrderState(string state)
        {
            int nResult = 0;
            switch (state.ToLower())
            {
                case "expedována":
                    nResult = 8;
                    break;
                case "expedovana":
                    nResult = 8;
                    break;
                case "na cestě":
                    nResult = 7;
                    break;
                case "naceste":
                    nResult = 7;
                    break;
                case "prijata":
                    nResult = 2;
                    break;
                case "storno":
                    nResult = 4;
                    break;
                case "vyřízena":
                    nResult = 8;
                    break;
                default:
                    nResult = 5; //Uzavřena
                    break;
            }
            return nResult.ToString();
        }

        public string TranslateDeliveryPayment(string InshopDeliveryID, string InshopPaymentID)
        {
            // Both shop IDs go through the payment and delivery mappings first, so the lookup key
            // uses Money IDs.
            string MS5PaymentID = TranslateInShopPaymentType(InshopPaymentID);
            string MS5DeliveryID = TranslateInShopDeliveryMethod(InshopDeliveryID);

            string result = LookupMS5DeliveryPayment(MS5DeliveryID, MS5PaymentID);
            return result;
        }


        /// <summary>
        /// The key joins delivery and payment IDs with a semicolon, e.g. "D1" and "P2" give
        /// "D1;P2". A missing pair throws UnmappingValueException rather than yielding an empty
        /// value.
        /// </summary>
        private string LookupMS5DeliveryPayment(string MS5DeliveryID, string MS5PaymentID)
        {
            LookupTable lookupTable = getLookupTable(MS5LookupEnum.DeliveryPayment, LookupDirection.Forward);

            string key = MS5DeliveryID + ";" + MS5PaymentID;
            if (lookupTable.ContainsKey(key))
                return lookupTable[key];
            else
                throw new UnmappingValueException(string.Format("Pro druhy dopravy {0} a platby {1} nebyl nalezen záznam v tabulce ViewDopravaPlatba.", MS5DeliveryID, MS5PaymentID));
        }

        public bool GetShopPricesWithVat()
        {
            // Loads the shop setting once per instance; later calls reuse it.
            if (_ShopSetting == null)
                _ShopSetting = getMS5ShopSetting();
            return _ShopSetting.PricesWithVat;
        }

        /// <summary>
        /// Queries Money S5 on the SQL provider's connection for the shop given by eShopGUID;
        /// returns the stored setting instead when one is already cached.
        /// </summary>
        private MoneyS5ShopSetting getMS5ShopSetting()
        {
            if (_ShopSetting != null)
                return _ShopSetting;
            else
            {
                MoneyS5Access msAccess = new MoneyS5Access(_sqlProvider.DBEngine.ConnectionString);
                MoneyS5ShopSetting setting = msAccess.GetShopSetting(eShopGUID);
                return setting;
            }
        }

        /// <summary>
        /// Builds each type-and-direction table once, then serves it from _lookupTables; Forward
        /// and Reverse of the same type are separate entries.
        /// </summary>
        private LookupTable getLookupTable(MS5LookupEnum lookupType, LookupDirection direction)
        {
            if (_lookupTables == null)
                _lookupTables = new Dictionary<string, LookupTable>();

            LookupTable result = null;

            string key = $"{lookupType.ToString()}_{direction.ToString()}";
            if (!_lookupTables.ContainsKey(key))
            {
                result = createLookupTable(lookupType, direction);
                _lookupTables.Add(key, result);
            }
            else
            {
                result = _lookupTables[key];
            }

            return result;
        }

        private LookupTable createLookupTable(MS5LookupEnum lookupType, LookupDirection direction)
        {
            LookupSqlTable parameters = getLookupSqlParameters(lookupType, direction);
            LookupTable lookupTable = _sqlProvider.createLookupTable(parameters);
            return lookupTable;
        }

        /// <summary>
        /// Starts from a bound LookupSqlTable parameter named after the lookup type, or a fresh
        /// one, and fills only what it lacks: the default view query, the two key columns and the
        /// value column. Only DeliveryPayment is known; other types return null.
        /// </summary>
        private LookupSqlTable getLookupSqlParameters(MS5LookupEnum lookupType, LookupDirection lookupDirection)
        {
            LookupSqlTable result = findBindLookupSqlTable(lookupType.ToString());

            if (result == null)
                result = new LookupSqlTable();

            switch (lookupType)
            {
                case MS5LookupEnum.DeliveryPayment:
                    if (string.IsNullOrEmpty(result.sql))
                        result.sql = "select * from S5JET_SCS5_ViewDopravaPlatba";
                    if (result.keys == null || result.keys.Count == 0)
                        result.keys = new List<Column>() { new Column("ZpusobDopravy_ID"), new Column("ZpusobPlatby_ID") };
                    if (result.values == null || result.values.Count == 0)
                        result.values = new List<Column>() { new Column("GUIDopravaPlatba") };
                    break;
                default:
                    return null;
            }

            // For the Reverse (shop to Money) direction, keys and values are swapped in place on the object
            // returned from the binding parameters, so the configured parameter itself is altered.
            if (lookupDirection == LookupDirection.Reverse)
            {
                List<Quaretix.InShop.DataConnectors.Configurations.Column> tempList = result.keys;
                result.keys = result.values;
                result.values = tempList;
            }

            return result;
        }

        /// <summary>
        /// Case-insensitive name match; the first matching LookupSqlTable parameter wins, and null
        /// means none is bound.
        /// </summary>
        private LookupSqlTable findBindLookupSqlTable(string name)
        {
            foreach (Parameter parameter in _connector.CurrentChannel.Binding.Parameters)
            {
                if (parameter is LookupSqlTable)
                {
                    LookupSqlTable value = parameter as LookupSqlTable;
                    if (value.Name.ToLower() == name.ToLower())
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive name match over all bound parameters; returns the first value or null.
        /// </summary>
        private string getBindParameter(string name)
        {
            foreach (Parameter parameter in _connector.CurrentChannel.Binding.Parameters)
            {
                if (parameter.Name.ToUpper() == name.ToUpper())
                    return parameter.Value;
            }

            return null;
        }


        /// <summary>
        /// Fills the 8-4-4-4-12 pattern one character at a time from the source, pads with '0' when
        /// the source runs out and drops anything past 32 characters, then uppercases. Example:
        /// "abc" gives "ABC00000-0000-0000-0000-000000000000". Dashes in the source are copied like
        /// any other character.
        /// </summary>
        public string GetAsMoneyGUID(string sourceString)
        {
            // Uuid je pevný format, parsuju tak aby to nespadlo i pri mensi zadane delce GUIDu
            string format = "????????-????-????-????-????????????";
            char UNKNOW_CHAR = '?';
            char DEFAULT_CHAR = '0';
            StringBuilder sb = new StringBuilder();
            int sourcePosition = 0;
            for (int i = 0; i < format.Length; i++)
            {
                if (format[i] == UNKNOW_CHAR)
                {
                    if (sourceString.Length > sourcePosition)
                        sb.Append(sourceString[sourcePosition++]);
                    else
                        sb.Append(DEFAULT_CHAR);
                }
                else
                {
                    sb.Append(format[i]);
                }
            }
            return sb.ToString().ToUpper().Trim();
        }

        /// <summary>
        /// Removes every dash and lowercases, e.g. "AB-CD" gives "abcd"; no length check.
        /// </summary>
        public string GetAsInShopGUID(string sourceString)
        {
            return sourceString.Replace("-", "").ToLower().Trim();
        }

        /// <summary>
        /// Advances the iterator once and uses that node; returns the customer total minus the sum
        /// of item totals, with withVat choosing the WITHVAT element names. Numbers parse in the
        /// current culture, then again with '.' replaced by ','. Example: total 121.50 with items
        /// 100 and 20 gives 1.5. An unparsable total counts as 0, while an unparsable item goes to
        /// ThrowDataTransformException.
        /// </summary>
        public double CalculateOrderPriceDifference(XPathNodeIterator orderNode, string withVat)
        {
            string sWithVat = string.Empty;
            if (GetBoolean(withVat))
                sWithVat = "WITHVAT";

            orderNode.MoveNext();
            string sOrderID = orderNode.Current.SelectSingleNode("DOCUMENTNUMBER").InnerXml.Trim();

            Decimal nTotal_InShop;
            if (!Decimal.TryParse(orderNode.Current.SelectSingleNode("CUSTOMERPRICE" + sWithVat).InnerXml.Trim(), out nTotal_InShop))
                Decimal.TryParse(orderNode.Current.SelectSingleNode("CUSTOMERPRICE" + sWithVat).InnerXml.Trim().Replace('.', ','), out nTotal_InShop);

            Decimal nTotal_MoneyS5_sum = 0;
            XPathNodeIterator nodes = orderNode.Current.Select("ORDEREDPRODUCTS/ORDEREDPRODUCT/ALLPIECESPRICE" + sWithVat);
            foreach (XPathNavigator node in nodes)
            {
                string sPoleCena = node.InnerXml.Trim();
                Decimal nPoleCena;
                if ((Decimal.TryParse(sPoleCena, out nPoleCena)) || (Decimal.TryParse(sPoleCena.Replace('.', ','), out nPoleCena)))
                {
                    nTotal_MoneyS5_sum += nPoleCena;
                }
                else
                {
                    ThrowDataTransformException(String.Format("Nelze spočítat cenu položek objednávky {1}, hodnotu {0} se nepodařilo převést na číslo", sPoleCena, sOrderID));
                }
            }

            // Subtraction happens in decimal, so rounding enters only in the final conversion to
            // double.
            double nResult = (double)(nTotal_InShop - nTotal_MoneyS5_sum);
            return nResult;
        }

        /// <summary>
        /// Prefers the invoice address country code and falls back to the delivery address when it
        /// is empty; any exception is swallowed, returning what was found so far, possibly empty.
        /// </summary>
        public string GetCountryTextCode(XPathNodeIterator orderNode)
        {
            string sCountryTextCode = string.Empty;
            try
            {
                orderNode.MoveNext();

                XPathNodeIterator newNode = orderNode.Current.Select("INVOICEADDRESS");
                sCountryTextCode = GetCountryTextCodeFromAccount(newNode);

                if (string.IsNullOrEmpty(sCountryTextCode))
                {
                    newNode = orderNode.Current.Select("DELIVERYADDRESS");
                    sCountryTextCode = GetCountryTextCodeFromAccount(newNode);
                }
            }
            catch (Exception)
            {
            }
            return sCountryTextCode;
        }

        /// <summary>
        /// Reads COUNTRY/TEXTCODE under the first node only; gives an empty string if either node
        /// is missing.
        /// </summary>
        public string GetCountryTextCodeFromAccount(XPathNodeIterator accountNode)
        {
            string sCountryTextCode = String.Empty;
            if (accountNode.MoveNext())
            {
                XPathNodeIterator countryNode = accountNode.Current.Select("COUNTRY/TEXTCODE");
                if (countryNode.MoveNext())
                {
                    sCountryTextCode = countryNode.Current.Value;
                }
            }
            return sCountryTextCode;
        }

        public string GetDefaultVatRateValueByCountry(string CountryTextCode)
        {
            string sDefaultVatRateValue = string.Empty;
            // Exact, case-sensitive match on InShopCode; the first mapping wins, and no match
            // gives an empty string.
            List<Quaretix.InShop.DataConnectors.Configurations.Mapping> mappingList = Configuration.DefaultStandardRateMapping.Where(i => (i.InShopCode == CountryTextCode)).ToList();
            if (!(mappingList.Count < 1))
            {
                sDefaultVatRateValue = mappingList[0].ExternalCode;
            }

            return sDefaultVatRateValue;
        }

        public int GetProductTypeForMoneySet()
        {
            return preferenceWraper.ProductTypeForMoneySet;
        }
        public int GetProductTypeForMoneyProduct()
        {
            return preferenceWraper.ProductTypeForMoneyProduct;
        }

        /* Vrací "Doba dodání" v Agendě dodávky zboží */
        public double GetDeliveryTimeFromMoneyS5(string value)
        {
            // Falls back to the preference default delivery time.
            return GetDeliveryTimeFromMoneyS5(value, preferenceWraper.DefaultDeliveryTime);
        }
        /// <summary>
        /// Strips a leading "DO " in any case, then keeps the text before the first space, e.g. "do
        /// 5 dnů" becomes "5" and returns 5. Text that does not parse in the current culture
        /// returns defaultValue. A leading space is kept because only positions above 0 cut, and a
        /// null value throws.
        /// </summary>
        public double GetDeliveryTimeFromMoneyS5(string value, double defaultValue)
        {
            string s = value;
            if (s.ToUpper().StartsWith("DO "))
                s = s.Substring(3, s.Length - 3);

            int pos = s.IndexOf(' ');
            if (pos > 0)
                s = s.Substring(0, pos);
            double result = 0;
            if (double.TryParse(s, out result))
                return result;
            else
                return defaultValue;
        }

        // Import product img  

        public bool ImportCategoryImg()
        {
            return preferenceWraper.ImportCategoryImg;
        }

        public string GetFullPathCategoryImg(string fileName)
        {
            // Path.Combine returns fileName itself when it is a rooted path.
            return Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgCategory, fileName);
        }

        /// <summary>
        /// DB import off gives false; DB import on with file import off gives true. With both on,
        /// the result is true when DB images are prioritized or sNonDBName is empty; otherwise the
        /// file image wins.
        /// </summary>
        public bool ImportProductImgFromDB(string sNonDBName)
        {
            bool bResult = false;
            if (preferenceWraper.ImportProductImgDB)
            {
                if (preferenceWraper.ImportProductImg)
                {
                    if (preferenceWraper.PrioritizeImageFromDB)
                        bResult = true;
                    else
                    if (string.IsNullOrEmpty(sNonDBName))
                        bResult = true;
                }
                else
                {
                    bResult = true;
                }
            }

            return bResult;
        }

        /// <summary>
        /// File.OpenWrite does not truncate, so a longer existing file would keep its tail;
        /// SaveFileFromDB deletes the target first. Any exception gives false.
        /// </summary>
        private bool SaveData(string FileNamePath, byte[] Data)
        {
            try
            {
                using (FileStream fs = File.OpenWrite(FileNamePath))
                {
                    using (BinaryWriter writer = new BinaryWriter(fs))
                    {
                        writer.Write(Data);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// FileName is a search pattern, so wildcards delete every match; all errors, including a
        /// missing folder, are ignored.
        /// </summary>
        private void DeleteFile(string FilePath, string FileName)
        {
            try
            {
                var files = Directory.GetFiles(FilePath, FileName);
                for (int i = 0; i < files.Length; i++)
                {
                    File.Delete(files[i]);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Checks Data as a file path, not as content. True only when it has at least 5 characters,
        /// its first character is not '0', its second is not 'x', and it does not start with
        /// "Error".
        /// </summary>
        private bool TestByteFileByNameInternalBytes(string Data)
        {
            if (Data.Length >= 2 && ((Data[0] != '0') && (Data[1] != 'x')))
            {
                if (Data.Length >= 5 && Data.Substring(0, 5) != "Error")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empty string when the file exists and its length equals Size; the exception text when
        /// reading file info fails; a mismatch message otherwise, including when the file is
        /// missing.
        /// </summary>
        private string TestByteFileByNameInternalSize(string FileName, int Size)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(FileName);
                if (fileInfo.Exists && (fileInfo.Length == Size))
                    return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }

            return "Nesouhlasí velikost souboru a požadovaná velikost!";
        }

        /// <summary>
        /// Both checks must pass for Data to count as a temp-file path.
        /// </summary>
        private bool TestByteFileByName(string Data, int Size)
        {
            if (TestByteFileByNameInternalBytes(Data) && (TestByteFileByNameInternalSize(Data, Size) == string.Empty))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Data is either base64 content or a path to a temp file holding it. A DataAttribute of
        /// "DataInFile;&lt;size&gt;" or "DataInString;&lt;size&gt;" says which, e.g.
        /// "DataInFile;2048" verifies a 2048-byte file at Data; without a usable attribute, the
        /// preference threshold decides. Any older file in the DB source folder is cleared, then
        /// the temp file is moved in or the bytes written. Returns the full path, or an empty
        /// string on failure.
        /// </summary>
        public string SaveFileFromDB(string sFileName, int Size, string Data, string DataAttribute)
        {
            // Zero size or empty data saves nothing.
            if ((Size == 0) || (string.IsNullOrEmpty(Data)))
                return string.Empty;

            bool bIsInFile = false;
            byte[] bData = null;
            int i_AttributeSize = 0;

            bool AttributeParsed = false;

            if (!string.IsNullOrEmpty(DataAttribute))
            {
                string[] strItems = DataAttribute.Split(';');
                if (strItems != null)
                {
                    // An attribute without exactly two ';' parts is ignored and left to the
                    // fallback below.
                    if (strItems.Length == 2)
                    {
                        if (strItems[0] == "DataInFile")
                        {
                            bIsInFile = true;
                            AttributeParsed = true;
                        }
                        else if (strItems[0] == "DataInString")
                        {
                            bIsInFile = false;
                            AttributeParsed = true;
                        }

                        // A non-numeric size part resets AttributeParsed, so the fallback decides
                        // even when the kind was recognized.
                        if (int.TryParse(strItems[1], out i_AttributeSize))
                        {
                            if (bIsInFile)
                            {
                                if (!TestByteFileByNameInternalBytes(Data))
                                {
                                    LogManager.TransformMessage(MessageType.Error, string.Format("Selhalo načtení souboru zboží({0}): ", sFileName) + Data);
                                    return string.Empty;
                                }

                                string strError = TestByteFileByNameInternalSize(Data, i_AttributeSize);
                                if (strError != string.Empty)
                                {
                                    LogManager.TransformMessage(MessageType.Error, string.Format("Selhalo načtení souboru zboží({0}): {1}", sFileName, strError));
                                    return string.Empty;
                                }
                                // A mismatch with the database size is only logged; the file is
                                // still used.
                                if (Size != i_AttributeSize)
                                {
                                    LogManager.TransformMessage(MessageType.Error, string.Format("Při načtení souboru zboží({0}) neodpovídá velikost v DB({1}) a velikost souboru({2})", sFileName, Size, i_AttributeSize));
                                }
                            }
                            else
                            {
                                try
                                {
                                    bData = Convert.FromBase64String(Data);
                                }
                                catch (Exception ex)
                                {
                                    LogManager.TransformMessage(MessageType.Error, string.Format("Selhalo načtení souborových dat zboží({0}): {1}", sFileName, ex.ToString()));
                                    return string.Empty;
                                }
                                // Mismatches here are only logged; the decoded bytes are still
                                // saved.
                                if (bData.Length != i_AttributeSize || Size != i_AttributeSize)
                                {
                                    LogManager.TransformMessage(MessageType.Error, string.Format("Při načtení souborových dat zboží({0}) neodpovídá velikost v DB({1}), velikost dat v xml({2}) a velikost dat({3})", sFileName, Size, i_AttributeSize, bData.Length));
                                }
                            }
                        }
                        else
                        {
                            AttributeParsed = false;
                        }
                    }
                }
            }

            if (!AttributeParsed)
            {
                // Unless the threshold is int.MaxValue, a Size at or above it means Data must be a
                // temp-file path passing both checks; smaller sizes are base64 whose decoded
                // length must equal Size. Example: threshold 1000 with Size 5000 takes the file
                // route. A malformed base64 string here throws out of the method rather than
                // returning empty.
                if ((preferenceWraper.SizeByteDBArrayToTempFile != Int32.MaxValue) && (preferenceWraper.SizeByteDBArrayToTempFile <= Size))
                {
                    if (TestByteFileByName(Data, Size))
                    {
                        bIsInFile = true;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    bData = Convert.FromBase64String(Data);
                    if (bData.Length != Size)
                        return string.Empty;
                }
            }


            string sFilePath = Configuration.Channels.Import.Locations.SourceFileLocationFromDB;
            try
            {
                // Creation errors are ignored; a missing folder then makes the move or write fail,
                // and the method returns empty.
                if (!Directory.Exists(sFilePath)) Directory.CreateDirectory(sFilePath);
            }
            catch (Exception) { }

            // The old file must go first: MoveTo fails when the target exists, and a write would
            // leave stale trailing bytes.
            DeleteFile(sFilePath, sFileName);

            string sFullFileName = Path.Combine(sFilePath, sFileName);
            if (bIsInFile)
            {
                // Moving takes the temp file away from its source location.
                FileInfo fi = new FileInfo(Data);
                try
                {
                    fi.MoveTo(sFullFileName);
                    return sFullFileName;
                }
                catch
                {
                }
            }
            else
            {
                if (SaveData(sFullFileName, bData))
                    return sFullFileName;
            }

            /* pokud se sem dostanu, tak uložení selhalo */
            return string.Empty;
        }


        public string SaveProductImgFromDB(string sFileName, int Size, string Data, string DataAttribute)
        {
            // Images and attachments share the same handling.
            return SaveFileFromDB(sFileName, Size, Data, DataAttribute);
        }

        public string SaveProductAttachmentFromDB(string sFileName, int Size, string Data, string DataAttribute)
        {
            return SaveFileFromDB(sFileName, Size, Data, DataAttribute);
        }
        

        /// <summary>
        /// With DB images chosen, the default DB image GUID is looked up in relationTable, whose
        /// InShop side holds the saved path written through TranslateExternalIDAsImgFilePath. With
        /// no stored path, or DB images not chosen, it falls back to the product image folder when
        /// file import is on and fileName is set.
        /// </summary>
        public string GetFullPathProductImg(string fileName, string GUIDefaultDBImage, string relationTable)
        {
            if (ImportProductImgFromDB(fileName))
            {
                string image = TryTranslateExternalID(GUIDefaultDBImage, relationTable);
                if (!string.IsNullOrEmpty(image))
                    return image;
            }

            if ((preferenceWraper.ImportProductImg) && (!string.IsNullOrEmpty(fileName)))
                return Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgProduct, fileName);
            else
                return string.Empty;
        }

        public bool ImportProductFilesImgFromDB()
        {
            return preferenceWraper.ImportProductImgDB;
        }

        public bool ImportProductAttachmentFromDB()
        {
            return preferenceWraper.ImportProductAttachmentDB;
        }
        /* Vrací pozici, kde je uloženo . nebo mínus 1 */
        public int StringNormalizeLastIndexOfDot(string str)
        {
            return StringNormalizeLastIndexOf(str, ".");
        }

    }
}
