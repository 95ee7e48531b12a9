/*
 * Outcomes of a processing run; NA is held before and during a run.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum EntityProcessingResult
    {
        NA,
        SUCCESS,
        WARNING,
        ERROR,
        CANCELED,
        NO_ENTITIES_TO_RUN,
        PROCESSING_DID_NOT_START
    }
}
