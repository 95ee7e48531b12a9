/*
 * Holds the data connector's whole settings tree as an XML-serializable object and reads and
 * writes it to disk, with chosen branches split out into files of their own.
 * ConfigurationManager.Load deserializes the main file. It then walks each
 * StandaloneConfigurations entry's dotted property path through the object tree and, where the
 * named file exists, replaces that branch with the file's contents. Save does the reverse: it
 * writes each such branch to its own file, blanks the property so the main file omits it, writes
 * the main file and then puts every branch back. Callers then read settings through
 * Configuration's properties, its preference lookups and getItemByType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Utils.JSON;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// The serialized root element is named ConfigurationFile, not after the class, so a main file
    /// must start with that element or deserialization fails.
    /// </summary>
    [XmlRoot(ElementName = "ConfigurationFile")]
    public sealed class Configuration : IConfigurationItemType
    {
        /// <summary>
        /// Format strings for file names: NamePattern with "shop" gives "shop.config.xml", and
        /// NameIdentityPattern with "shop" and "2" gives "shop2.config.xml".
        /// </summary>
        public const string NamePattern = "{0}.config.xml";
        public const string NameIdentityPattern = "{0}{1}.config.xml";

        private string _path;
        private List<StandaloneConfiguration> _standaloneConfigurations;
        private Runtime _runtime;
        private LogService _logService;
        private Channels _channels;
        private List<Preference> _preferenceSection;
        private List<Mapping> _flagsTypesMapping;
        private List<Mapping> _ownFieldsMapping;
        private List<Mapping> _paymentTypesMapping;
        private List<Mapping> _deliveryMethodsMapping;
        private List<Mapping> _defaultStandardRateMapping;
        private List<Mapping> _rateTypesMapping;
        private List<Mapping> _countryMapping;
        private List<Mapping> _pricelistMapping;
        private List<Mapping> _currencyMapping;
        private List<Mapping> _languagesMapping;
        private List<Mapping> _orderStateMapping;
        private List<Mapping> _storeMapping;

        private XmlRelationDatabase _defaultRelationDatabase;
        private PreferenceWraper _preferenceWraper;

        private TransferRulesSetting _transferRulesSetting;

        /// <summary>
        /// Starts the listed collections and sections empty or default so a freshly built object
        /// can be filled and saved. XmlSerializer also calls this constructor before reading, so
        /// elements missing from a file keep these defaults.
        /// </summary>
        public Configuration()
        {
            StandaloneConfigurations = new List<StandaloneConfiguration>();
            Runtime = new Runtime();
            LogService = new LogService();
            Channels = new Channels();
            PreferenceSection = new List<Preference>();
            FlagsTypesMapping = new List<Mapping>();
            PaymentTypesMapping = new List<Mapping>();
            DeliveryMethodsMapping = new List<Mapping>();
            DefaultStandardRateMapping = new List<Mapping>();
            RateTypesMapping = new List<Mapping>();
            CountryMapping = new List<Mapping>();
            PricelistMapping = new List<Mapping>();
            CurrencyMapping = new List<Mapping>();
            OrderStateMapping = new List<Mapping>();
            DefaultRelationDatabase = new XmlRelationDatabase();
            TransferRulesSetting = new TransferRulesSetting();
        }

        /// <summary>
        /// Not written to XML. ConfigurationManager.Load sets it to the path the file was read
        /// from, and Save takes its path as a parameter instead.
        /// </summary>
        [XmlIgnore]
        public string Path
        {
            get { return _path; }
            internal set { _path = value; }
        }

        /// <summary>
        /// Lists which branches live in separate files. The StandaloneDisable mark means an entry
        /// whose path ends at this property throws StandaloneDisableException, so this list itself
        /// is always read from the main file.
        /// </summary>
        [XmlArray]
        [StandaloneDisable]
        public List<StandaloneConfiguration> StandaloneConfigurations
        {
            get { return _standaloneConfigurations; }
            set { _standaloneConfigurations = value; }
        }

        public Runtime Runtime
        {
            get { return _runtime; }
            set { _runtime = value; }
        }

        [XmlElement]
        public LogService LogService
        {
            get { return _logService; }
            set { _logService = value; }
        }

        [XmlElement]
        public Channels Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }

        [XmlArray]
        public List<Preference> PreferenceSection
        {
            get { return _preferenceSection; }
            set { _preferenceSection = value; }
        }

        [XmlElement]
        public TransferRulesSetting TransferRulesSetting
        {
            get { return _transferRulesSetting; }
            set { _transferRulesSetting = value; }
        }

        [XmlElement]
        public XmlRelationDatabase DefaultRelationDatabase
        {
            get { return _defaultRelationDatabase; }
            set { _defaultRelationDatabase = value; }
        }

        /// <summary>
        /// The two XmlArrayItem attributes let the list hold both kinds. A child element named
        /// Mapping becomes a Mapping, one named DefaultMapping becomes a DefaultMapping, and each
        /// is written back under its own name. The same holds for every mapping list below.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> FlagsTypesMapping
        {
            get { return _flagsTypesMapping; }
            set { _flagsTypesMapping = value; }
        }
        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> OwnFieldsMapping
        {
            get { return _ownFieldsMapping; }
            set { _ownFieldsMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> PaymentTypesMapping
        {
            get { return _paymentTypesMapping; }
            set { _paymentTypesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> StoreMapping
        {
            get { return _storeMapping; }
            set { _storeMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> DeliveryMethodsMapping
        {
            get { return _deliveryMethodsMapping; }
            set { _deliveryMethodsMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> DefaultStandardRateMapping
        {
            get { return _defaultStandardRateMapping; }
            set { _defaultStandardRateMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> RateTypesMapping
        {
            get { return _rateTypesMapping; }
            set { _rateTypesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> CountryMapping
        {
            get { return _countryMapping; }
            set { _countryMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> PricelistMapping
        {
            get { return _pricelistMapping; }
            set { _pricelistMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> CurrencyMapping
        {
            get { return _currencyMapping; }
            set { _currencyMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> LanguagesMapping
        {
            get { return _languagesMapping; }
            set { _languagesMapping = value; }
        }

        [XmlArray]
        [XmlArrayItem(typeof(Mapping))]
        [XmlArrayItem(typeof(DefaultMapping))]
        public List<Mapping> OrderStateMapping
        {
            get { return _orderStateMapping; }
            set { _orderStateMapping = value; }
        }


        /// <summary>
        /// Pro snazší přístup z aplikační logiky
        /// </summary>
        public PreferenceWraper PreferenceWraper
        {
            get
            {
                // Built once, on first read, around the list that PreferenceSection holds at that
                // moment. Assigning a new list to PreferenceSection afterwards does not rebuild
                // this cached wrapper.
                if (_preferenceWraper == null)
                    _preferenceWraper = new PreferenceWraper(PreferenceSection);

                return _preferenceWraper;
            }
        }
        /// <summary>
        /// Unlike PreferenceWraper, this builds a new wrapper on each call and caches nothing.
        /// Activator.CreateInstance passes PreferenceSection as the single constructor argument, so
        /// T needs a public constructor accepting that list, otherwise the call throws.
        /// </summary>
        public T GetPreferenceWraper<T>() where T : PreferenceWraper
        {
            return (T)Activator.CreateInstance(typeof(T), PreferenceSection);
        }

        /// <summary>
        /// Linear search that returns the first Preference whose Name equals name under ordinal,
        /// case-sensitive comparison. It returns null when the section is null or nothing matches,
        /// so callers must check for null rather than expect an exception.
        /// </summary>
        public Preference getPreference(string name)
        {
            if (PreferenceSection != null)
            {
                foreach (Preference q in PreferenceSection)
                    if (q.Name == name)
                        return q;
            }
            return null;
        }

        /// <summary>
        /// Najde a vrátí odkaz na danou položky konfigurace dle typu
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public object getItemByType(IConfigurationItemTypeParam param)
        {
            // Returns null when no type is given or when it is not a ConfigurationItemType. The
            // parse below turns the value's name back into the enum.
            if (param.EnumItemType != null)
            {
                if (param.EnumItemType is ConfigurationItemType)
                {
                    ConfigurationItemType type = (ConfigurationItemType)Enum.Parse(typeof(ConfigurationItemType), param.EnumItemType.ToString());

                    // Only three items resolve; any other ConfigurationItemType value falls
                    // through to the null at the end. For example, ConfigurationItemType.Channels
                    // returns the live Channels object, so changes the caller makes alter this
                    // configuration.
                    switch (type)
                    {
                        case ConfigurationItemType.Channels:
                            return Channels;

                        case ConfigurationItemType.DefaultRelationDatabase:
                            return DefaultRelationDatabase;

                        case ConfigurationItemType.PreferenceSection:
                            return PreferenceSection;

                        default:
                            break;
                    }
                }
            }

            return null;
        }

    }

    /// <summary>
    /// Static entry point for reading and writing Configuration files, including the split into
    /// standalone files.
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// Načte celou konfiguraci z daného umístění.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Configuration Load(string path)
        {
            Configuration result = null;

            // Any read or deserialization failure of the main file, a missing file included, is
            // wrapped with the path in the message.
            try
            {
                result = (Configuration)Load(typeof(Configuration), path);
            }
            catch (Exception ex)
            {
                throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.DataConnectorConfigurationExceptionLoadFail, path), ex);
            }

            // Resolving the definitions can itself throw for an empty, unknown or disabled
            // property path, and those exceptions pass through unwrapped. It may also create
            // missing objects along a path.
            List<StandaloneDefinition> definitions = GetStandaloneDefinitions(result, path);

            foreach (StandaloneDefinition definition in definitions)
            {
                // A missing standalone file is not an error. The branch then keeps whatever the
                // main file supplied, or the empty instance created while resolving its path. The
                // file is read as the runtime type of the current value, so a subclass instance
                // there decides which type the file must contain.
                if (File.Exists(definition.ConfigurationFile))
                {
                    try
                    {
                        definition.PropertyInfo.SetValue(definition.Source, Load(definition.Data.GetType(), definition.ConfigurationFile), null);
                    }
                    catch (Exception ex)
                    {
                        throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.DataConnectorConfigurationExceptionLoadFail, definition.ConfigurationFile), ex);
                    }
                }
            }

            // Set only after every part has loaded; a failure above means no Configuration is
            // returned at all.
            result.Path = path;

            return result;
        }

        /// <summary>
        /// Zapiše danou konfiguraci na dané umístění.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="path"></param>
        public static void Save(Configuration item, string path)
        {
            // Stays null if resolving the definitions fails, which tells the finally block there
            // is nothing to restore.
            List<StandaloneDefinition> definitions = null;
            try
            {
                definitions = GetStandaloneDefinitions(item, path);

                // Each branch is written to its own file first and then set to null on its owner,
                // so XmlSerializer leaves it out of the main file. Example: with path
                // Runtime.TransformConfiguration, the Runtime object's TransformConfiguration is
                // null while the main file is written.
                foreach (StandaloneDefinition definition in definitions)
                {
                    Save(definition.Data.GetType(), definition.Data, definition.ConfigurationFile);
                    definition.PropertyInfo.SetValue(definition.Source, null, null);
                }

                // Written last, after every standalone file, so if a standalone write fails the
                // main file is not touched.
                Save(typeof(Configuration), item, path);

            }
            catch (Exception ex)
            {
                // Every failure, bad standalone paths included, gets the same generic message, and
                // the original exception is kept as the inner one.
                throw new DataConnectorConfigurationException(ExceptionsMessages.DataConnectorConfigurationExceptionSaveFail, ex);
            }
            finally
            {
                // Runs on success and failure alike. It puts each branch back on its owner, so the
                // caller's object looks the same after Save, including branches that were nulled
                // before a failure.
                if (definitions != null)
                {
                    foreach (StandaloneDefinition definition in definitions)
                    {
                        definition.PropertyInfo.SetValue(definition.Source, definition.Data, null);
                    }
                }
            }
        }

        /// <summary>
        /// Plain deserialization of any XML-serializable type, with no standalone handling, no
        /// exception wrapping and no Path assignment.
        /// </summary>
        public static T Load<T>(string path)
        {
            return (T)Load(typeof(T), path);
        }

        /// <summary>
        /// One resolved standalone entry. Source owns the property that PropertyInfo describes,
        /// Data is that property's current value, and ConfigurationFile is the file path after
        /// relative names are resolved. Load and Save use Source and PropertyInfo to write the
        /// property back.
        /// </summary>
        private class StandaloneDefinition
        {
            private string _configurationFile;
            private object _source;
            private object _data;
            private PropertyInfo _propertyInfo;

            public StandaloneDefinition(object source, object data, PropertyInfo propertyInfo, string configurationFile)
            {
                Source = source;
                Data = data;
                PropertyInfo = propertyInfo;
                ConfigurationFile = configurationFile;
            }

            public object Source
            {
                get { return _source; }
                set { _source = value; }
            }

            public object Data
            {
                get { return _data; }
                set { _data = value; }
            }

            public PropertyInfo PropertyInfo
            {
                get { return _propertyInfo; }
                set { _propertyInfo = value; }
            }

            public string ConfigurationFile
            {
                get { return _configurationFile; }
                set { _configurationFile = value; }
            }
        }

        /// <summary>
        /// Načte definici standalone konfigurací. V souboru, ve kterém mají být jejich nastavení uložena, jejich jsou neplatné. Ukládají se tedy do samostatných souborů.
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="configurationPath"></param>
        /// <returns>Seznam obsahující informace o jednotlivých položkách, které se mají ukládat do samnostatných souborů.</returns>
        private static List<StandaloneDefinition> GetStandaloneDefinitions(Configuration configuration, string configurationPath)
        {
            List<StandaloneDefinition> result = new List<StandaloneDefinition>();

            // Entries are handled in list order and the first invalid one throws, so a partly
            // valid list yields no result.
            foreach (StandaloneConfiguration standaloneConfiguration in configuration.StandaloneConfigurations)
            {
                if (string.IsNullOrEmpty(standaloneConfiguration.PropertyPath))
                    throw new DataConnectorConfigurationException(ExceptionsMessages.StandaloneConfigurationsNotSetPropertyPath);

                if (string.IsNullOrEmpty(standaloneConfiguration.File))
                    throw new DataConnectorConfigurationException(ExceptionsMessages.StandaloneConfigurationsNotSetFile);

                // The walk starts at the configuration itself. After the loop, source is the
                // object owning the last property and data is that property's value.
                object source = null;
                object data = configuration;
                PropertyInfo propertyInfo = null;
                try
                {
                    // Each dot-separated segment is looked up as a public, case-sensitive property
                    // name on the runtime type of the previous value. Example:
                    // "Runtime.TransformConfiguration" first yields Configuration.Runtime, then
                    // the Runtime object's TransformConfiguration property, and source ends as the
                    // Runtime object.
                    string[] propertyNames = standaloneConfiguration.PropertyPath.Split('.');
                    foreach (string propertyName in propertyNames)
                    {
                        propertyInfo = data.GetType().GetProperty(propertyName);

                        if (propertyInfo == null)
                            throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.StandaloneConfigurationsPathNotExistst, standaloneConfiguration.PropertyPath));

                        source = data; //Uchovám zdroj vlastnosti s daným názvem, abych ji mohl později případně nastavit.
                        data = propertyInfo.GetValue(source, null); //Postupně získám hodnotu vlastnosti.
                        // A null value along the path is replaced by a new instance of the
                        // property's declared type and stored back, so a standalone file has a
                        // target object even when the main file had no such element. This needs a
                        // parameterless constructor, and it changes the configuration during Save
                        // as well as Load.
                        if (data == null)
                        {
                            data = Activator.CreateInstance(propertyInfo.PropertyType); //Pokud nemá nastavenu hodnotu, dle typu si vytvořím novou instanci.
                            propertyInfo.SetValue(source, data, null);
                        }
                    }
                }
                catch (DataConnectorConfigurationException ex) { throw ex; }
                catch (Exception ex) { throw new DataConnectorConfigurationException(string.Format(ExceptionsMessages.StandaloneConfigurationsInvalidPropertyPath, standaloneConfiguration.PropertyPath), ex); }

                // propertyInfo is non-null here because the path is non-empty and every segment
                // was found. Only the last property on the path is checked for StandaloneDisable.
                object[] customAttributes = propertyInfo.GetCustomAttributes(typeof(StandaloneDisableAttribute), true);

                if (customAttributes.Length != 0)
                    throw new StandaloneDisableException(string.Format(ExceptionsMessages.StandaloneDisableException, standaloneConfiguration.PropertyPath));

                // A file name without a directory part is placed beside the main file: main path
                // C:\cfg\shop.config.xml with File log.xml gives C:\cfg\log.xml. A File with a
                // directory part, such as sub\log.xml or an absolute path, is used as given, so a
                // relative one resolves against the process's current directory.
                result.Add(new StandaloneDefinition(source, data, propertyInfo, string.IsNullOrEmpty(Path.GetDirectoryName(standaloneConfiguration.File)) ? Path.Combine(Path.GetDirectoryName(configurationPath), standaloneConfiguration.File) : standaloneConfiguration.File));

            }

            return result;
        }

        private static object Load(Type type, string path)
        {
            // A new XmlSerializer is built for each call. A missing file throws from
            // File.OpenRead, and callers decide how to report it.
            XmlSerializer serializer = new XmlSerializer(type);
            using (Stream dataFile = File.OpenRead(path))
            {
                return serializer.Deserialize(dataFile);
            }
        }

        private static void Save(Type type, object item, string path)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            // FileMode.Create replaces any existing file content, so the file holds only the newly
            // serialized object.
            using (Stream dataFile = File.Open(path, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(dataFile, item);
            }
        }
    }
}
