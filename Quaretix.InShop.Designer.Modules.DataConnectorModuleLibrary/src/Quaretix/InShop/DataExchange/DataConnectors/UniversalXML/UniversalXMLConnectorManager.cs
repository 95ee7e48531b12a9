/*
 * Builds the exchange configuration for a connector that imports products from a single address.
 * Both the import and export channels are bound to the address held in the individual settings.
 * One import entity transfers the downloaded file Zbozi.xml through an XSLT template into
 * Catalogue.xml. A query parameter carries the binding that fetches that address by GET with a
 * fixed timeout. The base class reaches the settings through ConnectorSettings and gets its
 * setuper from CreateSetuper, so these overrides are what tie the generic manager to this
 * connector.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UniversalXMLConnectors;
using static Quaretix.InShop.DataExchange.DataConnectors.ConnectorConfigurationBuilder;

namespace Quaretix.InShop.DataExchange.DataConnectors.UniversalXML
{
    /// <summary>
    /// Spravce konektoru UniversalXML (013) pro ulohy planovace: adresa dat v obou kanalech; zbozi se importuje ze
    /// souboru na teto adrese (mistni cesta nebo adresa http), ktery konektor stahne jako Zbozi.xml a jeho sablona
    /// prevede na katalog obchodu (Catalogue.xml).
    /// </summary>
    public class UniversalXMLConnectorManager : DataConnectorManager
    {
        /// <summary>
        /// Jak dlouho (ms) vymena ceka na stazeni souboru.
        /// </summary>
        private const int DownloadTimeout = 60000;

        /// <summary>
        /// One settings object per manager. Settings and ConnectorSettings both return its
        /// Individual part, so an address edited through either is the one CreateConfiguration
        /// reads.
        /// </summary>
        private readonly UniversalXMLConnectorManagerSettings universalXMLSettings = new UniversalXMLConnectorManagerSettings();

        public UniversalXMLConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
        }

        public override Type ConnectorType
        {
            get { return typeof(UniversalXMLConnector); }
        }

        protected override string SchemaSuffix
        {
            get { return "universalxml"; }
        }

        public UniversalXMLConnectorManagerSettings UniversalXMLSettings
        {
            get { return universalXMLSettings; }
        }

        public UniversalXMLConnectorManagerSettingsIndividual Settings
        {
            get { return universalXMLSettings.Individual; }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            // Returns the same object as Settings, typed as the base settings class, so base code
            // works on the individual part rather than on the whole settings object.
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(UniversalXMLPreferenceWraper); }
        }

        public UniversalXMLSetuper Setuper
        {
            // The cast succeeds only while BaseSetuper holds an object created by CreateSetuper
            // below. Any other setuper type throws InvalidCastException here.
            get { return (UniversalXMLSetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new UniversalXMLSetuper(configPath);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            // Both channels share one address. No entities are added to the export channel here,
            // so only the binding is set there.
            configuration.Channels.Import.Binding.Address = Settings.Address;
            configuration.Channels.Export.Binding.Address = Settings.Address;

            // Entity, Transfer and Route come from the statically imported
            // ConnectorConfigurationBuilder. The chain sends the file Zbozi.xml through
            // ProductImportDataTemplate.xslt into Catalogue.xml.
            ExchangeEntity products = Entity("ImportProduct",
                Transfer("Product", "Zbozi.xml", Route("Products", "ProductImportDataTemplate.xslt", "Catalogue.xml", "Products")));
            QueryParameter goods = new QueryParameter { Value = "Zbozi" };
            // The binding downloads from the same settings address by GET. DownloadTimeout is
            // 60000 ms, which is 60 seconds.
            goods.UniversalBindings.Add(new UniversalBinding { Name = "Zbozi", ConnectionType = "WebService_GET", Address = Settings.Address, Timeout = DownloadTimeout });
            products.Exchange.Parameters.Add(goods);
            // Only this one entity is registered, so the configuration imports products and
            // nothing else.
            configuration.Channels.Import.Entites.Add(products);
            return configuration;
        }
    }
}
