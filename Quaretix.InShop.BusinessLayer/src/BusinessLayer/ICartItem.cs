namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Polozka nakupniho kosiku: produkt v mnozstvi Count (docasne rezervace skladu se vedou podle
	/// IDCartItem).
	/// </summary>
	public interface ICartItem
	{
		int IDCartItem { get; }

		Product Product { get; }

		double Count { get; }

		/// <summary>
		/// Polozka ma vybrane komponenty (sestava produktu).
		/// </summary>
		bool HasComponents { get; }

		/// <summary>
		/// Vybrane komponenty sestavy (u polozky bez komponent prazdne).
		/// </summary>
		IComponentCollection GetSelectedComponents();
	}
}
