/*
 * Builds order-number strings and reports the numbering type and the date from which its counter
 * runs.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IOrderNumberConstructor
    {
        OrderNumberType GetOrderNumberType();
        string GetOrderNumber(int orderNumber, int customerNumber);
        DateTime GetNumericArrayResetDate();
    }
}
