using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Spravce datoveho konektoru ucetniho programu pro modul konektoru a ulohy planovace: nastaveni konektoru
    /// (Settings), z nich vytvorena konfigurace konektoru (GenerateConfig: kanaly, entity a sablony konektoru,
    /// adresare v dokumentech konektoru, predvolby, mapovani a spojeni, ktere zapise a overi Setuper konektoru),
    /// importni schemata obchodu (co se z ucetniho programu importuje, nastavitelne ve stromech modulu) a z nich
    /// sestavena konfigurace vymeny obchodu (GenerateInShopImportSchema/ExportSchema).
    /// </summary>
    public abstract class DataConnectorManager
    {
        private readonly DesignerInfrastructure infrastructure;
        private readonly string warehouseSubdir;
        private BaseSetuper setuper;
        private SchemaSetuper schemaSetuper;
        private DataConnectorConvertor convertor;

        /// <param name="infrastructure">infrastruktura Designeru (databaze, nastaveni uctu)</param>
        /// <param name="warehouseSubdir">null pro Designer (spolecna konfigurace), index skladu pro ulohy planovace</param>
        protected DataConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
        {
            this.infrastructure = infrastructure;
            this.warehouseSubdir = warehouseSubdir;
            // Nastaveni konektoru cte a zapisuje SqlSettingsProvider v nastaveni Designeru teto infrastruktury.
            if (infrastructure != null && infrastructure.SQLConfig != null)
                SqlSettingsProvider.SqlConfig = infrastructure.SQLConfig;
            string exchangeClient = Path.Combine(ApplicationRoot, "ExchangeClient");
            CatalogueImportSchemaPath = Path.Combine(exchangeClient, string.Format("catalogue_{0}.xml", SchemaSuffix));
            CustomerImportSchemaPath = Path.Combine(exchangeClient, string.Format("customers_{0}.xml", SchemaSuffix));
            OrdersImportSchemaPath = Path.Combine(exchangeClient, string.Format("orders_{0}.xml", SchemaSuffix));
            OrdersExportSchemaPath = Path.Combine(exchangeClient, string.Format("orders_export_{0}.xml", SchemaSuffix));
        }

        #region Konektor

        /// <summary>
        /// Trida konektoru (PohodaConnector, MoneyConnector...).
        /// </summary>
        public abstract Type ConnectorType { get; }

        /// <summary>
        /// Pripona importnich schemat obchodu tohoto konektoru v adresari ExchangeClient (catalogue_&lt;pripona&gt;.xml...).
        /// </summary>
        protected abstract string SchemaSuffix { get; }

        public string ConnectorName
        {
            get { return DataConnectorDeployer.GetConnectorName(ConnectorType); }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
        }

        public string WarehouseSubdir
        {
            get { return warehouseSubdir; }
        }

        /// <summary>
        /// Koren aplikace (nad adresarem modulu, kde je tato knihovna): ExchangeClient, DataConnectors.
        /// </summary>
        public static string ApplicationRoot
        {
            get { return Path.GetDirectoryName(Path.GetDirectoryName(typeof(DataConnectorManager).Assembly.Location)); }
        }

        /// <summary>
        /// Identita konfigurace konektoru, ktery ma konfiguraci pro kazdou svou instanci (&lt;konektor&gt;&lt;identita&gt;.config.xml);
        /// null: jedina konfigurace.
        /// </summary>
        protected virtual string Identity
        {
            get { return null; }
        }

        public string ConfigPath
        {
            get { return DataConnectorDeployer.GetConfigPath(ConnectorType, Identity, warehouseSubdir); }
        }

        /// <summary>
        /// Nastaveni konektoru (odvozene tridy je vraci ve sve tride Settings).
        /// </summary>
        public abstract DataConnectorSettings ConnectorSettings { get; }

        /// <summary>
        /// Setuper konektoru nad jeho konfiguraci; neni-li jeste konfigurace, vytvori se z nastaveni (bez overeni).
        /// </summary>
        public BaseSetuper BaseSetuper
        {
            get
            {
                if (setuper == null)
                {
                    if (!File.Exists(ConfigPath))
                        ConfigurationManager.Save(BuildConfiguration(), ConfigPath);
                    setuper = CreateSetuper(ConfigPath);
                }
                return setuper;
            }
        }

        protected abstract BaseSetuper CreateSetuper(string configPath);

        /// <summary>
        /// Konfigurace konektoru bez adresaru, predvoleb a mapovani: kanaly, jejich spojeni a entity se sablonami.
        /// </summary>
        protected abstract Configuration CreateConfiguration();

        /// <summary>
        /// Nastavi Setuper konektoru (spojeni) z nastaveni; zaklad prenese stejnojmenne vlastnosti.
        /// </summary>
        protected virtual void ApplySettings(BaseSetuper setuper)
        {
            CopyProperties(ConnectorSettings, setuper, typeof(BaseSetuper));
        }

        /// <summary>
        /// Typ predvoleb konektoru (PreferenceWraper konektoru); predvolby se plni ze stejnojmennych voleb nastaveni.
        /// </summary>
        protected abstract Type PreferenceWraperType { get; }

        public SchemaSetuper SchemaSetuper
        {
            get
            {
                if (schemaSetuper == null)
                    schemaSetuper = new SchemaSetuper(infrastructure.SQLConfig);
                return schemaSetuper;
            }
        }

        public DataConnectorConvertor Convertor
        {
            get
            {
                if (convertor == null)
                    convertor = CreateConvertor();
                return convertor;
            }
        }

        protected virtual DataConnectorConvertor CreateConvertor()
        {
            return new DataConnectorConvertor(this);
        }

        public string CatalogueImportSchemaPath { get; set; }

        public string CustomerImportSchemaPath { get; set; }

        public string OrdersImportSchemaPath { get; set; }

        public string OrdersExportSchemaPath { get; set; }

        /// <summary>
        /// Sklad obchodu, se kterym konektor pracuje (server a databaze obchodu infrastruktury).
        /// </summary>
        public DataStoreInfo getDataStore()
        {
            return new DataStoreInfo(infrastructure.WarehouseInfo.DBServerName, infrastructure.WarehouseInfo.DBName, infrastructure.WarehouseInfo.ShopName);
        }

        #endregion

        #region Konfigurace konektoru

        /// <summary>
        /// Adresare kanalu v dokumentech konektoru (Import|Export\Template, Request, Source, Target, Files).
        /// </summary>
        private void SetLocations(Channel channel, string name, string stylesheets)
        {
            string root = Path.Combine(DataConnectorDeployer.GetDocumentRootFolder(ConnectorType, warehouseSubdir), name);
            Locations locations = channel.Locations;
            locations.TemplateLocation = Folder(locations.TemplateLocation, root, "Template");
            locations.RequestLocation = Folder(locations.RequestLocation, root, "Request");
            locations.SourceDataLocation = Folder(locations.SourceDataLocation, root, "Source");
            locations.TargetDataLocation = Folder(locations.TargetDataLocation, root, "Target");
            locations.SourceFileLocation = Folder(locations.SourceFileLocation, root, "Files");
            locations.StylesheetLocation = stylesheets;
        }

        private static string Folder(string current, string root, string name)
        {
            string folder = string.IsNullOrEmpty(current) ? Path.Combine(root, name) : current;
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Konfigurace konektoru z nastaveni: kanaly a entity konektoru, adresare, log, predvolby a mapovani.
        /// </summary>
        protected Configuration BuildConfiguration()
        {
            DataConnectorSettings settings = ConnectorSettings;
            Configuration configuration = CreateConfiguration();
            string stylesheets = string.IsNullOrEmpty(settings.StylesheetLocation)
                ? DataConnectorDeployer.DeployStylesheets(ConnectorType, warehouseSubdir)
                : settings.StylesheetLocation;
            SetLocations(configuration.Channels.Import, "Import", stylesheets);
            SetLocations(configuration.Channels.Export, "Export", stylesheets);

            configuration.LogService.IsEnable = settings.LogServiceEnable;
            configuration.LogService.Folder = DataConnectorDeployer.GetRootLogFolder(ConnectorType);
            configuration.LogService.OldFolder = DataConnectorDeployer.GetOldRootLogFolder(ConnectorType);
            Directory.CreateDirectory(configuration.LogService.Folder);

            foreach (PropertyInfo property in PreferenceWraperType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo setting = settings.GetType().GetProperty(property.Name);
                if (!property.CanWrite || setting == null || !setting.CanRead)
                    continue;
                object value = setting.GetValue(settings, null);
                configuration.PreferenceSection.RemoveAll(p => p.Name == property.Name);
                configuration.PreferenceSection.Add(new Preference(property.Name) { Value = value != null ? value.ToString() : string.Empty });
            }

            configuration.PreferenceSection.RemoveAll(p => p.Name == "ExternalHomeCurrency");
            configuration.PreferenceSection.Add(new Preference("ExternalHomeCurrency") { Value = settings.HomeCurrency ?? string.Empty });

            // pravidla prenosu vlastnosti edituje modul (ExportSchemaSetuperUIHelper) v ulozene konfiguraci
            if (File.Exists(ConfigPath))
            {
                TransferRulesSetting saved = ConfigurationManager.Load(ConfigPath).TransferRulesSetting;
                if (saved != null && saved.Objects.Count > 0)
                    configuration.TransferRulesSetting = saved;
            }

            configuration.RateTypesMapping = new List<Mapping>(settings.VatRateMapping);
            configuration.CountryMapping = new List<Mapping>(settings.CountryMapping);
            configuration.CurrencyMapping = new List<Mapping>(settings.CurrencyMapping);
            configuration.PricelistMapping = new List<Mapping>(settings.PriceListMapping);
            configuration.PaymentTypesMapping = new List<Mapping>(settings.PaymentsMapping);
            configuration.DeliveryMethodsMapping = new List<Mapping>(settings.DeliveryMethodsMapping);
            configuration.StoreMapping = new List<Mapping>(settings.StoreMapping);
            configuration.LanguagesMapping = new List<Mapping>(settings.LanguagesMapping);
            return configuration;
        }

        /// <summary>
        /// Zapise konfiguraci konektoru z aktualniho nastaveni a overi ji Setuperem konektoru; platnou konfiguraci
        /// Setuper ulozi i se spojenim. Vraci seznam chyb nastaveni (prazdny: platna).
        /// </summary>
        public ValidResult GenerateConfig()
        {
            ConfigurationManager.Save(BuildConfiguration(), ConfigPath);
            setuper = CreateSetuper(ConfigPath);
            ApplySettings(setuper);
            ValidResult result = setuper.Valid();
            if (result.IsValid)
                setuper.Save();
            return result;
        }

        /// <summary>
        /// Ulozi pravidla prenosu vlastnosti (TransferRulesSetting Setuperu) do konfigurace konektoru.
        /// </summary>
        public void SaveTransferRulesSetting()
        {
            Configuration configuration = ConfigurationManager.Load(ConfigPath);
            configuration.TransferRulesSetting = BaseSetuper.TransferRulesSetting;
            ConfigurationManager.Save(configuration, ConfigPath);
        }

        /// <summary>
        /// Je ucetni program s aktualnim nastavenim dosazitelny?
        /// </summary>
        public bool IsConnected()
        {
            ConfigurationManager.Save(BuildConfiguration(), ConfigPath);
            setuper = CreateSetuper(ConfigPath);
            ApplySettings(setuper);
            return setuper.IsConnected();
        }

        /// <summary>
        /// Prenese hodnoty stejnojmennych zapisovatelnych vlastnosti zdroje do cile (bez vlastnosti tridy stopType).
        /// </summary>
        protected static void CopyProperties(object source, object target, Type stopType)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.DeclaringType == stopType || property.DeclaringType.IsAssignableFrom(stopType))
                    continue;
                PropertyInfo value = source.GetType().GetProperty(property.Name);
                if (value != null && value.CanRead && property.PropertyType.IsAssignableFrom(value.PropertyType))
                    property.SetValue(target, value.GetValue(source, null), null);
            }
        }

        #endregion

        #region Schemata vymeny obchodu

        /// <summary>
        /// Konfigurace importu obchodu z ucetniho programu: objekty importnich schemat vybranych entit (zakaznici,
        /// objednavky, katalog; pri importu jen skladu katalog) s volbami ulozenymi v nastaveni; vlastnosti, ktere se
        /// nemaji importovat (ItemImportMode None), se vynechaji.
        /// </summary>
        public void GenerateInShopImportSchema(string path, Mode importAccounts, Mode importOrders, Mode importProducts, Mode importStore)
        {
            XmlDocument result = new XmlDocument();
            result.AppendChild(result.CreateElement("IMPORT"));
            if (importAccounts != Mode.None)
                AppendSchema(result, CustomerImportSchemaPath);
            if (importProducts != Mode.None || importStore != Mode.None)
                AppendSchema(result, CatalogueImportSchemaPath);
            if (importOrders != Mode.None)
                AppendSchema(result, OrdersImportSchemaPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            result.Save(path);
        }

        /// <summary>
        /// Konfigurace exportu obchodu do ucetniho programu: objekty exportniho schematu objednavek a zakazniku.
        /// </summary>
        public void GenerateInShopExportSchema(string path, Mode exportAccounts, Mode exportOrders)
        {
            XmlDocument result = new XmlDocument();
            result.AppendChild(result.CreateElement("EXPORT"));
            XmlDocument schema = new XmlDocument();
            schema.Load(OrdersExportSchemaPath);
            foreach (XmlElement item in schema.DocumentElement.SelectNodes("*"))
            {
                bool customers = item.GetAttribute("ISobjectType") == "Account";
                if ((customers && exportAccounts != Mode.None) || (!customers && exportOrders != Mode.None))
                    result.DocumentElement.AppendChild(result.ImportNode(item, true));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            result.Save(path);
        }

        /// <summary>
        /// Hodnota ItemImportMode vlastnosti, ktera se nema importovat.
        /// </summary>
        private const string ImportModeNone = "None";

        private void AppendSchema(XmlDocument result, string schemaPath)
        {
            XmlDocument schema = SchemaSetuper.GetXmlSchemaWithDBValues(schemaPath);
            foreach (XmlElement item in schema.DocumentElement.SelectNodes("*"))
            {
                if (item.GetAttribute("ItemImportMode") == ImportModeNone)
                    continue;
                XmlElement copy = (XmlElement)result.ImportNode(item, true);
                List<XmlElement> skipped = new List<XmlElement>();
                foreach (XmlElement property in copy.SelectNodes("*"))
                    if (property.GetAttribute("ItemImportMode") == ImportModeNone)
                        skipped.Add(property);
                skipped.ForEach(property => copy.RemoveChild(property));
                result.DocumentElement.AppendChild(copy);
            }
        }

        #endregion
    }
}
