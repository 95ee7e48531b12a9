/*
 * Builds the exchange setup for the program behind MoneyConnector from
 * MoneyConnectorManagerSettings. The overrides supply the pieces: CreateSetuper makes a
 * MoneySetuper, ApplySettings fills it, CreateConvertor makes the convertor, and
 * CreateConfiguration describes both channels. Both channels get the same command-line switches,
 * metadata and folders. After that the import channel gets two entities and the export channel
 * one.
 */
using System;
using System.IO;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.MoneyConnectors;
using static Quaretix.InShop.DataExchange.DataConnectors.ConnectorConfigurationBuilder;

namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
    /// <summary>
    /// Spravce konektoru Money S3 (033): Money S3 se spousti prikazovou radkou pro agendu, rok a e-shop agendy
    /// (/a /r /p /f) s funkci e-shopu (/fc E_ZAS zasoby, E_ADR adresar, I_OBJ import objednavek); soubory si
    /// vymenuje v adresarich e-shopu agendy a sablony konektoru je prevadeji na data obchodu a zpet.
    /// </summary>
    public class MoneyConnectorManager : DataConnectorManager
    {
        /// <summary>
        /// Created on the first read of Settings and reused afterwards, so Settings and
        /// ConnectorSettings always return one instance.
        /// </summary>
        private MoneyConnectorManagerSettings settings;

        public MoneyConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
        }

        public override Type ConnectorType
        {
            get { return typeof(MoneyConnector); }
        }

        protected override string SchemaSuffix
        {
            get { return "money"; }
        }

        public MoneyConnectorManagerSettings Settings
        {
            get
            {
                if (settings == null)
                    settings = new MoneyConnectorManagerSettings();
                return settings;
            }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(MoneyPreferenceWraper); }
        }

        public MoneySetuper Setuper
        {
            // The cast holds only while BaseSetuper is the object made by CreateSetuper; any other
            // setuper type would throw InvalidCastException here.
            get { return (MoneySetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new MoneySetuper(configPath);
        }

        protected override DataConnectorConvertor CreateConvertor()
        {
            return new MoneyConnectorConvertor(this);
        }

        /// <summary>
        /// Program, agenda, rok, heslo a e-shop agendy jdou do Setuperu pod jeho jmeny.
        /// </summary>
        protected override void ApplySettings(BaseSetuper setuper)
        {
            // The base applies the shared settings first. The program path, agenda and year set
            // after it win over any value the base gives those members.
            base.ApplySettings(setuper);
            MoneySetuper money = (MoneySetuper)setuper;
            money.AppPath = Settings.MoneyAppPath;
            money.Agenda = Settings.MoneyAgend;
            money.Year = Settings.MoneyYear;
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            // GetDirectoryName gives the folder of the program file. With no program path the
            // folder is empty, and Path.Combine leaves the bare name "money.ini".
            string programFolder = string.IsNullOrEmpty(Settings.MoneyAppPath) ? string.Empty : Path.GetDirectoryName(Settings.MoneyAppPath);
            // Each channel gets its own new parameter and metadata objects built from the same
            // values. A value meant for one direction only has to be set outside this loop.
            foreach (Channel channel in new[] { configuration.Channels.Import, configuration.Channels.Export })
            {
                channel.Binding.Address = Settings.MoneyAppPath;
                channel.Binding.Timeout = 60;
                // Null settings become empty strings, so every switch is always passed.
                channel.Binding.Parameters.Add(new Parameter("/a", Settings.MoneyAgend ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("/r", Settings.MoneyYear ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("/p", Settings.Password ?? string.Empty));
                // The e-shop number is padded to two digits: 5 gives "i05", 12 gives "i12", and
                // 123 stays "i123".
                channel.Binding.Parameters.Add(new Parameter("/f", "fi", "i" + Settings.MoneyIShopID.ToString("00")));
                // Both metadata paths are fixed when the configuration is built. A null agenda
                // still gives a report folder named "Agenda.", because concatenation treats null
                // as empty.
                channel.Binding.Metadata.Add(new Metadata(MetadataTypes.IniFile, "ini", Path.Combine(programFolder, "money.ini")));
                // zprava Money o importu (adresar reportu e-shopu agendy)
                channel.Binding.Metadata.Add(new Metadata(MetadataTypes.LogFile, "log",
                    string.IsNullOrEmpty(Settings.DataPath) ? string.Empty : Path.Combine(Path.Combine(Path.Combine(Path.Combine(Settings.DataPath, "eShops"), "Agenda." + Settings.MoneyAgend), "Documents"), "Report")));
                // DataPath and DllPath are copied as stored, null included.
                channel.Locations.DataLocation = Settings.DataPath;
                channel.Locations.DllFileLocation = Settings.DllPath;
            }
            // adresare e-shopu agendy: export Money je zdrojem importu obchodu, import Money cilem exportu obchodu
            configuration.Channels.Import.Locations.SourceDataLocation = Settings.SourceDataLocation;
            configuration.Channels.Import.Locations.SourceFileLocation = Settings.SourceFileLocation;
            configuration.Channels.Export.Locations.TargetDataLocation = Settings.TargetDataLocation;
            // The three data files are set only when ImportDataFromFiles is true. Otherwise those
            // import locations keep whatever the new Configuration gives them.
            if (Settings.ImportDataFromFiles)
            {
                configuration.Channels.Import.Locations.SourceFileCustomerData = Settings.DatFileImportCustomer;
                configuration.Channels.Import.Locations.SourceFileOrderData = Settings.DatFileImportOrder;
                configuration.Channels.Import.Locations.SourceFileProductData = Settings.DatFileImportProduct;
            }

            // Entity names, function codes, file names, templates and relation tables are fixed
            // here; only folders and switch values come from settings.
            configuration.Channels.Import.Entites.Add(MoneyEntity("ImportProduct", "E_ZAS", "Zasoby.xml", "ProductImportDataTemplate.xslt", "Catalogue.xml", "Products"));
            configuration.Channels.Import.Entites.Add(MoneyEntity("ImportCustomer", "E_ADR", "Adresar.xml", "CustomerImportDataTemplate.xslt", "Customers.xml", "Customers"));
            configuration.Channels.Export.Entites.Add(MoneyEntity("ExportOrder", "I_OBJ", "Orders.xml", "OrderExportDataTemplate.xslt", "Objednavky.xml", "Orders"));
            return configuration;
        }

        /// <summary>
        /// Entita konektoru: funkce e-shopu Money a prevod jejiho souboru sablonou.
        /// </summary>
        private static ExchangeEntity MoneyEntity(string name, string function, string source, string stylesheet, string target, string relationTable)
        {
            // The function is appended with a leading space and no space after the switch, so
            // "E_ADR" gives " /fcE_ADR".
            ExchangeEntity entity = Entity(name, Transfer(name, source, Route(name, stylesheet, target, relationTable)));
            entity.Exchange.Query = " /fc" + function;
            return entity;
        }
    }
}
