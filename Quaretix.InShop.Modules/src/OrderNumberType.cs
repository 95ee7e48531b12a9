namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Saved as an integer in sequence configs; global and customer types never restart.
    /// </summary>
    public enum OrderNumberType
    {
        GlobalOrderNumber = 0,
        OrderNumber = 1,
        CustomerOrderNumber = 2,
        // names the order settings page (049) uses: the types without a restarting numeric series
        // (Daily, OwnDateDay), the type numbered per customer (NumberCounter) and per period (CurrencyNumber)
        Daily = GlobalOrderNumber,
        OwnDateDay = CustomerOrderNumber,
        NumberCounter = CustomerOrderNumber,
        CurrencyNumber = OrderNumber
    }
}
