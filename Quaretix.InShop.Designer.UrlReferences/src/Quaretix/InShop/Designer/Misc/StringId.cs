namespace Quaretix.InShop.Designer.Misc
{
    /// <summary>
    /// Cisla textu jazykovych balicku (LanguageManager.GetString(int)) dialogu pro vyber odkazu (UrlReferenceSelect).
    /// </summary>
    public static class StringId
    {
        /// <summary>Pridani noveho odkazu nebo souboru (titulek dialogu)</summary>
        public const int InternetPageAddDlgHeader = 2426;
        /// <summary>Zmena odkazu nebo souboru (titulek dialogu)</summary>
        public const int InternetPageEditDlgHeader = 2427;
        /// <summary>Odkaz otevrit</summary>
        public const int InternetPageOpenOptions = 2428;
        /// <summary>V hlavnim ramu (EnumUrlWindowPosition.SingleTab)</summary>
        public const int InternetPageOpenInCurrentTabControl = 2429;
        /// <summary>V celem okne (EnumUrlWindowPosition.TabPage)</summary>
        public const int InternetPageOpenInTabControl = 2430;
        /// <summary>V novem okne (EnumUrlWindowPosition.NewWindow)</summary>
        public const int InternetPageNewWindow = 2431;
        /// <summary>Filtr dialogu pro vyber souboru (stranky, obrazky, ostatni)</summary>
        public const int MultimediaSelectInternetView = 2439;
        /// <summary>Obrazek neni k dispozici</summary>
        public const int IconNotFound = 2442;
        /// <summary>Obrazek neni definovan</summary>
        public const int NoIcon = 2443;
        /// <summary>Chyba pri nacitani obrazku</summary>
        public const int ImageFileError = 2444;
        /// <summary>Obrazek nelze nacist</summary>
        public const int InvalidFormatOrCorruptedTitle = 2445;
        /// <summary>Obrazek pred odkazem</summary>
        public const int Image = 2446;
        /// <summary>Smazat obrazek</summary>
        public const int Delete = 2447;
        /// <summary>Zmenit obrazek</summary>
        public const int Change = 2448;
    }
}
