/*
 * Persists the Money S4/S5 connector's options through the .NET application settings base, stored
 * by SqlSettingsProvider under the group name. Each property uses the settings indexer with a key
 * equal to its own name. The base matches that key against the declared properties, so renaming
 * only one of the two throws SettingsPropertyNotFoundException. The SQL, e-shop, export code and
 * folder values are the ones MoneySxConnectorManager reads. The address-key options are not used
 * there.
 */
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneySx
{
    /// <summary>
    /// Nastaveni konektoru Money S4/S5 (006): databaze Money (server, instance, prihlaseni), e-shop Money a uzivatel
    /// a schemata dokladu, pod kterymi se zakaznici a objednavky obchodu zapisuji; docasny adresar souboru nactenych
    /// z databaze Money; adresni klice zakazniku e-shopu a priznaku zasilani novinek (predvolby konektoru, ktere jeho
    /// Setuper vyzaduje, jsou-li zapnute, jako konektor zapnute vychozi).
    /// </summary>
    [SettingsGroupName("MoneySxConnectorManagerSettings")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class MoneySxConnectorManagerSettings : DataConnectorSettings
    {
        /// <summary>
        /// This group, together with eShopGUID and eShopName, is copied by the manager into its SQL
        /// connection.
        /// </summary>
        [ApplicationScopedSetting]
        public string SQLServerName { get { return (string)this["SQLServerName"]; } set { this["SQLServerName"] = value; } }

        [ApplicationScopedSetting]
        public string SQLInstanceName { get { return (string)this["SQLInstanceName"]; } set { this["SQLInstanceName"] = value; } }

        [ApplicationScopedSetting]
        public bool SQLLocalAtribute { get { return (bool)this["SQLLocalAtribute"]; } set { this["SQLLocalAtribute"] = value; } }

        [ApplicationScopedSetting]
        public bool SQLAuthorization { get { return (bool)this["SQLAuthorization"]; } set { this["SQLAuthorization"] = value; } }

        [ApplicationScopedSetting]
        public string SQLID { get { return (string)this["SQLID"]; } set { this["SQLID"] = value; } }

        [ApplicationScopedSetting]
        public string SQLPassword { get { return (string)this["SQLPassword"]; } set { this["SQLPassword"] = value; } }

        [ApplicationScopedSetting]
        public string SQLDB { get { return (string)this["SQLDB"]; } set { this["SQLDB"] = value; } }

        [ApplicationScopedSetting]
        public string eShopGUID { get { return (string)this["eShopGUID"]; } set { this["eShopGUID"] = value; } }

        [ApplicationScopedSetting]
        public string eShopName { get { return (string)this["eShopName"]; } set { this["eShopName"] = value; } }

        /// <summary>
        /// ExportUserID and the two ExportSchemaKod values become parameters on both channels, and
        /// the manager replaces a null value with an empty string.
        /// </summary>
        [ApplicationScopedSetting]
        public string ExportUserID { get { return (string)this["ExportUserID"]; } set { this["ExportUserID"] = value; } }

        [ApplicationScopedSetting]
        public string ExportSchemaKodCustommer { get { return (string)this["ExportSchemaKodCustommer"]; } set { this["ExportSchemaKodCustommer"] = value; } }

        [ApplicationScopedSetting]
        public string ExportSchemaKodOrder { get { return (string)this["ExportSchemaKodOrder"]; } set { this["ExportSchemaKodOrder"] = value; } }

        /// <summary>
        /// Copied by the manager into the import channel's Locations.
        /// </summary>
        [ApplicationScopedSetting]
        public string SourceFileLocationFromDB { get { return (string)this["SourceFileLocationFromDB"]; } set { this["SourceFileLocationFromDB"] = value; } }

        /// <summary>
        /// Defaults to true, as does UseAdrKeySendNews. The matching key strings have no default,
        /// so a switch can be on while its key is still empty.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseAdrKeyCustomer { get { return (bool)this["UseAdrKeyCustomer"]; } set { this["UseAdrKeyCustomer"] = value; } }

        [ApplicationScopedSetting]
        public string AdrKeyCustomer { get { return (string)this["AdrKeyCustomer"]; } set { this["AdrKeyCustomer"] = value; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseAdrKeySendNews { get { return (bool)this["UseAdrKeySendNews"]; } set { this["UseAdrKeySendNews"] = value; } }

        /// <summary>
        /// Stored independently of UseAdrKeySendNews and keeps its value while that switch is off.
        /// </summary>
        [ApplicationScopedSetting]
        public string AdrKeySendNews { get { return (string)this["AdrKeySendNews"]; } set { this["AdrKeySendNews"] = value; } }
    }
}
