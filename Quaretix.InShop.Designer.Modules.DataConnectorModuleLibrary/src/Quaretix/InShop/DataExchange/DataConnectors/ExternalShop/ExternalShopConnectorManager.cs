using System;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.ExternalShopConnectors;
using static Quaretix.InShop.DataExchange.DataConnectors.ConnectorConfigurationBuilder;

namespace Quaretix.InShop.DataExchange.DataConnectors.ExternalShop
{
    /// <summary>
    /// Spravce konektoru externiho obchodu (075) pro pruvodce importem z externich obchodu: konektor si datove
    /// soubory exportu obchodu (zasoby, adresar) zkopiruje nebo stahne a jeho sablony je prevedou na data obchodu
    /// (Catalogue.xml, Customers.xml). Kazdy externi obchod ma vlastni konfiguraci konektoru (jmeno instance).
    /// </summary>
    public class ExternalShopConnectorManager : DataConnectorManager
    {
        private readonly ExternalShopConnectorManagerSettings settings;
        private readonly string specificInstanceName;

        /// <param name="specificInstanceName">jmeno instance konektoru (externiho obchodu), identita jeho konfigurace</param>
        /// <param name="warehouseSubdir">null pro Designer, index skladu pro ulohy planovace</param>
        public ExternalShopConnectorManager(DesignerInfrastructure infrastructure, ExternalShopConnectorManagerSettings settings, string specificInstanceName, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
            this.settings = settings;
            this.specificInstanceName = specificInstanceName;
        }

        public override Type ConnectorType
        {
            get { return typeof(ExternalShopConnector); }
        }

        protected override string SchemaSuffix
        {
            get { return "externalshop"; }
        }

        protected override string Identity
        {
            get { return specificInstanceName; }
        }

        public ExternalShopConnectorManagerSettings Settings
        {
            get { return settings; }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(ExternalShopPreferenceWraper); }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new ExternalShopSetuper(configPath);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            configuration.PreferenceSection.Add(new Preference { Name = "ImportDataFromFiles", Value = "True" });
            Locations locations = configuration.Channels.Import.Locations;
            locations.SourceFileCustomerData = Settings.DatFileImportCustomer;
            locations.SourceFileOrderData = Settings.DatFileImportOrder;
            locations.SourceFileProductData = Settings.DatFileImportProduct;

            // zasoby a adresar exportu obchodu, jak je konektor ulozi do zdrojoveho adresare (Zasoby.xml, Adresar.xml)
            configuration.Channels.Import.Entites.Add(Entity("ImportProduct",
                Transfer("Product", "Zasoby.xml", Route("Products", "ProductImportDataTemplate.xslt", "Catalogue.xml", "Products"))));
            configuration.Channels.Import.Entites.Add(Entity("ImportCustomer",
                Transfer("Customer", "Adresar.xml", Route("Customers", "CustomerImportDataTemplate.xslt", "Customers.xml", "Customers"))));
            return configuration;
        }
    }
}
