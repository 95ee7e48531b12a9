/*
 * Integer text numbers passed to LanguageManager.GetString(int). Each value must match an entry of
 * the text table, so changing a number changes which text is shown.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Numbers of the texts of the order made from a deal (NewOrderForm) in the Designer's text table
    /// (LanguageManager.GetString(int)); each name carries its number.
    /// </summary>
    internal static class LangID
    {
        /// <summary>
        /// OK and Cancel are also the button texts of CollectiveReplacement, so they are used
        /// beyond the order form.
        /// </summary>
        public const int C163_OK = 163;
        public const int C164_Cancel = 164;
        /// <summary>
        /// Values rise in number order with gaps. A new text takes its number from the table, and
        /// the name's prefix should carry the same number.
        /// </summary>
        public const int C4290_AukroCreateOrder = 4290;
        public const int C4291_DealAuctions = 4291;
        public const int C4298_DeliveriesPrices = 4298;
        public const int C4299_DeliveryPrice = 4299;
        public const int C4300_ItemPrice = 4300;
        public const int C4301_OrderPrice = 4301;
        public const int C4302_DeliveryAddress = 4302;
        public const int C4303_InvoiceAddress = 4303;
        public const int C4304_FirstName = 4304;
        public const int C4305_LastName = 4305;
        public const int C4306_Street = 4306;
        public const int C4307_StreetNumber = 4307;
        public const int C4308_Email = 4308;
        public const int C4309_Phone = 4309;
        public const int C4310_PostCode = 4310;
        public const int C4311_City = 4311;
        public const int C4316_CantSendOrder = 4316;
        public const int C4321_Cash = 4321;
        public const int C4322_CashOnDelivery = 4322;
        public const int C4323_OrderFailed = 4323;
        public const int C4324_OrderSendedSuccessfully = 4324;
    }
}
