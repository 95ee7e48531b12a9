/*
 * Declares a server-control tag that adds nothing to what it inherits from InShopBaseTagProvider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:CurrencySelect runat=server />")]
    public class CurrencySelect : InShopBaseTagProvider
    {
    }
}
