/*
 * Panel that writes a newly created ExtendedGridView ahead of its own begin tag, so the grid
 * markup lands before the panel element. It then renders its children inside that element.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules.WebAdmin
{
    [ToolboxData("<{0}:Panel runat=server />")]
    public class Panel : System.Web.UI.WebControls.Panel
    {
        protected override void Render(HtmlTextWriter writer)
        {

            ExtendedGridView grid = new ExtendedGridView(); grid.RenderControl(writer);
            this.CreateChildControls();
            this.RenderBeginTag(writer);
            this.RenderChildren(writer);
            this.RenderEndTag(writer);
        }
    }
}
