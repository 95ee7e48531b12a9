/*
 * String keys for LanguageManager.GetString(string). Keeping them as constants means a misspelled
 * constant name fails to compile instead of silently looking up the wrong text. Each value must
 * equal the table's key character for character, including case. A constant can be renamed freely,
 * but its value must stay as the table spells it.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Keys of the texts of the seller's account settings (ProviderSettings) in the language pack's text table "Normal"
    /// (LanguageManager.GetString(string)); the key is the text's name.
    /// </summary>
    internal static class StringId
    {
        /// <summary>
        /// Keys are kept in ordinal order, where capitals come before lower case, so HiddenEMS
        /// comes before HiddenEMail; a new key goes in at its ordinal place.
        /// </summary>
        public const string AlwaysUsePriceEndUser = "AlwaysUsePriceEndUser";
        public const string AuctionLength = "AuctionLength";
        public const string AuctionsPreparationRunning = "AuctionsPreparationRunning";
        public const string AukroCzAccess = "AukroCzAccess";
        public const string AukroProviderSettings = "AukroProviderSettings";
        public const string BankAccount1 = "BankAccount1";
        public const string BankAccount2 = "BankAccount2";
        public const string BasicUnitOfMeasure = "BasicUnitOfMeasure";
        public const string City = "City";
        public const string Country = "Country";
        public const string FurtherDeliveryConditions = "FurtherDeliveryConditions";
        public const string GeneralExtrasSelect = "GeneralExtrasSelect";
        /// <summary>
        /// The Hidden keys sit together only because they share the prefix and the list is in
        /// ordinal order; each key is looked up on its own.
        /// </summary>
        public const string HiddenCourierService = "HiddenCourierService";
        public const string HiddenDeliveryAbroad = "HiddenDeliveryAbroad";
        public const string HiddenDeliveryDetails = "HiddenDeliveryDetails";
        public const string HiddenEMS = "HiddenEMS";
        public const string HiddenEMail = "HiddenEMail";
        public const string HiddenGeneralLetter = "HiddenGeneralLetter";
        public const string HiddenGeneralPackage = "HiddenGeneralPackage";
        public const string HiddenLogin = "HiddenLogin";
        public const string HiddenPackageBusiness = "HiddenPackageBusiness";
        public const string HiddenPayUpFront = "HiddenPayUpFront";
        public const string HiddenPaymentMethod = "HiddenPaymentMethod";
        public const string HiddenPaymentReceipt = "HiddenPaymentReceipt";
        public const string HiddenPersonalAcceptance = "HiddenPersonalAcceptance";
        public const string HiddenPlaceAukroPoint = "HiddenPlaceAukroPoint";
        public const string HiddenRecommendedMail = "HiddenRecommendedMail";
        public const string HiddenSettingsPayment = "HiddenSettingsPayment";
        public const string HiddenValuablePackage = "HiddenValuablePackage";
        public const string HiddenWhoBearsTheCostOfTransport = "HiddenWhoBearsTheCostOfTransport";
        public const string HiddenWrittenValue = "HiddenWrittenValue";
        public const string ItemAuctionPrice = "ItemAuctionPrice";
        public const string LoginLink = "LoginLink";
        public const string Name = "Name";
        public const string NotAllreadyUploadedAuctionsOnly = "NotAllreadyUploadedAuctionsOnly";
        /// <summary>
        /// Pass and WebAPIKey name texts in the table, like every key here; they hold no account
        /// data themselves.
        /// </summary>
        public const string Pass = "Pass";
        public const string PostCode = "PostCode";
        public const string PreDefinedPayments = "PreDefinedPayments";
        public const string Region = "Region";
        /// <summary>
        /// SaveQry and SaveQryCaption are two separate keys; the second is not built from the first
        /// at run time.
        /// </summary>
        public const string SaveQry = "SaveQry";
        public const string SaveQryCaption = "SaveQryCaption";
        public const string SpecialPriceListUse = "SpecialPriceListUse";
        public const string TestingConnections = "TestingConnections";
        public const string WebAPIKey = "WebAPIKey";
    }
}
