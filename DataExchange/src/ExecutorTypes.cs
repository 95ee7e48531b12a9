/*
 * Two executor kinds, numbered 0 and 1 by declaration order.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ExecutorTypes
    {
        DESIGNER_EXPORT,
        EXCHANGE_CLIENT_CONTROL
    }
}
