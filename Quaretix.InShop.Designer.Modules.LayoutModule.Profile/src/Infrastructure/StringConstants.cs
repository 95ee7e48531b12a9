namespace Quaretix.InShop.Infrastructure
{
    /// <summary>
    /// Cisla textu jazykoveho balicku, ktere modul bere pres LanguageManager.GetString(int).
    /// </summary>
    internal static class StringConstants
    {
        /// <summary>
        /// Titulek potvrzovaciho dotazu (text 0, jako v ModuleControl.SaveSettings).
        /// </summary>
        public const int Confirmation = 0;

        /// <summary>
        /// "Chcete ulozit provedene zmeny?"
        /// </summary>
        public const int SettingSaveChange = 2618;
    }
}
