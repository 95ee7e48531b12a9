/*
 * Persists the Pohoda connector's options through the .NET application settings base, stored by
 * SqlSettingsProvider under the group name. Each property reads and writes the settings indexer
 * under a key equal to its own name. The base matches keys against the declared properties, so
 * renaming one side alone throws SettingsPropertyNotFoundException. PohodaConnectorManager reads
 * only AppPath, User, Password and DataFile to build the command line and channel metadata. The
 * remaining options are not read by its CreateConfiguration. Five switches declare a true default
 * and OrderDateTimeIgnoreTo declares a date default; every other property has none, so its value
 * depends on what the provider has stored.
 */
using System;
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    /// <summary>
    /// Nastaveni konektoru Pohody: program (Pohoda.exe), ucetni jednotka (ICO, rok, datovy soubor) a prihlaseni,
    /// katalog (nazvy, popisy, ceny, sklady jako urovne), zakaznici, objednavky a sluzby jako jejich polozky. Predvolby
    /// konektoru (PohodaPreferenceWraper) se berou ze stejnojmennych voleb.
    /// </summary>
    [SettingsGroupName("PohodaConnectorManagerSettings")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class PohodaConnectorManagerSettings : DataConnectorSettings
    {
        /// <summary>
        /// Typed as the connector library's CustomerImportExportAddressFromTo enum and stored and
        /// read back as that enum. No default is declared.
        /// </summary>
        [ApplicationScopedSetting]
        public CustomerImportExportAddressFromTo AddressFromTo { get { return (CustomerImportExportAddressFromTo)this["AddressFromTo"]; } set { this["AddressFromTo"] = value; } }

        /// <summary>
        /// Becomes Binding.Address of both the import and export channels, so it names the program
        /// the manager runs with the /XML arguments.
        /// </summary>
        [ApplicationScopedSetting]
        public string AppPath { get { return (string)this["AppPath"]; } set { this["AppPath"] = value; } }

        /// <summary>
        /// AuthorExtraPayCodes and SettlingExtraPayCodes are each kept as one string. Any splitting
        /// into separate codes happens outside this class.
        /// </summary>
        [ApplicationScopedSetting]
        public string AuthorExtraPayCodes { get { return (string)this["AuthorExtraPayCodes"]; } set { this["AuthorExtraPayCodes"] = value; } }

        /// <summary>
        /// BatchProductType, CatalogueNumberFrom and ImportWithSelectedLanguagueID are plain ints
        /// without declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public int BatchProductType { get { return (int)this["BatchProductType"]; } set { this["BatchProductType"] = value; } }

        [ApplicationScopedSetting]
        public int CatalogueNumberFrom { get { return (int)this["CatalogueNumberFrom"]; } set { this["CatalogueNumberFrom"] = value; } }

        /// <summary>
        /// Kept apart from AppPath; the manager uses only AppPath as the channel address.
        /// </summary>
        [ApplicationScopedSetting]
        public string ConnectorAppFolder { get { return (string)this["ConnectorAppFolder"]; } set { this["ConnectorAppFolder"] = value; } }

        /// <summary>
        /// Sent as the database metadata of both channels, next to empty input and response
        /// directory entries.
        /// </summary>
        [ApplicationScopedSetting]
        public string DataFile { get { return (string)this["DataFile"]; } set { this["DataFile"] = value; } }

        /// <summary>
        /// DescriptionFrom and EnhancedDescriptionFrom share the ProductImportDescriptionFrom enum
        /// but are stored separately, so each can hold a different value.
        /// </summary>
        [ApplicationScopedSetting]
        public ProductImportDescriptionFrom DescriptionFrom { get { return (ProductImportDescriptionFrom)this["DescriptionFrom"]; } set { this["DescriptionFrom"] = value; } }

        [ApplicationScopedSetting]
        public ProductImportDescriptionFrom EnhancedDescriptionFrom { get { return (ProductImportDescriptionFrom)this["EnhancedDescriptionFrom"]; } set { this["EnhancedDescriptionFrom"] = value; } }

        /// <summary>
        /// Typed as the connector library's ESLanguageVersion enum. It is stored apart from the
        /// import language switch and its numeric ID below.
        /// </summary>
        [ApplicationScopedSetting]
        public ESLanguageVersion ESInstalledLanguageVersion { get { return (ESLanguageVersion)this["ESInstalledLanguageVersion"]; } set { this["ESInstalledLanguageVersion"] = value; } }

        /// <summary>
        /// The discount and carrier export switches are independent bools without declared
        /// defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ExportBonusDiscount { get { return (bool)this["ExportBonusDiscount"]; } set { this["ExportBonusDiscount"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportCarrierToEs { get { return (bool)this["ExportCarrierToEs"]; } set { this["ExportCarrierToEs"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportVolumeDiscount { get { return (bool)this["ExportVolumeDiscount"]; } set { this["ExportVolumeDiscount"] = value; } }

        /// <summary>
        /// Ico and Year are held as strings, so this class applies no numeric or length check to
        /// either.
        /// </summary>
        [ApplicationScopedSetting]
        public string Ico { get { return (string)this["Ico"]; } set { this["Ico"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportIndividualPrice { get { return (bool)this["ImportIndividualPrice"]; } set { this["ImportIndividualPrice"] = value; } }

        /// <summary>
        /// ImportIndividualPrice, ImportProductInNotMapStoreroom and ImportSettlingExtraPay are
        /// independent bools without declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ImportProductInNotMapStoreroom { get { return (bool)this["ImportProductInNotMapStoreroom"]; } set { this["ImportProductInNotMapStoreroom"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportSettlingExtraPay { get { return (bool)this["ImportSettlingExtraPay"]; } set { this["ImportSettlingExtraPay"] = value; } }

        /// <summary>
        /// A folder path kept as a raw string. It is not among the settings the manager copies into
        /// its channels.
        /// </summary>
        [ApplicationScopedSetting]
        public string ImportSourceFileLocation { get { return (string)this["ImportSourceFileLocation"]; } set { this["ImportSourceFileLocation"] = value; } }

        /// <summary>
        /// The switch and ImportWithSelectedLanguagueID are separate settings, so the ID keeps its
        /// stored value while the switch is off.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ImportWithSelectedLanguague { get { return (bool)this["ImportWithSelectedLanguague"]; } set { this["ImportWithSelectedLanguague"] = value; } }

        [ApplicationScopedSetting]
        public int ImportWithSelectedLanguagueID { get { return (int)this["ImportWithSelectedLanguagueID"]; } set { this["ImportWithSelectedLanguagueID"] = value; } }

        [ApplicationScopedSetting]
        public bool IsExtraPayWithVat { get { return (bool)this["IsExtraPayWithVat"]; } set { this["IsExtraPayWithVat"] = value; } }

        /// <summary>
        /// The switch and UserFilterNameForCustomers are stored separately, so the filter name
        /// survives while the switch is off.
        /// </summary>
        [ApplicationScopedSetting]
        public bool IsUserFilterForCustomersUsed { get { return (bool)this["IsUserFilterForCustomersUsed"]; } set { this["IsUserFilterForCustomersUsed"] = value; } }

        [ApplicationScopedSetting]
        public bool JoinDifferentStore { get { return (bool)this["JoinDifferentStore"]; } set { this["JoinDifferentStore"] = value; } }

        /// <summary>
        /// The two measure-unit names are free strings with no declared default.
        /// </summary>
        [ApplicationScopedSetting]
        public string MeasureUnitNameForSale { get { return (string)this["MeasureUnitNameForSale"]; } set { this["MeasureUnitNameForSale"] = value; } }

        [ApplicationScopedSetting]
        public string MeasureUnitNameForSalePrice { get { return (string)this["MeasureUnitNameForSalePrice"]; } set { this["MeasureUnitNameForSalePrice"] = value; } }

        /// <summary>
        /// Typed as the connector library's ProductImportNameFrom enum with no declared default.
        /// </summary>
        [ApplicationScopedSetting]
        public ProductImportNameFrom NameFrom { get { return (ProductImportNameFrom)this["NameFrom"]; } set { this["NameFrom"] = value; } }

        /// <summary>
        /// OrderComment and OrderText are free strings without declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public string OrderComment { get { return (string)this["OrderComment"]; } set { this["OrderComment"] = value; } }

        /// <summary>
        /// Defaults to true when the provider has no stored value.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool OrderCurrencyToDefaultCurrency { get { return (bool)this["OrderCurrencyToDefaultCurrency"]; } set { this["OrderCurrencyToDefaultCurrency"] = value; } }

        /// <summary>
        /// The default string is converted to a DateTime at midnight whenever nothing is stored.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("2000-01-01")]
        public DateTime OrderDateTimeIgnoreTo { get { return (DateTime)this["OrderDateTimeIgnoreTo"]; } set { this["OrderDateTimeIgnoreTo"] = value; } }

        /// <summary>
        /// Stored as raw text. This class does not check its placeholders.
        /// </summary>
        [ApplicationScopedSetting]
        public string OrderEetFormatString { get { return (string)this["OrderEetFormatString"]; } set { this["OrderEetFormatString"] = value; } }

        [ApplicationScopedSetting]
        public bool OrderFullConnection { get { return (bool)this["OrderFullConnection"]; } set { this["OrderFullConnection"] = value; } }

        [ApplicationScopedSetting]
        public string OrderText { get { return (string)this["OrderText"]; } set { this["OrderText"] = value; } }

        /// <summary>
        /// Packing, payment and postage each use three settings: a ServicesAsOrderItem mode, the
        /// item text, and a VAT rate held as a string. The three groups are independent, so each
        /// service can be configured differently.
        /// </summary>
        [ApplicationScopedSetting]
        public ServicesAsOrderItem PackingAsOrderItem { get { return (ServicesAsOrderItem)this["PackingAsOrderItem"]; } set { this["PackingAsOrderItem"] = value; } }

        [ApplicationScopedSetting]
        public string PackingAsOrderItemText { get { return (string)this["PackingAsOrderItemText"]; } set { this["PackingAsOrderItemText"] = value; } }

        [ApplicationScopedSetting]
        public string PackingAsOrderItemVatRate { get { return (string)this["PackingAsOrderItemVatRate"]; } set { this["PackingAsOrderItemVatRate"] = value; } }

        /// <summary>
        /// ParseNameTitles has no default, while ParseNameTitlesIndependently below defaults to
        /// true, so the second can be true while the first is false.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ParseNameTitles { get { return (bool)this["ParseNameTitles"]; } set { this["ParseNameTitles"] = value; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool ParseNameTitlesIndependently { get { return (bool)this["ParseNameTitlesIndependently"]; } set { this["ParseNameTitlesIndependently"] = value; } }

        /// <summary>
        /// Passed, like User, as a quoted command-line argument on both channels.
        /// </summary>
        [ApplicationScopedSetting]
        public string Password { get { return (string)this["Password"]; } set { this["Password"] = value; } }

        /// <summary>
        /// Payment group: mode, item text and string VAT rate, following the same pattern as
        /// packing.
        /// </summary>
        [ApplicationScopedSetting]
        public ServicesAsOrderItem PaymentAsOrderItem { get { return (ServicesAsOrderItem)this["PaymentAsOrderItem"]; } set { this["PaymentAsOrderItem"] = value; } }

        [ApplicationScopedSetting]
        public string PaymentAsOrderItemText { get { return (string)this["PaymentAsOrderItemText"]; } set { this["PaymentAsOrderItemText"] = value; } }

        [ApplicationScopedSetting]
        public string PaymentAsOrderItemVatRate { get { return (string)this["PaymentAsOrderItemVatRate"]; } set { this["PaymentAsOrderItemVatRate"] = value; } }

        /// <summary>
        /// Postage group: mode, item text and string VAT rate, following the same pattern as
        /// packing and payment.
        /// </summary>
        [ApplicationScopedSetting]
        public ServicesAsOrderItem PostageAsOrderItem { get { return (ServicesAsOrderItem)this["PostageAsOrderItem"]; } set { this["PostageAsOrderItem"] = value; } }

        [ApplicationScopedSetting]
        public string PostageAsOrderItemText { get { return (string)this["PostageAsOrderItemText"]; } set { this["PostageAsOrderItemText"] = value; } }

        [ApplicationScopedSetting]
        public string PostageAsOrderItemVatRate { get { return (string)this["PostageAsOrderItemVatRate"]; } set { this["PostageAsOrderItemVatRate"] = value; } }

        /// <summary>
        /// The request type enum and ProductImportRequestValue are stored as a pair of separate
        /// settings with no declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public ProductImportRequestTypes ProductImportRequestType { get { return (ProductImportRequestTypes)this["ProductImportRequestType"]; } set { this["ProductImportRequestType"] = value; } }

        [ApplicationScopedSetting]
        public string ProductImportRequestValue { get { return (string)this["ProductImportRequestValue"]; } set { this["ProductImportRequestValue"] = value; } }

        [ApplicationScopedSetting]
        public bool ProductParameterAsSelectable { get { return (bool)this["ProductParameterAsSelectable"]; } set { this["ProductParameterAsSelectable"] = value; } }

        [ApplicationScopedSetting]
        public string SettlingExtraPayCodes { get { return (string)this["SettlingExtraPayCodes"]; } set { this["SettlingExtraPayCodes"] = value; } }

        /// <summary>
        /// ShowInfoForm, SurnameToCompaneyName and UnregisteredToAddressbook are independent bools
        /// without declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ShowInfoForm { get { return (bool)this["ShowInfoForm"]; } set { this["ShowInfoForm"] = value; } }

        [ApplicationScopedSetting]
        public bool SurnameToCompaneyName { get { return (bool)this["SurnameToCompaneyName"]; } set { this["SurnameToCompaneyName"] = value; } }

        [ApplicationScopedSetting]
        public bool UnregisteredToAddressbook { get { return (bool)this["UnregisteredToAddressbook"]; } set { this["UnregisteredToAddressbook"] = value; } }

        /// <summary>
        /// The UseActionPriceList, UseBatchAsProduct and UseChargesWithVat switches have no
        /// declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public bool UseActionPriceList { get { return (bool)this["UseActionPriceList"]; } set { this["UseActionPriceList"] = value; } }

        [ApplicationScopedSetting]
        public bool UseBatchAsProduct { get { return (bool)this["UseBatchAsProduct"]; } set { this["UseBatchAsProduct"] = value; } }

        [ApplicationScopedSetting]
        public bool UseChargesWithVat { get { return (bool)this["UseChargesWithVat"]; } set { this["UseChargesWithVat"] = value; } }

        /// <summary>
        /// The three stock-count switches are stored separately, so any combination of them can be
        /// on at once.
        /// </summary>
        [ApplicationScopedSetting]
        public bool UseCountMinusReceivedOrders { get { return (bool)this["UseCountMinusReceivedOrders"]; } set { this["UseCountMinusReceivedOrders"] = value; } }

        [ApplicationScopedSetting]
        public bool UseCountMinusReservation { get { return (bool)this["UseCountMinusReservation"]; } set { this["UseCountMinusReservation"] = value; } }

        [ApplicationScopedSetting]
        public bool UseNotNegativeCount { get { return (bool)this["UseNotNegativeCount"]; } set { this["UseNotNegativeCount"] = value; } }

        /// <summary>
        /// Sent as the quoted user argument on the Pohoda command line of both channels.
        /// </summary>
        [ApplicationScopedSetting]
        public string User { get { return (string)this["User"]; } set { this["User"] = value; } }

        [ApplicationScopedSetting]
        public string UserFilterNameForCustomers { get { return (string)this["UserFilterNameForCustomers"]; } set { this["UserFilterNameForCustomers"] = value; } }

        /// <summary>
        /// UseSaleAsPreferValue, UseStorageTreeAsLevels and UseTreeAsDepartment are independent
        /// bools without declared defaults.
        /// </summary>
        [ApplicationScopedSetting]
        public bool UseSaleAsPreferValue { get { return (bool)this["UseSaleAsPreferValue"]; } set { this["UseSaleAsPreferValue"] = value; } }

        [ApplicationScopedSetting]
        public bool UseStorageTreeAsLevels { get { return (bool)this["UseStorageTreeAsLevels"]; } set { this["UseStorageTreeAsLevels"] = value; } }

        [ApplicationScopedSetting]
        public bool UseTreeAsDepartment { get { return (bool)this["UseTreeAsDepartment"]; } set { this["UseTreeAsDepartment"] = value; } }

        /// <summary>
        /// Has no declared default, unlike WithOrdersWithoutAddress below.
        /// </summary>
        [ApplicationScopedSetting]
        public bool WithAlreadyExportedOrders { get { return (bool)this["WithAlreadyExportedOrders"]; } set { this["WithAlreadyExportedOrders"] = value; } }

        /// <summary>
        /// Defaults to true when nothing is stored, while WithOrdersWithoutItems has no declared
        /// default.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool WithOrdersWithoutAddress { get { return (bool)this["WithOrdersWithoutAddress"]; } set { this["WithOrdersWithoutAddress"] = value; } }

        [ApplicationScopedSetting]
        public bool WithOrdersWithoutItems { get { return (bool)this["WithOrdersWithoutItems"]; } set { this["WithOrdersWithoutItems"] = value; } }

        /// <summary>
        /// Held as a string together with Ico, and not read by the manager's CreateConfiguration.
        /// </summary>
        [ApplicationScopedSetting]
        public string Year { get { return (string)this["Year"]; } set { this["Year"] = value; } }
    }
}
