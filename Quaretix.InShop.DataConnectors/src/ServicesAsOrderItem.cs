/*
 * Four options with explicit values from zero to three, with Always as the default.
 */
namespace Quaretix.InShop.DataConnectors
{
    public enum ServicesAsOrderItem
    {       
        Always            = 0,
        Never             = 1,
        OnlyWithValue     = 2,
        OnlyWithValueAndDiscount = 3
    }
}
