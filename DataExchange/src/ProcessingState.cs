/*
 * Lifecycle states set by ProcessingObjectWithState; the constructor starts at NOT_STARTED.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ProcessingState
    {
        NOT_STARTED,
        RUNNING,
        FINISHED,
        CANCELLING
    }
}
