/*
 * Typed view of the connector's preference list: each property reads and writes one preference
 * whose key is the property's own name, through the PreferenceWraper base. Strings come from
 * GetSavePreference(...).Value, integers convert that value with Convert.ToInt32, booleans use
 * GetAsBoolean with a fixed default, and enums use GetAsEnum. All setters hand the typed value to
 * SavePreference.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.PohodaConnectors
{
    public class PohodaPreferenceWraper : PreferenceWraper
    {
        /// <summary>
        /// The collection is handed to the base unchanged; this class adds no state of its own.
        /// </summary>
        public PohodaPreferenceWraper(List<Preference> preferenceCollection)
            : base(preferenceCollection)
        { }

        public string Ico
        {
            // String getters return Value directly, so no default is applied here for an unset
            // preference.
            get { return base.GetSavePreference("Ico").Value; }
            set { base.SavePreference("Ico", value); }
        }

        public string Year
        {
            // Year is kept as a string and is not converted to a number.
            get { return base.GetSavePreference("Year").Value; }
            set { base.SavePreference("Year", value); }
        }

        public bool ImportWithSelectedLanguague
        {
            // The second argument is the default passed to GetAsBoolean; every boolean here passes
            // false except ParseNameTitlesIndependently and OrderCurrencyToDefaultCurrency.
            get { return base.GetAsBoolean("ImportWithSelectedLanguague", false); }
            set { base.SavePreference("ImportWithSelectedLanguague", value); }
        }

        public int ImportWithSelectedLanguagueID
        {
            // Convert.ToInt32 turns a null value into 0 and throws for text that is not an
            // integer; for example "12" gives 12, while "abc" throws FormatException.
            get { return Convert.ToInt32(base.GetSavePreference("ImportWithSelectedLanguagueID").Value); }
            set { base.SavePreference("ImportWithSelectedLanguagueID", value); }
        }

        public bool UseStorageTreeAsLevels
        {
            // Read by PohodaConnector.BeforeExecuteImport to choose between the Product transfer's
            // Levels route (true) and the separate Levels transfer (false).
            get { return base.GetAsBoolean("UseStorageTreeAsLevels", false); }
            set { base.SavePreference("UseStorageTreeAsLevels", value); }
        }


        public bool UseTreeAsDepartment
        {
            get { return base.GetAsBoolean("UseTreeAsDepartment", false); }
            set { base.SavePreference("UseTreeAsDepartment", value); }
        }

        public bool UseActionPriceList
        {
            get { return base.GetAsBoolean("UseActionPriceList", false); }
            set { base.SavePreference("UseActionPriceList", value); }
        }

        public string MeasureUnitNameForSale
        {
            get { return base.GetSavePreference("MeasureUnitNameForSale").Value; }
            set { base.SavePreference("MeasureUnitNameForSale", value); }
        }

        public string MeasureUnitNameForSalePrice
        {
            get { return base.GetSavePreference("MeasureUnitNameForSalePrice").Value; }
            set { base.SavePreference("MeasureUnitNameForSalePrice", value); }
        }

        public bool UseSaleAsPreferValue
        {
            get { return base.GetAsBoolean("UseSaleAsPreferValue", false); }
            set { base.SavePreference("UseSaleAsPreferValue", value); }
        }

        public ProductImportRequestTypes ProductImportRequestType
        {
            // Enum getters pass no default, so the result for an unset or unknown value depends
            // entirely on GetAsEnum.
            get { return base.GetAsEnum<ProductImportRequestTypes>("ProductImportRequestType"); }
            // Setters pass the enum value itself; how it is stored is left to SavePreference.
            set { base.SavePreference("ProductImportRequestType", value); }
        }

        public string ProductImportRequestValue
        {
            get { return base.GetSavePreference("ProductImportRequestValue").Value; }
            set { base.SavePreference("ProductImportRequestValue", value); }
        }

        public bool SurnameToCompaneyName
        {
            get { return base.GetAsBoolean("SurnameToCompaneyName", false); }
            set { base.SavePreference("SurnameToCompaneyName", value); }
        }


        public bool UnregisteredToAddressbook
        {
            get { return base.GetAsBoolean("UnregisteredToAddressbook", false); }
            set { base.SavePreference("UnregisteredToAddressbook", value); }
        }

        public bool ParseNameTitles
        {
            get { return base.GetAsBoolean("ParseNameTitles", false); }
            set { base.SavePreference("ParseNameTitles", value); }
        }

        public bool ParseNameTitlesIndependently
        {
            // Unlike most flags here, this one defaults to true when not stored.
            get { return base.GetAsBoolean("ParseNameTitlesIndependently", true); }
            set { base.SavePreference("ParseNameTitlesIndependently", value); }
        }

        public string SettlingExtraPayCodes
        {
            // The extra-pay code lists are returned as one string, with no parsing here.
            get { return base.GetSavePreference("SettlingExtraPayCodes").Value; }
            set { base.SavePreference("SettlingExtraPayCodes", value); }
        }

        public string AuthorExtraPayCodes
        {
            get { return base.GetSavePreference("AuthorExtraPayCodes").Value; }
            set { base.SavePreference("AuthorExtraPayCodes", value); }
        }

        public bool IsExtraPayWithVat
        {
            get { return base.GetAsBoolean("IsExtraPayWithVat", false); }
            set { base.SavePreference("IsExtraPayWithVat", value); }
        }

        public string OrderComment
        {
            get { return base.GetSavePreference("OrderComment").Value; }
            set { base.SavePreference("OrderComment", value); }
        }

        public string OrderText
        {
            get { return base.GetSavePreference("OrderText").Value; }
            set { base.SavePreference("OrderText", value); }
        }

        public string OrderEetFormatString
        {
            get { return base.GetSavePreference("OrderEetFormatString").Value; }
            set { base.SavePreference("OrderEetFormatString", value); }
        }

		public bool OrderCurrencyToDefaultCurrency
		{
			// Defaults to true, like ParseNameTitlesIndependently.
			get { return base.GetAsBoolean("OrderCurrencyToDefaultCurrency", true); }
			set { base.SavePreference("OrderCurrencyToDefaultCurrency", value); }
		}

		public ProductImportNameFrom NameFrom
        {
            // NameFrom, DescriptionFrom and EnhancedDescriptionFrom follow the same enum rules;
            // the last two share the ProductImportDescriptionFrom type but have separate keys.
            get { return base.GetAsEnum<ProductImportNameFrom>("NameFrom"); }
            set { base.SavePreference("NameFrom", value); }
        }

        public ProductImportDescriptionFrom DescriptionFrom
        {
            get { return base.GetAsEnum<ProductImportDescriptionFrom>("DescriptionFrom"); }
            set { base.SavePreference("DescriptionFrom", value); }
        }

        public ProductImportDescriptionFrom EnhancedDescriptionFrom
        {
            get { return base.GetAsEnum<ProductImportDescriptionFrom>("EnhancedDescriptionFrom"); }
            set { base.SavePreference("EnhancedDescriptionFrom", value); }
        }

        public bool UseBatchAsProduct
        {
            get { return base.GetAsBoolean("UseBatchAsProduct", false); }
            set { base.SavePreference("UseBatchAsProduct", value); }
        }

        public bool UseCountMinusReceivedOrders
        {
            get { return base.GetAsBoolean("UseCountMinusReceivedOrders", false); }
            set { base.SavePreference("UseCountMinusReceivedOrders", value); }
        }

        public bool UseCountMinusReservation
        {
            get { return base.GetAsBoolean("UseCountMinusReservation", false); }
            set { base.SavePreference("UseCountMinusReservation", value); }
        }

        public bool UseNotNegativeCount
        {
            get { return base.GetAsBoolean("UseNotNegativeCount", false); }
            set { base.SavePreference("UseNotNegativeCount", value); }
        }

        public int BatchProductType
        {
            // The same Convert.ToInt32 rules as ImportWithSelectedLanguagueID apply to this
            // property and to CatalogueNumberFrom.
            get { return Convert.ToInt32(base.GetSavePreference("BatchProductType").Value); }
            set { base.SavePreference("BatchProductType", value); }
        }

        public int CatalogueNumberFrom
        {
            get { return Convert.ToInt32(base.GetSavePreference("CatalogueNumberFrom").Value); }
            set { base.SavePreference("CatalogueNumberFrom", value); }
        }

        public CustomerImportExportAddressFromTo AddressFromTo
        {
            // Also read through GetAsEnum without a default.
            get { return base.GetAsEnum<CustomerImportExportAddressFromTo>("AddressFromTo"); }
            set { base.SavePreference("AddressFromTo", value); }
        }

        public bool ImportSettlingExtraPay
        {
            get { return base.GetAsBoolean("ImportSettlingExtraPay", false); }
            set { base.SavePreference("ImportSettlingExtraPay", value); }
        }

        public bool IsUserFilterForCustomersUsed
        {
            get { return base.GetAsBoolean("IsUserFilterForCustomersUsed", false); }
            set { base.SavePreference("IsUserFilterForCustomersUsed", value); }
        }
        
        public string UserFilterNameForCustomers
        {
            // Stored independently of IsUserFilterForCustomersUsed; this class does not tie the
            // name to the flag.
            get { return base.GetSavePreference("UserFilterNameForCustomers").Value; }
            set { base.SavePreference("UserFilterNameForCustomers", value); }
        }
    }
}
