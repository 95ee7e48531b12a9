/*
 * Declares a tag control that also implements IPropertyListProvider. Its Render and
 * CreateChildControls overrides only call the base implementations, so output and child creation
 * are those of the base tag provider.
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

    [ToolboxData("<{0}:GetFormValue  runat=server />")]
    public class GetFormValue : InShopBaseTagProvider, IPropertyListProvider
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
