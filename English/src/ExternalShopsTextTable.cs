namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// English texts of the "ExternalShops" table, the import from external shops. BaseLanguage finds the
    /// table by this class's name and reads its lines as "[key]=value"; keys are not case sensitive.
    /// </summary>
    public class ExternalShopsTextTable
    {
        public static readonly string[] strings = new string[]
        {
            "[Base.btnBack]=< Back",
            "[Base.btnNext]=Next >",
            "[Base.caption]=Import from external shops",
            "[Base.ChoiceExternalShop]=Choose the external shop",
            "[Base.ChoiceExternalShops.PageTitle]=Choice of external shop",
            "[Base.GetData]=Getting data",
            "[Base.Information]=Information",
            "[Base.lblChoice]=Choose the shop to import data from:",
            "[Base.Settings]=Settings",
            "[Base.ViewRunning]=Running",
        };
    }
}
