/*
 * Picks how OrderingLevels sorts levels: unsorted, by Name, or by Descript.
 */
namespace Quaretix.InShop.ExternalShopConnectors
{
    public enum LevelOrdering
    {
        None,
        ByName,
        ByDescript
    }
}
