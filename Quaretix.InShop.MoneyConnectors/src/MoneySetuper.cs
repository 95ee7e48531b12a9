/*
 * Edits, validates and saves the connection settings of a connector, and models the agenda data
 * that MonS3ReaderExecutor returns. MoneySetuper's constructor copies the timeout, the address and
 * the "/a", "/r", "/p" and "fi" parameters from the export binding into properties. Callers then
 * change and check those properties through Valid or IsConnected. PrepareToSave writes them to
 * both the export and import bindings before the base class saves. The nested NameAndCode,
 * MoneyYear, MoneyEObchodConnector and MoneyAgenda classes hold the agenda tree and convert it to
 * and from JSONObject, while the static Agends and SelectedAgenda are shared by every instance and
 * replaced whenever GetAgends or PrepareToSave runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.MoneyConnectors.Utils;
using Quaretix.InShop.Utils.JSON;

namespace Quaretix.InShop.MoneyConnectors
{
    /// <summary>
    /// NÃ¡stavovÃ¡cÃ­ tÅÃ­da pro money konektor
    /// </summary>
    public class MoneySetuper : BaseSetuper
    {
        /// <summary>
        /// Settings are read only from the export binding; the import binding is not read here but
        /// is overwritten to match in PrepareToSave. The "/a", "/r" and "/p" lookups are used
        /// without a null check, while the "fi" parameter, looked up by identifier, may be absent.
        /// </summary>
        public MoneySetuper(string configurationPath)
            : base(configurationPath)
        {
            this.Timeout = this.Configuration.Channels.Export.Binding.Timeout;
            this.AppPath = this.Configuration.Channels.Export.Binding.Address;
            this.Agenda = this.Configuration.Channels.Export.Binding.GetParameterByName("/a").Value;
            this.Year = this.Configuration.Channels.Export.Binding.GetParameterByName("/r").Value;
            this.Password = this.Configuration.Channels.Export.Binding.GetParameterByName("/p").Value;
            // The shop ID starts at 0 and stays 0 when the export binding has no "fi" parameter.
            // For example, a stored value "i05" is trimmed to "05" and parsed as 5.
            _miShopID = 0;
            Parameter lP = this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("fi");
            if (lP != null)
            {
                // TryParse sets _miShopID to 0 when the value after its "i" prefix is not a plain
                // integer, so an unreadable value also ends up as 0 rather than throwing.
                Int32.TryParse((lP.Value ?? "").TrimStart('i'), out _miShopID);
            }
            // The typed preference wrapper is fetched once and returned by PreferenceWraper; Valid
            // reads the home currency through Configuration.PreferenceWraper instead.
            _preferenceWraper = this.Configuration.GetPreferenceWraper<MoneyPreferenceWraper>();
        }
        private MoneyPreferenceWraper _preferenceWraper = null;

        #region Static properties and variables
        /// <summary>
        /// Shared by all MoneySetuper instances. PrepareToSave sets it to the agenda whose Code
        /// equals Agenda, or to null when none matches.
        /// </summary>
        private static MoneyAgenda _selectedAgenda = null;
        /// <summary>
        /// Shared cache of the most recent agenda list. Each GetAgends call replaces it with a new
        /// list and hands that same list object to its caller.
        /// </summary>
        private static List<MoneyAgenda> _agends = null;
        #endregion Static properties and variables

        #region Properties
        /// <summary>
        /// Backing fields for the editable settings. The constructor fills them, and only
        /// PrepareToSave copies them back to the bindings.
        /// </summary>
        private string _appPath;

        private string _agenda;
        private string _year;
        private string _password;
        private int _timeout;
        /// <summary>
        /// Shop ID of the connector this configuration edits. PrepareToSave stores it as the "fi"
        /// parameter with an "i" prefix and at least two digits.
        /// </summary>
        private int _miShopID = 0;

        public static MoneyAgenda SelectedAgenda { get => _selectedAgenda; set => _selectedAgenda = value; }
        public static List<MoneyAgenda> Agends { get => _agends; set => _agends = value; }

        /// <summary>
        /// Cesta k aplikaci Money S3
        /// </summary>
        public string AppPath { get => _appPath; set => _appPath = value; }

        /// <summary>
        /// Agenda
        /// </summary>
        public string Agenda { get => _agenda; set => _agenda = value; }

        /// <summary>
        /// Rok
        /// </summary>
        public string Year { get => _year; set => _year = value; }

        /// <summary>
        /// Setting this only changes the in-memory value. The bindings see it on the next
        /// PrepareToSave, while GetDirectAccess uses it at once.
        /// </summary>
        public int MoneyIShopID { get => _miShopID; set => _miShopID = value; }

        /// <summary>
        /// Heslo do systÃ©mu Money
        /// </summary>
        public string Password { get => _password; set => _password = value; }

        /// <summary>
        /// ÄŒasovÃ½ limit na takovÃ¡ volÃ¡nÃ­
        /// </summary>
        public int Timeout { get => _timeout; set => _timeout = value; }

        /// <summary>
        /// Returns the wrapper taken in the constructor; it is not fetched again if the
        /// configuration changes later.
        /// </summary>
        public MoneyPreferenceWraper PreferenceWraper
        {
            get
            {
                return _preferenceWraper;
            }
        }
        /// <summary>
        /// Cesta k souboru s logy z money
        /// </summary>
        public string MoneyLogFile
        {
            get
            {
                // The Money log file path is kept in the LogFile metadata of the export
                // binding, not in a field of its own, so reading and writing go straight to the
                // configuration.
                return this.Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value;
            }
            // Unlike the other settings, this setter writes straight into the export binding's
            // LogFile metadata, so the configuration changes at once and does not wait for
            // PrepareToSave.
            set
            {
                this.Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value = value;
            }
        }
        #endregion Properties

        #region Public methods

        /// <summary>
        /// Ptej se konfigurace na validitu svÃ½ch prvkÅŻ Ãșpravy nastavenÃ­
        /// </summary>
        /// <returns>valid result</returns>
        public override ValidResult Valid()
        {
            // Starts from the base class result, so its messages come first, then appends one
            // message per missing setting; an empty result means valid. Unlike IsConnected, it
            // also requires the external home currency and the log file path.
            ValidResult lRes = base.Valid();

            if (string.IsNullOrEmpty(AppPath))
                lRes.Add("Není nastavena cesta k aplikaci Money S3.");
            if (string.IsNullOrEmpty(Agenda))
                lRes.Add("Není nastavena agenda.");
            if (string.IsNullOrEmpty(Year))
                lRes.Add("Není nastaven rok.");

            // The home currency is read from the configuration's general preference wrapper, not
            // from the typed MoneyPreferenceWraper kept in _preferenceWraper.
            if (string.IsNullOrEmpty(Configuration.PreferenceWraper.ExternalHomeCurrency))
            {
                lRes.Add("Není nastavena základní měna Money.");
            }
            if (string.IsNullOrEmpty(MoneyLogFile))
            {
                lRes.Add("Vlastnost MoneyLogFile musí být nastavena.");
            }

            return lRes;
        }

        /// <summary>
        /// A lighter form of Valid that collects base messages plus the path, agenda and year
        /// checks, but not the home currency or log file. Returns true only when nothing at all was
        /// collected, so any base message also makes it false.
        /// </summary>
        public override bool IsConnected()
        {
            ValidResult lRes = base.Valid();

            if (string.IsNullOrEmpty(AppPath))
                lRes.Add("Není nastavena cesta k aplikaci Money S3.");
            if (string.IsNullOrEmpty(Agenda))
                lRes.Add("Není nastavena agenda.");
            if (string.IsNullOrEmpty(Year))
                lRes.Add("Není nastaven rok.");

            return (lRes.Count == 0);
        }
        /// <summary>
        /// PÅed samotnĂœm uloĆŸenĂ­m probÄhne z tĂ©to metody pĆipravĂĄ konfigurace na uloĆŸenĂ­m
        /// </summary>
        protected override void PrepareToSave()
        {
            // A timeout of zero or less, including the 0 of a never-set field, becomes 10 before
            // it is written, so both bindings always receive a value of at least 1.
            if (this.Timeout < 1)
                this.Timeout = 10; // ChcĂ­ se 10 vteĆin a ostatnĂ­ chybky vyĆĄumĂ­ 
            // Export and import bindings get the same value for each setting, which keeps the two
            // channels in step; the constructor later reads back only from export.
            this.Configuration.Channels.Export.Binding.Timeout = this.Timeout;
            this.Configuration.Channels.Import.Binding.Timeout = this.Timeout;
            this.Configuration.Channels.Export.Binding.Address = this.AppPath;
            this.Configuration.Channels.Import.Binding.Address = this.AppPath;
            // These parameter lookups are dereferenced without a null check on either binding.
            this.Configuration.Channels.Export.Binding.GetParameterByName("/a").Value = this.Agenda;
            this.Configuration.Channels.Import.Binding.GetParameterByName("/a").Value = this.Agenda;
            //       Money.Server.exe /r2017 / ai00
            this.Configuration.Channels.Export.Binding.GetParameterByName("/r").Value = this.Year;
            this.Configuration.Channels.Import.Binding.GetParameterByName("/r").Value = this.Year;
            this.Configuration.Channels.Export.Binding.GetParameterByName("/p").Value = this.Password;
            this.Configuration.Channels.Import.Binding.GetParameterByName("/p").Value = this.Password;
            // PÅidĂĄnĂ­ prĂĄvÄ editovanĂ©ho konektoru
            Parameter lP = this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("fi");
            // The shop parameter is created on first save with name "/f" and identifier "fi", and
            // updated in place after that, so this code adds at most one per binding. Format "00"
            // pads to two digits: ID 5 gives "i05" and ID 123 gives "i123", which the
            // constructor's TrimStart('i') turns back into 5 and 123.
            if (lP == null)
            {
                lP = new Parameter("/f", "i" + this.MoneyIShopID.ToString("00"));
                lP.Identifier = "fi";
                this.Configuration.Channels.Export.Binding.Parameters.Add(lP);
            }
            else
                lP.Value = "i" + this.MoneyIShopID.ToString("00");
            // Same create-or-update step for the import binding, looked up on its own because
            // either binding may lack the parameter independently.
            lP = this.Configuration.Channels.Import.Binding.GetParameterByIdentifier("fi");
            if (lP == null)
            {
                lP = new Parameter("/f", "i" + this.MoneyIShopID.ToString("00"));
                lP.Identifier = "fi";
                this.Configuration.Channels.Import.Binding.Parameters.Add(lP);
            }
            else
                lP.Value = "i" + this.MoneyIShopID.ToString("00");
            // This loads the agenda list again from Money and picks the one whose code equals the
            // configured agenda. When no code matches, SelectedAgenda is null and the agenda gives
            // no extended price lists.
            SelectedAgenda = (from x in GetAgends(AppPath, Password, this.Configuration.Channels.Export.Locations.DllFileLocation, this.Configuration.Channels.Export.Locations.DataLocation) where x.Code == this.Agenda select x).FirstOrDefault();
            // Extended price lists are the agenda rows whose IDs are not in the connector's own
            // price list for MoneyIShopID. Without a selected agenda the list is empty, and the
            // loop below adds nothing.
            List<DatabaseRow> lPriceListsWithoutBasics = SelectedAgenda != null ? SelectedAgenda.GetExtendedPriceListsWihoutBasic(this.MoneyIShopID) : new List<DatabaseRow>();
            // If any price-list mapping's ExternalCode equals the Code of one of those rows, the
            // import binding gets one "/fc" parameter with value "E_ZAS". An existing "/fc" is
            // neither removed nor changed here. Example: mappings coded "A" and "B" against
            // extended rows coded "B" add "/fc" once, when "B" is reached.
            foreach (Mapping lM in this.Configuration.PricelistMapping)
            {
                foreach (DatabaseRow lPLWB in lPriceListsWithoutBasics)
                {
                    if (lM.ExternalCode == lPLWB.Code)
                    {
                        if (this.Configuration.Channels.Import.Binding.GetParameterByName("/fc") == null)
                        {
                            this.Configuration.Channels.Import.Binding.Parameters.Add(new Parameter("/fc", "E_ZAS"));
                            // break leaves only the inner loop; later mappings still run but find
                            // "/fc" already present and add nothing.
                            break;
                        }
                    }
                }
            }
            this.Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value = this.MoneyLogFile;
        }

        /// <summary>
        /// Nastavi accountingYearFrom a accountingYearTo na zĂĄkladÄ parametrĆŻ a jejich hodnot v money.ini
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="agenda"></param>
        /// <param name="year"></param>
        /// <param name="accountingYearFrom"></param>
        /// <param name="accountingYearTo"></param>
        public static void SetupAccountingYearFromIniFile(string appPath, MoneyAgenda agenda, MoneyYear year, out DateTime? accountingYearFrom, out DateTime? accountingYearTo)
        {
            // Both outputs are set to null first, so callers get null for any bound the year does
            // not supply; the range comes from the given MoneyYear alone.
            accountingYearFrom = null;
            accountingYearTo = null;
            // The three argument checks throw ArgumentException in this order, so a call with all
            // three missing reports only the path.
            if (string.IsNullOrEmpty(appPath))
                throw new ArgumentException("Není nastavena cesta k aplikaci Money S3.");
            if (agenda == null)
                throw new ArgumentException("Není nastavena agenda.");
            if (year == null)
                throw new ArgumentException("Není nastaven rok.");

            // DateTime.MinValue is what an unset DateTime holds and what the JSON text "0001-01-01
            // 00:00:00" parses to, so such a bound is returned as null. Example: DateFrom
            // 2017-01-01 with DateTo MinValue gives accountingYearFrom 2017-01-01 and
            // accountingYearTo null.
            if (year.DateFrom > DateTime.MinValue)
                accountingYearFrom = year.DateFrom;

            if (year.DateTo > DateTime.MinValue)
                accountingYearTo = year.DateTo;
        }
        #region Methods of BaseSetuper

        /// <summary>
        /// Builds a MoneyAccess from the current property values rather than from the saved
        /// bindings, so unsaved edits to path, agenda, year or shop ID take effect; Password and
        /// Timeout are not passed.
        /// </summary>
        public override ExternalDataSourceAccess GetDirectAccess()
        {
            return new MoneyAccess(this.AppPath, this.Agenda, this.Year, this.MoneyIShopID);
        }
        #endregion Methods of BaseSetuper
        #endregion Public methods

        #region Methods for GetInfo
        /// <summary>
        /// True when any connector of the agenda has a Shopid equal to iMoneyID; a null agenda
        /// throws NullReferenceException.
        /// </summary>
        public static bool IsAgendaUseEshopConnector(MoneyAgenda agenda, int iMoneyID)
        {
            bool ret = agenda.MoneyEObchodConnectors.Exists(x => x.Shopid == iMoneyID);
            return ret;
        }
        /// <summary>
        /// Has the agenda any e-shop connector? iMoneyID gets the shop ID of the first one (0 when none).
        /// </summary>
        public static bool IsAgendaUseEshopConnector(MoneyAgenda agenda, out int iMoneyID)
        {
            // Takes the connector that comes first in list order: an agenda with connectors of IDs
            // 3 and 7 yields iMoneyID 3 and true.
            iMoneyID = agenda.MoneyEObchodConnectors.Count > 0 ? agenda.MoneyEObchodConnectors[0].Shopid : 0;
            return agenda.MoneyEObchodConnectors.Count > 0;
        }

        /// <summary>
        /// Queries agendas through a MonS3ReaderExecutor built from the password and the DLL and
        /// data paths. The result is copied into a new list, stored in the static Agends and
        /// returned, so the caller and every MoneySetuper share that list object until the next
        /// call replaces it.
        /// </summary>
        public static List<MoneyAgenda> GetAgends(string appPath, string password, string dllPath, string dataPath)
        {
            MonS3ReaderExecutor mExc = new MonS3ReaderExecutor(password, dllPath, dataPath);

            Agends = new List<MoneyAgenda>(mExc.GetAgends(password));

            return Agends;
        }

        /// <summary>
        /// Base of the agenda tree types, giving each a Name and a Code; agendas are looked up by
        /// Code in this file.
        /// </summary>
        public class NameAndCode
        {
            #region ReadOnly inner properties

            // Jmeno a kod ciselniku / agend / nastaveni
            private string _name;
            private string _code;
            #endregion ReadOnly inner properties

            #region Public properties

            /// <summary>
            /// Nepojmenovany ÄĂ­selnĂ­k / agenda / 
            /// </summary>
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// PrĂĄzdny ÄĂ­selnĂ­k / agenda / 
            /// </summary>
            public string Code
            {
                get
                {
                    return _code;
                }
                set
                {
                    _code = value;
                }
            }
            #endregion Public properties
        }

        /// <summary>
        /// One connector set up inside an agenda, identified by Shopid. EOPriceList holds that
        /// connector's price-list rows and feeds GetAllPriceLists, GetBasicPriceLists and
        /// GetExtendedPriceListsWihoutBasic.
        /// </summary>
        public class MoneyEObchodConnector : NameAndCode
        {
            #region Properties

            private int _shopid;
            private int _shoptype;
            private string _uncexpdatadir;
            private string _uncexppicdir;
            private string _uncimpdir;
            private string _logfile;
            private string _uncremimprep;
            private bool _zip;
            private List<DatabaseRow> _priceList;

            public int Shopid
            {
                get => _shopid;
                set => _shopid = value;
            }
            public int Shoptype
            {
                get => _shoptype;
                set => _shoptype = value;
            }
            public string Uncexpdatadir
            {
                get => _uncexpdatadir;
                set => _uncexpdatadir = value;
            }
            public string Uncexppicdir
            {
                get => _uncexppicdir;
                set => _uncexppicdir = value;
            }
            public string Uncimpdir
            {
                get => _uncimpdir;
                set => _uncimpdir = value;
            }
            public string Logfile
            {
                get => _logfile;
                set => _logfile = value;
            }
            public bool Zip
            {
                get => _zip;
                set => _zip = value;
            }
            public string Uncremimprep
            {
                get => _uncremimprep;
                set => _uncremimprep = value;
            }
            public List<DatabaseRow> EOPriceList
            {
                get => _priceList;
                set => _priceList = value;
            }

            #endregion Properties

            #region JsonObject mehotds

            /// <summary>
            /// Writes each scalar property under its own name and the price rows under "PriceList",
            /// leaving that key out when the list is empty. EOPriceList is enumerated directly, so
            /// it has to be non-null here.
            /// </summary>
            public JSONObject ToJsonObject()
            {
                JSONItemsList lRl = new JSONItemsList();

                lRl.Add("Name", Name);
                lRl.Add("Code", Code);
                lRl.Add("Shopid", Shopid);
                lRl.Add("Shoptype", Shoptype);
                lRl.Add("Uncexpdatadir", Uncexpdatadir);
                lRl.Add("Uncexppicdir", Uncexppicdir);
                lRl.Add("Uncimpdir", Uncimpdir);
                lRl.Add("Logfile", Logfile);
                lRl.Add("Uncremimprep", Uncremimprep);
                lRl.Add("Zip", Zip);

                List<JSONObject> lPriceListsObj = new List<JSONObject>();
                foreach (DatabaseRow dbr in EOPriceList)
                {
                    lPriceListsObj.Add(dbr.ToJsonObject());
                }
                if (lPriceListsObj.Count > 0)
                {
                    lRl.Add("PriceList", lPriceListsObj.ToArray());
                }

                return new JSONObject(lRl);
            }
            /// <summary>
            /// Maps one JSON object back. A null input yields a connector with default values and a
            /// null EOPriceList. Shopid and Shoptype go through Convert.ToInt32 and throw
            /// FormatException on non-numeric text; Zip is true only for "true" in any letter case.
            /// Price rows are read from the "EOPriceList" key.
            /// </summary>
            public static MoneyEObchodConnector JSONObjectToMoneyEObchodConnector(JSONObject pObj)
            {
                MoneyEObchodConnector lEOC = new MoneyEObchodConnector();
                if (pObj != null)
                {
                    lEOC.Name = pObj["Name"].ToString();
                    lEOC.Code = pObj["Code"].ToString();
                    lEOC.Shopid = Convert.ToInt32(pObj["Shopid"].ToString());
                    lEOC.Shoptype = Convert.ToInt32(pObj["Shoptype"].ToString());
                    lEOC.Uncexpdatadir = pObj["Uncexpdatadir"].ToString();
                    lEOC.Uncexppicdir = pObj["Uncexppicdir"].ToString();
                    lEOC.Uncimpdir = pObj["Uncimpdir"].ToString();
                    lEOC.Logfile = pObj["Logfile"].ToString();
                    lEOC.Uncremimprep = pObj["Uncremimprep"].ToString();
                    lEOC.Zip = pObj["Zip"].ToString().ToLower() == "true" ? true : false;

                    lEOC.EOPriceList = JSONObjectToDatabaseRowList(pObj.GetJSONObjectsArray("EOPriceList"));
                }
                return lEOC;
            }

            /// <summary>
            /// Builds the connector list used when an agenda is read from JSON. Each object is
            /// mapped inline, with price rows read from the "PriceList" key via
            /// DatabaseRow.JSONObjectsToDatabaseRowList. A null array gives an empty list, while a
            /// null element inside it throws when indexed.
            /// </summary>
            public static List<MoneyEObchodConnector> JSONObjectsToMoneyEObchodConnectorList(JSONObject[] pObjs)
            {
                List<MoneyEObchodConnector> ret = new List<MoneyEObchodConnector>();
                if (pObjs != null)
                {
                    foreach (JSONObject lObj in pObjs)
                    {
                        MoneyEObchodConnector lMEOC = new MoneyEObchodConnector();
                        lMEOC.Name = lObj["Name"].ToString();
                        lMEOC.Code = lObj["Code"].ToString();
                        lMEOC.Shopid = Convert.ToInt32(lObj["Shopid"].ToString());
                        lMEOC.Shoptype = Convert.ToInt32(lObj["Shoptype"].ToString());
                        lMEOC.Uncexpdatadir = lObj["Uncexpdatadir"].ToString();
                        lMEOC.Uncexppicdir = lObj["Uncexppicdir"].ToString();
                        lMEOC.Uncimpdir = lObj["Uncimpdir"].ToString();
                        lMEOC.Logfile = lObj["Logfile"].ToString();
                        lMEOC.Uncremimprep = lObj["Uncremimprep"].ToString();
                        lMEOC.Zip = lObj["Zip"].ToString().ToLower() == "true" ? true : false;
                        lMEOC.EOPriceList = DatabaseRow.JSONObjectsToDatabaseRowList(lObj.GetJSONObjectsArray("PriceList"));

                        ret.Add(lMEOC);
                    }
                }

                return ret;
            }

            /// <summary>
            /// Converts each object with DatabaseRow.JSONObjectToDatabaseRow and drops any that
            /// come back null; a null array gives an empty list.
            /// </summary>
            private static List<DatabaseRow> JSONObjectToDatabaseRowList(JSONObject[] pObjs)
            {
                List<DatabaseRow> lhDR = new List<DatabaseRow>();
                if (pObjs != null)
                {
                    foreach (JSONObject lObj in pObjs)
                    {
                        DatabaseRow lDR = DatabaseRow.JSONObjectToDatabaseRow(lObj);
                        if (lDR != null)
                        {
                            lhDR.Add(lDR);
                        }
                    }
                }

                return lhDR;
            }

            #endregion JsonObject mehotds
        }

        /// <summary>
        /// One accounting year of an agenda, with its currency and open period. DateFrom and DateTo
        /// stay DateTime.MinValue when never set.
        /// </summary>
        public class MoneyYear : NameAndCode
        {
            /// <summary>
            /// MÄna agendy
            /// </summary>
            private string _currency;
            /// <summary>
            /// OtevĆenĂ© pracovnĂ­ obdobĂ­ v agendÄ od
            /// </summary>
            private DateTime _dateFrom;
            /// <summary>
            /// OtevĆenĂ© pracovnĂ­ obdobĂ­ v agendÄ do
            /// </summary>
            private DateTime _dateTo;

            #region Properties

            /// <summary>
            /// MÄna roku
            /// </summary>
            public string Currency
            {
                get
                {
                    return _currency;
                }
                set
                {
                    _currency = value;
                }
            }
            /// <summary>
            /// OtevĆenĂ© pracovnĂ­ obdobĂ­ v agendÄ od
            /// </summary>
            public DateTime DateFrom
            {
                get
                {
                    return _dateFrom;
                }
                set
                {
                    _dateFrom = value;
                }
            }
            /// <summary>
            /// OtevĆenĂ© pracovnĂ­ obdobĂ­ v agendÄ do
            /// </summary>
            public DateTime DateTo
            {
                get
                {
                    return _dateTo;
                }
                set
                {
                    _dateTo = value;
                }
            }
            #endregion Properties

            #region JsonObject mehotds

            /// <summary>
            /// Dates are written with the "yyyy-MM-dd HH:mm:ss" pattern that JSONObjectToMoneyYear
            /// parses, so milliseconds are lost: 2017-12-31 23:59:59.500 comes back as 2017-12-31
            /// 23:59:59.
            /// </summary>
            public JSONObject ToJsonObject()
            {
                JSONItemsList lRl = new JSONItemsList();

                lRl.Add("Name", Name);
                lRl.Add("Code", Code);
                lRl.Add("Currency", Currency);
                lRl.Add("DateFrom", DateFrom.ToString("yyyy-MM-dd HH:mm:ss"));
                lRl.Add("DateTo", DateTo.ToString("yyyy-MM-dd HH:mm:ss"));

                return new JSONObject(lRl);
            }

            /// <summary>
            /// A null array gives an empty list. A null element becomes a MoneyYear with default
            /// values, because JSONObjectToMoneyYear returns a new object for null input.
            /// </summary>
            public static List<MoneyYear> JSONObjectsToMoneyYearList(JSONObject[] pObjs)
            {
                List<MoneyYear> ret = new List<MoneyYear>();
                if (pObjs != null)
                {
                    foreach (JSONObject lObj in pObjs)
                    {
                        MoneyYear lMY = JSONObjectToMoneyYear(lObj);
                        if (lMY != null)
                        {
                            ret.Add(lMY);
                        }
                    }
                }

                return ret;
            }
            /// <summary>
            /// Only Currency tolerates a null entry, which becomes an empty string; the other keys
            /// are read with ToString directly. ParseExact uses the invariant culture and throws
            /// FormatException when a date does not match the pattern exactly, so "2017-01-01"
            /// without a time fails.
            /// </summary>
            public static MoneyYear JSONObjectToMoneyYear(JSONObject pObj)
            {
                MoneyYear lMY = new MoneyYear();
                if (pObj != null)
                {
                    lMY.Name = pObj["Name"].ToString();
                    lMY.Code = pObj["Code"].ToString();
                    lMY.Currency = pObj["Currency"] == null ? "" : pObj["Currency"].ToString();
                    lMY.DateTo = DateTime.ParseExact(pObj["DateTo"].ToString(), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    lMY.DateFrom = DateTime.ParseExact(pObj["DateFrom"].ToString(), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                return lMY;
            }

            #endregion JsonObject mehotds
        }

        /// <summary>
        /// An agenda as returned by MonS3ReaderExecutor: its years, connectors, price lists and
        /// storerooms. The price-list helpers below compare connector rows with the agenda's
        /// PriceList by ID.
        /// </summary>
        public class MoneyAgenda : NameAndCode
        {
            // PÄs letopoÄtĂ­ agendy
            private List<MoneyYear> _years;

            private List<string> _errorMesagess;
            private List<MoneyEObchodConnector> _moneyEObchodConnectors;
            private List<DatabaseRow> _priceList;
            private List<DatabaseRow> _storeroomList;



            /// <summary>
            /// Every list starts empty rather than null, so the helpers and ToJsonObject can
            /// enumerate a fresh agenda; the JSON reader replaces them with converted lists.
            /// </summary>
            public MoneyAgenda()
            {
                Years = new List<MoneyYear>();
                ErrorMesagess = new List<string>();
                MoneyEObchodConnectors = new List<MoneyEObchodConnector>();
                PriceList = new List<DatabaseRow>();
                StoreroomList = new List<DatabaseRow>();
            }

            #region Properties

            /// <summary>
            /// PÄs letopoÄtĂ­ agendy
            /// </summary>
            public List<MoneyYear> Years { get => _years; set => _years = value; }
            /// <summary>
            /// Error messages returned by MoneyS3 for edit functionality.
            /// </summary>
            public List<string> ErrorMesagess { get => _errorMesagess; set => _errorMesagess = value; }

            /// <summary>
            /// Connectors are matched by Shopid in every price-list helper, and
            /// IsAgendaUseEshopConnector tests this same list.
            /// </summary>
            public List<MoneyEObchodConnector> MoneyEObchodConnectors { get => _moneyEObchodConnectors; set => _moneyEObchodConnectors = value; }
            /// <summary>
            /// CenĂ­ky
            /// </summary>
            public List<DatabaseRow> PriceList { get => _priceList; set => _priceList = value; }
            /// <summary>
            /// SklepnĂ­ky
            /// </summary>
            public List<DatabaseRow> StoreroomList { get => _storeroomList; set => _storeroomList = value; }

            #endregion Properties

            /// <summary>
            /// ZĂ­skĂĄ vĆĄechny seznamy cen agendy. Pokud se jedĂĄ o cenĂ­k s vĂ­ce zprĂĄvami, jsou rozdĂ­lenĂ© jeden cenĂ­k = jeden druh zobrazenĂ­ ceny na ecommerce. 
            /// Jiny konektor = jiny cenik, ale pokud je stejny ciselnik u 2 cenĂ­ku, 
            /// tak se z Money stahne dvakrĂĄt. KvĆŻli tomu je potĆeba zjiĆĄĆovat i nezĂĄkladnĂ­ ciselnĂ­ky 
            /// nastavenĂ© v konektorech.
            /// </summary>
            /// <param name="pShopID">ID konektoru</param>
            /// <returns>VĆĄechny seznamy cen agendy.</returns>
            public List<DatabaseRow> GetAllPriceLists(int pShopID)
            {
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                // Rows of the connector for pShopID come first, then the agenda's own PriceList.
                // Both are shaped the same way and deduplicated by the resulting ID, so the first
                // occurrence wins. Without a matching connector only the agenda rows are used.
                MoneyEObchodConnector lMEOC = MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == pShopID);
                if (lMEOC != null && !lMEOC.Equals(null))
                {
                    foreach (DatabaseRow dbr in lMEOC.EOPriceList)
                    {
                        // Rows whose ID contains "Základní" or "Základná" (case-sensitive) are cut
                        // to the first space-separated token of both ID and Code. Example: ID "A1
                        // Základní" with Code "C1 extra" gives the row ("A1", "C1"), while an ID
                        // that starts with the marker word keeps only that word.
                        if (dbr.ID.Contains("Základní") || dbr.ID.Contains("Základná"))
                        {
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID.Split(' ')[0], dbr.Code.Split(' ')[0]);
                            if (!lPriceListIDs.ContainsKey(lTemp.ID))
                            {
                                lPriceListIDs.Add(lTemp.ID, lTemp.Code);
                                ret.Add(lTemp);
                            }
                        }
                        else
                        {
                            // Other rows are copied into new DatabaseRow objects with unchanged ID
                            // and Code, so the returned rows are never the source instances.
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID, dbr.Code);
                            if (!lPriceListIDs.ContainsKey(dbr.ID))
                            {
                                lPriceListIDs.Add(dbr.ID, dbr.Code);
                                ret.Add(lTemp);
                            }
                        }
                    }
                }
                // A marked agenda row whose cut ID already came from the connector is skipped, so
                // "A1 Základní" in both lists yields a single "A1" row.
                foreach (DatabaseRow dbr in PriceList)
                {
                    if (dbr.ID.Contains("Základní") || dbr.ID.Contains("Základná"))
                    {
                        DatabaseRow lTemp = new DatabaseRow(dbr.ID.Split(' ')[0], dbr.Code.Split(' ')[0]);
                        if (!lPriceListIDs.ContainsKey(lTemp.ID))
                        {
                            lPriceListIDs.Add(lTemp.ID, lTemp.Code);
                            ret.Add(lTemp);
                        }
                    }
                    else
                    {
                        DatabaseRow lTemp = new DatabaseRow(dbr.ID, dbr.Code);
                        if (!lPriceListIDs.ContainsKey(dbr.ID))
                        {
                            lPriceListIDs.Add(dbr.ID, dbr.Code);
                            ret.Add(lTemp);
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// Returns only the connector's rows, shaped and deduplicated as in GetAllPriceLists;
            /// rows without the marker words are included unchanged. An unknown shop ID gives an
            /// empty list.
            /// </summary>
            public List<DatabaseRow> GetBasicPriceLists(int pShopID)
            {
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                MoneyEObchodConnector lMEOC = MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == pShopID);
                if (lMEOC != null && !lMEOC.Equals(null))
                {
                    foreach (DatabaseRow dbr in lMEOC.EOPriceList)
                    {
                        if (dbr.ID.Contains("Základní") || dbr.ID.Contains("Základná"))
                        {
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID.Split(' ')[0], dbr.Code.Split(' ')[0]);
                            if (!lPriceListIDs.ContainsKey(lTemp.ID))
                            {
                                lPriceListIDs.Add(lTemp.ID, lTemp.Code);
                                ret.Add(lTemp);
                            }
                        }
                        else
                        {
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID, dbr.Code);
                            if (!lPriceListIDs.ContainsKey(dbr.ID))
                            {
                                lPriceListIDs.Add(dbr.ID, dbr.Code);
                                ret.Add(lTemp);
                            }
                        }
                    }
                }
                return ret;
            }
            /// <summary>
            /// Same shaping as the single-argument overload, but on an agenda loaded fresh by code
            /// instead of this instance. As a side effect it replaces the static Agends.
            /// </summary>
            public List<DatabaseRow> GetBasicPriceLists(string pAgendaCode, int pShopID, string appPath, string password, string dllPath, string dataPath)
            {
                // This loads the agendas again from Money on every call. When no agenda has the
                // given code, no connector is found and the result is empty.
                MoneyEObchodConnector lMEOC = (from x in MoneySetuper.GetAgends(appPath, password, dllPath, dataPath) where x.Code == pAgendaCode select x).FirstOrDefault()?.MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == pShopID);
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                if (lMEOC != null && !lMEOC.Equals(null))
                {
                    foreach (DatabaseRow dbr in lMEOC.EOPriceList)
                    {
                        if (dbr.ID.Contains("Základní") || dbr.ID.Contains("Základná"))
                        {
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID.Split(' ')[0], dbr.Code.Split(' ')[0]);
                            if (!lPriceListIDs.ContainsKey(lTemp.ID))
                            {
                                lPriceListIDs.Add(lTemp.ID, lTemp.Code);
                                ret.Add(lTemp);
                            }
                        }
                        else
                        {
                            DatabaseRow lTemp = new DatabaseRow(dbr.ID, dbr.Code);
                            if (!lPriceListIDs.ContainsKey(dbr.ID))
                            {
                                lPriceListIDs.Add(dbr.ID, dbr.Code);
                                ret.Add(lTemp);
                            }
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// Deduplicates the agenda's PriceList by ID, keeping the first row and returning the
            /// original DatabaseRow instances rather than copies; connectors are not consulted.
            /// Example: IDs A, B, A give rows A and B.
            /// </summary>
            public List<DatabaseRow> GetExtendedPriceLists()
            {
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                foreach (DatabaseRow dbr in this.PriceList)
                {
                    if (!lPriceListIDs.ContainsKey(dbr.ID))
                    {
                        lPriceListIDs.Add(dbr.ID, dbr.Code);
                        ret.Add(dbr);
                    }
                }
                return ret;
            }

            /// <summary>
            /// ZĂ­skĂĄ vĆĄechny seznamy cen agendy. Pokud se jedĂĄ o cenĂ­k s vĂ­ce zprĂĄvami, jsou rozdĂ­lenĂ© jeden cenĂ­k = jeden druh zobrazenĂ­ ceny na ecommerce. 
            /// Jiny konektor = jiny cenik, ale pokud je stejny ciselnik u 2 cenĂ­ku, 
            /// tak se z Money stahne dvakrĂĄt. KvĆŻli tomu je potĆeba zjiĆĄĆovat i nezĂĄkladnĂ­ ciselnĂ­ky 
            /// nastavenĂ© v konektorech.
            /// </summary>
            /// <param name="pShopID">ID konektoru</param>
            /// <returns>VĆĄechny seznamy cen agendy.</returns>
            public List<DatabaseRow> GetExtendedPriceListsWihoutBasic(int pShopID)
            {
                // Collects the raw IDs of the connector's rows, then returns each agenda row whose
                // ID is not among them. IDs are compared as stored, without the first-token cut,
                // and agenda duplicates are kept: connector IDs {A, B} and agenda IDs {A, C, C}
                // give C, C. Without a matching connector every agenda row is returned.
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                MoneyEObchodConnector lMEOC = MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == pShopID);
                if (lMEOC != null && !lMEOC.Equals(null))
                {
                    foreach (DatabaseRow dbr in lMEOC.EOPriceList)
                    {
                        if (!lPriceListIDs.ContainsKey(dbr.ID))
                            lPriceListIDs.Add(dbr.ID, dbr.Code);
                    }
                }
                foreach (DatabaseRow dbr in this.PriceList)
                {
                    if (!lPriceListIDs.ContainsKey(dbr.ID))
                        ret.Add(dbr);
                }
                return ret;
            }
            /// <summary>
            /// Works on an agenda fetched again by code and on that agenda's PriceList rather than
            /// this instance's; the selection rules match the single-argument overload.
            /// </summary>
            public List<DatabaseRow> GetExtendedPriceListsWihoutBasic(string pAgendaCode, int pShopID, string appPath, string password, string dllPath, string dataPath)
            {
                // This loads the agendas again from Money. A missing agenda code leaves lSA null
                // and gives an empty result.
                MoneyAgenda lSA = (from x in MoneySetuper.GetAgends(appPath, password, dllPath, dataPath) where x.Code == pAgendaCode select x).FirstOrDefault();
                if (lSA == null)
                    return new List<DatabaseRow>();
                MoneyEObchodConnector lMEOC = lSA.MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == pShopID);
                List<DatabaseRow> ret = new List<DatabaseRow>();
                Dictionary<string, string> lPriceListIDs = new Dictionary<string, string>();
                if (lMEOC != null && !lMEOC.Equals(null))
                {
                    foreach (DatabaseRow dbr in lMEOC.EOPriceList)
                    {
                        if (!lPriceListIDs.ContainsKey(dbr.ID))
                            lPriceListIDs.Add(dbr.ID, dbr.Code);
                    }
                }
                foreach (DatabaseRow dbr in lSA.PriceList)
                {
                    if (!lPriceListIDs.ContainsKey(dbr.ID))
                        ret.Add(dbr);
                }
                return ret;
            }

            #region JsonObject mehotds

            /// <summary>
            /// Writes Name and Code, then Years, MoneyEObchodConnectors, PriceList and
            /// StoreroomList as arrays of nested objects, leaving out any key whose list is empty.
            /// JSONObjectToMoneyAgenda reads these same keys.
            /// </summary>
            public JSONObject ToJsonObject()
            {
                JSONItemsList lRl = new JSONItemsList();

                lRl.Add("Name", Name);
                lRl.Add("Code", Code);

                List<JSONObject> lYearObjs = new List<JSONObject>();

                foreach (MoneyYear my in Years)
                {
                    lYearObjs.Add(my.ToJsonObject());
                }

                if (lYearObjs.Count > 0)
                    lRl.Add("Years", lYearObjs.ToArray());

                List<JSONObject> lEOObjs = new List<JSONObject>();

                foreach (MoneyEObchodConnector my in MoneyEObchodConnectors)
                {
                    lEOObjs.Add(my.ToJsonObject());
                }
                if (lEOObjs.Count > 0)
                    lRl.Add("MoneyEObchodConnectors", lEOObjs.ToArray());

                List<JSONObject> lPriceListsObj = new List<JSONObject>();
                foreach (DatabaseRow dbr in PriceList)
                {
                    lPriceListsObj.Add(dbr.ToJsonObject());
                }
                if (lPriceListsObj.Count > 0)
                {
                    lRl.Add("PriceList", lPriceListsObj.ToArray());
                }

                List<JSONObject> lStoreroomListsObj = new List<JSONObject>();
                foreach (DatabaseRow dbr in StoreroomList)
                {
                    lStoreroomListsObj.Add(dbr.ToJsonObject());
                }
                if (lStoreroomListsObj.Count > 0)
                {
                    lRl.Add("StoreroomList", lStoreroomListsObj.ToArray());
                }


                return new JSONObject(lRl);
            }

            /// <summary>
            /// A null array gives an empty list, and a null element becomes an empty MoneyAgenda,
            /// because JSONObjectToMoneyAgenda returns a new agenda for null input.
            /// </summary>
            public static List<MoneyAgenda> JSONObjectsToMoneyAgendaList(JSONObject[] pObjs)
            {
                List<MoneyAgenda> ret = new List<MoneyAgenda>();
                if (pObjs != null)
                {
                    foreach (JSONObject lObj in pObjs)
                    {
                        MoneyAgenda lMY = JSONObjectToMoneyAgenda(lObj);
                        if (lMY != null)
                        {
                            ret.Add(lMY);
                        }
                    }
                }

                return ret;
            }
            /// <summary>
            /// Each "%2C" in Name is turned back into a comma, while ToJsonObject writes Name
            /// without that encoding. Price lists and storerooms go through
            /// DatabaseRow.JSONObjectsToDatabaseRowList; years and connectors go through the nested
            /// class readers, which return an empty list for a null array.
            /// </summary>
            public static MoneyAgenda JSONObjectToMoneyAgenda(JSONObject pObj)
            {
                MoneyAgenda lMY = new MoneyAgenda();
                if (pObj != null)
                {
                    lMY.Name = pObj["Name"].ToString().Replace("%2C", ",");
                    lMY.Code = pObj["Code"].ToString();
                    lMY.PriceList = DatabaseRow.JSONObjectsToDatabaseRowList(pObj.GetJSONObjectsArray("PriceList"));
                    lMY.Years = MoneyYear.JSONObjectsToMoneyYearList(pObj.GetJSONObjectsArray("Years"));
                    lMY.MoneyEObchodConnectors = MoneyEObchodConnector.JSONObjectsToMoneyEObchodConnectorList(pObj.GetJSONObjectsArray("MoneyEObchodConnectors"));
                    lMY.StoreroomList = DatabaseRow.JSONObjectsToDatabaseRowList(pObj.GetJSONObjectsArray("StoreroomList"));
                }
                return lMY;
            }

            #endregion JsonObject mehotds
        }
        #endregion Methods for GetInfo
    }
}
