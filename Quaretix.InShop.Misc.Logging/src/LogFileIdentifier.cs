namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>Pevně daný počet log souborů, do kterých mohou různé vrstvy aplikace zapisovat.
    /// Obsah souboru může být v každé instanci aplikace jiný.</summary>
    public enum LogFileIdentifier
    {
        /// <summary>Výchozí log</summary>
        DefaultLog = 0,

        /// <summary>Zápisy pochází z business_layer</summary>
        BusinessLayer = 1,

        /// <summary>Zápisy pochází z database_layer</summary>
        DatabaseLayer = 2,

        /// <summary>Zápisy pochází z presentation_layer</summary>
        PresentationLayer = 3,

        /// <summary>Zápisy pochází z MicroCore</summary>
        MicroCore = 4,

        /// <summary>Zápisy pochází z ExternalModules</summary>
        ExternalModules = 5,

        /// <summary>Logy pro DeepCodeScan</summary>
        DeepCodeScan = 6,

        /// <summary>SQL příkazy z database_layer (DBEngine)</summary>
        COMMANDS = 7,

        /// <summary>Zápisy pochází z cache business vrstvy</summary>
        Biz = 8,

        /// <summary>Chyby aplikace</summary>
        ErrorLog = 9,

        /// <summary>Zápisy z mapování zpráv InShopu</summary>
        InShopMessageMapper = 10,
    }
}
