using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Polozky kolekce v obycejnem seznamu (BasicCollection.GetItems), napr. k serazeni v pameti.
	/// </summary>
	public class BaseBusinessObjectList : List<BaseBusinessObject>
	{
	}
}
