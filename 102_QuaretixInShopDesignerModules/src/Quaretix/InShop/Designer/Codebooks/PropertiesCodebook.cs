using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region PropertiesCodebook

	/// <summary>
	/// Seznam vlastnosti (parametru) vyrobku pro vyber (kolekce Properties v aktivnim jazyce): nazev a
	/// popis. Vlastnosti se tu neupravuji, jen vybiraji.
	/// </summary>
	public class PropertiesCodebook : BaseCodebook {

		public PropertiesCodebook() {
			DataGrid.VisibleColumns = "Name;Description".Split(';');
			DataGrid.ColumnHeaders = "Název;Popis".Split(';');
			HeaderText = "Vlastnosti";
		}

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Vlastnosti");
			DataGrid.ColumnHeaders = new string[] { getText("Grid.colName", "Název"), getText("Grid.colDescription", "Popis") };
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetProperties(true));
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr vlastnosti") : string.Empty; }
		}
	}

	#endregion
}
