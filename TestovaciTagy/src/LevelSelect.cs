/*
 * A select tag on InshopSelectProvider whose data request carries the type name LevelSelect, with
 * three string parameters, Level, ShowHidden and IDRootLevel, the last bindable in the Data
 * category with an NChar parsing type.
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
	[ToolboxData("<{0}:LevelSelect runat=server />")]
	public class LevelSelect : InshopSelectProvider
	{
		private string _IDRootLevel;
		private string _Level;

		#region Parameters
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
		public string ShowHidden
		{
			get;
			set;
		}

		[
			Bindable(true),
			Category("Data"),
			DisplayName("IDRootLevel"),
			ParsingType(ParseType.NChar)
		]
		public string IDRootLevel
		{
			get
			{
				return _IDRootLevel;
			}
			set
			{
				_IDRootLevel = value;
			}
		} 
		#endregion
	}
}
