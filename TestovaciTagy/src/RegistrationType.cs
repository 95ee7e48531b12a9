/*
 * Declares a tag control whose only member is an empty constructor; its rendering and tag
 * processing are whatever its base tag provider supplies.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BL;
using Quaretix.InShop.Data;

namespace Quaretix.InShop.Modules
{
    using InShopModuleInterface;
    using XmlSetting;
    using GlobalConstants;
    using ZoneFw;

    [ToolboxData("<{0}:RegistrationType runat=server />")]
    public class RegistrationType : InShopBaseTagProvider
    {
        public RegistrationType()
        {
        }
    }
}
