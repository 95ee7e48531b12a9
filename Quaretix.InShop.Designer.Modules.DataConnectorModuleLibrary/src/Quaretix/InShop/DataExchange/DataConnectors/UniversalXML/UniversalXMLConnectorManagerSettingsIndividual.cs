using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataExchange.DataConnectors.UniversalXML
{
    /// <summary>
    /// Volby vymeny konektoru UniversalXML a adresa (soubor nebo http), odkud cte a kam zapisuje data.
    /// </summary>
    [SettingsGroupName("UniversalXMLConnectorManagerSettingsIndividual")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class UniversalXMLConnectorManagerSettingsIndividual : DataConnectorSettings
    {
        [ApplicationScopedSetting]
        public string Address { get { return (string)this["Address"]; } set { this["Address"] = value; } }
    }
}
