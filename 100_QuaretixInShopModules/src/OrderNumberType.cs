namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Saved as an integer in sequence configs; global and customer types never restart.
    /// </summary>
    public enum OrderNumberType
    {
        GlobalOrderNumber = 0,
        OrderNumber = 1,
        CustomerOrderNumber = 2
    }
}
