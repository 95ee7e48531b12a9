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

        // names the SEO settings of the Designer (049) use: a rule of the shop (no object) and a rule whose path
        // follows the product's friendly URL
        notSetType = Undefined,
        Store = Undefined,
        afterProductUrl = Product,
    }


}
