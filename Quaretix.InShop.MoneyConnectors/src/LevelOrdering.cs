/*
 * Names the ways levels can be ordered: not at all, by name, or by description.
 */
using System.Data.OleDb;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Links;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DocumentConnector;
using Quaretix.InShop.MoneyConnectors.Utils;
namespace Quaretix.InShop.MoneyConnectors {
    public enum LevelOrdering {
        None,
        ByName,
        ByDescript
    }
}
