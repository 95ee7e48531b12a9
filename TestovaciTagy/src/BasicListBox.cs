/*
 * A ListBox reporting its bare ID as UniqueID, without naming-container prefixes.
 */
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
    public class BasicListBox : ListBox
	{
		public override string UniqueID
		{
			get
			{
				return this.ID;
			}
		}
    }
}
