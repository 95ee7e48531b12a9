/*
 * Declares the GetNewsEmail tag, which adds nothing to InShopBaseTagProvider.
 */
using System.Web;
using System.Web.UI;
using Quaretix.InShop.InShopModule;

namespace Quaretix.InShop.Modules
{
    [
        ToolboxData("<{0}:GetNewsEmail runat=server />")
    ]
    public class GetNewsEmail : InShopBaseTagProvider
    {
    }

}
