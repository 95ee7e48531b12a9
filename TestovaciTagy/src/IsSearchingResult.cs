/*
 * Declares a tag control whose only member is an empty constructor; its rendering and tag
 * processing come from its base tag provider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    using Quaretix.InShop.ShopManager;
    using Quaretix.InShop.BL;
    using InShopModuleInterface;
    using Quaretix.InShop.Data;
    using XmlSetting;

    [ToolboxData("<{0}:IsSearchingResult runat=server />")]
    public class IsSearchingResult : InShopBaseTagProvider
    {
        public IsSearchingResult()
        {
        }
    }
}
