namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Komponenta sestavy v polozce kosiku: vyrobek a pocet kusu na jeden kus polozky.
	/// </summary>
	public interface ICompItemForPriceCalc
	{
		Product Product { get; }

		double Count { get; }
	}
}
