/*
 * Declares a tag control with an empty constructor and nothing else, so its behaviour is entirely
 * that of its base tag provider.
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

    [ToolboxData("<{0}:IsMissingEntry runat=server />")]
    public class IsMissingEntry : InShopBaseTagProvider
    {

        public IsMissingEntry()
        {
          
        }


    }
}
