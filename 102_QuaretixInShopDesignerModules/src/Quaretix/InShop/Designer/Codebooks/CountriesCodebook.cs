using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CountriesCodebook

	/// <summary>
	/// Ciselnik zemi obchodu (kolekce Countries): nazev a kod. Seznam pro vyber (CodebookHelper.ShowCodebookForSelection);
	/// pridavani, uprava a mazani v nem nejsou.
	/// </summary>
	public class CountriesCodebook : BaseCodebook {

		public CountriesCodebook() {
			DataGrid.VisibleColumns = "Name;TextCode".Split(';');
			DataGrid.ColumnHeaders = "Název;Kód".Split(';');
			HeaderText = "Země";
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Země");
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetCountries());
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr země") : string.Empty; }
		}
	}

	#endregion
}
