/*
 * Declares a tag control with no members and no toolbox markup attribute, inheriting everything
 * from its base tag provider.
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
    public class KnownUrlPart : InShopBaseTagProvider
    {
     
    }
}
