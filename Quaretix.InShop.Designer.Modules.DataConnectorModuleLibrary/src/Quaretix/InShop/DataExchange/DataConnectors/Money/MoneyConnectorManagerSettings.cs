/*
 * Adds the accounting program's own options to the shared connector options. These say where the
 * program, its library and its data live, which agenda, year and e-shop to open, and how
 * catalogue, stock and orders are converted. Every property reads and writes the setting of its
 * own name through the indexer, so the string must match the property name. MoneyConnectorManager
 * reads the path, agenda, year, password, e-shop number and exchange-folder settings when it
 * builds the setuper and channel configuration. It does not read the remaining switches.
 */
using System;
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.MoneyConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
    /// <summary>
    /// Nastaveni konektoru Money S3: program a jeho ctecka (cesty k programu, knihovne a datum), agenda, rok a
    /// e-shop agendy s jeho adresari vymeny, heslo, katalog, sklady, objednavky. Predvolby konektoru
    /// (MoneyPreferenceWraper) se berou ze stejnojmennych voleb.
    /// </summary>
    [SettingsGroupName("MoneyConnectorManagerSettings")]
    [SettingsProvider(typeof(SqlSettingsProvider))]
    public class MoneyConnectorManagerSettings : DataConnectorSettings
    {
        /// <summary>
        /// Backed up in round-trip form and parsed back with its Kind. With no default attribute it
        /// has no fallback text.
        /// </summary>
        [ApplicationScopedSetting]
        public DateTime AccountingYearFrom { get { return (DateTime)this["AccountingYearFrom"]; } set { this["AccountingYearFrom"] = value; } }

        /// <summary>
        /// When nothing is stored, the attribute text is converted to a DateTime and used. Only
        /// this end of the range has a default.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("9999-12-31")]
        public DateTime AccountingYearTo { get { return (DateTime)this["AccountingYearTo"]; } set { this["AccountingYearTo"] = value; } }

        [ApplicationScopedSetting]
        public string CustomerMoneyCategory { get { return (string)this["CustomerMoneyCategory"]; } set { this["CustomerMoneyCategory"] = value; } }

        /// <summary>
        /// MoneyConnectorManager uses this as the data folder of both channels and as the root of
        /// the report path. When it is empty, the report path is empty too.
        /// </summary>
        [ApplicationScopedSetting]
        public string DataPath { get { return (string)this["DataPath"]; } set { this["DataPath"] = value; } }

        /// <summary>
        /// The three DatFileImport paths reach the import channel only when ImportDataFromFiles is
        /// true.
        /// </summary>
        [ApplicationScopedSetting]
        public string DatFileImportCustomer { get { return (string)this["DatFileImportCustomer"]; } set { this["DatFileImportCustomer"] = value; } }

        [ApplicationScopedSetting]
        public string DatFileImportOrder { get { return (string)this["DatFileImportOrder"]; } set { this["DatFileImportOrder"] = value; } }

        [ApplicationScopedSetting]
        public string DatFileImportProduct { get { return (string)this["DatFileImportProduct"]; } set { this["DatFileImportProduct"] = value; } }

        /// <summary>
        /// Int settings like this are backed up as invariant digits and restored through
        /// Convert.ChangeType. Non-numeric text in a backup is reported as missing.
        /// </summary>
        [ApplicationScopedSetting]
        public int DefaultAmountInStore { get { return (int)this["DefaultAmountInStore"]; } set { this["DefaultAmountInStore"] = value; } }

        [ApplicationScopedSetting]
        public string DefaultMoneyPriceList { get { return (string)this["DefaultMoneyPriceList"]; } set { this["DefaultMoneyPriceList"] = value; } }

        [ApplicationScopedSetting]
        public string DeliveryAddressItemDescription { get { return (string)this["DeliveryAddressItemDescription"]; } set { this["DeliveryAddressItemDescription"] = value; } }

        /// <summary>
        /// Becomes the library folder of both channels.
        /// </summary>
        [ApplicationScopedSetting]
        public string DllPath { get { return (string)this["DllPath"]; } set { this["DllPath"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportBonusDiscount { get { return (bool)this["ExportBonusDiscount"]; } set { this["ExportBonusDiscount"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportVarSymbol { get { return (bool)this["ExportVarSymbol"]; } set { this["ExportVarSymbol"] = value; } }

        [ApplicationScopedSetting]
        public bool ExportVolumeDiscount { get { return (bool)this["ExportVolumeDiscount"]; } set { this["ExportVolumeDiscount"] = value; } }

        /// <summary>
        /// When true, the manager also sets the three DatFileImport paths on the import channel.
        /// </summary>
        [ApplicationScopedSetting]
        public bool ImportDataFromFiles { get { return (bool)this["ImportDataFromFiles"]; } set { this["ImportDataFromFiles"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportProductInNotMapStoreroom { get { return (bool)this["ImportProductInNotMapStoreroom"]; } set { this["ImportProductInNotMapStoreroom"] = value; } }

        [ApplicationScopedSetting]
        public bool ImportWithSelectedLanguague { get { return (bool)this["ImportWithSelectedLanguague"]; } set { this["ImportWithSelectedLanguague"] = value; } }

        [ApplicationScopedSetting]
        public int ImportWithSelectedLanguagueID { get { return (int)this["ImportWithSelectedLanguagueID"]; } set { this["ImportWithSelectedLanguagueID"] = value; } }

        [ApplicationScopedSetting]
        public bool IsDeliveryAddressAsItem { get { return (bool)this["IsDeliveryAddressAsItem"]; } set { this["IsDeliveryAddressAsItem"] = value; } }

        [ApplicationScopedSetting]
        public bool ItemsInSetAsItemsInOrder { get { return (bool)this["ItemsInSetAsItemsInOrder"]; } set { this["ItemsInSetAsItemsInOrder"] = value; } }

        [ApplicationScopedSetting]
        public bool JoinDifferentStore { get { return (bool)this["JoinDifferentStore"]; } set { this["JoinDifferentStore"] = value; } }

        /// <summary>
        /// The backup stores the enum member name and RestoreSettings parses it back. A name the
        /// enum no longer has is reported as missing.
        /// </summary>
        [ApplicationScopedSetting]
        public LevelOrdering LevelsOrdering { get { return (LevelOrdering)this["LevelsOrdering"]; } set { this["LevelsOrdering"] = value; } }

        /// <summary>
        /// Passed as the /a value; it also names the "Agenda." folder of the report path.
        /// </summary>
        [ApplicationScopedSetting]
        public string MoneyAgend { get { return (string)this["MoneyAgend"]; } set { this["MoneyAgend"] = value; } }

        /// <summary>
        /// Full path of the program file. It is the binding address of both channels, and its
        /// folder holds the money.ini used as ini metadata.
        /// </summary>
        [ApplicationScopedSetting]
        public string MoneyAppPath { get { return (string)this["MoneyAppPath"]; } set { this["MoneyAppPath"] = value; } }

        /// <summary>
        /// The manager formats this to at least two digits for the /f switch.
        /// </summary>
        [ApplicationScopedSetting]
        public int MoneyIShopID { get { return (int)this["MoneyIShopID"]; } set { this["MoneyIShopID"] = value; } }

        [ApplicationScopedSetting]
        public bool MoneyUsingZip { get { return (bool)this["MoneyUsingZip"]; } set { this["MoneyUsingZip"] = value; } }

        /// <summary>
        /// Kept as text and passed unchanged as the /r value; null becomes an empty string there.
        /// </summary>
        [ApplicationScopedSetting]
        public string MoneyYear { get { return (string)this["MoneyYear"]; } set { this["MoneyYear"] = value; } }

        [ApplicationScopedSetting]
        public string OrderDescription { get { return (string)this["OrderDescription"]; } set { this["OrderDescription"] = value; } }

        [ApplicationScopedSetting]
        public int OrderDescriptionFrom { get { return (int)this["OrderDescriptionFrom"]; } set { this["OrderDescriptionFrom"] = value; } }

        [ApplicationScopedSetting]
        public string OrderStateExportDisable { get { return (string)this["OrderStateExportDisable"]; } set { this["OrderStateExportDisable"] = value; } }

        /// <summary>
        /// Passed as the /p value. BackupSettings writes it into the backup file like every other
        /// setting.
        /// </summary>
        [ApplicationScopedSetting]
        public string Password { get { return (string)this["Password"]; } set { this["Password"] = value; } }

        [ApplicationScopedSetting]
        public bool ProductParameterAsSelectable { get { return (bool)this["ProductParameterAsSelectable"]; } set { this["ProductParameterAsSelectable"] = value; } }

        [ApplicationScopedSetting]
        public bool SetDeliveryAddressInOrder { get { return (bool)this["SetDeliveryAddressInOrder"]; } set { this["SetDeliveryAddressInOrder"] = value; } }

        /// <summary>
        /// Source folder of the import channel, used together with SourceFileLocation.
        /// </summary>
        [ApplicationScopedSetting]
        public string SourceDataLocation { get { return (string)this["SourceDataLocation"]; } set { this["SourceDataLocation"] = value; } }

        [ApplicationScopedSetting]
        public string SourceFileLocation { get { return (string)this["SourceFileLocation"]; } set { this["SourceFileLocation"] = value; } }

        /// <summary>
        /// Target folder of the export channel, where files for the program's import are written.
        /// </summary>
        [ApplicationScopedSetting]
        public string TargetDataLocation { get { return (string)this["TargetDataLocation"]; } set { this["TargetDataLocation"] = value; } }

        [ApplicationScopedSetting]
        public bool UseAccountingYear { get { return (bool)this["UseAccountingYear"]; } set { this["UseAccountingYear"] = value; } }

        [ApplicationScopedSetting]
        public bool UseAccountingYearFromMoney { get { return (bool)this["UseAccountingYearFromMoney"]; } set { this["UseAccountingYearFromMoney"] = value; } }

        [ApplicationScopedSetting]
        public bool UseCatNumfromPLU { get { return (bool)this["UseCatNumfromPLU"]; } set { this["UseCatNumfromPLU"] = value; } }

        [ApplicationScopedSetting]
        public bool UseCountMinusReservation { get { return (bool)this["UseCountMinusReservation"]; } set { this["UseCountMinusReservation"] = value; } }

        [ApplicationScopedSetting]
        public bool UseCountPlusOrders { get { return (bool)this["UseCountPlusOrders"]; } set { this["UseCountPlusOrders"] = value; } }

        [ApplicationScopedSetting]
        public bool UseDiscountAsAction { get { return (bool)this["UseDiscountAsAction"]; } set { this["UseDiscountAsAction"] = value; } }

        [ApplicationScopedSetting]
        public bool UseEuOss { get { return (bool)this["UseEuOss"]; } set { this["UseEuOss"] = value; } }

        [ApplicationScopedSetting]
        public bool UseNotNegativeCount { get { return (bool)this["UseNotNegativeCount"]; } set { this["UseNotNegativeCount"] = value; } }

        [ApplicationScopedSetting]
        public bool UseRealStateStockStage { get { return (bool)this["UseRealStateStockStage"]; } set { this["UseRealStateStockStage"] = value; } }

        [ApplicationScopedSetting]
        public bool UseTreeAsDepartment { get { return (bool)this["UseTreeAsDepartment"]; } set { this["UseTreeAsDepartment"] = value; } }
    }
}
