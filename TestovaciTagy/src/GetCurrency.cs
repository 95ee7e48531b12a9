/*
 * Declares a collection-item tag control with only an empty constructor, so all of its behaviour
 * comes from its base provider class.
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

    [ToolboxData("<{0}:GetCurrency runat=server />")]
    public class GetCurrency : InshopBaseCollectionItemProvider
    {

        public GetCurrency()
        {
          
        }
    }
}
