namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Result state of a run or record; Undefine is the default value.
    /// </summary>
    public enum States
    {
        Undefine,
        Uknow,
        Success,
        SuccessWithWarnings,
        WithErrors,
        Failed,
        Ignored,
        Cancelled,
        UnReadable
    }
}
