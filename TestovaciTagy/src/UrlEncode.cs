/*
 * Declares a tag control whose Render and CreateChildControls overrides only call the base
 * implementations, so its output is that of the base tag provider. Its toolbox markup uses the tag
 * name GetUrlEncode.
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

    [ToolboxData("<{0}:GetUrlEncode  runat=server />")]
    public class UrlEncode : InShopBaseTagProvider
    {

        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }
}
