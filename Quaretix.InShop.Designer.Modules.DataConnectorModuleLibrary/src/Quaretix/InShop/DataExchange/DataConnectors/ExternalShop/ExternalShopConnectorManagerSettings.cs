/*
 * Adds three text settings to the shared connector options, naming the customer, order and product
 * data files to import. RestoreSettings matches attributes by property name, so these also restore
 * from the same-named DatFileImport values in a Money backup.
 */
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataExchange.DataConnectors.ExternalShop
{
    /// <summary>
    /// Nastaveni konektoru externiho obchodu (075): datove soubory exportu obchodu (cesta nebo adresa http) se
    /// zakazniky, objednavkami a zbozim.
    /// </summary>
    [SettingsGroupName("ExternalShopConnectorManagerSettings")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class ExternalShopConnectorManagerSettings : DataConnectorSettings
    {
        /// <summary>
        /// Stored exactly as given; nothing here checks that the path or address exists.
        /// </summary>
        [ApplicationScopedSetting]
        public string DatFileImportCustomer { get { return (string)this["DatFileImportCustomer"]; } set { this["DatFileImportCustomer"] = value; } }

        [ApplicationScopedSetting]
        public string DatFileImportOrder { get { return (string)this["DatFileImportOrder"]; } set { this["DatFileImportOrder"] = value; } }

        [ApplicationScopedSetting]
        public string DatFileImportProduct { get { return (string)this["DatFileImportProduct"]; } set { this["DatFileImportProduct"] = value; } }
    }
}
