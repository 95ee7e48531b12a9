using System;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Stored as the integer before ':' in the mask, so the values must not change.
    /// </summary>
    public enum OrderNumberElementType
    {
        UserText = 1,
        DateTime = 2,
        CustomerNumber = 3,
        OrderNumber = 4,
        // names the order settings page (049) uses: the customer-number element (CstNumberElement, the one the
        // per-customer type needs: NumberCounter), the order-number element and the date element the per-period
        // type needs (CurrencyNumber)
        CstNumberElement = CustomerNumber,
        NumberCounter = CustomerNumber,
        OrderNumberElement = OrderNumber,
        CurrencyNumber = DateTime
    }
}
