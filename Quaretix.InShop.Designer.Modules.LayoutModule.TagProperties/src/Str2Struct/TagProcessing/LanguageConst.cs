namespace Quaretix.Str2Struct.TagProcessing
{
    /// <summary>
    /// Cisla textu jazykoveho balicku Designeru, ktera bere dialog spojenych tagu a textu.
    /// </summary>
    public static class LanguageConst
    {
        /// <summary>
        /// "Zavrit" (tlacitko dialogu).
        /// </summary>
        public const int DLG_BUTTON_CLOSE = 74;

        /// <summary>
        /// "Ulozit zmeny?" (titulek dotazu).
        /// </summary>
        public const int TITLE_CONFIRM = 69;

        /// <summary>
        /// "Chcete ulozit provedene zmeny?"
        /// </summary>
        public const int DLG_TAGPROP_TEXT_SAVE_QUESTION = 68;
    }
}
