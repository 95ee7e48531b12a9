using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Summary description for InShopImagesTable.
	/// </summary>

	public class InShopImagesTable:Hashtable
	{
		/// <summary>
		/// This is a Hashtable with the default comparer, so its keys are case-sensitive.
		/// </summary>
		public InShopImagesTable()
		{
		}
	}

}
