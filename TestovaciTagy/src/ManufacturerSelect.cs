/*
 * A select tag on InshopSelectProvider with one Level parameter, empty by default, that the
 * designer lists under the display name IDRootLevel with an NChar parsing type.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:ManufacturerSelect runat=server />")]
	public class ManufacturerSelect : InshopSelectProvider
	{
		private string _Level = string.Empty;

		#region Parameters

		[
			Bindable(true),
			Category("Data"),
			DisplayName("IDRootLevel"),
			ParsingType(ParseType.NChar)
		]
		public string Level
		{
			get
			{
				return _Level;
			}
			set
			{
				_Level = value;
			}
		}

		#endregion
	}
}
