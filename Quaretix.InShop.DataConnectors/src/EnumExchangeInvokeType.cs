namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Typ pri jakem se bude spoustet nastaveni exportu/importu
    /// </summary>
    public enum EnumExchangeInvokeType
    {
        /// <summary>
        /// Tells whether an export or import setting is started by hand or on a schedule.
        /// </summary>
        MANUAL,
        SCHEDULED,
        /// <summary>naplanovane spusteni, jak ho oznacuje vymena dat (095)</summary>
        INT_SCHED = SCHEDULED,
    }
}
