namespace Quaretix.InShop.Designer.Modules.General
{
    /// <summary>
    /// Language text numbers of the export restrictions form (ESExportRestrictions): its buttons, caption and
    /// description.
    /// </summary>
    public enum Resources
    {
        STR_OK = 1887,
        STR_CAPTION_EX_RESTRICTIONS = 2712,
        STR_RESET_SETTINGS = 2713,
        STR_EX_RESTRICTIONS_DESC = 2714,
        STR_CANCEL = 2832
    }
}
