/*
 * Tag type with no members of its own; all behaviour comes from InShopBaseTagProvider.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    public class GetTemplateSetVersion : InShopBaseTagProvider
    {
    }
}
