namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Outcome of one update command: success, an optional remark and how many items it changed.
    /// </summary>
    public class UpdateCommandResult
    {
        public bool Result { get; set; }
        public string Remark { get; set; }
        public int AffectedItems { get; set; }

        public UpdateCommandResult()
        {
            Result = false;
            Remark = string.Empty;
            AffectedItems = 0;
        }
    }
}
