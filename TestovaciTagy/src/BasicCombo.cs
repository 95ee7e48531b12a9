/*
 * A DropDownList whose UniqueID is its bare ID, carrying two extra auto-properties, ShowCounts and
 * ItemsCountMask.
 */
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    public class BasicCombo : DropDownList
	{
		public override string UniqueID
		{
			get
			{
				return this.ID;
			}
		}

		#region Parameters
		public bool ShowCounts
		{
			get;
			set;
		}

		public string ItemsCountMask
		{
			get;
			set;
		} 
		#endregion
    }
}
