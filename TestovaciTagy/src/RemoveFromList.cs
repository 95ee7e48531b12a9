/*
 * RemoveFromList defines the shared list settings List, ListVariable, Separator and Value.
 * IsInList reuses them unchanged, and AddToList adds AtStart and MoveExisting, both false by
 * default.
 */
using System.Collections.Generic;
using Quaretix.InShop.ShopManager;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
	public class RemoveFromList : InShopBaseTagProvider
	{
		public string List { get; set; }
		public string ListVariable { get; set; }

		public string Separator { get; set; }
		public string Value { get; set; }
	}

	public class IsInList : RemoveFromList
	{
	}

	public class AddToList : RemoveFromList
	{
		public bool AtStart { get; set; }
		public bool MoveExisting { get; set; }
	}
	
}
