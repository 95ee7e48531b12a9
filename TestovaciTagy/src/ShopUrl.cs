/*
 * Declares a tag control with one auto-implemented string setting, withProtocol, which stays null
 * unless set, plus an empty constructor.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using Quaretix.InShop.BL;
    using Quaretix.InShop.ShopManager;
    using XmlSetting;

    [ToolboxData("<{0}:ShopUrl runat=server />")]
    public class ShopUrl : InShopBaseTagProvider
    {
        public string withProtocol { get; set; }

        public ShopUrl()
        {


        }


    }
}
