/*
 * Holds the MoneySx connector settings for editing. The constructor loads the server, instance,
 * login, database, eShop and export-schema values, plus the SQL access list, from the Export
 * channel binding, and it fetches the preference wrapper from the configuration. Properties change
 * these values in memory only. PrepareToSave writes them back to both the Export and the Import
 * binding, while loading reads only Export. Valid checks the required values, probes the database
 * and checks each preference key whose Use flag is on; IsConnected runs only the local
 * required-field checks. GetDirectAccess and the probe use the current in-memory values.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.MoneySxConnectors.Utils;


namespace Quaretix.InShop.MoneySxConnectors
{
    /// <summary>
    /// Obsluha konfigurace Konektoru MoneySx
    /// </summary>
    public class MoneySxSetuper : BaseSetuper
    {

        #region Private variables

        /// <summary>
        /// Loaded once in the constructor; Valid reads its Use flags and keys through
        /// PreferenceWraper.
        /// </summary>
        private MoneySxPreferenceWraper _preferenceWraper;  
        private string _SQLCompanyName;
        private string _serverName;
        private string _instanceName;
        private bool _isLocal = false;
        /// <summary>
        /// Stored as text in both bindings and converted to bool when the setuper is loaded.
        /// </summary>
        private bool _isSQLAuthorization;
        private string _SQLID;
        private string _SQLPassword;
        private string _SQLDB;
        /// <summary>
        /// Kept as a string; Valid and IsConnected test it only for emptiness.
        /// </summary>
        private string _eShopGUID;
        private string _eShopName;
        private string _ExportUserID;
        private string _ExportSchemaKodCustommer;
        private string _ExportSchemaKodOrder;

        /// <summary>
        /// Access rows read from the Export binding; SQLAccessCommands wraps this same list each
        /// time it is read.
        /// </summary>
        private List<SQLAccess> _SQLAccess;

        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="configurationPath"></param>
        public MoneySxSetuper(string configurationPath) : base(configurationPath)
        {
            // Every value is read from the Export binding only, and the Import binding receives
            // copies in PrepareToSave. The binding's Address holds the company name, and every
            // other value comes from a named parameter.
            SQLCompanyName = ((BaseBinding)base.Configuration.Channels.Export.Binding).Address;
            SQLServerName = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLServerName").Value;
            SQLInstanceName = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLInstanceName").Value;
            // PrepareToSave writes the boolean flags as text with ToString, giving "True" or
            // "False". Convert.ToBoolean turns a null string into false and throws FormatException
            // on any other unrecognised text.
            SQLLocalAtribute = Convert.ToBoolean(((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLLocalAtribute").Value);
            SQLAuthorization = Convert.ToBoolean(((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLAuthorization").Value);
            SQLID = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLID").Value;
            SQLPassword = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLPassword").Value;
            SQLDB = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLDB").Value;
            eShopGUID = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("eShopGUID").Value;
            eShopName = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("eShopName").Value;
            ExportUserID = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportUserID").Value;
            ExportSchemaKodCustommer = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportSchemaKodCustommer").Value;
            ExportSchemaKodOrder = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportSchemaKodOrder").Value;

            _SQLAccess = ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByType<SQLAccess>();

            // Valid dereferences this wrapper, so the configuration must supply one before
            // validation runs.
            _preferenceWraper = Configuration.GetPreferenceWraper<MoneySxPreferenceWraper>();
        }

        #endregion

        #region Properties

        public string SQLCompanyName
        {
            get => _SQLCompanyName;
            set => _SQLCompanyName = value;
        }

        public string SQLServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
            }
        }

        public string SQLInstanceName
        {
            get
            {
                return _instanceName;
            }
            set
            {
                _instanceName = value;
            }
        }

        /// <summary>
        /// Used by both the validation probe and GetDirectAccess. For example, server "srv" with
        /// instance "SQLEXPRESS" gives "srv\SQLEXPRESS", and server "srv" with an empty instance
        /// gives "srv".
        /// </summary>
        public string SQLFullName
        {
            get
            {
                // Joins server and instance with a backslash, as SQL Server expects for a named
                // instance. With an empty instance name this gives the bare server name.
                return String.IsNullOrEmpty(_instanceName) ? _serverName : _serverName + @"\" + _instanceName;
            }
        }

        public bool SQLLocalAtribute
        {
            get => _isLocal;
            set => _isLocal = value;
        }

        /// <summary>
        /// True means a SQL login with SQLID and SQLPassword, and only then do Valid and
        /// IsConnected require those two values. The database calls receive the negated value as
        /// their authentication flag.
        /// </summary>
        public bool SQLAuthorization
        {
            get
            {
                return _isSQLAuthorization;
            }
            set
            {
                _isSQLAuthorization = value;
            }
        }

        public string SQLID
        {
            get
            {
                return _SQLID;
            }
            set
            {
                _SQLID = value;
            }
        }

        public string SQLPassword
        {
            get
            {
                return _SQLPassword;
            }
            set
            {
                _SQLPassword = value;
            }
        }

        public string SQLDB
        {
            get
            {
                return _SQLDB;
            }
            set
            {
                _SQLDB = value;
            }
        }

        public string eShopGUID
        {
            get
            {
                return _eShopGUID;
            }
            set
            {
                _eShopGUID = value;
            }
        }

        public string eShopName
        {
            get
            {
                return _eShopName;
            }
            set
            {
                _eShopName = value;
            }
        }

        public string ExportUserID
        {
            get
            {
                return _ExportUserID;
            }
            set
            {
                _ExportUserID = value;
            }
        }

        public string ExportSchemaKodCustommer
        {
            get
            {
                return _ExportSchemaKodCustommer;
            }
            set
            {
                _ExportSchemaKodCustommer = value;
            }
        }

        public string ExportSchemaKodOrder
        {
            get
            {
                return _ExportSchemaKodOrder;
            }
            set
            {
                _ExportSchemaKodOrder = value;
            }
        }

        public MoneySxPreferenceWraper PreferenceWraper => _preferenceWraper;

        /// <summary>
        /// A new command wrapper is built on every read, always over the current _SQLAccess list.
        /// </summary>
        public MoneySxSQLAccessCommands SQLAccessCommands
        {
            get
            {
                return new MoneySxSQLAccessCommands(_SQLAccess);
            }

        }

        /// <summary>
        /// The value is stored as LogFile-type metadata on the Export binding, not in a field, so it is
        /// read and written straight from the configuration on each access.
        /// </summary>
        public string MoneyLogFile
        {
            get
            {
                return ((BaseBinding)Configuration.Channels.Export.Binding).GetMetadata(MetadataTypes.LogFile).Value;
            }
            set
            {
                ((BaseBinding)Configuration.Channels.Export.Binding).GetMetadata(MetadataTypes.LogFile).Value = value;
            }
        }
        #endregion

        #region Public Method


        /// <summary>
        /// Validuje žzda jsou všechny povinné parametry nastaveny a provede test přístupu k databázi MoneySx
        /// </summary>
        /// <returns></returns>
        public override ValidResult Valid()
        {
            // Messages are appended to the base result instead of returning early, so one call
            // reports every failing setting together.
            ValidResult vres = base.Valid();

            if (string.IsNullOrEmpty(SQLServerName))
                vres.Add("Není nastaven SQLServerName k DB Money Sx.");

            // Login name and password are required only for SQL authentication; with integrated
            // security, empty values pass.
            if (SQLAuthorization)
            {
                if (string.IsNullOrEmpty(SQLID))
                    vres.Add("Není nastaveno přihlašovací jméno k DB Money Sx.");

                if (string.IsNullOrEmpty(SQLPassword))
                    vres.Add("Není nastaveno heslo k DB Money Sx.");
            }

            if (string.IsNullOrEmpty(SQLDB))
                vres.Add("Není nastaveno jméno DB k Money Sx.");


            string message = string.Empty;
            // The database probe runs even when earlier checks failed, so a missing server or
            // database name can produce both a "not set" message and a connection-failure message.
            // The arguments follow the provider's order: database, full server name, negated
            // SQLAuthorization, password, then login.
            if (!MoneySxAccess.DBIsMoneySx(SQLDB, SQLFullName, !SQLAuthorization, SQLPassword, SQLID, out message))
            {
                // Both messages mask the password as *** and append the probe's error text only
                // when it returned one.
                if (!string.IsNullOrEmpty(message))
                    vres.Add(string.Format("Nelze se připojit k DB MoneySx(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}). Nastala chyba: {5}", SQLDB, SQLFullName, SQLAuthorization, "***", SQLID, message));
                else
                    vres.Add(string.Format("Nelze se připojit k DB MoneySx(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}).", SQLDB, SQLFullName, SQLAuthorization, "***", SQLID));
            }



            // Only the presence of the eShop GUID is checked here, not its format, unlike
            // ExportUserID below.
            if (string.IsNullOrEmpty(eShopGUID))
                vres.Add("Není nastaven eShop pro datovou výměnu v DB Money Sx.");

            // The export user ID must be present and must parse as a GUID. For example,
            // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" passes, while "admin" adds the not-a-GUID
            // message.
            if (string.IsNullOrEmpty(ExportUserID))
                vres.Add("Není nastaveno ID uživatele Money Sx pod jehož účtem bude probíhat datová výměna.");
            else
            {
                Guid outValue;
                if (!Guid.TryParse(ExportUserID, out outValue))
                    vres.Add("ID uživatele Money Sx není GUID.");
            }

            // Both import schema codes are checked only for presence; their values are not
            // compared against the database.
            if (string.IsNullOrEmpty(ExportSchemaKodCustommer))
                vres.Add("Není nastaven kód importního schematu Money Sx podle ktereho má Money validovat vstupni xml zákazníků.");

            if (string.IsNullOrEmpty(ExportSchemaKodOrder))
                vres.Add("Není nastaven kód importního schematu Money Sx podle ktereho má Money validovat vstupni xml objednávek.");

            // ImportLocations comes from the base class, and an empty database source folder fails
            // validation.
            if (string.IsNullOrEmpty(ImportLocations.SourceFileLocationFromDB))
                vres.Add("Není nastaven dočasný adresář pro odkládání importovaných souborů z DB Money Sx.");

            // Each preference key is required only when its Use flag is on; with the flag off, an
            // empty key is accepted without a message.
            if (PreferenceWraper.UseKatKeyRoot)
                if (string.IsNullOrEmpty(PreferenceWraper.KatKeyRoot))
                    vres.Add("Není definován klíč hlavní kategorie Money pro přenos kategorií z DB Money Sx.");

            if (PreferenceWraper.UseProductKeyElectornic)
                if (string.IsNullOrEmpty(PreferenceWraper.ProductKeyElectornic))
                    vres.Add("Není definován produktový klíč pro elektronické zboží z DB Money Sx.");

            if (PreferenceWraper.UseProductKeyService)
                if (string.IsNullOrEmpty(PreferenceWraper.ProductKeyService))
                    vres.Add("Není definován produktový klíč pro službu zboží z DB Money Sx.");

            if (PreferenceWraper.UseProductKeySeconhand)
                if (string.IsNullOrEmpty(PreferenceWraper.ProductKeySeconhand))
                    vres.Add("Není definován produktový klíč pro použité zboží z DB Money Sx.");

            if (PreferenceWraper.UseProductKeyReconditioned)
                if (string.IsNullOrEmpty(PreferenceWraper.ProductKeyReconditioned))
                    vres.Add("Není definován produktový klíč pro opravené zboží z DB Money Sx.");

            if (PreferenceWraper.UseProductKeyDamaged)
                if (string.IsNullOrEmpty(PreferenceWraper.ProductKeyDamaged))
                    vres.Add("Není definován produktový klíč pro poškozené zboží z DB Money Sx.");

            if (PreferenceWraper.UseMapSizeToPropertyHeight)
                if (string.IsNullOrEmpty(PreferenceWraper.MapSizeToPropertyHeight))
                    vres.Add("Není definována vlastnost do které se bude přenášet rozměr výška.");

            if (PreferenceWraper.UseMapSizeToPropertyWidth)
                if (string.IsNullOrEmpty(PreferenceWraper.MapSizeToPropertyWidth))
                    vres.Add("Není definována vlastnost do které se bude přenášet rozměr šířka.");

            if (PreferenceWraper.UseMapSizeToPropertyLength)
                if (string.IsNullOrEmpty(PreferenceWraper.MapSizeToPropertyLength))
                    vres.Add("Není definována vlastnost do které se bude přenášet rozměr délka.");

            if (PreferenceWraper.UseMapSizeToPropertyWeight)
                if (string.IsNullOrEmpty(PreferenceWraper.MapSizeToPropertyWeight))
                    vres.Add("Není definována vlastnost do které se bude přenášet váha.");

            if (PreferenceWraper.UseAdrKeyCustomer)
                if (string.IsNullOrEmpty(PreferenceWraper.AdrKeyCustomer))
                    vres.Add("Není definována hodnota adresního klíče identifikující zákazníka v DB Money Sx.");

            if (PreferenceWraper.UseAdrKeySendNews)
                if (string.IsNullOrEmpty(PreferenceWraper.AdrKeySendNews))
                    vres.Add("Není definována hodnota adresního klíče příznaku přenášet novinky u zákazníka v DB Money Sx.");

            // Exporting unregistered customers requires a customer group. Only when the group is
            // set is the wrapper asked whether the customer group view exists, so at most one of
            // the two messages is added.
            if(PreferenceWraper.ExportNotRegCustomerToES)
            {
                if (String.IsNullOrEmpty(PreferenceWraper.CustomerGroup))
                    vres.Add("Není definována skupina pro export neregistorvaných zákazníků do Money.");
                else if(!String.IsNullOrEmpty(PreferenceWraper.CustomerGroup) && !PreferenceWraper.IsCustomerGroupViewIncluded)
                    vres.Add("V databázi Money není dostupný pohled [CSW_EObchod_Zakaznik_Skupina].");
            }

            return vres;
        }

        /// <summary>
        /// Despite the name, no connection is opened here. It repeats Valid's local required-field
        /// checks for server, login, database and eShop, skips base.Valid and the database probe,
        /// and returns true when none of them failed.
        /// </summary>
        public override bool IsConnected ()
        {
            ValidResult vres = new ValidResult();

            // These checks use the same conditions and wording as in Valid, so a configuration
            // that fails here also fails Valid.
            if (string.IsNullOrEmpty(SQLServerName))
                vres.Add("Není nastaven SQLServerName k DB Money Sx.");

            if (SQLAuthorization)
            {
                if (string.IsNullOrEmpty(SQLID))
                    vres.Add("Není nastaveno přihlašovací jméno k DB Money Sx.");

                if (string.IsNullOrEmpty(SQLPassword))
                    vres.Add("Není nastaveno heslo k DB Money Sx.");
            }

            if (string.IsNullOrEmpty(SQLDB))
                vres.Add("Není nastaveno jméno DB k Money Sx.");
            
            // eShopGUID counts toward the result here even though no database call uses it in this
            // method.
            if (string.IsNullOrEmpty(eShopGUID))
                vres.Add("Není nastaven eShop pro datovou výměnu v DB Money Sx.");

            // The ValidResult only counts failures here, and its messages are dropped once the
            // count is read.
            return vres.Count == 0;
        }

        /// <summary>
        /// Připraví parametry k uložení
        /// </summary>
        protected override void PrepareToSave()
        {
            ((BaseBinding)base.Configuration.Channels.Export.Binding).Address = this.SQLCompanyName;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).Address = this.SQLCompanyName;


            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLServerName").Value = SQLServerName;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLServerName").Value = SQLServerName;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLInstanceName").Value = SQLInstanceName;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLInstanceName").Value = SQLInstanceName;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLLocalAtribute").Value = SQLLocalAtribute.ToString();
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLLocalAtribute").Value = SQLLocalAtribute.ToString();

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLAuthorization").Value = SQLAuthorization.ToString();
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLAuthorization").Value = SQLAuthorization.ToString();

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLID").Value = SQLID;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLID").Value = SQLID;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLPassword").Value = SQLPassword;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLPassword").Value = SQLPassword;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("SQLDB").Value = SQLDB;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("SQLDB").Value = SQLDB;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("eShopGUID").Value = eShopGUID;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("eShopGUID").Value = eShopGUID;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("eShopName").Value = eShopName;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("eShopName").Value = eShopName;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportUserID").Value = ExportUserID;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("ExportUserID").Value = ExportUserID;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportSchemaKodCustommer").Value = ExportSchemaKodCustommer;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("ExportSchemaKodCustommer").Value = ExportSchemaKodCustommer;

            ((BaseBinding)base.Configuration.Channels.Export.Binding).GetParameterByName("ExportSchemaKodOrder").Value = ExportSchemaKodOrder;
            ((BaseBinding)base.Configuration.Channels.Import.Binding).GetParameterByName("ExportSchemaKodOrder").Value = ExportSchemaKodOrder;
        }

        /// <summary>
        /// Each call returns a new MoneySxAccess built from the current property values, so edits
        /// take effect before they are saved.
        /// </summary>
        public override ExternalDataSourceAccess GetDirectAccess()
        {
            return new MoneySxAccess(this.SQLDB, this.SQLFullName, !this.SQLAuthorization, this.SQLPassword, this.SQLID);
        }

        #endregion
    }
}
