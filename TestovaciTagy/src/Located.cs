/*
 * Declares a tag control with an empty constructor and no other members, relying entirely on its
 * base tag provider.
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

    [ToolboxData("<{0}:Located runat=server />")]
    public class Located : InShopBaseTagProvider
    {

        public Located()
        {
          
        }


    }
}
