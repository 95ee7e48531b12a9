/*
 * A lookup kind enumeration whose only member, DeliveryPayment, has value zero.
 */
namespace Quaretix.InShop.MoneyS5Connectors
{
    public enum MS5LookupEnum
    {
        DeliveryPayment = 0,
    }

}
