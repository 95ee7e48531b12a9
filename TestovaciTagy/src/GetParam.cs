/*
 * Declares a tag control with an empty constructor and no members of its own, relying entirely on
 * its base tag provider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.ShopManager;
    using XmlSetting;
    using GlobalConstants;

    [ToolboxData("<{0}:GetParam runat=server />")]
    public class GetParam : InShopBaseTagProvider
    {
        public GetParam()
        {
       
        }
    }
}
