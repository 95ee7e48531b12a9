/*
 * Names six kinds of channel items: bindings, entities and a location.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum ChannelItemType
    {
        Binding,
        UniversalBindings,
        UniversalBindingsByName,
        Entites,
        EntitesByName,
        Location
    }
}
