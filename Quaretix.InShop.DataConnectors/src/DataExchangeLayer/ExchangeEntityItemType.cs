/*
 * Names three exchange-entity item kinds: transfers, transfers by id, and transfer elements.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum ExchangeEntityItemType
    {
        Transfers,
        TransfersById,
        TransferElements
    }
}
