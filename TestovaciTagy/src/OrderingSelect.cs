/*
 * Declares OrderingSelect, an InshopSelectProvider with toolbox markup and no members of its own.
 */
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:OrderingSelect runat=server />")]
    public class OrderingSelect : InshopSelectProvider
    {
    }
}
