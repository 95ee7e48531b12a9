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
        OrderNumber = 4
    }
}
