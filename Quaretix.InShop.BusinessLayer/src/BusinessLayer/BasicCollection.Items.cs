namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Polozky kolekce jako seznam.
	/// </summary>
	public partial class BasicCollection
	{
		/// <summary>
		/// Vsechny polozky kolekce (nactou se) v novem seznamu; zmeny poradi v nem kolekci nemeni.
		/// </summary>
		public BaseBusinessObjectList GetItems()
		{
			BaseBusinessObjectList items = new BaseBusinessObjectList();
			for (int i = 0; i < Count; i++)
				items.Add(this[i]);
			return items;
		}
	}
}
