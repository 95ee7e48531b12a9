/*
 * Configures a connector for the Pohoda application from a stored configuration and writes the
 * edited settings back to it. The constructor reads the application path, timeout, user, password
 * and database file from the export channel binding, and loads a preference wrapper. Valid and
 * IsConnected check these values and the preferences, collecting messages in a ValidResult. Before
 * saving, PrepareToSave copies the same values into both the import and export bindings, so the
 * two channels share one address, timeout and set of credentials. Static helpers find Pohoda's
 * data and log folders through a PhDir.ini file that sits next to the application file.
 */
using Quaretix.InShop.Common.Collections;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.WebConfigurations.Companies;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaSetuper : BaseSetuper
    {
        #region Properties

        /// <summary>
        /// Set only in the constructor; the PreferenceWraper property exposes it read-only.
        /// </summary>
        private PohodaPreferenceWraper _preferenceWraper;

        private string _appPath;
        public string AppPath
        {
            get { return _appPath; }
            set { _appPath = value; }
        }

        private string _user;
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _dataFile;
        public string DataFile
        {
            get { return _dataFile; }
            set { _dataFile = value; }
        }

        private int _timeout;
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public PohodaPreferenceWraper PreferenceWraper
        {
            get { return _preferenceWraper; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Only the export binding is read here; PrepareToSave later writes the same values into
        /// the import binding as well, so the two stay in step after a save.
        /// </summary>
        public PohodaSetuper(string configurationPath)
            : base(configurationPath)
        {
            this.Timeout = this.Configuration.Channels.Export.Binding.Timeout;
            this.AppPath = this.Configuration.Channels.Export.Binding.Address;

            this.User = this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("user").Value;
            this.Password = this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("password").Value;
            this.DataFile = this.Configuration.Channels.Export.Binding.GetMetadata("database").Value;
            _preferenceWraper = this.Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads PhDir.ini from the application's folder and returns the entry for the given key in
        /// its [Dirs] section. If that entry is empty and an "All" entry exists, the key name is
        /// joined to it: with All set to C:\Pohoda and directory "Data", the result is
        /// C:\Pohoda\Data.
        /// </summary>
        public static string GetDirectoryPath(string appPath, string directory)
        {
            if (string.IsNullOrEmpty(appPath))
                throw new ArgumentNullException("Není nastavena cesta k aplikaci Pohoda.");
            if (!File.Exists(appPath))
                throw new FileNotFoundException($"Aplikace {appPath} nebyla nelezena.");

            var file = Path.Combine(new FileInfo(appPath).DirectoryName, "PhDir.ini");

            var ini = new IniFileHelper();
            ini.Load(file);

            // The section is looked up by its name including the square brackets, as the indexer
            // is given it.
            string dir = ini["[Dirs]"][directory];
            if (string.IsNullOrEmpty(dir))
            {
                var allDir = ini["[Dirs]"]["All"];
                if (!string.IsNullOrEmpty(allDir))
                {
                    // Strips one leading and one trailing double quote, so "C:\Pohoda" in quotes
                    // becomes C:\Pohoda before it is combined.
                    allDir = Regex.Replace(allDir, "^\"|\"$", "");
                    return Path.Combine(allDir, directory);
                }
            }

            dir = Regex.Replace(dir, "^\"|\"$", "");
            return dir;
        }

        public static string GetDataPath(string appPath)
        {
            return GetDirectoryPath(appPath, "Data");
        }

        public static string GetLogPath(string appPath)
        {
            return GetDirectoryPath(appPath, "Log");
        }

        /// <summary>
        /// Starts from the base checks and appends every failed check, so the caller receives all
        /// problems at once rather than only the first.
        /// </summary>
        public override ValidResult Valid()
        {
            ValidResult result = base.Valid();

            if (string.IsNullOrEmpty(PreferenceWraper.ExternalHomeCurrency))
                result.Add("Není nastavena domácí měna.");

            // The existence check runs only when a path is set, so an empty path yields one
            // message, not two.
            if (string.IsNullOrEmpty(this.AppPath))
                result.Add("Není nastavena cesta k aplikaci Pohoda.");
            else if (!File.Exists(this.AppPath))
                result.Add($"Aplikace Pohoda nebyla na zadané cestě {this.AppPath} nalezena.");

            // A request value is needed for every import request type except OnlyNotExistsSource.
            if (this.PreferenceWraper.ProductImportRequestType != ProductImportRequestTypes.OnlyNotExistsSource && string.IsNullOrEmpty(this.PreferenceWraper.ProductImportRequestValue))
            {
                result.Add("Není nastavena volba pro způsob načtení zboží z Pohody při importu do InShopu.");
            }

            // A carrier mapping is required only when carriers are exported; otherwise an empty
            // mapping passes.
            if (this.PreferenceWraper.ExportCarrierToEs)
            {
                if (this.DeliveryMethodsMapping == null || this.DeliveryMethodsMapping.Count == 0)
                {
                    result.Add("Není nastaveno mapování dopravců mezi Pohodou a InShopem.");
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the base checks plus the application path, but not the preference checks in Valid,
        /// and returns true only when no message was collected.
        /// </summary>
        public override bool IsConnected()
        {
            ValidResult result = base.Valid();

            if (string.IsNullOrEmpty(this.AppPath))
                result.Add("Není nastavena cesta k aplikaci Pohoda.");

            if (!File.Exists(this.AppPath))
                result.Add($"Aplikace Pohoda nebyla na zadané cestě {this.AppPath} nalezena.");

            return result.Count == 0;
        }

        protected override void PrepareToSave()
        {
            // A zero or negative timeout becomes 10 before it is copied into both bindings.
            if (this.Timeout < 1)
                this.Timeout = 10;

            this.Configuration.Channels.Import.Binding.Address = this.AppPath;
            this.Configuration.Channels.Export.Binding.Address = this.AppPath;

            this.Configuration.Channels.Import.Binding.Timeout = this.Timeout;
            this.Configuration.Channels.Export.Binding.Timeout = this.Timeout;           

            // Each channel's ini parameter points to PohodaIniFile.ini inside that channel's own
            // template location.
            this.Configuration.Channels.Import.Binding.GetParameterByIdentifier("ini").Value = Path.Combine(this.Configuration.Channels.Import.Locations.TemplateLocation, "PohodaIniFile.ini");
            this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("ini").Value = Path.Combine(this.Configuration.Channels.Export.Locations.TemplateLocation, "PohodaIniFile.ini");

            this.Configuration.Channels.Import.Binding.GetParameterByIdentifier("user").Value = this.User;
            this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("user").Value = this.User;

            this.Configuration.Channels.Import.Binding.GetParameterByIdentifier("password").Value = this.Password;
            this.Configuration.Channels.Export.Binding.GetParameterByIdentifier("password").Value = this.Password;

            this.Configuration.Channels.Import.Binding.GetMetadata("database").Value = this.DataFile;
            this.Configuration.Channels.Export.Binding.GetMetadata("database").Value = this.DataFile;

            // The folders are paired per direction: import sends requests from its request
            // location and reads responses into its source data location, while export takes input
            // from its target data location and puts responses in its request location.
            this.Configuration.Channels.Import.Binding.GetMetadata("input_dir").Value = this.Configuration.Channels.Import.Locations.RequestLocation;
            this.Configuration.Channels.Import.Binding.GetMetadata("response_dir").Value = this.Configuration.Channels.Import.Locations.SourceDataLocation;

            this.Configuration.Channels.Export.Binding.GetMetadata("input_dir").Value = this.Configuration.Channels.Export.Locations.TargetDataLocation;
            this.Configuration.Channels.Export.Binding.GetMetadata("response_dir").Value = this.Configuration.Channels.Export.Locations.RequestLocation;
        }
        #endregion
    }
}
