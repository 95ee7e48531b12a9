/*
 * Tag provider that adds no members; its toolbox markup registers the tag under the name
 * GetLevelPageUrl.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetLevelPageUrl runat=server></{0}:GetLevelPageUrl>")]
    public class GetProductListPageUrl : InShopBaseTagProvider
    {
       
    }
}
