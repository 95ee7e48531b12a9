/*
 * Holds the Money S5 connection settings while a user edits them: the constructor copies each
 * value out of the configuration into fields, the properties expose them for editing, and
 * PrepareToSave copies them back into the bindings. Valid and IsConnected check the same required
 * fields, but only Valid also runs a live check against the database through MoneyS5Access and
 * requires an import temp folder. GetDirectAccess and the check in Valid build their access from
 * the same SQLDB, SQLFullName, negated SQLAuthorization, password and login, so both see the same
 * target.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.MoneyS5Connectors.Utils;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Setup model for the connector settings. Values are read from the Export binding only and
    /// written to both the Export and Import bindings on save.
    /// </summary>
    public class MoneyS5Setuper : BaseSetuper
    {
        /// <summary>
        /// Fetched once from the configuration in the constructor and exposed read-only; no setter
        /// replaces it.
        /// </summary>
        private MoneyS5PreferenceWraper _preferenceWraper;

        /// <summary>
        /// Kept in the binding's Address rather than in a named parameter, both when loaded and
        /// when saved.
        /// </summary>
        private string _SQLCompanyName;

        private string _serverName;
        private string _instanceName;
        private bool _isLocal;
        /// <summary>
        /// True selects a SQL Server login; Windows authentication is the false case, which is why
        /// calls below pass !SQLAuthorization as the Windows flag.
        /// </summary>
        private bool _isSQLAuthorization;
        private string _SQLID;
        private string _SQLPassword;
        private string _SQLDB;
        private string _eShopGUID;
        private string _eShopName;

        /// <summary>
        /// Loaded from the Export binding by parameter type; PrepareToSave does not write it back,
        /// so it is only read through SQLAccessCommands.
        /// </summary>
        private List<SQLAccess> _SQLAccess;

        public MoneyS5Setuper(string configurationPath)
            : base(configurationPath)
        {
            SQLCompanyName = base.Configuration.Channels.Export.Binding.Address;
            // Each named parameter is looked up on the Export binding alone; a value that exists
            // only on the Import binding is not seen here.
            SQLServerName = base.Configuration.Channels.Export.Binding.GetParameterByName("SQLServerName").Value;
            SQLInstanceName = base.Configuration.Channels.Export.Binding.GetParameterByName("SQLInstanceName").Value;
            // Convert.ToBoolean throws on text other than "True" or "False"; a null value gives
            // false.
            SQLLocalAtribute = Convert.ToBoolean(base.Configuration.Channels.Export.Binding.GetParameterByName("SQLLocalAtribute").Value);
            // An unset value therefore means Windows authentication.
            SQLAuthorization = Convert.ToBoolean(base.Configuration.Channels.Export.Binding.GetParameterByName("SQLAuthorization").Value);
            SQLID = base.Configuration.Channels.Export.Binding.GetParameterByName("SQLID").Value;
            SQLPassword = base.Configuration.Channels.Export.Binding.GetParameterByName("SQLPassword").Value;
            SQLDB = base.Configuration.Channels.Export.Binding.GetParameterByName("SQLDB").Value;
            eShopGUID = base.Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopName = base.Configuration.Channels.Export.Binding.GetParameterByName("eShopName").Value;

            this._SQLAccess = base.Configuration.Channels.Export.Binding.GetParameterByType<SQLAccess>();
            _preferenceWraper = base.Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
        }

        public string SQLCompanyName
        {
            get { return _SQLCompanyName; }
            set { _SQLCompanyName = value; }
        }

        public string SQLServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }
        public string SQLInstanceName 
        {
            get { return _instanceName; }
            set { _instanceName = value; }
        }
        /// <summary>
        /// Combines server and instance as "server\instance", or gives the server alone for a default
        /// instance, the same form the connector passes to the SQL provider.
        /// </summary>
        public string SQLFullName
        {
            // Example: server SRV with instance S5 gives SRV\S5; server SRV with a null or empty
            // instance gives SRV.
            get { return String.IsNullOrEmpty(_instanceName) ? _serverName : _serverName + "\\" + _instanceName; }
        }

        /// <summary>
        /// Stored and saved, but none of Valid, IsConnected or GetDirectAccess read it.
        /// </summary>
        public bool SQLLocalAtribute
        {
            get { return _isLocal; }
            set { _isLocal = value; }
        }
        public bool SQLAuthorization
        {
            get { return _isSQLAuthorization; }
            set { _isSQLAuthorization = value; }
        }
        public string SQLID 
        {
            get { return _SQLID; }
            set { _SQLID = value; }
        }
        public string SQLPassword 
        {
            get { return _SQLPassword; }
            set { _SQLPassword = value; }
        }
        public string SQLDB 
        {
            get { return _SQLDB; }
            set { _SQLDB = value; }
        }

        public string eShopGUID
        {
            get { return _eShopGUID; }
            set { _eShopGUID = value; }
        }

        public string eShopName
        {
            get { return _eShopName; }
            set { _eShopName = value; }
        }

        public MoneyS5PreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }

        /// <summary>
        /// Each access returns a new command wrapper over the stored SQL access parameters.
        /// </summary>
        public MoneyS5SQLAccessCommands SQLAccessCommands
        {
            // Each read wraps the same list reference loaded in the constructor; no wrapper is
            // cached here.
            get { return new MoneyS5SQLAccessCommands(this._SQLAccess); }            
        }

        /// <summary>
        /// Reads and writes the Export binding's log file metadata directly, so a change takes
        /// effect at once; PrepareToSave does not copy it and it is not set on the Import binding.
        /// </summary>
        public string MoneyLogFile
        {
            get { return base.Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value; }
            set { base.Configuration.Channels.Export.Binding.GetMetadata(MetadataTypes.LogFile).Value = value; }
        }

        /// <summary>
        /// Collects every configuration error rather than stopping at the first one, and also tries
        /// a live database check.
        /// </summary>
        public override ValidResult Valid()
        {
            // Starts from the base class's result so its messages come first and this method only
            // appends.
            ValidResult result = base.Valid();

            // Only the server name is required; an empty instance name is allowed and SQLFullName
            // then uses the server alone.
            if (String.IsNullOrEmpty(this.SQLServerName))
                result.Add("Není nastaven SQLServerName k DB Money S5.");

            // Login name and password are required only with SQL authentication; Windows
            // authentication needs neither.
            if (this.SQLAuthorization)
            {
                if (String.IsNullOrEmpty(this.SQLID))
                    result.Add("Není nastaveno přihlašovací jméno k DB Money S5.");

                if (String.IsNullOrEmpty(this.SQLPassword))
                    result.Add("Není nastaveno heslo k DB Money S5.");
            }

            if (String.IsNullOrEmpty(this.SQLDB))
                result.Add("Není nastaveno jméno DB k Money S5.");

            string error = string.Empty;
            // The password is masked to "***" so it never appears in validation messages; an empty
            // password stays empty.
            string maskedPassword = String.IsNullOrEmpty(this.SQLPassword) ? string.Empty : "***";
            // The connection check runs even when the fields above are missing, so several
            // messages can be reported for one cause.
            if (!MoneyS5Access.DBIsJetSoft(this.SQLDB, this.SQLFullName, !this.SQLAuthorization, this.SQLPassword, this.SQLID, out error))
            {
                // An empty error text selects the shorter message that lists only the settings
                // used.
                if (!string.IsNullOrEmpty(error))
                {
                    // SQLAuthorization is shown as the stored setting, True for SQL login, not as
                    // the negated Windows flag passed to DBIsJetSoft.
                    result.Add(string.Format( "Nelze se připojit k DB JetSoft MoneyS5(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}). Nastala chyba: {5}",
                             this.SQLDB, this.SQLFullName, this.SQLAuthorization, maskedPassword, this.SQLID, error));
                }
                else
                {
                    result.Add(string.Format("Nelze se připojit k DB JetSoft MoneyS5(SQLDB:{0}, SQLFullName:{1}, SQLAuthorization:{2}, SQLPassword:{3}, SQLID:{4}).",
                             this.SQLDB, this.SQLFullName, this.SQLAuthorization, maskedPassword, this.SQLID));
                }
            }

            // Checked after the connection test, so its message appears after any connection
            // error.
            if (String.IsNullOrEmpty(this.eShopGUID))
                result.Add("Není nastaven eShop pro datovou výměnu v DB Money S5.");


            // Checked on the import locations rather than the bindings; an empty folder path is
            // reported even when the database connection succeeds.
            if (String.IsNullOrEmpty(this.ImportLocations.SourceFileLocationFromDB))
                result.Add("Není nastaven dočasný adresář pro odkládání importovaných souborů z DB Money S5.");

            return result;
        }
                

        /// <summary>
        /// Same field checks as Valid, minus the database connection and temp folder checks;
        /// returns true only when no error is found.
        /// </summary>
        public override bool IsConnected()
        {            

            // A fresh result is used instead of base.Valid, so base class errors do not affect the
            // outcome.
            ValidResult result = new ValidResult();

            if (String.IsNullOrEmpty(this.SQLServerName))
                result.Add("Není nastaven SQLServerName k DB Money S5.");

            if (this.SQLAuthorization)
            {
                if (String.IsNullOrEmpty(this.SQLID))
                    result.Add("Není nastaveno přihlašovací jméno k DB Money S5.");

                if (String.IsNullOrEmpty(this.SQLPassword))
                    result.Add("Není nastaveno heslo k DB Money S5.");
            }

            if (String.IsNullOrEmpty(this.SQLDB))
                result.Add("Není nastaveno jméno DB k Money S5.");
                        
            if (string.IsNullOrEmpty(this.eShopGUID))
                result.Add("Není nastave eShop pro datovou výměnu v DB Money S5.");
            

            // Only the count matters; the collected messages are discarded, so the caller cannot
            // tell which field is missing.
            return result.Count == 0;
        }
        

        /// <summary>
        /// Writes each setting to both channels so import and export always share the same
        /// connection.
        /// </summary>
        protected override void PrepareToSave()
        {
            // Connector location
            base.Configuration.Channels.Export.Binding.Address = this.SQLCompanyName;
            // Both channels get the same company name, matching the Address read back in the
            // constructor.
            base.Configuration.Channels.Import.Binding.Address = this.SQLCompanyName;

            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLServerName").Value = this.SQLServerName;
            // The connector reads these values from whichever channel is current when it builds
            // its SQL provider, so the Import copy is what an import run connects with.
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLServerName").Value = this.SQLServerName;

            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLInstanceName").Value = this.SQLInstanceName;
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLInstanceName").Value = this.SQLInstanceName;
            
            // Booleans are stored as "True" or "False", which Convert.ToBoolean reads back in the
            // constructor.
            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLLocalAtribute").Value = this.SQLLocalAtribute.ToString();
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLLocalAtribute").Value = this.SQLLocalAtribute.ToString();

            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLAuthorization").Value = this.SQLAuthorization.ToString();
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLAuthorization").Value = this.SQLAuthorization.ToString();

            // Login and password are saved even when Windows authentication is chosen, so
            // switching back to SQL login keeps them.
            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLID").Value = this.SQLID;
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLID").Value = this.SQLID;

            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLPassword").Value = this.SQLPassword;
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLPassword").Value = this.SQLPassword;

            base.Configuration.Channels.Export.Binding.GetParameterByName("SQLDB").Value = this.SQLDB;
            base.Configuration.Channels.Import.Binding.GetParameterByName("SQLDB").Value = this.SQLDB;
            
            
            base.Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value = this.eShopGUID;
            // The reader passes this value as the @eShopGUID query parameter, taken from the
            // current channel's binding.
            base.Configuration.Channels.Import.Binding.GetParameterByName("eShopGUID").Value = this.eShopGUID;

            base.Configuration.Channels.Export.Binding.GetParameterByName("eShopName").Value = this.eShopName;
            // eShopName is saved but not checked by Valid or IsConnected.
            base.Configuration.Channels.Import.Binding.GetParameterByName("eShopName").Value = this.eShopName;
        }

        public override ExternalDataSourceAccess GetDirectAccess()
        {
            // A new access object is built on each call, with the same argument order and negated
            // authentication flag as the DBIsJetSoft check in Valid.
            return new MoneyS5Access(this.SQLDB, this.SQLFullName, !this.SQLAuthorization, this.SQLPassword, this.SQLID);
        }
    }
}
