/*
 * Declares the IsRegistrationFinished tag as an InShopBaseTagProvider with toolbox markup and no
 * members of its own.
 */
using System.Data.SqlTypes;
using System.Drawing.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:IsRegistrationFinished runat=server />")]
    public class IsRegistrationFinished : InShopBaseTagProvider
    {
    }
}
