namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vybrane komponenty polozky kosiku (ICartItem.GetSelectedComponents).
	/// </summary>
	public interface IComponentCollection
	{
		int Count { get; }

		ICompItemForPriceCalc this[int index] { get; }
	}
}
