namespace Quaretix.InShop.ImportExportUtilities
{
    /// <summary>
    /// Zpusob importu dat z prodejny inShop3 (DataExchangeSettings.ImportMode): nahradit vsechna data,
    /// nebo jen zaznamy, ktere import obsahuje.
    /// </summary>
    public enum DataExchangeMode
    {
        emReplaceAllData = 0,
        emReplaceOnlyMatchingData = 1
    }
}
