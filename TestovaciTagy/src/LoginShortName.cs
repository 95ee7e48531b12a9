/*
 * An InShopBaseTagProvider with one Username string parameter and no toolbox markup attribute.
 */
using System.Data.SqlTypes;
using System.Drawing.Design;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
	public class LoginShortName : InShopBaseTagProvider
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
