/*
 * Item tag named by AccountInGroupsList; it declares no members beyond its base class and toolbox
 * markup.
 */
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetAccountGroup runat=server />")]
    public class GetAccountGroup : InshopBaseCollectionItemProvider
    {
    }
}
