/*
 * Builds the Pohoda connector's configuration. Both channels run the program given by AppPath with
 * an /XML switch and quoted user, password and ini arguments, and they carry the data file as
 * database metadata. The import channel holds a product entity, whose single request fills
 * catalogue and levels routes plus a separate levels transform, and a customer entity. The export
 * channel holds one order entity. Settings are created lazily and reused. The setuper and
 * convertor come from factory hooks the base manager calls, and Setuper only casts the stored
 * setuper.
 */
using System;
using System.IO;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.PohodaConnectors;
using static Quaretix.InShop.DataExchange.DataConnectors.ConnectorConfigurationBuilder;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    /// <summary>
    /// Spravce konektoru Pohody (080): Pohoda se spousti prikazovou radkou (/XML "uzivatel" "heslo" "ini") nad
    /// ucetni jednotkou (datovy soubor); pozadavky konektoru na zasoby a adresar a objednavky obchodu jdou do
    /// programu jako datove balicky a jeho odpovedi prevedou sablony konektoru na data obchodu (Catalogue.xml,
    /// Levels.xml, Customers.xml).
    /// </summary>
    public class PohodaConnectorManager : DataConnectorManager
    {
        private PohodaConnectorManagerSettings settings;

        public PohodaConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
        }

        public override Type ConnectorType
        {
            get { return typeof(PohodaConnector); }
        }

        protected override string SchemaSuffix
        {
            get { return "pohoda"; }
        }

        public PohodaConnectorManagerSettings Settings
        {
            get
            {
                // Created on first access and then reused, so ConnectorSettings and
                // CreateConfiguration share one instance.
                if (settings == null)
                    settings = new PohodaConnectorManagerSettings();
                return settings;
            }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(PohodaPreferenceWraper); }
        }

        public PohodaSetuper Setuper
        {
            // The cast succeeds while BaseSetuper was made by CreateSetuper. A null BaseSetuper is
            // returned as null, and another type throws InvalidCastException.
            get { return (PohodaSetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new PohodaSetuper(configPath);
        }

        protected override DataConnectorConvertor CreateConvertor()
        {
            return new PohodaConnectorConvertor(this);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            // Both channels get an identical binding, so import and export run the same program
            // against the same data file with the same credentials.
            foreach (Channel channel in new[] { configuration.Channels.Import, configuration.Channels.Export })
            {
                // AppPath is copied as the address and a fixed timeout of 60 is set on every
                // channel.
                channel.Binding.Address = Settings.AppPath;
                channel.Binding.Timeout = 60;
                // The switch is added with an empty value before the three quoted arguments.
                // Parameters keep their insertion order in the list, which is the order of the
                // command-line arguments.
                channel.Binding.Parameters.Add(new Parameter("/XML", ""));
                // The Format adds a leading space and wraps the argument in quotes, so a user
                // name, password or ini path containing spaces stays one argument. The ini
                // argument is left empty.
                channel.Binding.Parameters.Add(new Parameter("", "user", Settings.User) { Format = " \"{1}\"" });
                channel.Binding.Parameters.Add(new Parameter("", "password", Settings.Password) { Format = " \"{1}\"" });
                channel.Binding.Parameters.Add(new Parameter("", "ini", "") { Format = " \"{1}\"" });
                // DataFile travels as metadata rather than as a command-line parameter. The input
                // and response directories are left empty.
                channel.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "database", Settings.DataFile));
                channel.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "input_dir", ""));
                channel.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "response_dir", ""));
            }

            // zasoby (jejich sklady jako urovne, jinak vlastni prenos urovni) a adresar z odpovedi Pohody
            ExchangeEntity products = Entity("ImportProduct",
                Transfer("Product", "ProductImportRequestTemplate.xml",
                    Route("Products", "ProductImportDataTemplate.xslt", "Catalogue.xml", "Products"),
                    Route("Levels", "LevelsImportDataTemplate.xslt", "Levels.xml", "Levels")),
                new Transform("LevelsImportRequestTemplate.xml") { ID = "Levels", CheckExistSourceDataFile = false });
            // The query parameter holds the request template's file name without its .xml
            // extension.
            products.Exchange.Parameters.Add(new QueryParameter { Value = "ProductImportRequestTemplate" });
            configuration.Channels.Import.Entites.Add(products);
            ExchangeEntity customers = Entity("ImportCustomer",
                Transfer("Customer", "CustomerImportRequestTemplate.xml",
                    Route("Customers", "CustomerImportDataTemplate.xslt", "Customers.xml", "Customers")));
            // Same pattern as products: the parameter names the customer request template without
            // its extension.
            customers.Exchange.Parameters.Add(new QueryParameter { Value = "CustomerImportRequestTemplate" });
            configuration.Channels.Import.Entites.Add(customers);

            // objednavky obchodu jako prijate objednavky Pohody, datovy balicek s polozkou za objednavku
            configuration.Channels.Export.Entites.Add(Entity("ExportOrder",
                Transfer("Order", "Orders.xml",
                    Route("Orders", "OrderExportDataTemplate.xslt", "Orders.xml", "Orders"))));
            return configuration;
        }
    }
}
