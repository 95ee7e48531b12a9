/*
 * Builds the Money S5 connector's exchange configuration from its stored settings. It sets up the
 * SQL connection, adds two import entities that read only rows changed since the last transfer,
 * adds one export entity for orders, and adds the order properties whose transfer can be ruled.
 * The settings object is created on first use and reused. Every CreateConfiguration call therefore
 * reads the same instance, and edits made through Settings appear in the next configuration built.
 * CreateSetuper and CreateConvertor are factory hooks the base manager calls. Setuper only casts
 * the object the base manager holds.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.MoneyS5Connectors;
using static Quaretix.InShop.DataExchange.DataConnectors.SqlConnectorConfiguration;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
    /// <summary>
    /// Spravce konektoru Money S5 (030): cte pohledy e-shopu v databazi Money S5 (S5JET_SCS5_*) prubezne po zaznamech
    /// (artikly jako katalog, zakaznici) a objednavky obchodu zapisuje do jejich tabulky. Jmena entit a souboru jsou
    /// ta, podle kterych je hleda ctecka a zapisovac konektoru (ImportCatalogue/PRODUCT, ImportCustomer/CUSTOMER,
    /// ExportOrder/ORDER).
    /// </summary>
    public class MoneyS5ConnectorManager : DataConnectorManager
    {
        /// <summary>
        /// Appended to each import SELECT. It keeps only rows of the configured e-shop changed at
        /// or after the last transfer; because the test is &gt;=, a row stamped exactly at that
        /// moment is read again. ORDER BY 1 sorts by the first selected column, which is the GUID
        /// column heading each column list once {0} is filled.
        /// </summary>
        private const string Changed = " WHERE GUIeShop = @eShopGUID AND Modify_Date >= @LastTransfer ORDER BY 1";
        private MoneyS5ConnectorManagerSettings settings;

        public MoneyS5ConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
            // Takes the value CatalogueImportSchemaPath has after the base constructor has run, so
            // store-state imports use the catalogue schema. A later change to
            // CatalogueImportSchemaPath is not followed unless this property is set again.
            StoreStatesImportSchemaPath = CatalogueImportSchemaPath;
        }

        public override Type ConnectorType
        {
            get { return typeof(MoneyS5Connector); }
        }

        protected override string SchemaSuffix
        {
            get { return "moneys5"; }
        }

        /// <summary>
        /// Importni schema skladovych stavu (import jen skladu bere stavy z katalogu).
        /// </summary>
        public string StoreStatesImportSchemaPath { get; set; }

        public MoneyS5ConnectorManagerSettings Settings
        {
            get
            {
                // Created on first read and kept in the field afterwards, so ConnectorSettings and
                // CreateConfiguration always work on one instance.
                if (settings == null)
                    settings = new MoneyS5ConnectorManagerSettings();
                return settings;
            }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(MoneyS5PreferenceWraper); }
        }

        public MoneyS5Setuper Setuper
        {
            // The cast holds while BaseSetuper is the object made by CreateSetuper below. A null
            // BaseSetuper is returned as null, and any other type throws InvalidCastException.
            get { return (MoneyS5Setuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new MoneyS5Setuper(configPath);
        }

        protected override DataConnectorConvertor CreateConvertor()
        {
            return new MoneyS5ConnectorConvertor(this);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            // Connection values are copied from Settings when the configuration is built. Changing
            // Settings afterwards affects only configurations built later.
            SetConnection(configuration, new SqlConnection
            {
                SQLServerName = Settings.SQLServerName, SQLInstanceName = Settings.SQLInstanceName, SQLLocalAtribute = Settings.SQLLocalAtribute,
                SQLAuthorization = Settings.SQLAuthorization, SQLID = Settings.SQLID, SQLPassword = Settings.SQLPassword, SQLDB = Settings.SQLDB,
                eShopGUID = Settings.eShopGUID, eShopName = Settings.eShopName
            });
            // docasny adresar souboru (obrazku) nactenych z databaze Money S5
            configuration.Channels.Import.Locations.SourceFileLocationFromDB = Settings.SourceFileLocationFromDB;
            // Read gets the query with a {0} placeholder and the column list as a separate
            // argument, followed by the list and data XSLT templates. The view, the column list
            // and the templates therefore need to agree on column names.
            configuration.Channels.Import.Entites.Add(Entity("ImportCatalogue", Read("PRODUCT", "SELECT {0} FROM S5JET_SCS5_ViewArtikly" + Changed, "GUIArtikl, Kod, Nazev, Cena",
                "ProductImportListTemplate.xslt", "ProductImportDataTemplate.xslt")));
            configuration.Channels.Import.Entites.Add(Entity("ImportCustomer", Read("CUSTOMER", "SELECT {0} FROM S5JET_SCS5_ViewZakaznici" + Changed, "GUIZakaznik, Nazev, Email",
                "CustomerImportListTemplate.xslt", "CustomerImportDataTemplate.xslt")));
            configuration.Channels.Export.Entites.Add(Entity("ExportOrder", Write("ORDER", "OrderExportDataTemplate.xslt")));
            // vlastnosti objednavek, jejichz prenos modul nastavuje (strom exportu objednavek)
            ObjectOfTransferPropertyRules orders = new ObjectOfTransferPropertyRules { ObjectID = "Orders", Name = "Objednávky" };
            // Each rule uses the same name as both PropertyID and display Name. Adding a name to
            // this array adds one more rule to the Orders object.
            foreach (string property in new[] { "OrderNumber", "IDDeliveryMethod", "IDPaymentMethod" })
                orders.Properties.Add(new TransferPropertyRule { PropertyID = property, Name = property });
            configuration.TransferRulesSetting.Objects.Add(orders);
            return configuration;
        }
    }
}
