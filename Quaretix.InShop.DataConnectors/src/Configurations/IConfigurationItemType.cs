/*
 * Declares one lookup that returns an untyped item for a given parameter object.
 */
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    interface IConfigurationItemType
    {
        object getItemByType(IConfigurationItemTypeParam param);
    }
}
