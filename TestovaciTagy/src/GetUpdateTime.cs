/*
 * Declares a tag control whose only member is an empty constructor, so everything it renders or
 * processes comes from its base tag provider.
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

    [ToolboxData("<{0}:GetUpdateTime runat=server />")]
    public class GetUpdateTime : InShopBaseTagProvider
    {
        public GetUpdateTime()
        {
          
        }


    }
}
