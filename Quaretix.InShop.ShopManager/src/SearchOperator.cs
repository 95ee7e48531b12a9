namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Operator polozky vyhledavaci tabulky (InshopSearchTableItem), jak ho obchod sklada z filtru
    /// prav: cislo je operator porovnani dynamickeho SQL (EnumCompareOperator). Seznam klicu (In) se
    /// porovnava rovnosti, seznam hodnot rozvine omezeni (InLevelIDs).
    /// </summary>
    public enum SearchOperator
    {
        Equal = 0,
        In = Equal
    }
}
