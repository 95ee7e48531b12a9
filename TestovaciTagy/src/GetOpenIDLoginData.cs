/*
 * Declares GetOpenIDLoginData as an InShopBaseTagProvider with no members and no toolbox markup
 * attribute.
 */
using BusinessLogic.DS;
using System.Data.SqlTypes;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Modules.Base;

namespace Quaretix.InShop.Modules
{
	public class GetOpenIDLoginData : InShopBaseTagProvider
    {
    }
}
