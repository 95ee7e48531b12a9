namespace Quaretix.InShop.DataExchange.DataConnectors.UniversalXML
{
    /// <summary>
    /// Nastaveni konektoru UniversalXML: volby, ktere si kazda konfigurace (sklad) drzi sama (Individual).
    /// </summary>
    public class UniversalXMLConnectorManagerSettings
    {
        private readonly UniversalXMLConnectorManagerSettingsIndividual individual = new UniversalXMLConnectorManagerSettingsIndividual();

        public UniversalXMLConnectorManagerSettingsIndividual Individual
        {
            get { return individual; }
        }
    }
}
