/*
 * Empty toolbox-registered class that inherits all behaviour from InShopBaseTagProvider.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetSchema runat=server />")]
	public class GetSchema : InShopBaseTagProvider
	{
	}
}
