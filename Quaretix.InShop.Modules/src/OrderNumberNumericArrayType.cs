/*
 * Restart periods for the order counter, saved in config as their integer value.
 */
namespace Quaretix.InShop.Modules
{
    public enum OrderNumberNumericArrayType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly= 4,
        OwnDate = 5
    }
}
