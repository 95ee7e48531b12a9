namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Upozorneni panelu nastaveni konektoru: chybi zakladni udaje propojeni (ucetni jednotka, agenda, databaze),
    /// nebo je nutny prevod dat ze stareho propojeni. Moduly pouzivaji ruzna jmena tychz upozorneni.
    /// </summary>
    public enum DCWarningSetupEnum
    {
        MAIN_SETUP_MISSING,
        CONVERT_REQUIRED,
        MainSetupMissing = MAIN_SETUP_MISSING,
        MissingMainSetup = MAIN_SETUP_MISSING,
        NotSelectedAccUnit = MAIN_SETUP_MISSING,
        ConvertRequired = CONVERT_REQUIRED,
        ConvertRequire = CONVERT_REQUIRED
    }
}
