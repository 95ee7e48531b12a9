/*
 * Wraps a configuration loaded from one path so a designer can read and change it, then write it
 * back to that same path. The constructor loads the object through ConfigurationManager and keeps
 * the path. The log-service, backup, mapping, location and transfer-rule properties all reach
 * straight into that loaded object, so edits made through them, including edits to the returned
 * lists, change it in place. Save runs Valid first and throws if it fails, then calls
 * PrepareToSave, and only then hands the object to ConfigurationManager.Save. Subclasses override
 * Valid, IsConnected, GetDirectAccess and PrepareToSave to add their own checks and final
 * adjustments.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    public class BaseSetuper
    {
        #region Constants

        public const int DefaultTimeout = 10;

        #endregion

        #region Fields

        private Configuration _configuration;
        private string configurationPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads first, then stores the path that Save later writes to, so a setuper always saves
        /// back to where it loaded from.
        /// </summary>
        public BaseSetuper(string configurationPath)
        {
            this.Configuration = ConfigurationManager.Load(configurationPath);
            this.configurationPath = configurationPath;
        }

        #endregion

        #region Properites

        /// <summary>
        /// Visible only to subclasses; the private setter is used only by the constructor, so this
        /// stays the object loaded there.
        /// </summary>
        protected Configuration Configuration
        {
            get
            {
                return _configuration;
            }
            private set
            {
                _configuration = value;
            }
        }

        public string ConfigurationPath
        {
            get
            {
                return configurationPath;
            }
        }

        /// <summary>
        /// Reads and writes LogService values directly on the loaded object; changes stay in memory
        /// until Save writes them.
        /// </summary>
        public bool IsLogServiceEnable
        {
            get
            {
                return this.Configuration.LogService.IsEnable;
            }
            set
            {
                this.Configuration.LogService.IsEnable = value;
            }
        }

        public string LogFolder
        {
            get
            {
                return this.Configuration.LogService.Folder;
            }
            set
            {
                this.Configuration.LogService.Folder = value;
            }
        }

        public string OldLogFolder
        {
            get
            {
                return this.Configuration.LogService.OldFolder;
            }
            set
            {
                this.Configuration.LogService.OldFolder = value;
            }
        }

        /// <summary>
        /// The backup settings are nested one level deeper, under LogService.Backup, and are edited
        /// in place like the log settings.
        /// </summary>
        public bool IsBackupIsEnable
        {
            get
            {
                return this.Configuration.LogService.Backup.IsEnable;
            }
            set
            {
                this.Configuration.LogService.Backup.IsEnable = value;
            }
        }

        public int BackupStayTime
        {
            get
            {
                return this.Configuration.LogService.Backup.StayTime;
            }
            set
            {
                this.Configuration.LogService.Backup.StayTime = value;
            }
        }

        public int BackupAttempt
        {
            get
            {
                return this.Configuration.LogService.Backup.Attempt;
            }
            set
            {
                this.Configuration.LogService.Backup.Attempt = value;
            }
        }

        /// <summary>
        /// The mapping lists are returned by reference and have no setter: callers add or remove
        /// entries on the configuration's own list, and Save writes those edits.
        /// </summary>
        public List<Mapping> FlagsTypesMapping
        {
            get
            {
                return this.Configuration.FlagsTypesMapping;
            }
        }

        public List<Mapping> OwnFieldsMapping
        {
            get
            {
                return this.Configuration.OwnFieldsMapping;
            }
        }

        public List<Mapping> PaymentTypesMapping
        {
            get
            {
                return this.Configuration.PaymentTypesMapping;
            }
        }

        public List<Mapping> StoreMapping
        {
            get
            {
                return this.Configuration.StoreMapping;
            }
        }

        public List<Mapping> DeliveryMethodsMapping
        {
            get
            {
                return this.Configuration.DeliveryMethodsMapping;
            }
        }

        public List<Mapping> DefaultStandardRateMapping
        {
            get
            {
                return this.Configuration.DefaultStandardRateMapping;
            }
        }

        public List<Mapping> RateTypesMapping
        {
            get
            {
                return this.Configuration.RateTypesMapping;
            }
        }

        public List<Mapping> CountryMapping
        {
            get
            {
                return this.Configuration.CountryMapping;
            }
        }

        public List<Mapping> PricelistMapping
        {
            get
            {
                return this.Configuration.PricelistMapping;
            }
        }

        public List<Mapping> CurrencyMapping
        {
            get
            {
                return this.Configuration.CurrencyMapping;
            }
        }

        public List<Mapping> LanguagesMapping
        {
            get
            {
                return this.Configuration.LanguagesMapping;
            }
        }

        public List<Mapping> OrderStateMapping
        {
            get
            {
                return this.Configuration.OrderStateMapping;
            }
        }

        /// <summary>
        /// Import and export locations are read from the Import and Export entries of the Channels
        /// section.
        /// </summary>
        public Locations ImportLocations
        {
            get
            {
                return this.Configuration.Channels.Import.Locations;
            }
        }

        public Locations ExportLocations
        {
            get
            {
                return this.Configuration.Channels.Export.Locations;
            }
        }

        public TransferRulesSetting TransferRulesSetting
        {
            get
            {
                return this.Configuration.TransferRulesSetting;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Throws NotImplementedException unless a subclass overrides it.
        /// </summary>
        public virtual ExternalDataSourceAccess GetDirectAccess()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns a new ValidResult in its default state; Save reads its IsValid, so an override
        /// decides whether saving may go ahead.
        /// </summary>
        public virtual ValidResult Valid()
        {
            return new ValidResult();
        }

        /// <summary>
        /// Returns true here; overrides supply their own connection check.
        /// </summary>
        public virtual bool IsConnected()
        {
            return true;
        }

        /// <summary>
        /// Validation comes first, so nothing is prepared or written when the configuration is
        /// invalid; the failing ValidResult is passed inside the exception for the caller to
        /// inspect.
        /// </summary>
        public void Save()
        {
            ValidResult valid = Valid();
            if (!valid.IsValid)
                throw new InvalidConfigurationException(ExceptionsMessages.BaseSetuperSaveException, valid);

            // PrepareToSave runs after validation and before writing, so its changes are saved
            // without being validated.
            PrepareToSave();
            ConfigurationManager.Save(Configuration, configurationPath);
        }

        /// <summary>
        /// Empty hook; overrides can adjust Configuration just before it is written.
        /// </summary>
        protected virtual void PrepareToSave()
        {
        }

        #endregion
    }
}
