/*
 * Plain settings holder; GetShopPricesWithVat reads its PricesWithVat flag.
 */
namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5ShopSetting
    {
        public bool PricesWithVat;
        public string Kod;
        public string Name;
        public int PricesType;
        public string DefaultPriceListForRegistered;
    }
}
