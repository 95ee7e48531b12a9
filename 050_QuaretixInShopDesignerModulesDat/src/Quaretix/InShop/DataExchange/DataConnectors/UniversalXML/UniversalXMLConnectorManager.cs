using System;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.UniversalXMLConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.UniversalXML
{
    /// <summary>
    /// Spravce konektoru UniversalXML (013) pro ulohy planovace: adresa dat v obou kanalech; vazby polozek
    /// (UniversalBindings) nastavuje modul konektoru, ktery mezi dily neni.
    /// </summary>
    public class UniversalXMLConnectorManager : DataConnectorManager
    {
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
            get { return Settings; }
        }

        protected override Type PreferenceWraperType
        {
            get { return typeof(UniversalXMLPreferenceWraper); }
        }

        public UniversalXMLSetuper Setuper
        {
            get { return (UniversalXMLSetuper)BaseSetuper; }
        }

        protected override BaseSetuper CreateSetuper(string configPath)
        {
            return new UniversalXMLSetuper(configPath);
        }

        protected override Configuration CreateConfiguration()
        {
            Configuration configuration = new Configuration();
            configuration.Channels.Import.Binding.Address = Settings.Address;
            configuration.Channels.Export.Binding.Address = Settings.Address;
            return configuration;
        }
    }
}
