namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Klice textu stranky BasicInformation pruvodce prvnim spustenim v tabulce "Normal" jazykoveho balicku
    /// (LanguageManager.GetString(klic); chybejici klic da prazdny text).
    /// </summary>
    public static class AVExtension3LngAll
    {
        public const string Welcome = "AVExtension3.Welcome";
        public const string WizzardInfoForServerCreate = "AVExtension3.WizzardInfoForServerCreate";
        public const string WizzardInfoForServerCreateButton = "AVExtension3.WizzardInfoForServerCreateButton";
        public const string Error = "AVExtension3.Error";
        public const string WizardHelpCreateError = "AVExtension3.WizardHelpCreateError";
    }
}
