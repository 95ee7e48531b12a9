using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks {

	/// <summary>
	/// Ciselnik zemi obchodu (kolekce Countries) pro vyber: nazev a kod.
	/// </summary>
	public class CountriesCodebook : SelectionCodebook {

		public CountriesCodebook() : base("Name;TextCode", "Název;Kód", "Země", "Výběr země") { }

		protected override BasicCollection CreateCollection() {
			return Infrastructure.BusinessCore.GetCountries();
		}
	}
}
