namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Ekonomicky system, jehoz data uloha zpracovava; hodnoty jsou poradi radku vyberu v editoru
    /// (All = vsechny systemy).
    /// </summary>
    public enum ESType
    {
        All,
        MoneyS3,
        MoneyS5,
        Pohoda,
        MoneySx,
        Universal
    }
}
