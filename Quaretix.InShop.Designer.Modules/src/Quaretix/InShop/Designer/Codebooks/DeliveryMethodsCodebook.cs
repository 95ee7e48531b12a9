using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks {

	/// <summary>
	/// Ciselnik zpusobu dopravy obchodu (kolekce DeliveryMethods) pro vyber.
	/// </summary>
	public class DeliveryMethodsCodebook : SelectionCodebook {

		public DeliveryMethodsCodebook() : base("Name", "Název", "Způsoby dopravy", "Výběr způsobu dopravy") { }

		protected override BasicCollection CreateCollection() {
			return Infrastructure.BusinessCore.GetDeliveryMethods(false);
		}
	}
}
