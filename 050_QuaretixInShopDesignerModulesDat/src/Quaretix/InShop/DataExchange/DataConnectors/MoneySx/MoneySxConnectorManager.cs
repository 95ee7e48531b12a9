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
    /// Spravce konektoru Money S4/S5 (006) pro ulohy planovace: spojeni s databazi Money a e-shop Money; entity
    /// a sablony konektoru dodava jeho modul (ten mezi dily neni), bez nich konfigurace zadnou entitu nema.
    /// </summary>
    public class MoneySxConnectorManager : DataConnectorManager
    {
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
            get { return (MoneySxSetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new MoneySxSetuper(configPath);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            SetConnection(configuration, new SqlConnection
            {
                SQLServerName = Settings.SQLServerName, SQLInstanceName = Settings.SQLInstanceName, SQLLocalAtribute = Settings.SQLLocalAtribute,
                SQLAuthorization = Settings.SQLAuthorization, SQLID = Settings.SQLID, SQLPassword = Settings.SQLPassword, SQLDB = Settings.SQLDB,
                eShopGUID = Settings.eShopGUID, eShopName = Settings.eShopName
            });
            foreach (Channel channel in new[] { configuration.Channels.Import, configuration.Channels.Export })
            {
                channel.Binding.Parameters.Add(new Parameter("ExportUserID", Settings.ExportUserID ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("ExportSchemaKodCustommer", Settings.ExportSchemaKodCustommer ?? string.Empty));
                channel.Binding.Parameters.Add(new Parameter("ExportSchemaKodOrder", Settings.ExportSchemaKodOrder ?? string.Empty));
            }
            return configuration;
        }
    }
}
