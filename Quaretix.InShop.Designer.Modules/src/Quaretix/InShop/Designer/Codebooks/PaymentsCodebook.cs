using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks {

	/// <summary>
	/// Ciselnik zpusobu platby obchodu (kolekce PaymentMethods) pro vyber.
	/// </summary>
	public class PaymentsCodebook : SelectionCodebook {

		public PaymentsCodebook() : base("Name", "Název", "Způsoby platby", "Výběr způsobu platby") { }

		protected override BasicCollection CreateCollection() {
			return Infrastructure.BusinessCore.GetPayments(false);
		}
	}
}
