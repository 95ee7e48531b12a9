/*
 * A tag provider with one string, RawUrl, marked Bindable and tagged ParseType.UrlPath; the class
 * adds no logic.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetUrlMapping runat=server />")]
	public class GetUrlMapping : InShopBaseTagProvider
	{
		[Bindable(true), ParsingType(ParseType.UrlPath)]
		public string RawUrl { get; set; }
	}
}
