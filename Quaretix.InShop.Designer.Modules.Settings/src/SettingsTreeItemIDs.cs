namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Numbers of the module's agenda tree items, which are also the TabID of the page each opens. The SQL pages
    /// (siSQLConfig, siSQLIncrementalConfig) are gone: no tree item and no page carries their numbers.
    /// </summary>
    public enum SettingsTreeItemIDs
    {
        siCommunication = 900100,
        siDataExchange = 900110,
        siOrderSetting = 900120,
        siPriceRounding = 900130,
        siSEO = 900140,
        siESSetting = 900150,
        siDiscussions = 900160,
        siTempProductReservations = 900170,
        siSQLConfig = 900180,
        siSQLIncrementalConfig = 900190,
        siGDPRSetting = 900200
    }
}
