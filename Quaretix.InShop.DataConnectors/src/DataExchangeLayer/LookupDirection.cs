/*
 * Selects one of two lookup directions, with Forward as the default zero.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum LookupDirection 
    {
        Forward,
        Reverse
    }

}
