namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Pruvodce modulu konektoru: import z ucetniho programu, export do nej, prevod dat ze stareho propojeni (moduly
    /// ho jmenuji ruzne).
    /// </summary>
    public enum WizardMode
    {
        Import,
        Export,
        Convert,
        DataConvertor = Convert,
        ConvertFromOldVersion = Convert
    }
}
