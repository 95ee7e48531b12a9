/*
 * Grid that rebinds itself on every render to the discussion data from ExtendedWebGrid, pages at
 * seven rows and generates no columns, so any data source set beforehand is replaced.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;




namespace Quaretix.InShop.Modules.WebAdmin
{
    [ToolboxData("<{0}:ExtendedGridView runat=server />")]
    public class ExtendedGridView : GridView
    {
        protected override void Render(HtmlTextWriter writer)
        {

            ShopManager.ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;

            this.AutoGenerateColumns = false;
            this.AllowPaging = true;
            this.PageSize = 7;

            ExtendedWebGrid dg = new ExtendedWebGrid();
            this.DataSource = dg.FillGrid(1);
            this.DataBind();
            base.Render(writer);
        }
    }
}
