/*
 * Persists the Money S5 connector's options through the .NET application settings base, with
 * SqlSettingsProvider as the store and the group name as their section. Every property reads and
 * writes the settings indexer under a key equal to its own name. The base builds its property list
 * from these declarations, so a key that differs from its property name throws
 * SettingsPropertyNotFoundException when used. Only OrderDateTimeIgnoreTo and
 * PrioritizeImageFromDB declare defaults. The SQL and e-shop values and SourceFileLocationFromDB
 * are what MoneyS5ConnectorManager copies into its configuration; the other options are not read
 * there.
 */
using System;
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
    /// <summary>
    /// Nastaveni konektoru Money S5: databaze Money S5 (server, instance, prihlaseni Windows nebo SQL), e-shop Money S5
    /// (GUID a jmeno), obrazky a prilohy (z adresaru nebo z databaze), objednavky. Predvolby konektoru
    /// (MoneyS5PreferenceWraper) se berou ze stejnojmennych voleb.
    /// </summary>
    [SettingsGroupName("MoneyS5ConnectorManagerSettings")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class MoneyS5ConnectorManagerSettings : DataConnectorSettings
    {
        /// <summary>
        /// Copied, together with eShopName, into the SQL connection that MoneyS5ConnectorManager
        /// builds.
        /// </summary>
        [ApplicationScopedSetting]
        public string eShopGUID { get { return (string)this["eShopGUID"]; } set { this["eShopGUID"] = value; } }

        [ApplicationScopedSetting]
        public string eShopName { get { return (string)this["eShopName"]; } set { this["eShopName"] = value; } }

        /// <summary>
        /// The image and attachment switches are independent bools with no declared default. The
        /// DB-suffixed ones sit beside the folder settings SourceFileLocationImgCategory and
        /// SourceFileLocationImgProduct.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ImportCategoryImg { get { return (bool)this["ImportCategoryImg"]; } set { this["ImportCategoryImg"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductAttachmentDB { get { return (bool)this["ImportProductAttachmentDB"]; } set { this["ImportProductAttachmentDB"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductImg { get { return (bool)this["ImportProductImg"]; } set { this["ImportProductImg"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductImgDB { get { return (bool)this["ImportProductImgDB"]; } set { this["ImportProductImgDB"] = value; } }

        /// <summary>
        /// The declared default string is converted to a DateTime at midnight. It applies only when
        /// the provider returns no stored value.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime OrderDateTimeIgnoreTo { get { return (DateTime)this["OrderDateTimeIgnoreTo"]; } set { this["OrderDateTimeIgnoreTo"] = value; } }

        /// <summary>
        /// The only image option with a declared default, which is true when nothing is stored.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool PrioritizeImageFromDB { get { return (bool)this["PrioritizeImageFromDB"]; } set { this["PrioritizeImageFromDB"] = value; } }

        /// <summary>
        /// Copied by the manager into the import channel's Locations, unlike the two image folder
        /// settings below.
        /// </summary>
        [ApplicationScopedSetting]
        public string SourceFileLocationFromDB { get { return (string)this["SourceFileLocationFromDB"]; } set { this["SourceFileLocationFromDB"] = value; } }

        [ApplicationScopedSetting]
        public string SourceFileLocationImgCategory { get { return (string)this["SourceFileLocationImgCategory"]; } set { this["SourceFileLocationImgCategory"] = value; } }

        [ApplicationScopedSetting]
        public string SourceFileLocationImgProduct { get { return (string)this["SourceFileLocationImgProduct"]; } set { this["SourceFileLocationImgProduct"] = value; } }

        /// <summary>
        /// SQLAuthorization and SQLLocalAtribute are bools without defaults. Like SQLID,
        /// SQLPassword, SQLDB, SQLServerName and SQLInstanceName, they are passed to the connection
        /// unchanged.
        /// </summary>
        [ApplicationScopedSetting]
        public bool SQLAuthorization { get { return (bool)this["SQLAuthorization"]; } set { this["SQLAuthorization"] = value; } }

        [ApplicationScopedSetting]
        public string SQLDB { get { return (string)this["SQLDB"]; } set { this["SQLDB"] = value; } }

        [ApplicationScopedSetting]
        public string SQLID { get { return (string)this["SQLID"]; } set { this["SQLID"] = value; } }

        [ApplicationScopedSetting]
        public string SQLInstanceName { get { return (string)this["SQLInstanceName"]; } set { this["SQLInstanceName"] = value; } }

        [ApplicationScopedSetting]
        public bool SQLLocalAtribute { get { return (bool)this["SQLLocalAtribute"]; } set { this["SQLLocalAtribute"] = value; } }

        [ApplicationScopedSetting]
        public string SQLPassword { get { return (string)this["SQLPassword"]; } set { this["SQLPassword"] = value; } }

        [ApplicationScopedSetting]
        public string SQLServerName { get { return (string)this["SQLServerName"]; } set { this["SQLServerName"] = value; } }

        /// <summary>
        /// Has no declared default and is not read by the manager's CreateConfiguration.
        /// </summary>
        [ApplicationScopedSetting]
        public bool WithAlreadyExportedOrders { get { return (bool)this["WithAlreadyExportedOrders"]; } set { this["WithAlreadyExportedOrders"] = value; } }
    }
}
