/*
 * Plain settings holder, filled by MoneyS5Access.GetShopSetting from a single shop row.
 */
namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5ShopSetting
    {
        public string Kod;
        public string Name;
        public bool PricesWithVat;
        public int PricesType;
        public string DefaultPriceListForRegistered;
    }
}
