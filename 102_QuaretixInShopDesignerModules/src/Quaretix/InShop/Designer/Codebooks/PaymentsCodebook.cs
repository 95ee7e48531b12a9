using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region PaymentsCodebook

	/// <summary>
	/// Ciselnik zpusobu platby obchodu (kolekce PaymentMethods). Seznam pro vyber (CodebookHelper.ShowCodebookForSelection);
	/// pridavani, uprava a mazani v nem nejsou.
	/// </summary>
	public class PaymentsCodebook : BaseCodebook {

		public PaymentsCodebook() {
			DataGrid.VisibleColumns = "Name".Split(';');
			DataGrid.ColumnHeaders = "Název".Split(';');
			HeaderText = "Způsoby platby";
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Způsoby platby");
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetPayments(false));
		}

		public override bool SupportAdd() {
			return false;
		}

		public override bool SupportEdit() {
			return false;
		}

		public override bool SupportDelete() {
			return false;
		}

		public override string ModalWindowCaption {
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr způsobu platby") : string.Empty; }
		}
	}

	#endregion
}
