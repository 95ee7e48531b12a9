/*
 * Currency codebook grid showing code, symbol and the root flag. PrepareGUI makes the codebook
 * read-only without the MANAGER.SETTING.CHANGE right and localises the headers, PrepareData wraps
 * the business core's currencies in a sorted collection, and editing a row opens
 * CurrenciesCodebookEdit inside a MasterEditForm.
 */
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CurrenciesCodebook

	/// <summary>
	/// Ciselnik men obchodu (kolekce Currencies): kod, symbol a zakladni mena. Zmeny vyzaduji pravo
	/// MANAGER.SETTING.CHANGE; editor je CurrenciesCodebookEdit.
	/// </summary>
	public class CurrenciesCodebook : BaseCodebook {

		public CurrenciesCodebook() {
			// The entries are property names, and the headers pair with them by position, so both
			// lists must keep the same order.
			DataGrid.VisibleColumns = "Code;Symbol;IsRoot".Split(';');
			DataGrid.ColumnHeaders = "Kód;Symbol;Základní".Split(';');
			HeaderText = "Měny";
		}

		public override void PrepareGUI() {
			ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
			base.PrepareGUI();
			// The second argument of getText is the default text used for the given key.
			HeaderText = getText("HeaderText", "Měny");
			DataGrid.ColumnHeaders = new string[] { getText("Grid.colCode", "Kód"), getText("Grid.colSymbol", "Symbol"), getText("Grid.colIsRoot", "Základní") };
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetCurrencies());
		}

		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index) {
			return CreateMasterEditForm(editorMode, index, typeof(CurrenciesCodebookEdit));
		}

		public override string ModalWindowCaption {
			// Without infrastructure no text lookup is possible, so the caption is empty.
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr měny") : string.Empty; }
		}
	}

	#endregion
}
