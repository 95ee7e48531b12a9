/*
 * Holds one shop's settings as filled by MoneySxAccess.GetShopSetting, which derives PricesWithVat
 * from PricesType.
 */
namespace Quaretix.InShop.MoneySxConnectors.Utils
{
    public class MoneySxShopSetting
    {
        public bool PricesWithVat; // ceny s DPH
        public string Kod;
        public string Name;
        public int PricesType;
        public string DefaultPriceListForRegistered; // výchozi ceník pro registrované
    }
}
