using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region ProductsCodebook

	/// <summary>
	/// Seznam vyrobku pro vyber (CodebookHelper.ShowCodebookForSelection): vyrobky zarazene do urovne
	/// SourceLevel (parametr "SourceLevel"), u korene katalogu nebo bez urovne vsechny vyrobky. Vyrobky se
	/// tu neupravuji (to je vec agendy katalogu), jen vybiraji.
	/// </summary>
	public class ProductsCodebook : BaseCodebook {

		public ProductsCodebook() {
			DataGrid.VisibleColumns = "CatalogueNumber;Name".Split(';');
			DataGrid.ColumnHeaders = "Katalogové číslo;Název".Split(';');
			HeaderText = "Výrobky";
		}

		/// <summary>
		/// Uroven, jejiz vyrobky se nabizeji; null nebo koren katalogu = vsechny vyrobky.
		/// </summary>
		public Level SourceLevel { get; set; }

		public override void PrepareGUI() {
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Výrobky");
			HeaderSubtitle = SourceLevel != null && SourceLevel.Type != Level.TYPE_ROOT ? SourceLevel.Name : string.Empty;
			DataGrid.ColumnHeaders = new string[] { getText("Grid.colCatalogueNumber", "Katalogové číslo"), getText("Grid.colName", "Název") };
		}

		public override void PrepareData() {
			if (SourceLevel == null || SourceLevel.Type == Level.TYPE_ROOT)
				DataCollection = new SortedCollection(new ProductCollection(Infrastructure.BusinessCore, "AllProducts"));
			else
				DataCollection = new SortedCollection(SourceLevel.ProductsInLevel);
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
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr výrobků") : string.Empty; }
		}
	}

	#endregion
}
