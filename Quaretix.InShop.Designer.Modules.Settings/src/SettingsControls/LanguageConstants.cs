namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Language text numbers the settings pages name.
    /// </summary>
    internal static class LanguageConstants
    {
        /// <summary>
        /// Text shown for a user text without a text in the language (its default text is built in).
        /// </summary>
        public const int BUILT_IN_TEXT = 1132;
    }
}
