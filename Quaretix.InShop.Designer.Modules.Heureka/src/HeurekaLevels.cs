/*
 * Delivery and depot kinds compared by the Heureka delivery and order-state bindings.
 */
namespace Quaretix.InShop.Designer.Modules.Heureka
{
    public enum EnumDeliveryType
    {
        ALL = 0, DEPOT = 1, HEUREKADEPOT = 2, DELIVERYSERVICE = 3
    }
    public enum EnumDepotType
    {
        NONE = 0, SHOP = 1, HEUREKA = 2
    }
}
