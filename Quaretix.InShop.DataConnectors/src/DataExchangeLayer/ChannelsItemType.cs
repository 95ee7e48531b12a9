/*
 * Distinguishes the two channel directions, with Import at zero and Export.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum ChannelsItemType
    {
        Import,
        Export
    }
}
