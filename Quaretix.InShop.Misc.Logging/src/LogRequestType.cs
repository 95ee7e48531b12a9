namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>Typ logovací requestu</summary>
    public enum LogRequestType
    {
        /// <summary>Zpráva obsahuje informace</summary>
        Information = 1,

        /// <summary>Zpráva obsahuje varování</summary>
        Warning = 2,

        /// <summary>Zpráva obsahuje chybu</summary>
        Error = 3,

        /// <summary>Zpráva se zapisuje asynchronně (ladicí zápisy cache)</summary>
        Async = 4,

        /// <summary>Ladicí zpráva zapsaná mimo vnoření akcí</summary>
        DEBUG_NOT_NESTED = 5,

        /// <summary>Zpráva o práci uživatelského rozhraní Designeru</summary>
        GUI = 6,

        /// <summary>Ladicí zpráva obchodu</summary>
        DebuggingLog = 7,

        /// <summary>Upozornění pro správce obchodu</summary>
        ShopNotification = 8
    }
}
