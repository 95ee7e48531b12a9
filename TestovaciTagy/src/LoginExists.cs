/*
 * Declares the LoginExists tag, an InShopBaseTagProvider whose only parameter of its own is a
 * Username string.
 */
using System.Data.SqlTypes;
using System.Drawing.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:LoginExists runat=server />")]
    public class LoginExists : InShopBaseTagProvider
    {
        #region Parameters

        public string Username
        {
            get;
            set;
        }
        #endregion
    }
}
