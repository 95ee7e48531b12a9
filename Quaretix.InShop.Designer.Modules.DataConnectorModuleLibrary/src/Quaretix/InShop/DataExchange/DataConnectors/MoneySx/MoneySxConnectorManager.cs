/*
 * Builds the configuration the Money S4/S5 connector uses for scheduler tasks. A SQL connection
 * and e-shop identity come from settings. The user and document-schema codes are added as
 * parameters on both channels, the changed-row import queries are added for articles and
 * customers, and one order export is added. Settings are created lazily and reused, so every
 * configuration built reads the same instance. The base manager obtains the setuper through
 * CreateSetuper, and Setuper only casts it back.
 */
using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.MoneySxConnectors;
using static Quaretix.InShop.DataExchange.DataConnectors.SqlConnectorConfiguration;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneySx
{
    /// <summary>
    /// Spravce konektoru Money S4/S5 (006) pro ulohy planovace: spojeni s databazi Money a e-shop Money; cte pohledy
    /// e-shopu v databazi Money (CSW_EObchod_*) prubezne po zaznamech (artikly jako katalog, zakaznici) a objednavky
    /// obchodu zapisuje jako prijate objednavky pod uzivatelem a schematem z nastaveni. Jmena entit a souboru jsou ta,
    /// podle kterych je hleda ctecka a zapisovac konektoru (ImportCatalogue/PRODUCT, ImportCustomer/CUSTOMER,
    /// ExportOrder/ORDER).
    /// </summary>
    public class MoneySxConnectorManager : DataConnectorManager
    {
        /// <summary>
        /// Appended to each import SELECT. It filters by the e-shop's Parent_ID, skips rows flagged
        /// Deleted, and keeps rows modified at or after the last transfer; because of &gt;=, a row
        /// stamped at that exact moment is read twice. ORDER BY ID matches the ID column that leads
        /// both column lists.
        /// </summary>
        private const string Changed = " WHERE Parent_ID = @eShopGUID AND Deleted = 0 AND Modify_Date >= @LastTransfer ORDER BY ID";
        private MoneySxConnectorManagerSettings settings;

        public MoneySxConnectorManager(DesignerInfrastructure infrastructure, string warehouseSubdir)
            : base(infrastructure, warehouseSubdir)
        {
        }

        public override Type ConnectorType
        {
            get { return typeof(MoneySxConnector); }
        }

        protected override string SchemaSuffix
        {
            get { return "moneysx"; }
        }

        public MoneySxConnectorManagerSettings Settings
        {
            get
            {
                // First read creates the settings, and later reads return the same object that
                // CreateConfiguration uses.
                if (settings == null)
                    settings = new MoneySxConnectorManagerSettings();
                return settings;
            }
        }

        public override DataConnectorSettings ConnectorSettings
        {
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(MoneySxPreferenceWraper); }
        }

        public MoneySxSetuper Setuper
        {
            // Valid while BaseSetuper came from CreateSetuper. A null BaseSetuper comes back as
            // null, and another type throws InvalidCastException.
            get { return (MoneySxSetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new MoneySxSetuper(configPath);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            // Server, instance, authentication, credentials, database and e-shop identity are
            // copied at build time, so later edits need a new configuration.
            SetConnection(configuration, new SqlConnection
            {
                SQLServerName = Settings.SQLServerName, SQLInstanceName = Settings.SQLInstanceName, SQLLocalAtribute = Settings.SQLLocalAtribute,
                SQLAuthorization = Settings.SQLAuthorization, SQLID = Settings.SQLID, SQLPassword = Settings.SQLPassword, SQLDB = Settings.SQLDB,
                eShopGUID = Settings.eShopGUID, eShopName = Settings.eShopName
            });
            // Import and export channels get the same three parameters. The ?? operator turns an
            // unset setting into an empty string, so no parameter is created with a null value.
            foreach (Channel channel in new[] { configuration.Channels.Import, configuration.Channels.Export })
            {
                channel.Binding.Parameters.Add(new Parameter("ExportUserID", Settings.ExportUserID ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("ExportSchemaKodCustommer", Settings.ExportSchemaKodCustommer ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("ExportSchemaKodOrder", Settings.ExportSchemaKodOrder ?? string.Empty));
            }
            // docasny adresar souboru (obrazku) nactenych z databaze Money
            configuration.Channels.Import.Locations.SourceFileLocationFromDB = Settings.SourceFileLocationFromDB;
            // Read receives the query with its {0} placeholder, the column list separately, and
            // then the list and data templates. The ID column is listed first to match the ORDER
            // BY of Changed.
            configuration.Channels.Import.Entites.Add(Entity("ImportCatalogue", Read("PRODUCT", "SELECT {0} FROM CSW_EObchod_Artikl" + Changed, "ID, Kod, Nazev, Cena",
                "ProductImportListTemplate.xslt", "ProductImportDataTemplate.xslt")));
            configuration.Channels.Import.Entites.Add(Entity("ImportCustomer", Read("CUSTOMER", "SELECT {0} FROM CSW_EObchod_Zakaznik" + Changed, "ID, Nazev, Email",
                "CustomerImportListTemplate.xslt", "CustomerImportDataTemplate.xslt")));
            // Write takes only the entity name and the data template, with no query, because
            // orders flow out of the shop.
            configuration.Channels.Export.Entites.Add(Entity("ExportOrder", Write("ORDER", "OrderExportDataTemplate.xslt")));
            // No transfer rules are added here, so TransferRulesSetting keeps whatever a new
            // Configuration starts with.
            return configuration;
        }
    }
}
