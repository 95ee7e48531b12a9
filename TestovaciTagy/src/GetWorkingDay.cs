/*
 * A toolbox-registered tag provider carrying five string settings: LimitHour, AddDays,
 * AddDaysAfterLimit, Format and Value. All are kept as raw strings, with no parsing here.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:GetWorkingDay runat=server />")]
	public class GetWorkingDay : InShopBaseTagProvider
	{
		public string LimitHour { get; set; }

		public string AddDays { get; set; }

		public string AddDaysAfterLimit { get; set; }

		public string Format { get; set; }

		public string Value { get; set; }
	}
}
