using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Summary description for InShopTextsTable.
	/// </summary>

	public class InShopTextsTable:Hashtable
	{
		/// <summary>
		/// This is a Hashtable with the default comparer, so its keys are case-sensitive.
		/// </summary>
		public InShopTextsTable()
		{
		}
	}

}
