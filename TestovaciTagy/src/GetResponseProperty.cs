/*
 * Declares the GetResponseProperty tag as an InShopBaseTagProvider subclass with no members of its
 * own, so all of its behavior comes from the base.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.InShopModule;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules {
    [
        ToolboxData("<{0}:GetResponseProperty runat=server />")
    ]
    public class GetResponseProperty : InShopBaseTagProvider {
    }

}
