/*
 * Names two transform item kinds: all routes, or one route by ID.
 */
namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public enum TransformItemType
    {
        Routes,
        RouteByID
    }
}
