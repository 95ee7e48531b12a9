/*
 * Lists configuration item modifications; None is zero, the default value.
 */
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public enum ConfigurationItemModifyActionType
    {
        None,
        Add,
        Delete,
        Update
    }
}
