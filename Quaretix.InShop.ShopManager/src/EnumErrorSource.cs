namespace Quaretix.InShop.ShopManager
{
    /// <summary>
    /// Zdroj chyby zapsane do logu chyb obchodu (LogError: sloupec intSeverity).
    /// </summary>
    public static class EnumErrorSource
    {
        /// <summary>obchod (stranky navstevniku)</summary>
        public const int Shop = 1;
        /// <summary>administrace obchodu na webu</summary>
        public const int AdminWeb = 2;
        /// <summary>planovane a asynchronni ulohy obchodu</summary>
        public const int Scheduler = 3;
        /// <summary>jinde</summary>
        public const int Other = 9;
    }
}
