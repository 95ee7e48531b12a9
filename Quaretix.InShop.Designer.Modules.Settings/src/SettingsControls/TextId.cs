namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Keys of the texts of the SEO settings page (character options of friendly addresses), looked up by the
    /// language manager in its "Normal" table.
    /// </summary>
    internal static class TextId
    {
        public const string CanNotWriteTwice = "SeoSettings.CanNotWriteTwice";
        public const string CanNotSetThisKey = "SeoSettings.CanNotSetThisKey";
        public const string SpecialCharacters = "SeoSettings.SpecialCharacters";
        public const string SpecialCharactersInfo = "SeoSettings.SpecialCharactersInfo";
        public const string TextSpecCharNotAllowed = "SeoSettings.TextSpecCharNotAllowed";
        public const string ForbiddenSpecialCharactersInfo = "SeoSettings.ForbiddenSpecialCharactersInfo";
        public const string OtherSpecChars = "SeoSettings.OtherSpecChars";
        public const string OtherSpecialCharactersInfo = "SeoSettings.OtherSpecialCharactersInfo";
        public const string UntouchedNormalCharsInfo = "SeoSettings.UntouchedNormalCharsInfo";
    }
}
