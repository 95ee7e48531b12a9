/*
 * Tag that carries a single string Value and adds no behaviour beyond InShopBaseTagProvider.
 */
using System.ComponentModel.Design;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    public class SetTemplateSetVersion : InShopBaseTagProvider
    {
        public string Value { get; set; }
    }
}
