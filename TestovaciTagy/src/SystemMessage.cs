/*
 * Declares an empty toolbox-registered class; all of its behaviour is inherited from
 * InShopBaseTagProvider.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:SystemMessage runat=server />")]
	public class SystemMessage : InShopBaseTagProvider
	{
	}
}
