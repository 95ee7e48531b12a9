using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks {

	/// <summary>
	/// Ciselnik ceniku obchodu (kolekce PriceLists) pro vyber.
	/// </summary>
	public class PriceListsCodebook : SelectionCodebook {

		public PriceListsCodebook() : base("Name", "Název", "Ceníky", "Výběr ceníku") { }

		protected override BasicCollection CreateCollection() {
			return Infrastructure.BusinessCore.GetPriceLists();
		}
	}
}
