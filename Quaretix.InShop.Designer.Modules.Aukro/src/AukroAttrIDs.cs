using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    /// <summary>
    /// Attribute columns (form ids) of the seller's account settings whose options fill the lists of ProviderSettings;
    /// the numbers are the auction parameters of the same values (Auction.AUCTIONPARAM_*).
    /// </summary>
    public enum AukroAttrIDs
    {
        ACTIVITE = Auction.AUCTIONPARAM_DURATION,
        COUNTRY = Auction.AUCTIONPARAM_COUNTRY,
        REGION = Auction.AUCTIONPARAM_REGION,
        BILLING = Auction.AUCTIONPARAM_BILLING,
        PAYMENTCONDITIONS = Auction.AUCTIONPARAM_EXTRADELIVERY,
        PAYWAY = Auction.AUCTIONPARAM_PAYWAY,
        ADDITIONALOPTIONS = Auction.AUCTIONPARAM_EXTRASERVICES,
        MEASUREMENTUNIT = Auction.AUCTIONPARAM_MEASUREMENTUNIT
    }
}
