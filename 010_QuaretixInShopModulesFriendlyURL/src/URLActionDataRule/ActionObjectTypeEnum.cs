using Quaretix.InShop.InShopModuleInterface;

namespace Quaretix.InShop.Modules.FriendlyURL.URLActionDataRule
{
    /// <summary>
    /// Object data
    /// </summary>
    public enum ActionObjectTypeEnum
    {
        /// <summary>
        /// No object type
        /// </summary>
        Undefined,

        /// <summary>
        /// Product object
        /// </summary>
        Product,
    }


}
