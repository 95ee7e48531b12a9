using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region PriceListsCodebook

	/// <summary>
	/// Ciselnik ceniku obchodu (kolekce PriceLists): nazev. Seznam pro vyber (CodebookHelper.ShowCodebookForSelection);
	/// pridavani, uprava a mazani v nem nejsou.
	/// </summary>
	public class PriceListsCodebook : BaseCodebook {

		public PriceListsCodebook() {
			DataGrid.VisibleColumns = "Name".Split(';');
			DataGrid.ColumnHeaders = "Název".Split(';');
			HeaderText = "Ceníky";
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Ceníky");
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetPriceLists());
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr ceníku") : string.Empty; }
		}
	}

	#endregion
}
