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
        UnReadable,
        /// <summary>the exchange has not finished yet (Money S5 module)</summary>
        Running,
        /// <summary>the shop server or the network failed</summary>
        NetworkError,
        /// <summary>the database failed</summary>
        DatabaseError,
        /// <summary>records the exchange could not take</summary>
        MalformedEntries
    }
}
