/*
 * A toolbox-registered tag provider holding Value and DefaultValue as strings behind private
 * fields. The class itself performs no check, and both stay null until set.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IsNullOrEmpty runat=server />")]
	public class IsNullOrEmpty : InShopBaseTagProvider
	{
		private string _Value;
		private string _DefaultValue;

		public string Value
		{
			get
			{
				return _Value;
			}  
			set
			{
				_Value = value;
			}
		}

		public string DefaultValue
		{
			get
			{
				return _DefaultValue;
			}
			set
			{
				_DefaultValue = value;
			}
		}
	}
}
