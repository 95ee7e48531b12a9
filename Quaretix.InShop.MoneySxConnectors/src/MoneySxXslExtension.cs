/*
 * Provides the string, number, boolean and XPath helper values used while data is transformed
 * between the InShop side and the MoneySx side. It covers ID translation through the relation
 * database, GUID reshaping, name and address formatting, preference switches, SQL query results as
 * XML, files delivered from the database, and user-data XML decoding. Configuration values are
 * read in the constructor, while the SQL access object and the flag and own-field mapping
 * dictionaries are built on first use and then reused. The Translate methods look up the relation
 * table before inserting, so repeated calls for one ID return the same partner ID.
 * PrepareUserDataDictionary must run for a product before the GetValue...FromUserDataDictionary
 * lookups, which read the dictionary it fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Linq;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DatabaseLayer;

using Quaretix.InShop.MoneySxConnectors.Utils;

namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Overrides several translation methods of DataConnectorXslExtension and keeps per-instance
    /// state: a progress counter, lazily built mappings and the current user-data dictionary, so
    /// results depend on the instance's call history.
    /// </summary>
    public class MoneySxXslExtension : DataConnectorXslExtension
    {
        /// <summary>
        /// Pairs the mapping kind parsed from a prefixed external code with the code used on the
        /// MoneySx side; instances are the values of the flag and own-field dictionaries, keyed by
        /// lowercased InShop code.
        /// </summary>
        private class MapFlag
        {
            public MapFlag(MoneySxPropertyPrefixMapping.ePropertyMapping Type, string MoneyCode)
            {
                this.Type = Type;
                this.MoneyCode = MoneyCode;
            }

            public MoneySxPropertyPrefixMapping.ePropertyMapping Type { get; internal set; }
            public string MoneyCode { get; internal set; }
        }


        /// <summary>
        /// Typed view of the connector preferences; most boolean and key getters below return its
        /// properties directly, so it is loaded by both constructors before any of them can run.
        /// </summary>
        private MoneySxPreferenceWraper preferenceWraper;
       
        /// <summary>
        /// Stored uppercased by LoadVariablesFromConfig and returned as is by GetGUIDeShop.
        /// </summary>
        private string eShopGUID;
        
        /// <summary>
        /// Supplies progress reporting, the export flags for unregistered customers and the current
        /// channel binding; stays null when the private constructor is used.
        /// </summary>
        private MoneySxConnector _connector;
        /// <summary>
        /// Used only to get the connection string when the Access property builds its object.
        /// </summary>
        private MoneySxSQLDataProvider _sqlProvider;

        /// <summary>
        /// These three binding values are stored uppercased, so their getters return uppercase text
        /// whatever case the configuration uses.
        /// </summary>
        private string _ExportUserID;
        private string _ExportSchemaKodCustommer;
        private string _ExportSchemaKodOrder;

        /// <summary>
        /// Null means either not yet built or the last build failed; the Access property tries
        /// again on every read while it is null.
        /// </summary>
        private MoneySxAccess _Access = null;
        
        /// <summary>
        /// Both dictionaries are created on the first read of MappingFlags or MappingOwnFields;
        /// keys are lowercased InShop codes.
        /// </summary>
        private Dictionary<string, MapFlag> _mappingFlags = null;
        private Dictionary<string, MapFlag> _mappingOwnFields = null;
        /// <summary>
        /// Replaced by each PrepareUserDataDictionary call; keys have the form element name,
        /// underscore, catalogue number.
        /// </summary>
        private Dictionary<string, string> _currentUserDataMapping = null;

        /// <summary>
        /// Counts ReportProgress() calls over the lifetime of this instance; nothing here resets
        /// it.
        /// </summary>
        private int _ProgressPosition = 0;
        
        /// <summary>
        /// Loads configuration only; _connector and _sqlProvider stay null, so members that use
        /// them (progress reports, Access, export flags, bind parameters) need an instance from the
        /// public constructor.
        /// </summary>
        private MoneySxXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            LoadVariablesFromConfig();
        }

        /// <summary>
        /// Captures the connector and its SQL data provider, then reads the same configuration
        /// values as the private constructor.
        /// </summary>
        public MoneySxXslExtension(Configuration configuration, IRelationDatabase relationDatabase, MoneySxConnector connector)
            : base(configuration, relationDatabase)
        {
            _connector = connector;
            _sqlProvider = connector.getSqlDataProvider();
            LoadVariablesFromConfig();
        }

        /// <summary>
        /// Reads four parameters of the export channel binding by name; each is uppercased right
        /// after reading.
        /// </summary>
        private void LoadVariablesFromConfig()
        {
            preferenceWraper = Configuration.GetPreferenceWraper<MoneySxPreferenceWraper>();
            eShopGUID = Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopGUID = eShopGUID.ToUpper();
            _ExportUserID = Configuration.Channels.Export.Binding.GetParameterByName("ExportUserID").Value;
            _ExportUserID = _ExportUserID.ToUpper();
            _ExportSchemaKodCustommer = Configuration.Channels.Export.Binding.GetParameterByName("ExportSchemaKodCustommer").Value;
            _ExportSchemaKodCustommer = _ExportSchemaKodCustommer.ToUpper();
            _ExportSchemaKodOrder = Configuration.Channels.Export.Binding.GetParameterByName("ExportSchemaKodOrder").Value;
            _ExportSchemaKodOrder = _ExportSchemaKodOrder.ToUpper();
        }
        
        /// <summary>
        /// Lazily builds the SQL access object; callers must check for null because a failed build
        /// is reported as null, not as an exception.
        /// </summary>
        private MoneySxAccess Access
        {
            get
            {
                if (_Access == null)
                {
                    try
                    {
                        _Access = new MoneySxAccess(_sqlProvider.DBEngine.ConnectionString);
                        // When the new access object carries no SQL commands, they are built from
                        // every SQLAccess parameter of the export binding.
                        if (_Access.SQLAccesCommands == null)
                        {
                            List<SQLAccess> ConfigAccess = Configuration.Channels.Export.Binding.GetParameterByType<SQLAccess>();
                            _Access.SQLAccesCommands = new MoneySxSQLAccessCommands(ConfigAccess);
                        }
                    }
                    catch
                    {
                        // Any failure in the constructor or command setup is swallowed and _Access
                        // is reset, so GetSqlResultByConfigAccess falls back to an empty result
                        // and the next read retries.
                        _Access = null;
                    }
                }
                return _Access;
            }
        }

        /// <summary>
        /// Fills dictMapping from configured mappings, keeping only entries whose external code
        /// carries a prefix that MoneySxPropertyPrefixMapping recognises.
        /// </summary>
        private void InitMapping(List<Mapping> lMapping, Dictionary<string, MapFlag> dictMapping)
        {
            foreach (Mapping map in lMapping)
            {
                string p_id;
                // Splits a prefixed external code into its mapping kind and the identifier after
                // the prefix; an unrecognised prefix yields null and the entry is skipped.
                MoneySxPropertyPrefixMapping.ePropertyMapping? etype = MoneySxPropertyPrefixMapping.GetTypeFromPrefixedString(map.ExternalCode, out p_id);
                if (etype != null)
                {
                    string propertyMoneyCode = p_id;
                    // For ProductKey entries the stored code is "b" followed by the InShop code
                    // instead of the parsed identifier, e.g. InShop code "Action" gives MoneyCode
                    // "bAction".
                    if (etype == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductKey)
                    {
                        propertyMoneyCode = "b" + map.InShopCode;
                    }
                    MapFlag mapflag = new MapFlag((MoneySxPropertyPrefixMapping.ePropertyMapping)etype, propertyMoneyCode);
                    // Keys are lowercased so every lookup ignores case; Dictionary.Add throws
                    // ArgumentException when two mappings share an InShop code, including codes
                    // that differ only in case.
                    dictMapping.Add(map.InShopCode.ToLower(), mapflag);
                }
            }
        }

        /// <summary>
        /// Flag mappings from Configuration.FlagsTypesMapping, built once on first read.
        /// </summary>
        private Dictionary<string, MapFlag> MappingFlags
        {
            get
            {
                if (_mappingFlags == null)
                {
                    _mappingFlags = new Dictionary<string, MapFlag>();
                    InitMapping(Configuration.FlagsTypesMapping, _mappingFlags);
                }
                return _mappingFlags;
            }
        }

        /// <summary>
        /// Own-field mappings from Configuration.OwnFieldsMapping, built once on first read.
        /// </summary>
        private Dictionary<string, MapFlag> MappingOwnFields
        {
            get
            {
                if (_mappingOwnFields == null)
                {
                    _mappingOwnFields = new Dictionary<string, MapFlag>();
                    InitMapping(Configuration.OwnFieldsMapping, _mappingOwnFields);
                }
                return _mappingOwnFields;
            }
        }

        /// <summary>
        /// Forwards progress only on every 50th call, e.g. calls 50, 100 and 150, passing 0 as the
        /// total; returns an empty string so that inserting its result adds no text.
        /// </summary>
        public string ReportProgress()
        {
            _ProgressPosition += 1;
            if (_ProgressPosition % 50 == 0)
                _connector.DataTransformator.ReportTransformProgress(this, _ProgressPosition, 0, null);
            return string.Empty;
        }

        /// <summary>
        /// Reports the given position and total on every call and leaves the _ProgressPosition
        /// counter untouched.
        /// </summary>
        public string ReportProgress(int index, int count)
        {            
            _connector.DataTransformator.ReportTransformProgress(this, index, count, null);
            return string.Empty;
        }

        #region Money exporty

        /// <summary>
        /// An external ID counts as new when the extended relation database says it has not been
        /// updated; a relation database without IExtendRelationDatabase makes every record count as
        /// existing (false).
        /// </summary>
        public override bool IsNewRecordByExternalID(string externalID, string relationTable)
        {
            if (RelationDatabase is IExtendRelationDatabase)
                return !(RelationDatabase as IExtendRelationDatabase).UpdatedByExternalID(externalID, relationTable);
            else
                return false;
        }

        /// <summary>
        /// Stamps the current local time through the three-argument overload.
        /// </summary>
        public override void UpdateTimeRecordByInshopID(string inshopID, string relationTable)
        {
            UpdateTimeRecordByInshopID(inshopID, relationTable, DateTime.Now);
        }

        /// <summary>
        /// Resolves the external partner of the InShop ID first and updates the transfer time only
        /// when a non-empty one comes back, since UpdateLastTransferTime is given both IDs.
        /// </summary>
        public void UpdateTimeRecordByInshopID(String inshopID, String relationTable, DateTime dateTime)
        {
            String vExternalID = TranslateInShopID(inshopID, relationTable);
            if (!String.IsNullOrEmpty(vExternalID))
            {
                RelationDatabase.UpdateLastTransferTime(inshopID, vExternalID, relationTable, dateTime);
            }
        }

        #endregion

        #region ID mapovani

        /// <summary>
        /// Uses ConvertToInshopID with the format check: the external ID must be 36 characters, and
        /// an unknown one is stored with dashes removed and lowercased.
        /// </summary>
        public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.ConvertToInshopID);
        }

        /// <summary>
        /// Same as the three-argument overload with no default InShop ID, so an unknown external ID
        /// gets a newly generated one.
        /// </summary>
        public string TranslateNonMoneyExternalID(string externalID, string relationTable)
        {
            return TranslateNonMoneyExternalID(externalID, relationTable, null);
        }

        /// <summary>
        /// Skips the format check, because these IDs need not be GUIDs; an unknown ID gets a random
        /// 32-digit InShop ID unless defaultInShopID is non-empty.
        /// </summary>
        public string TranslateNonMoneyExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.GenereteNewInshopID, false);
        }

        /// <summary>
        /// Public entry with the format check switched on; the check only has effect in
        /// ConvertToInshopID mode.
        /// </summary>
        public string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, newGUID, true);
        }

        /// <summary>
        /// Stores a file path as the InShop side of the pair; with NoAction and an empty path the
        /// external ID itself becomes the InShop ID. GetFullPathProductImg reads the path back
        /// through TryTranslateExternalID.
        /// </summary>
        public string TranslateExternalIDAsImgFilePath(string externalID, string relationTable, string ImgFilePath)
        {
            return TranslateExternalID(externalID, relationTable, ImgFilePath, GenerateInshopID.NoAction, false);
        }
        /// <summary>
        /// Deletes only when the pair exists, so an unknown external ID is a no-op.
        /// </summary>
        public void DeleteExternalIDAsImgFilePath(string externalID, string relationTable)
        {
            if (RelationDatabase.ExistsByExternalID(externalID, relationTable))
                RelationDatabase.DeleteByExternalID(externalID, relationTable);
        }

        /// <summary>
        /// Read-only counterpart of TranslateExternalID: it never inserts and returns an empty
        /// string when no pair exists.
        /// </summary>
        public string TryTranslateExternalID(string externalID, string relationTable)
        {
            Record vRecord = RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            if (vRecord != null)
                return vRecord.InShopID;
            else
                return String.Empty;
        }

        /// <summary>
        /// The format check runs before the lookup, so a malformed ID throws even if a pair for it
        /// already exists in the relation table.
        /// </summary>
        private string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID, Boolean CheckInShopFormat)
        {
            if (CheckInShopFormat)
            {
                if (newGUID == GenerateInshopID.ConvertToInshopID)
                {
                     // Null, empty, or any length other than 36 (the dashed GUID form) throws
                     // EmptyOrBadInshopIDException.
                     if (String.IsNullOrEmpty(externalID) || (externalID.Length != 36))
                         throw new EmptyOrBadInshopIDException(String.Format("ExternalID: \"{0}\" je prázdné nebo má špatný formát.", externalID));
                }
            }


            var record = RelationDatabase.GetRecordByExternalID(externalID, relationTable);

            if (record == null)
            {
                string inshopID;
                
                // A non-empty defaultInShopID takes precedence over the generation mode.
                if (String.IsNullOrEmpty(defaultInShopID))
                {
                    switch (newGUID)
                    {
                        case GenerateInshopID.NoAction:
                            inshopID = externalID;
                            break;
                        case GenerateInshopID.ConvertToInshopID:
                            // E.g. "0123ABCD-0000-0000-0000-000000000001" becomes
                            // "0123abcd000000000000000000000001".
                            inshopID = GetAsInShopGUID(externalID);
                            break;
                        case GenerateInshopID.GenereteNewInshopID:
                            inshopID = CreateNewInshopID();
                            break;
                        default:
                            inshopID = externalID;
                            break;
                    }
                }
                else
                {
                    inshopID = defaultInShopID;
                }


                // The new pair is persisted at once, so the next call with the same external ID
                // and table finds it and returns the same InShop ID.
                record = RelationDatabase.Insert(inshopID, externalID, relationTable);
            }

            LogManager.TransformMessage(String.Format("Překlad externího ID : '{0}' => '{1}'", externalID, record.InShopID));

            // Only the returned value is trimmed; the stored record keeps whatever the relation
            // database holds.
            return record.InShopID.Trim();
        }
        

        /// <summary>
        /// Uses Route.DefaultRelationTable and assigns a new MoneySx ID to unknown InShop IDs
        /// instead of deriving it from the InShop ID.
        /// </summary>
        public string TranslateInShopIDAsNewID(string inShopID)
        {
            return TranslateInShopIDAsNewID(inShopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Format check stays on but only matters in ConvertToMoneyID mode, so any InShop ID is
        /// accepted here.
        /// </summary>
        public string TranslateInShopIDAsNewID(string inShopID, string relationTable)
        {
            return TranslateInShopID(inShopID, relationTable, null, GenerateMoneySxID.GenereteNewMoneyID, true);
        }

        /// <summary>
        /// Default export path: an unknown, well-formed InShop ID gets a MoneySx ID reshaped from
        /// its own digits by GetAsMoneyGUID.
        /// </summary>
        public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneySxID.ConvertToMoneyID, true);
        }

        /// <summary>
        /// Passes an empty default, which behaves like null in the IsNullOrEmpty test below.
        /// </summary>
        public string TranslateNonInShopID(string inShopID, string relationTable)
        {
            return TranslateNonInShopID(inShopID, relationTable, string.Empty);
        }

        /// <summary>
        /// No format check; an unknown InShop ID receives a newly generated MoneySx ID unless
        /// defaultExternalID is non-empty.
        /// </summary>
        public string TranslateNonInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneySxID.GenereteNewMoneyID, false);
        }

        /// <summary>
        /// Read-only lookup that never inserts; an empty string means no pair exists.
        /// </summary>
        public string TryTranslateInShopID(string inShopID, string relationTable)
        {
            Record vRecord = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            if (vRecord != null)
                return vRecord.ExternalID;
            else
                return String.Empty;
        }                

        /// <summary>
        /// Core of every InShop-to-MoneySx translation: optional format check, lookup, then
        /// insertion of a new pair with an ID chosen by newGUID or the default.
        /// </summary>
        public string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID, GenerateMoneySxID newGUID, Boolean CheckInShopFormat)
        {
            if (CheckInShopFormat)
            { 
                // The rule applies only in ConvertToMoneyID mode: an ID that is empty, not 32
                // characters long or contains a dash cannot be reshaped into a MoneySx GUID.
                if ((String.IsNullOrEmpty(inShopID) || (inShopID.Length != 32) || (inShopID.Contains("-")))
                        && (newGUID == GenerateMoneySxID.ConvertToMoneyID))
                {
                    // In the Customers table a bad ID is not an error: the mode switches to
                    // generating a new MoneySx ID, e.g. a customer ID "guest-1" gets a random
                    // GUID. Every other table throws EmptyOrBadInshopIDException.
                    if (relationTable == "Customers")
                    {
                        newGUID = GenerateMoneySxID.GenereteNewMoneyID;
                    }
                    else
                        throw new EmptyOrBadInshopIDException(String.Format("InshopID: \"{0}\" je prázdné nebo má špatný formát.", inShopID));
                }
            }

            // The lookup still runs after a mode switch, so an existing pair is returned unchanged
            // and no new ID is generated.
            var record = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);

            if (record == null)
            {
                string externalID;
                
                if (String.IsNullOrEmpty(defaultExternalID))
                {
                    switch (newGUID)
                    {
                        case GenerateMoneySxID.NoAction:
                            externalID = inShopID;
                            break;
                        case GenerateMoneySxID.ConvertToMoneyID:
                            // E.g. "0123abcd000000000000000000000001" becomes
                            // "0123ABCD-0000-0000-0000-000000000001".
                            externalID = GetAsMoneyGUID(inShopID);
                            break;
                        case GenerateMoneySxID.GenereteNewMoneyID:
                            externalID = CreateNewExternalID();
                            break;
                        default:
                            externalID = inShopID;
                            break;
                    }
                }
                else
                {
                    externalID = defaultExternalID;
                }

                // Persisted immediately, so later calls for the same InShop ID and table return
                // this external ID.
                record = RelationDatabase.Insert(inShopID, externalID, relationTable);
            }
            LogManager.TransformMessage(String.Format("Překlad InShop ID : '{0}' => '{1}'", inShopID, record.ExternalID));

            return record.ExternalID.Trim();
        }

        /// <summary>
        /// Takes the 32 hex digits of a new GUID and reshapes them with GetAsMoneyGUID, giving the
        /// uppercase dashed 8-4-4-4-12 form.
        /// </summary>
        public override string CreateNewExternalID()
        {
            string moneyID = GetAsMoneyGUID(Guid.NewGuid().ToString().Replace("-", ""));
            LogManager.TransformMessage(String.Format("Bylo vygenerováno nové MoneyID \'{0}\'.", moneyID));
            return moneyID;
        }

        /// <summary>
        /// Produces 32 lowercase hex digits without dashes, the shape that the InShop format check
        /// in TranslateInShopID accepts.
        /// </summary>
        public string CreateNewInshopID()
        {
            string eShopID = Guid.NewGuid().ToString().Replace("-", "");
            LogManager.TransformMessage(String.Format("Bylo vygenerováno nové InshopID \'{0}\'.", eShopID));
            return eShopID;
        }

        /// <summary>
        /// Returns the inner XML of the first node whose content is non-empty, or an empty string
        /// when every node is empty or there are none.
        /// </summary>
        public string GetNotNullOrEmptyItemFromList(XPathNodeIterator nodes)
        {
            foreach (XPathNavigator node in nodes)
            {
                string inner = node.InnerXml;
                if (!String.IsNullOrEmpty(inner))
                    return inner;
            }

            return String.Empty;
        }

        #endregion

        #region eshop-eshop exporty

        /// <summary>
        /// An empty code falls back to the home currency before the base translation; without a
        /// configured home currency UnmappingValueException is thrown.
        /// </summary>
        public override string TranslateExternalCurrencyType(string externalCode)
        {
            if (String.IsNullOrEmpty(externalCode))
            {
                externalCode = GetExternalHomeCurrency();
                if (String.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není nastavena základní měna Money.");
            }
            return base.TranslateExternalCurrencyType(externalCode);
        }

        /// <summary>
        /// An empty code returns false without consulting the base mapping.
        /// </summary>
        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            if (String.IsNullOrEmpty(externalCode))
            {
                return false;
            }

            return base.CanTranslateExternalPricelistType(externalCode, true);
        }

        /// <summary>
        /// Calls the two-argument base overload directly, so the empty-code shortcut of the
        /// one-argument override does not apply; returns true at the first node whose text can be
        /// translated.
        /// </summary>
        public bool ExistAnyPriceListMapping(XPathNodeIterator nodes)
        {
            foreach (XPathNavigator node in nodes)
            {
                string inner = node.InnerXml;
                if (CanTranslateExternalPricelistType(inner, true))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first node whose inner XML has a language mapping, false for none or
        /// no nodes.
        /// </summary>
        public bool ExistAnyLanguageMapping(XPathNodeIterator nodes)
        {
            foreach (XPathNavigator node in nodes)
            {
                string inner = node.InnerXml;
                if (CanTranslateExternalLanguageCode(inner))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Always passes true as the second argument of the base translation, as the other price
        /// list members do.
        /// </summary>
        public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            return base.TranslateExternalPricelistType(externalCode, true);
        }
        
        /// <summary>
        /// Only UnmappingValueException is caught; any other exception from the base translation
        /// still propagates.
        /// </summary>
        public override string TranslateInShopCountryType(string inShopCode)
        {
            try
            {
                return base.TranslateInShopCountryType(inShopCode);
            }
            catch (UnmappingValueException)
            {
                // nepodeřilo se nalézt na základě mapování tak zkusíme na základě stejného id!!!
                return inShopCode;
            }
        }
               
        /// <summary>
        /// Any exception while reading InnerXml, including a null navigator, is swallowed and
        /// yields an empty string.
        /// </summary>
        public String XmlNodeToString(XPathNavigator rootNode)
        { 
            try
            {
                return rootNode.InnerXml;
            }
            catch (Exception)
            {}
            return String.Empty;
        }

        /// <summary>
        /// Returns the first of the three iterators whose first node has child nodes, e.g. an empty
        /// first node and a filled second one return the second iterator. MoveNext advances each
        /// tested iterator, so the returned one is already positioned on its node.
        /// </summary>
        public XPathNodeIterator GetSafeAddress(XPathNodeIterator lNodeAdress1, XPathNodeIterator lNodeAdress2, XPathNodeIterator lNodeAdress3)
        {
            if (lNodeAdress1.MoveNext())
            {
                if (lNodeAdress1.Current.HasChildren)
                    return lNodeAdress1;
            }

            if (lNodeAdress2.MoveNext())
            {
                if (lNodeAdress2.Current.HasChildren)
                    return lNodeAdress2;
            }

            if (lNodeAdress3.MoveNext())
            {
                if (lNodeAdress3.Current.HasChildren)
                    return lNodeAdress3;
            }

            // When no iterator qualifies, the first is returned in whatever position its MoveNext
            // left it.
            return lNodeAdress1;
        }

        /// <summary>
        /// Vraci plne jmeno (titula, jmeno, prijmeni). V InSHopu je primárně možné import/export pouze plného jména.
        /// </summary>
        public String GetSafeName(String titles, Boolean bTitlesTrim, String firstName, Boolean bFirstNameTrim, String surname, Boolean bSurnameTrim, String titlesSuff, Boolean bTitlesSuffTrim)
        {
            // Separators are added only when the text built so far and the next raw part are both
            // non-empty, e.g. "Ing.", "First", "Last", "Ph.D." give "Ing. First Last, Ph.D.", and
            // empty titles give "First Last, Ph.D." with no leading space.
            string fullName = bTitlesTrim ? titles.Trim() : titles;
            if (!String.IsNullOrEmpty(fullName) && !String.IsNullOrEmpty(firstName))
            {
                fullName += " ";
            }
            fullName += bFirstNameTrim ? firstName.Trim() : firstName;
            if (!String.IsNullOrEmpty(fullName) && !String.IsNullOrEmpty(surname))
            {
                fullName += " ";
            }
            fullName += bSurnameTrim ? surname.Trim() : surname;
            if (!String.IsNullOrEmpty(fullName) && !String.IsNullOrEmpty(titlesSuff))
            {
                fullName += ", ";
            }
            fullName += bTitlesSuffTrim ? titlesSuff.Trim() : titlesSuff;
            return fullName;
        }

        /// <summary>
        /// Joins street, number and second number; number2 is attached with "/" after a number and
        /// with a space otherwise, e.g. ("Main", "12", "3") gives "Main 12/3" and ("Main", "", "3")
        /// gives "Main 3".
        /// </summary>
        public string GetStreetWithNumber(String street, Boolean bStreetTrim, String number, Boolean bNumberTrim, String number2, Boolean bNumber2Trim)
        {
            string full = "";
            
			if (!String.IsNullOrEmpty(street))
            {
                full +=  bStreetTrim ? street.Trim() : street;                
            }
            if (!String.IsNullOrEmpty(number))
            {
                // The space depends on the raw street, not on the trimmed text already appended.
                if (!String.IsNullOrEmpty(street))
                    full += " ";
                full += bNumberTrim ? number.Trim() : number;
            }
            
            if (!String.IsNullOrEmpty(number2))
            {
                if (!String.IsNullOrEmpty(number))
                    full += "/";
                else
                    full += " ";
                full += bNumber2Trim ? number2.Trim() : number2;
            }
            return full;
        }

        /// <summary>
        /// A space is added only when both street and number are non-empty, e.g. ("Main", "12")
        /// gives "Main 12" and ("", "12") gives "12".
        /// </summary>
        public string GetStreetWithNumber(String street, Boolean bStreetTrim, String number, Boolean bNumberTrim)
        {
            string full = bStreetTrim ? street.Trim() : street;

            if (!String.IsNullOrEmpty(street) && !String.IsNullOrEmpty(number))
            {
                full += " ";
            }
            
            full += bNumberTrim ? number.Trim() : number;
            
            return full;
        }


        /// <summary>
        /// Reads the connector's setting on every call rather than a copy taken at construction.
        /// </summary>
        public Boolean ExportNotRegistredCustomerToES()
        {
            return _connector.ExportNotRegCustomerToES;       
        }

        /// <summary>
        /// Returns the connector's configured group for unregistered customers on every call.
        /// </summary>
        public String GroupForExportNotRegCustomerToEs()
        {
            return _connector.GroupForExportNotRegCustomerToES;
        }

        /// <summary>
        /// Returns the value uppercased when the configuration was loaded.
        /// </summary>
        public String GetGUIDeShop()
        {
            return eShopGUID;
        }

		public String GetExportUserID()
		{
			return _ExportUserID;
		}

		public String GetExportSchemaKodCustommer()
		{
			return _ExportSchemaKodCustommer;
		}

		public String GetExportSchemaKodOrder()
		{
			return _ExportSchemaKodOrder;
		}

        
        /// <summary>
        /// Compares the lowercased state with fixed names, some given with and without diacritics;
        /// e.g. "Expedována" gives FINISHED and "Na cestě" gives ON_TRIP, while any unrecognised
        /// text, including empty, gives READY.
        /// </summary>
        public override string TranslateExternalOrderState(string state)
        {
            int val = 0;
            switch (state.ToLower())
            {
                case "expedována":
                case "expedovana": 
                case "vyřízena":  
                    val = (int)OrderState.FINISHED;
                    break;
                case "na cestě":
                case "naceste":
                    val = (int)OrderState.ON_TRIP;
                    break;
                case "prijata": 
                    val = (int)OrderState.ACCEPTED;
                    break;
                case "storno":
                    val = (int)OrderState.STORNO;
                    break;
                default:
                    val = (int)OrderState.READY;
                    break;
            }
			
            // The enum value is returned as its integer text for use in the output.
            return val.ToString();
        }

        #endregion

        #region Money importy

        /// <summary>
        /// Thin wrapper over the base delivery method translation.
        /// </summary>
        public string TranslateDeliveryInshopID(string InshopDeliveryID)
        {
			string node = TranslateInShopDeliveryMethod(InshopDeliveryID);
			return node;
		}

        /// <summary>
        /// Thin wrapper over the base payment type translation.
        /// </summary>
        public string TranslatePaymentInshopID(string InshopPaymentID)
        {
			string node = TranslateInShopPaymentType(InshopPaymentID);
			return node;
		}

        /// <summary>
        /// Only attributes named exactly "name" or "value" are taken; others are ignored.
        /// </summary>
        private void GetParamMapingFromXml_ParseAttribute(XPathNavigator node, ref String name, ref String value)
        {
            switch (node.Name)
            {
                case "name":
                    name = node.Value;
                    break;
                case "value":
                    value = node.Value;
                    break;
            }
        }
        
        private void GetParamMapingFromXml(XPathNavigator node, List<MoneySxSQLAccessCommands.CommandParamMapping> map)
        {
            string paramName = String.Empty;
            string paramValue = String.Empty;
            if (node.HasAttributes)
            {
                node.MoveToFirstAttribute();
                
                GetParamMapingFromXml_ParseAttribute(node, ref paramName, ref paramValue);
                
                while (node.MoveToNextAttribute())
                {
                    GetParamMapingFromXml_ParseAttribute(node, ref paramName, ref paramValue);
                }

                if (!String.IsNullOrEmpty(paramName) && !String.IsNullOrEmpty(paramValue))
                    map.Add(new MoneySxSQLAccessCommands.CommandParamMapping(paramName, paramValue));
            }
        }

        /// <summary>
        /// Builds &lt;SqlResult&gt; with one &lt;SqlColumn&gt; element per row and one attribute
        /// per column, e.g. a row {Kod=A1, Nazev=X} gives &lt;SqlColumn Kod="A1" Nazev="X"/&gt;;
        /// columns with an empty key are skipped.
        /// </summary>
        private XPathNavigator DBRowsToXml(List<MoneySxSQLAccessCommands.CommandResultRow> DBRows)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateElement("SqlResult"));
            foreach (MoneySxSQLAccessCommands.CommandResultRow row in DBRows)
            {
                XmlElement subElement = xmlDoc.CreateElement("SqlColumn");
                foreach (MoneySxSQLAccessCommands.CommandResultRowItem rowItem in row.Row)
                {
                    if (!String.IsNullOrEmpty(rowItem.Key))
                        subElement.SetAttribute(rowItem.Key, rowItem.Value);
                }
                xmlDoc.DocumentElement.AppendChild(subElement);
            }
            // The navigator starts at the document root, so callers select SqlResult/SqlColumn
            // from it; an empty row list gives a bare <SqlResult/>.
            XPathNavigator xmlData = xmlDoc.CreateNavigator();
            return xmlData;
        }

        /// <summary>
        /// Runs the named query from the configured SQL access commands with parameters from
        /// SqlParams/SqlParam below the first node of paramsPathIter, and returns the rows in the
        /// XML shape of DBRowsToXml.
        /// </summary>
        public XPathNavigator GetSqlResultByConfigAccess(String AccessName, XPathNodeIterator paramsPathIter)
        {
            // Access is read through the lazy property; when it could not be built, an empty
            // <SqlResult/> is returned instead of running the query.
            if (Access != null)
            {
                List<MoneySxSQLAccessCommands.CommandParamMapping> DBParamsMapping = new List<MoneySxSQLAccessCommands.CommandParamMapping>();
                // Only the first node of paramsPathIter is used; a null or empty iterator runs the
                // query with no parameters.
                if (paramsPathIter!=null)
				if (paramsPathIter.MoveNext())
				{
					XPathNodeIterator paramsiter = paramsPathIter.Current.Select("SqlParams/SqlParam");

					foreach (XPathNavigator node in paramsiter)
					{
						if (node.HasAttributes)
						{
							GetParamMapingFromXml(node, DBParamsMapping);
						}
					}
				}

				List<MoneySxSQLAccessCommands.CommandResultRow> DBRows = Access.GetResultFromSQLAccessByQueryName(AccessName, DBParamsMapping);

                return DBRowsToXml(DBRows);
            }
            else
                return DBRowsToXml(new List<MoneySxSQLAccessCommands.CommandResultRow>());
        }

        /// <summary>
        /// Matches names case-insensitively by uppercasing both sides and returns the first match's
        /// value, or null when the current channel binding has none.
        /// </summary>
        private string getBindParameter(String name)
        {
            foreach (Parameter p in _connector.CurrentChannel.Binding.Parameters)
            {
                if (p.Name.ToUpper() == name.ToUpper())
                    return p.Value;
            }
            return null;
        }
        /// <summary>
        /// Pours the source characters, in order, into the 36-character 8-4-4-4-12 pattern, padding
        /// with '0' when the source runs out and dropping anything past 32 characters, then
        /// uppercases; e.g. "ab" gives "AB000000-0000-0000-0000-000000000000".
        /// </summary>
        public string GetAsMoneyGUID(string sourceString)
        {
            string Pattern = "????????-????-????-????-????????????";
            char cPattern = '?';
            char cInsert = '0';

            StringBuilder buf = new StringBuilder();

            int actIndex = 0;
            for (int i = 0; i < Pattern.Length; i++)
            {
                if (Pattern[i] == cPattern)
                {
                    // Dashes in the source are copied like any other character, so the input is
                    // expected dash-free, as the ConvertToMoneyID format check ensures.
                    if (sourceString.Length > actIndex)
                        buf.Append(sourceString[actIndex++]);
                    else
                        buf.Append(cInsert);
                }
                else
                {
                    buf.Append(Pattern[i]);
                }
            }
            
            return buf.ToString().ToUpper().Trim();
        }

        /// <summary>
        /// Inverse of GetAsMoneyGUID for 32-digit input: removes dashes and lowercases, e.g.
        /// "0123ABCD-0000-0000-0000-000000000001" gives "0123abcd000000000000000000000001".
        /// </summary>
        public string GetAsInShopGUID(string sourceString)
        {
            return sourceString.Replace("-", "").ToLower().Trim();
        }
        
        public double CalculateOrderPriceDifference(XPathNodeIterator orderNode, String withVat)
        {
            String wv = String.Empty;            
            if (GetBoolean(withVat))
                wv = "WITHVAT";

            // Moves onto the order node; the iterator is expected to be unmoved when passed in.
            orderNode.MoveNext();
            // The document number is read only to name the order in the error message.
            string cislodokladu = orderNode.Current.SelectSingleNode("DOCUMENTNUMBER").InnerXml.Trim();            
            decimal pricetotal;
            pricetotal = new decimal() ;
            string pricetotaldata = orderNode.Current.SelectSingleNode("CUSTOMERPRICE" + wv).InnerXml.Trim();
            // Parses with the current culture first, then retries with '.' replaced by ',' so a
            // value such as "12.50" can still be read where the culture expects a comma; if both
            // fail the total stays 0.
            if (!decimal.TryParse(pricetotaldata, out pricetotal))
                decimal.TryParse(pricetotaldata.Replace('.', ','), out pricetotal);
            decimal priceitems = new decimal();
            XPathNodeIterator items = orderNode.Current.Select("ORDEREDPRODUCTS/ORDEREDPRODUCT/ALLPIECESPRICE" + wv);
            foreach (XPathNavigator node in items)
            {
                string priceitemdata = node.InnerXml.Trim();
                decimal priceitem;
                // A line price that cannot be parsed either way aborts through
                // ThrowDataTransformException, naming the value and the document number.
                if (decimal.TryParse(priceitemdata, out priceitem) || decimal.TryParse(priceitemdata.Replace('.', ','), out priceitem))
                {
                    priceitems += priceitem;
                }
                else
                {
                    ThrowDataTransformException(string.Format("Nelze spočítat cenu položek objednávky {1}, hodnotu {0} se nepodařilo převést na číslo", priceitemdata, cislodokladu));
                }
            }
            // The sum and difference are computed in decimal and converted to double only for the
            // result.
            decimal priceOtherItems = pricetotal - priceitems;

            return (double)priceOtherItems;
        }
		
        /// <summary>
        /// Takes COUNTRY/TEXTCODE from INVOICEADDRESS and falls back to DELIVERYADDRESS when that
        /// is empty; any exception is swallowed, returning what was found before it or an empty
        /// string.
        /// </summary>
        public string GetCountryTextCode(XPathNodeIterator orderNode)
        {
            string countryTextCode = string.Empty;
            try
            {
                orderNode.MoveNext();
                XPathNodeIterator accountNode = orderNode.Current.Select("INVOICEADDRESS");
                countryTextCode = GetCountryTextCodeFromAccount(accountNode);
                if (string.IsNullOrEmpty(countryTextCode))
                {
                    accountNode = orderNode.Current.Select("DELIVERYADDRESS");
                    countryTextCode = GetCountryTextCodeFromAccount(accountNode);
                }
            }
            catch { }

            return countryTextCode;
        }
        /// <summary>
        /// Reads only the first address node and its first COUNTRY/TEXTCODE; an empty string
        /// results if either is missing.
        /// </summary>
        public string GetCountryTextCodeFromAccount(XPathNodeIterator accountNode)
        {
            string countryTextCode = string.Empty;

            if (accountNode.MoveNext())
            {
                XPathNodeIterator countryNode = accountNode.Current.Select("COUNTRY/TEXTCODE");
                if (countryNode.MoveNext())
                {
                    countryTextCode = countryNode.Current.Value;
                }
            }

            return countryTextCode;
        }

        /// <summary>
        /// Matches InShopCode case-sensitively; with several mappings for one country the first in
        /// configuration order wins, and none gives an empty string.
        /// </summary>
        public string GetDefaultVatRateValueByCountry(string CountryTextCode)
        {
            string DVSV = string.Empty;
            List<Mapping> maping = Configuration.DefaultStandardRateMapping.Where(i => i.InShopCode == CountryTextCode).ToList();
            if (maping.Count >= 1)
            {
                DVSV = maping[0].ExternalCode;
            }
            return DVSV;
        }

        /// <summary>
        /// Both product type getters return preference values unchanged.
        /// </summary>
        public int GetProductTypeForMoneySet()
        {
            return preferenceWraper.ProductTypeForMoneySet;
        }
        public int GetProductTypeForMoneyProduct()
        {
            return preferenceWraper.ProductTypeForMoneyProduct;
        }

		/// <summary>
		/// Uses the DefaultDeliveryTime preference as the fallback when the text cannot be parsed.
		/// </summary>
		public double GetDeliveryTimeFromMoneySx(string value)
		{
			return GetDeliveryTimeFromMoneySx(value, preferenceWraper.DefaultDeliveryTime);
		}
		/// <summary>
		/// Strips a leading "DO " in any case, keeps the text up to the first space and parses it
		/// with the current culture; e.g. "do 3 dny" becomes "3 dny", then "3", giving 3. Text that
		/// does not parse returns defaultValue.
		/// </summary>
		public double GetDeliveryTimeFromMoneySx(string value, double defaultValue)
		{
			String tmpT = value;
			if (tmpT.ToUpper().StartsWith("DO "))//DO 2 TÝDNŮ
				tmpT = tmpT.Substring(3, tmpT.Length - 3);

			int pos = tmpT.IndexOf(' ');
			if (pos > 0)
				tmpT = tmpT.Substring(0, pos);
			double cas = 0;
			if (double.TryParse(tmpT, out cas))
				return cas;
			return defaultValue;
		}

        public bool ImportCategoryImg()
        {
            return preferenceWraper.ImportCategoryImg;
        }

        /// <summary>
        /// Joins the configured category image folder and the file name; Path.Combine returns
        /// fileName unchanged when it is rooted.
        /// </summary>
        public string GetFullPathCategoryImg(string fileName)
        {
            return Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgCategory, fileName);
        }

        /// <summary>
        /// Returns false when database images are off; when they are on, true if file-based images
        /// are off, or if they are on and the database is prioritised or sNonDBName is empty. E.g.
        /// both image sources on, no priority, name "a.jpg" gives false.
        /// </summary>
        public bool ImportProductImgFromDB(string sNonDBName)
        {
            Boolean ret = false;
            if (preferenceWraper.ImportProductImgDB)
            {
                if (preferenceWraper.ImportProductImg)
                {
                    if (preferenceWraper.PrioritizeImageFromDB)
                        return true;
                    else if (String.IsNullOrEmpty(sNonDBName))
                        return true;
                }
                else
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes the bytes and returns true; any I/O failure returns false. File.OpenWrite does
        /// not truncate an existing file, which is why SaveFileFromDB deletes the target first.
        /// </summary>
        private bool SaveData(string FileNamePath, byte[] Data)
        {
            try
            {
                using (Stream file = File.OpenWrite(FileNamePath))
                {
                    using (BinaryWriter writer = new BinaryWriter(file))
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
        /// FileName acts as a Directory.GetFiles search pattern, so wildcards in it match and
        /// delete several files; errors such as a missing directory are ignored.
        /// </summary>
        private void DeleteFile(String FilePath, String FileName)
        {
            try
            {
                var filesToDel = Directory.GetFiles(FilePath, FileName);
                for (int i = 0; i < filesToDel.Length; i++)
                {
                    File.Delete(filesToDel[i]);
                }
            }
            catch
            { }
        }

        private Boolean TestByteFileByNameInternalBytes(string Data)
        {
            // True only when Data has at least five characters, its first character is not '0',
            // its second is not 'x', and it does not start with "Error"; used to decide whether
            // Data can be a temp file path.
            if ((Data.Length >= 2) && (Data[0] != '0' && Data[1] != 'x') && (Data.Length >= 5) && (Data.Substring(0, 5) != "Error"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an empty string when the file exists with exactly Size bytes, the exception text
        /// when the check fails, and a fixed mismatch message otherwise; callers treat empty as
        /// success.
        /// </summary>
        private string TestByteFileByNameInternalSize(string FileName, int Size)
        {
            try
            {
                System.IO.FileInfo fInfo = new System.IO.FileInfo(FileName);
                if (fInfo.Exists && fInfo.Length == Size)
                    return string.Empty;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
            return "Nesouhlasí velikost souboru a požadovaná velikost!";
        }

        /// <summary>
        /// Both checks must pass: Data is treated as the path of a temp file whose length must
        /// equal Size.
        /// </summary>
        private Boolean TestByteFileByName(string Data, int Size)
        {
            Boolean Ret = false;
            if ((TestByteFileByNameInternalBytes(Data) && (TestByteFileByNameInternalSize(Data, Size) == string.Empty)))
            {
                Ret = true;
            }
            return Ret;
        }

        /// <summary>
        /// Saves file content given in Data, either base64 text or the path of a temp file, into
        /// the SourceFileLocationFromDB folder under sFileName, returning the full saved path or an
        /// empty string when a step rejects or fails. DataAttribute "DataInFile;size" or
        /// "DataInString;size" names the form; otherwise the SizeByteDBArrayToTempFile threshold
        /// decides.
        /// </summary>
        public string SaveFileFromDB(String sFileName, int Size, String Data, String DataAttribute)
        {
            // Zero size or empty data means no file: nothing is written and an empty string is
            // returned.
            if ((Size == 0) || (string.IsNullOrEmpty(Data)))
                return string.Empty;

            Boolean useTempFile = false;
            
            byte[] saveData = null;
            
            int dataSize = 0;
            
            Boolean useDataAttribute = false;

            if (!String.IsNullOrEmpty(DataAttribute))
            {
                // Exactly two parts are needed, e.g. "DataInFile;2048" selects the temp-file form
                // with an expected size of 2048 bytes; any other shape leaves the threshold logic
                // below in charge.
                string[] s = DataAttribute.Split(';');
                if (s != null && s.Length == 2)
                {
                    if (s[0] == "DataInFile")
                    {
                        useTempFile = true;
                        useDataAttribute = true;
                    }
                    else if (s[0] == "DataInString")
                    {
                        useTempFile = false;
                        useDataAttribute = true;
                    }
                    if (Int32.TryParse(s[1], out dataSize))
                    {
                        if (useTempFile)
                        {
                            // The temp path must pass TestByteFileByNameInternalBytes and the file
                            // must have exactly the size from the attribute; otherwise a warning
                            // is logged and nothing is saved.
                            if (!TestByteFileByNameInternalBytes(Data))
                            {
                                LogManager.TransformMessage(MessageType.Warning, string.Format("Selhalo načtení souboru zboží({0}): ", sFileName) + Data);
                                return string.Empty;
                            }
                            else
                            {
                                string GetByteFromDBFileTest = TestByteFileByNameInternalSize(Data, dataSize);
                                if (GetByteFromDBFileTest != string.Empty)
                                {
                                    LogManager.TransformMessage(MessageType.Warning, string.Format("Selhalo načtení souboru zboží({0}): {1}", sFileName, GetByteFromDBFileTest));
                                    return string.Empty;
                                }

                                // A mismatch between the database size and the attribute size only
                                // logs a warning; the file is still saved.
                                if (Size != dataSize)
                                {
                                    LogManager.TransformMessage(MessageType.Warning, string.Format("Při načtení souboru zboží({0}) neodpovídá velikost v DB({1}) a velikost souboru({2})", sFileName, Size, dataSize));
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // A decoding failure is logged and ends the save; size mismatches
                                // after decoding only warn.
                                saveData = Convert.FromBase64String(Data);
                            }
                            catch (Exception e)
                            {
                                LogManager.TransformMessage(MessageType.Warning, string.Format("Selhalo načtení souborových dat zboží({0}): {1}", sFileName, e.ToString()));
                                return string.Empty;
                            }

                            if (saveData.Length != dataSize || Size != dataSize)
                            {
                                LogManager.TransformMessage(MessageType.Warning, string.Format("Při načtení souborových dat zboží({0}) neodpovídá velikost v DB({1}), velikost dat v xml({2}) a velikost dat({3})", sFileName, Size, dataSize, saveData.Length));
                            }
                        }
                    }
                    else
                    {
                        // An unparsable size part disables the attribute, so the threshold logic
                        // below decides the form.
                        useDataAttribute = false;
                    }
                }

            }

            if (!useDataAttribute)
            {
                // Int32.MaxValue switches the temp-file route off; otherwise Size at or above the
                // threshold means Data is a temp file path, e.g. with a threshold of 1048576 a
                // 2000000-byte file arrives as a path and a 1000-byte file as base64.
                if ((preferenceWraper.SizeByteDBArrayToTempFile != Int32.MaxValue) && (Size >= preferenceWraper.SizeByteDBArrayToTempFile))
                {
                    if (!TestByteFileByName(Data, Size))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        useTempFile = true;
                    }
                }
                else
                {
                    // Inline data must decode to exactly Size bytes or the file is rejected with
                    // an empty result.
                    saveData = Convert.FromBase64String(Data);
                    if (saveData.Length != Size)
                        return string.Empty;
                }
            }

            String savePath = Configuration.Channels.Import.Locations.SourceFileLocationFromDB;
            try
            {
                // Creation errors are ignored here; a still missing folder later shows up as a
                // failed move or write, which returns an empty string.
                if (!Directory.Exists(savePath))
                    Directory.CreateDirectory(savePath);
            }
            catch
            { }

            // Removing an existing file first lets FileInfo.MoveTo succeed, since it fails when
            // the target exists, and keeps File.OpenWrite from leaving trailing bytes of a longer
            // old file.
            DeleteFile(savePath, sFileName);

            String savePathFileName = Path.Combine(savePath, sFileName);
            if (useTempFile)
            {
                // The temp file is moved, not copied, so after success it is gone from its
                // original path; a failed move falls through to the empty result.
                System.IO.FileInfo srcFile = new System.IO.FileInfo(Data);
                try
                {
                    srcFile.MoveTo(savePathFileName);
                    return savePathFileName;
                }
                catch
                { }
            }
            else
            {
                if (SaveData(savePathFileName, saveData))
                    return savePathFileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// The three Save...FromDB methods are identical entry points into SaveFileFromDB.
        /// </summary>
        public string SaveProductImgFromDB(String sFileName, int Size, String Data, String DataAttribute)
        {
            return SaveFileFromDB(sFileName, Size, Data, DataAttribute);
        }

        public string SaveProductAttachmentFromDB(String sFileName, int Size, String Data, String DataAttribute)
        {
            return SaveFileFromDB(sFileName, Size, Data, DataAttribute);
        }

        public string SaveDokumentFromDB(String sFileName, int Size, String Data, String DataAttribute)
        {
            return SaveFileFromDB(sFileName, Size, Data, DataAttribute);
        }

        /// <summary>
        /// Prefers the database image path stored under GUIDefaultDBImage by
        /// TranslateExternalIDAsImgFilePath when ImportProductImgFromDB allows it and a path
        /// exists; otherwise joins the product image folder with fileName, or returns an empty
        /// string.
        /// </summary>
        public String GetFullPathProductImg(string fileName, string GUIDefaultDBImage, string relationTable)
        {
            if (ImportProductImgFromDB(fileName))
            {
                string defDBImageFileFullPathName = TryTranslateExternalID(GUIDefaultDBImage, relationTable);
                if (!String.IsNullOrEmpty(defDBImageFileFullPathName))
                    return defDBImageFileFullPathName;
            }
            if (preferenceWraper.ImportProductImg && !String.IsNullOrEmpty(fileName))
            {
                return Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgProduct, fileName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Prefers the file in the configured product image folder when file images are on, then
        /// the old path; a missing file or any exception gives an empty string.
        /// </summary>
        public string TestExistFileInOldLocationOrDefinedLocation(String FileName, String OldLocationFilePath)
        {
            try
            {
                if (preferenceWraper.ImportProductImg)
                {
                    string ImageExportDir = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgProduct, FileName);
                    if (File.Exists(ImageExportDir))
                        return ImageExportDir;
                }

                if (File.Exists(OldLocationFilePath))
                    return OldLocationFilePath;
                    
            }
            catch
            { }
            return string.Empty;

        }

        /// <summary>
        /// Returns the raw database image switch without the priority logic of
        /// ImportProductImgFromDB.
        /// </summary>
        public bool ImportProductFilesImgFromDB()
        {
            return preferenceWraper.ImportProductImgDB;
        }

        public bool ImportProductAttachmentFromDB()
        {
            return preferenceWraper.ImportProductAttachmentDB;
        }

        /// <summary>
        /// The address key getters return the configured switches and keys unchanged.
        /// </summary>
        public bool UseAdrKeyCustomer()
        {
            return preferenceWraper.UseAdrKeyCustomer;
        }
        public bool UseAdrKeySendNews()
        {
            return preferenceWraper.UseAdrKeySendNews;
        }
        public string AdrKeyCustomer()
        {
            return preferenceWraper.AdrKeyCustomer;
        }
        public string AdrKeySendNews()
        {
            return preferenceWraper.AdrKeySendNews;
        }

        public bool ImportInvoiceWithCustomer()
        {
            return preferenceWraper.ImportInvoiceWithCustomer;
        }

        public bool OrderCustomerAsFirm()
        {
            return preferenceWraper.OrderCustomerAsFirm;
        }

        public bool OrderCurrencyToDefaultCurrency()
        {
            return preferenceWraper.OrderCurrencyToDefaultCurrency;
        }

        /// <summary>
        /// Negation of OrderCurrencyToDefaultCurrency, so both conditions are available as separate
        /// calls.
        /// </summary>
        public bool OrderCurrencyNotToDefaultCurrency()
        {
            return !preferenceWraper.OrderCurrencyToDefaultCurrency;
        }

        public bool UseKatKeyRoot()
        {
            return preferenceWraper.UseKatKeyRoot;
        }
        public string KatKeyRoot()
        {
            return preferenceWraper.KatKeyRoot;
        }

        /// <summary>
        /// The Use...Key and ...Key pairs below are the switches and configured keys compared in
        /// GetProductKindByProductPLUSStav.
        /// </summary>
        public bool UseProductKeyElectornic()
        {
            return preferenceWraper.UseProductKeyElectornic;
        }
        public string ProductKeyElectornic()
        {
            return preferenceWraper.ProductKeyElectornic;
        }
        public bool UseProductKeyService()
        {
            return preferenceWraper.UseProductKeyService;
        }
        public string ProductKeyService()
        {
            return preferenceWraper.ProductKeyService;
        }
        public bool UseProductKeySeconhand()
        {
            return preferenceWraper.UseProductKeySeconhand;
        }
        public string ProductKeySeconhand()
        {
            return preferenceWraper.ProductKeySeconhand;
        }
        public bool UseProductKeyReconditioned()
        {
            return preferenceWraper.UseProductKeyReconditioned;
        }
        public string ProductKeyReconditioned()
        {
            return preferenceWraper.ProductKeyReconditioned;
        }
        public bool UseProductKeyDamaged()
        {
            return preferenceWraper.UseProductKeyDamaged;
        }
        public string ProductKeyDamaged()
        {
            return preferenceWraper.ProductKeyDamaged;
        }

        /// <summary>
        /// The first true flag wins in the fixed order electronic 1, service 2, second-hand 3,
        /// reconditioned 4, damaged 5; no flag gives "0".
        /// </summary>
        public string GetProductKindByProductKeys(Boolean bKindElectornic, Boolean bKindService, Boolean bKindSeconhand, Boolean bKindReconditioned, Boolean bKindDamaged)
        {
            if (bKindElectornic)
                return "1";
            if (bKindService)
                return "2";
            if (bKindSeconhand)
                return "3";
            if (bKindReconditioned)
                return "4";
            if (bKindDamaged)
                return "5";
            return "0";
        }

        public string GetProductKindByProductPLUSStav(string PLUSStav)
        {
            // Prefixes the value with the ProductPLUSTyp prefix so it can be compared with the
            // configured prefixed keys.
            string key = MoneySxPropertyPrefixMapping.EnumToPrefix(MoneySxPropertyPrefixMapping.ePropertyMapping.ProductPLUSTyp) + PLUSStav;
            // Checks only enabled keys, in the same order and with the same codes as
            // GetProductKindByProductKeys; no match gives an empty string rather than "0".
            if (UseProductKeyElectornic() && (key == ProductKeyElectornic()))
                return "1";
            if (UseProductKeyService() && (key == ProductKeyService()))
                return "2";
            if (UseProductKeySeconhand() && (key == ProductKeySeconhand()))
                return "3";
            if (UseProductKeyReconditioned() && (key == ProductKeyReconditioned()))
                return "4";
            if (UseProductKeyDamaged() && (key == ProductKeyDamaged()))
                return "5";
            return string.Empty;
        }

        /// <summary>
        /// Each ...IsComponent getter is the negation of the matching ...IsCoupled preference.
        /// </summary>
        public Boolean AlternativaIsCoupled()
        {
            return preferenceWraper.AlternativaIsCoupled;
        }
        public Boolean AlternativaIsComponent()
        {
            return !preferenceWraper.AlternativaIsCoupled;
        }
        public Boolean DoplnekIsCoupled()
        {
            return preferenceWraper.DoplnekIsCoupled;
        }
        public Boolean DoplnekIsComponent()
        {
            return !preferenceWraper.DoplnekIsCoupled;
        }
        public Boolean NahradaIsCoupled()
        {
            return preferenceWraper.NahradaIsCoupled;
        }
        public Boolean NahradaIsComponent()
        {
            return !preferenceWraper.NahradaIsCoupled;
        }

        public string KeyAltCoupled()
        {
            return preferenceWraper.KeyAltCoupled;
        }
        /// <summary>
        /// Translates the configured key into a significance code: alt 5, dop 3, dopEx 4, skup 6;
        /// an unknown or empty key gives 5 here, while the supplement and substitute variants
        /// default to 3 and 4.
        /// </summary>
        public string KeyAltCoupledAsXmlSignificance()
        {
            switch (preferenceWraper.KeyAltCoupled)
            {
                case "alt": 
                    return "5";
                case "dop": 
                    return "3";
                case "dopEx":
                    return "4";
                case "skup":
                    return "6";
                default: 
                    return "5";
            }
        }
        public string KeyAltComponent()
        {
            return preferenceWraper.KeyAltComponent;
        }
        public string KeyDoplCoupled()
        {
            return preferenceWraper.KeyDoplCoupled;
        }
        public string KeyDoplCoupledAsXmlSignificance()
        {
            switch (preferenceWraper.KeyDoplCoupled)
            {
                case "alt": 
                    return "5";
                case "dop": 
                    return "3";
                case "dopEx":
                    return "4";
                case "skup":
                    return "6";
                default: 
                    return "3";
            }
        }
        public string KeyDoplComponent()
        {
            return preferenceWraper.KeyDoplComponent;
        }
        public string KeyNahrCoupled()
        {
            return preferenceWraper.KeyNahrCoupled;
        }
        public string KeyNahrCoupledAsXmlSignificance()
        {
            switch (preferenceWraper.KeyNahrCoupled)
            {
                case "alt": 
                    return "5";
                case "dop": 
                    return "3";
                case "dopEx":
                    return "4";
                case "skup":
                    return "6";
                default: 
                    return "4";
            }
        }
        public string KeyNahrComponent()
        {
            return preferenceWraper.KeyNahrComponent;
        }
        public Boolean UseAltProductAsComponent()
        {
            return preferenceWraper.UseAltProductAsComponent;
        }
        public Boolean UseDoplProductAsComponent()
        {
            return preferenceWraper.UseDoplProductAsComponent;
        }
        public Boolean UseNahrProductAsComponent()
        {
            return preferenceWraper.UseNahrProductAsComponent;
        }

        /// <summary>
        /// Any relation kind with components whose component key is "konf" forces "2", otherwise
        /// one with "nekonf" gives "1"; only when neither applies does a product that is itself a
        /// component of an enabled kind get "3", else "0". E.g. one alternative with "nekonf" and
        /// two supplements with "konf" give "2".
        /// </summary>
        public string GetProductTypeByComponentProperty(int AlternativeComponentCount, int SubstituteComponentCount, int SupplementComponentCount, Boolean ISAlternativeComponent, Boolean ISSubstituteComponent, Boolean ISSupplementComponent)
        {
            Boolean ProductTypeNotSet = false;
            Boolean ProductTypeSet = false;
            if (AlternativeComponentCount > 0)
            {
                switch (preferenceWraper.KeyAltComponent)
                {
                    case "konf":
                        ProductTypeSet = true;
                        break;
                    case "nekonf":
                        ProductTypeNotSet = true;
                        break;
                }
            }
            if (SubstituteComponentCount > 0)
            {
                switch (preferenceWraper.KeyNahrComponent)
                {
                    case "konf":
                        ProductTypeSet = true;
                        break;
                    case "nekonf":
                        ProductTypeNotSet = true;
                        break;
                }
            }
            if (SupplementComponentCount > 0)
            {
                switch (preferenceWraper.KeyDoplComponent)
                {
                    case "konf":
                        ProductTypeSet = true;
                        break;
                    case "nekonf":
                        ProductTypeNotSet = true;
                        break;
                }
            }

            if (ProductTypeSet)
                return "2";
            if (ProductTypeNotSet)
                return "1";
            if (((ISAlternativeComponent && UseAltProductAsComponent())) || ((ISSubstituteComponent && UseNahrProductAsComponent())) || ((ISSupplementComponent && UseDoplProductAsComponent())))
                return "3";
            return "0";

        }

        /// <summary>
        /// Chooses which code fills the catalogue number; option names match case-sensitively and
        /// unknown options fall back to Kod. MapEANFromDB and MapISBNFromDB take the same options
        /// but default to Carovykod and PLU.
        /// </summary>
        public String MapCatalogueNumberFromDB(String Kod, String Katalog, String Carovykod, String PLU)
        {
            switch (preferenceWraper.MapCatalogueNumber)
            {
                case "Kod":
                    return Kod;
                case "Katalog":
                    return Katalog;
                case "CarovyKod":
                    return Carovykod;
                case "PLU":
                    return PLU;
                default:
                    return Kod;
            }


        }

        public String MapEANFromDB(String Kod, String Katalog, String Carovykod, String PLU)
        {
            switch (preferenceWraper.MapEAN)
            {
                case "Kod":
                    return Kod;
                case "Katalog":
                    return Katalog;
                case "CarovyKod":
                    return Carovykod;
                case "PLU":
                    return PLU;
                default:
                    return Carovykod;
            }
        }

        public String MapISBNFromDB(String Kod, String Katalog, String Carovykod, String PLU)
        {
            switch (preferenceWraper.MapISBN)
            {
                case "Kod":
                    return Kod;
                case "Katalog":
                    return Katalog;
                case "CarovyKod":
                    return Carovykod;
                case "PLU":
                    return PLU;
                default:
                    return PLU;
            }
        }

        /// <summary>
        /// Returns the argument named by DBOption, matched case-sensitively; an unknown or empty
        /// option returns DefaultValue, which each public caller chooses.
        /// </summary>
        private string MapProductTextsFromDB(string DBOption, string DefaultValue, string Nazev,
                                            String HtmlPopis1, String HtmlPopis2, String HtmlPopis3,
                                            String HtmlPopis1_Popis, String HtmlPopis2_Popis, String HtmlPopis3_Popis,
                                            String Popis1, String Popis2, String Popis3,
                                            string Popis1_Popis, string Popis2_Popis, string Popis3_Popis,
                                            String Poznamka, 
                                            String Kratky_Popis_PLUS, String Dlouhy_Popis_PLUS, String Nazev_PLUS)
        {
            switch (DBOption)
            {
                case "Nazev":
                    return Nazev;
                case "HtmlPopis1":
                    return HtmlPopis1;
                case "HtmlPopis2":
                    return HtmlPopis2;
                case "HtmlPopis3":
                    return HtmlPopis3;
                case "HtmlPopis1_Popis":
                    return HtmlPopis1_Popis;
                case "HtmlPopis2_Popis":
                    return HtmlPopis2_Popis;
                case "HtmlPopis3_Popis":
                    return HtmlPopis3_Popis;
                case "Popis1":
                    return Popis1;
                case "Popis2":
                    return Popis2;
                case "Popis3":
                    return Popis3;
                case "Popis1_Popis":
                    return Popis1_Popis;
                case "Popis2_Popis":
                    return Popis2_Popis;
                case "Popis3_Popis":
                    return Popis3_Popis;
                case "Poznamka":
                    return Poznamka;
                case "Kratky_Popis_PLUS":
                    return Kratky_Popis_PLUS;
                case "Dlouhy_Popis_PLUS":
                    return Dlouhy_Popis_PLUS;
                case "Nazev_PLUS":
                    return Nazev_PLUS;                    
                default:
                    return DefaultValue;
            }
        }

        public String MapProductNameFromDB(String Nazev,
            String HtmlPopis1, String HtmlPopis2, String HtmlPopis3,
            String HtmlPopis1_Popis, String HtmlPopis2_Popis, String HtmlPopis3_Popis,
            String Popis1, String Popis2, String Popis3,
            string Popis1_Popis, string Popis2_Popis, string Popis3_Popis,
            String Poznamka,
            String Kratky_Popis_PLUS, String Dlouhy_Popis_PLUS, String Nazev_PLUS)
        { 
            // Falls back to Nazev when the name option is unknown.
            string ret = MapProductTextsFromDB(preferenceWraper.MapProductName, Nazev, Nazev,
                                                HtmlPopis1, HtmlPopis2, HtmlPopis3,
                                                HtmlPopis1_Popis, HtmlPopis2_Popis, HtmlPopis3_Popis,
                                                Popis1, Popis2, Popis3,
                                                Popis1_Popis, Popis2_Popis, Popis3_Popis,
                                                Poznamka,
                                                Kratky_Popis_PLUS, Dlouhy_Popis_PLUS, Nazev_PLUS);
            return ret;
        }
        public String MapProductDescriptionFromDB(String Nazev,
            String HtmlPopis1, String HtmlPopis2, String HtmlPopis3,
            String HtmlPopis1_Popis, String HtmlPopis2_Popis, String HtmlPopis3_Popis, 
            String Popis1, String Popis2, String Popis3,
            string Popis1_Popis, string Popis2_Popis, string Popis3_Popis,
            String Poznamka,
            String Kratky_Popis_PLUS, String Dlouhy_Popis_PLUS, String Nazev_PLUS)
        {
            // Falls back to HtmlPopis1 when the description option is unknown.
            string ret = MapProductTextsFromDB(preferenceWraper.MapProductDescription, HtmlPopis1, Nazev,
                                                HtmlPopis1, HtmlPopis2, HtmlPopis3,
                                                HtmlPopis1_Popis, HtmlPopis2_Popis, HtmlPopis3_Popis,
                                                Popis1, Popis2, Popis3,
                                                Popis1_Popis, Popis2_Popis, Popis3_Popis,
                                                Poznamka,
                                                Kratky_Popis_PLUS, Dlouhy_Popis_PLUS, Nazev_PLUS);
            return ret;
        }
        public String MapProductEnhancedDescriptionFromDB(String Nazev,
            String HtmlPopis1, String HtmlPopis2, String HtmlPopis3,
            String HtmlPopis1_Popis, String HtmlPopis2_Popis, String HtmlPopis3_Popis,
            String Popis1, String Popis2, String Popis3,            
            string Popis1_Popis, string Popis2_Popis, string Popis3_Popis,                       
            String Poznamka,
            String Kratky_Popis_PLUS, String Dlouhy_Popis_PLUS, String Nazev_PLUS)
        {
            // Falls back to HtmlPopis2 when the enhanced description option is unknown.
            string ret = MapProductTextsFromDB(preferenceWraper.MapProductEnhancedDescription, HtmlPopis2, Nazev,
                                                HtmlPopis1, HtmlPopis2, HtmlPopis3,
                                                HtmlPopis1_Popis, HtmlPopis2_Popis, HtmlPopis3_Popis,
                                                Popis1, Popis2, Popis3,
                                                Popis1_Popis, Popis2_Popis, Popis3_Popis,
                                                Poznamka,
                                                Kratky_Popis_PLUS, Dlouhy_Popis_PLUS, Nazev_PLUS);
            return ret;
        }

        /// <summary>
        /// Names are lowercased to match the lowercased keys from InitMapping, so "Sale" and "sale"
        /// find the same mapping.
        /// </summary>
        public Boolean ExistFlagMapping(string FlagName)
        {
            if (MappingFlags.ContainsKey(FlagName.ToLower()))
            {
                return true;
            }
            return false;
        }
        public Boolean ExistOwnFieldsMapping(string FieldName)
        {
            if (MappingOwnFields.ContainsKey(FieldName.ToLower()))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each Is...Mapping... check returns false both for an unmapped name and for a mapping of
        /// another kind.
        /// </summary>
        public Boolean IsFlagMappingProductKey(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                return (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductKey);
            }
            return false;
        }
        public Boolean IsFlagMappingPlusProductStav(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                return (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductPLUSStav);
            }
            return false;
        }
        public Boolean IsFlagMappingProductPLUSPriznakBool(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                return (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductPLUSPriznakBool);
            }
            return false;
        }
        public Boolean IsOwnFieldMappingProductKey(string FieldName)
        {
            string fNameLow = FieldName.ToLower();
            if (MappingOwnFields.ContainsKey(fNameLow))
            {
                return (MappingOwnFields[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductKey);
            }
            return false;
        }
        public Boolean IsFlagMappingUserData(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                return (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData);
            }
            return false;
        }
        /// <summary>
        /// Returns the stored code only for UserData mappings; other kinds and unmapped names give
        /// an empty string.
        /// </summary>
        public string GetExternalCodeFlagMappingUserData(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                if (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData)
                    return MappingFlags[fNameLow].MoneyCode;                
            }
            return "";
        }
        public Boolean IsOwnFieldMappingUserData(string FieldName)
        {
            string fNameLow = FieldName.ToLower();
            if (MappingOwnFields.ContainsKey(fNameLow))
            {
                return (MappingOwnFields[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData);
            }
            return false;
        }
        public string GetExternalCodeOwnFieldMappingUserData(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingOwnFields.ContainsKey(fNameLow))
            {
                if (MappingOwnFields[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData)
                    return MappingOwnFields[fNameLow].MoneyCode;                
            }
            return "";
        }
        public Boolean IsOwnFieldMappingProductPLUSPriznak(string FieldName)
        {
            string fNameLow = FieldName.ToLower();
            if (MappingOwnFields.ContainsKey(fNameLow))
            {
                return (MappingOwnFields[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.ProductPLUSPriznak);
            }
            return false;
        }
        /// <summary>
        /// Unlike the UserData getters it returns the code for any mapping kind, including the
        /// "b"-prefixed code of ProductKey mappings.
        /// </summary>
        public string GetFlagMappingMoneyCode(string FlagName)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                return MappingFlags[fNameLow].MoneyCode;
            }

            return String.Empty;
        }

        /// <summary>
        /// Replaces the current dictionary with one entry per element in UserData other than
        /// elements named UserData, keyed by element name, "_" and CatalogueNumber; e.g.
        /// &lt;UserData&gt;&lt;Color&gt;red&lt;/Color&gt;&lt;/UserData&gt; with catalogue "C100"
        /// gives "Color_C100" mapped to "red".
        /// </summary>
        public void PrepareUserDataDictionary(string UserData, string CatalogueNumber)
        {
            _currentUserDataMapping = new Dictionary<string, string>();
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(UserData)))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.LocalName != "UserData")
                            {
                                string keyName = reader.LocalName;
                                string valueName = null;
                                try
                                {
                                    // A ReadString failure leaves valueName null, so only that
                                    // element is skipped and parsing continues.
                                    valueName = reader.ReadString();
                                }
                                catch
                                { }
                                if (valueName != null)
                                {
                                    // Add throws on a repeated element name, and malformed XML
                                    // throws in Read; the outer catch then ends parsing, keeping
                                    // the entries already added.
                                    _currentUserDataMapping.Add(keyName + "_" + CatalogueNumber, valueName);
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Empties the dictionary in place, keeping the same instance, unlike
        /// PrepareUserDataDictionary which creates a new one.
        /// </summary>
        public void ClearUserDataDictionary()
        {
            if (_currentUserDataMapping != null)
            {
                _currentUserDataMapping.Clear();
            }
        }
        /// <summary>
        /// Finds the UserData code mapped to the flag and looks up code, "_" and CatalogueNumber in
        /// the dictionary from PrepareUserDataDictionary, so both calls need the same catalogue
        /// number; any miss returns an empty string.
        /// </summary>
        public string GetValueFlagMappingFromUserDataDictionary(string FlagName, string CatalogueNumber)
        {
            string fNameLow = FlagName.ToLower();
            if (MappingFlags.ContainsKey(fNameLow))
            {
                if (MappingFlags[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData)
                {
                    if (_currentUserDataMapping != null)
                    {
                        string search = MappingFlags[fNameLow].MoneyCode + "_" + CatalogueNumber;
                        if (_currentUserDataMapping.ContainsKey(search))
                        {
                            return (_currentUserDataMapping[search]);
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Own-field counterpart of the flag lookup above, with the same key format and
        /// empty-string result on any miss.
        /// </summary>
        public string GetValueOwnFieldMappingFromUserDataDictionary(string FieldName, string CatalogueNumber)
        {
            string fNameLow = FieldName.ToLower();
            if (MappingOwnFields.ContainsKey(fNameLow))
            {
                if (MappingOwnFields[fNameLow].Type == MoneySxPropertyPrefixMapping.ePropertyMapping.UserData)
                {
                    if (_currentUserDataMapping != null)
                    {
                        string search = MappingOwnFields[fNameLow].MoneyCode + "_" + CatalogueNumber;
                        if (_currentUserDataMapping.ContainsKey(search))
                        {
                            return (_currentUserDataMapping[search]);
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits a "type_guid" preference at the first underscore, e.g. "X_1234" gives type "X"
        /// and, in GetGuidFromMapDimensions, "1234"; without an underscore both give an empty
        /// string.
        /// </summary>
        private string GetTypeFromMapDimensions(string MapDimension)
        {
            int splitindex = MapDimension.IndexOf("_");
            if ((splitindex != -1) && (!String.IsNullOrEmpty(MapDimension)))
            {
                return MapDimension.Substring(0, splitindex);
            }
            return string.Empty;
        }

        private string GetGuidFromMapDimensions(string MapDimension)
        {
            int splitindex = MapDimension.IndexOf("_");
            if ((splitindex != -1) && (!String.IsNullOrEmpty(MapDimension)))
            {
                return MapDimension.Substring(splitindex + 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each dimension has a Use switch plus type and GUID parts taken from a single preference
        /// string.
        /// </summary>
        public bool UseMapSizeToPropertyHeight()
        {
            return preferenceWraper.UseMapSizeToPropertyHeight;
        }
        public string GetTypeMapSizeToPropertyHeight()
        {
            return GetTypeFromMapDimensions(preferenceWraper.MapSizeToPropertyHeight);
        }
        public string GetGUIDMapSizeToPropertyHeight()
        {
            return GetGuidFromMapDimensions(preferenceWraper.MapSizeToPropertyHeight);
        }

        public bool UseMapSizeToPropertyWidth()
        {
            return preferenceWraper.UseMapSizeToPropertyWidth;
        }
        public string GetTypeMapSizeToPropertyWidth()
        {
            return GetTypeFromMapDimensions(preferenceWraper.MapSizeToPropertyWidth);
        }
        public string GetGUIDMapSizeToPropertyWidth()
        {
            return GetGuidFromMapDimensions(preferenceWraper.MapSizeToPropertyWidth);
        }

        public bool UseMapSizeToPropertyLength()
        {
            return preferenceWraper.UseMapSizeToPropertyLength;
        }
        public string GetTypeMapSizeToPropertyLength()
        {
            return GetTypeFromMapDimensions(preferenceWraper.MapSizeToPropertyLength);
        }
        public string GetGUIDMapSizeToPropertyLength()
        {
            return GetGuidFromMapDimensions(preferenceWraper.MapSizeToPropertyLength);
        }

        public bool UseMapSizeToPropertyWeight()
        {
            return preferenceWraper.UseMapSizeToPropertyWeight;
        }
        public string GetTypeMapSizeToPropertyWeight()
        {
            return GetTypeFromMapDimensions(preferenceWraper.MapSizeToPropertyWeight);
        }
        public string GetGUIDMapSizeToPropertyWeight()
        {
            return GetGuidFromMapDimensions(preferenceWraper.MapSizeToPropertyWeight);
        }

        /// <summary>
        /// Delegates to the base StringNormalizeLastIndexOf with "." as the searched text.
        /// </summary>
        public int StringNormalizeLastIndexOfDot(string str)
        {
            return StringNormalizeLastIndexOf(str, ".");
        }

        /// <summary>
        /// Wraps the base GetBoolean so a conversion error is logged with the catalogue number and
        /// returns false instead of throwing.
        /// </summary>
        public bool GetBoolean(string expression, string catNumber)
        {
            Boolean bRet = false;
            try
            {
                bRet = GetBoolean(expression);
            }
            catch (Exception e)
            {
                LogManager.TransformMessage(MessageType.Warning, string.Format("Hodnotu \"{0}\" u výrobku {1} nelze převést na boolean({2}): ", expression, catNumber, e.ToString()));                
            }
            return bRet;
        }

        /// <summary>
        /// Commas become dots before the base GetNumber, so "12,5" and "12.5" both go in as "12.5";
        /// empty input or a failed conversion returns Int32.MinValue (-2147483648) as a marker, and
        /// only the failure is logged.
        /// </summary>
        public double GetNumber(String number, string catNumber)
        {
            double numberRet = Int32.MinValue;
            if (!String.IsNullOrEmpty(number))
            { 
                try
                {
                    if (number.IndexOf(',') != -1)
                    {
                        number = number.Replace(',', '.');
                    }
                    numberRet = GetNumber(number);
                }
                catch (Exception e)
                {
                    LogManager.TransformMessage(MessageType.Warning, string.Format("Hodnotu \"{0}\" u objektu {1} nelze převést na číslo({2}): ", number, catNumber, e.ToString()));                
                }
            }
            return numberRet;
        }

        /// <summary>
        /// Parses with DateTime.Parse in the current culture and returns only the date part as
        /// yyyy-MM-dd; a failed parse logs a warning and returns the formatted DateTime.MinValue.
        /// </summary>
        public String GetDate(String dateTime, string catNumber)
        {
            DateTime dateRet = DateTime.MinValue;
            try
            {
                dateRet = DateTime.Parse(dateTime);
            }
            catch (Exception e)
            {
                LogManager.TransformMessage(MessageType.Warning, string.Format("Hodnotu \"{0}\" u objektu {1} nelze převést na datum({2}): ", dateTime, catNumber, e.ToString()));                
            }
            DateTime dateRetDate = dateRet.Date;
            return dateRetDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Converts a dimension to centimetres for the units it knows: mm divided by 10, m
        /// multiplied by 100, cm and unrecognised units unchanged; e.g. "250" in "MM" gives 25, as
        /// the unit is lowercased first.
        /// </summary>
        public double GetNumberRozmer(string number, string catNumber, string jednotka)
        {
            Double numberRet = GetNumber(number, catNumber);
            string jed = jednotka.ToLower();
            try
            {
                switch (jed)
                {
                    case "mm":
                        numberRet = numberRet / 10;
                        break;
                    case "cm":
                        break;
                    case "m":
                        numberRet = numberRet * 100;
                        break;
                    case "km":
                        numberRet = numberRet * 10000;
                        break;
                }
            }
            catch (Exception e)
            {
                LogManager.TransformMessage(MessageType.Warning, string.Format("Hodnotu \"{0}\" u výrobku {1} nelze převést na default rozmer v cm ({2}): ", numberRet, catNumber, e.ToString()));
            }
            return numberRet;
        }

        /// <summary>
        /// Converts a weight to kilograms: g divided by 1000, dg by 100, kg and unrecognised units
        /// unchanged; e.g. "2500" in "g" gives 2.5.
        /// </summary>
        public double GetNumberVaha(string number, string catNumber, string jednotka)
        {
            Double numberRet = GetNumber(number, catNumber);
            string jed = jednotka.ToLower();
            try
            {
                switch (jed)
                {
                    case "g":
                        numberRet = numberRet / 1000;
                        break;
                    case "dg":
                        numberRet = numberRet / 100;
                        break;
                    case "kg":
                        break;
                }
            }
            catch (Exception e)
            {
                LogManager.TransformMessage(MessageType.Warning, string.Format("Hodnotu \"{0}\" u výrobku {1} nelze převést na default váhu v kg ({2}): ", numberRet, catNumber, e.ToString()));
            }
            return numberRet;
        }


        /// <summary>
        /// Replaces every occurrence of the old prefix anywhere in the text, not only inside img
        /// src attributes; the Contains test only skips work when there is none.
        /// </summary>
        public string ReplacePrefInImgSrc(string pOldPrefix, string pNewPrefix, string pXmlInput)
        {
            string tmpStr = pXmlInput;
            if (tmpStr.Contains(pOldPrefix))
                tmpStr = tmpStr.Replace(pOldPrefix, pNewPrefix);
            return tmpStr;
        }
        
        /// <summary>
        /// Runs stored procedure sp_read_Product_by_CatalogueNumber with the catalogue number and
        /// returns ISObject_strExternalID of the first row, or an empty string when no row matches;
        /// the engine's reader must be a SqlDataReader for the cast to succeed.
        /// </summary>
        public string GetExternalIdByCatNumber(string pCatNo)
        {
            string tmpExID = "";
            DatabaseLayer.DBEngine db = RelationDatabase.GetDBEngine() as DatabaseLayer.DBEngine;

            using (System.Data.SqlClient.SqlDataReader readerProd = (System.Data.SqlClient.SqlDataReader)db.ExecuteReader("sp_read_Product_by_CatalogueNumber", new string[] { pCatNo }))
            {
                if (readerProd.Read())
                {
                    tmpExID = readerProd["ISObject_strExternalID"].ToString();
                }
            }
            return tmpExID;
        }

        /// <summary>
        /// Both remaining getters return their preference switches unchanged.
        /// </summary>
        public Boolean IsUsedPlusConnector()
        {
            return preferenceWraper.UsingPlusConnector;
        }
        public bool IsExportVarSymbolAllowed()
        {
            return preferenceWraper.ExportVarSymbol;
        }
        #endregion		
    }
}
