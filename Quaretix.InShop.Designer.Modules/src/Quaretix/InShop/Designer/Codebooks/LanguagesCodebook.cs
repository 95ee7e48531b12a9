/*
 * Language codebook grid showing name, code, the default flag and the language's currency code.
 * Without MANAGER.SETTING.CHANGE it is read-only; PrepareData wraps the business core's languages
 * in a sorted collection, and editing a row goes through LanguagesCodebookEdit in a
 * MasterEditForm.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region LanguagesCodebook

	/// <summary>
	/// Ciselnik jazyku obchodu (kolekce Languages): nazev, kod, vychozi jazyk a mena. Zmeny vyzaduji
	/// pravo MANAGER.SETTING.CHANGE; editor je LanguagesCodebookEdit.
	/// </summary>
	public class LanguagesCodebook : BaseCodebook {

		public LanguagesCodebook() {
			// Columns and headers pair by position; "Currency.Code" reads the code through the
			// language's Currency property.
			DataGrid.VisibleColumns = "Name;Code;IsDefault;Currency.Code".Split(';');
			DataGrid.ColumnHeaders = "Název;Kód;Výchozí;Měna".Split(';');
			HeaderText = "Jazyky";
		}

		public override void PrepareGUI() {
			// Without the settings-change right the codebook is read-only.
			ReadOnly = !Infrastructure.IsAccessGranted("MANAGER.SETTING.CHANGE");
			base.PrepareGUI();
			HeaderText = getText("HeaderText", "Jazyky");
			DataGrid.ColumnHeaders = new string[] { getText("Grid.colName", "Název"), getText("Grid.colCode", "Kód"),
				getText("Grid.colIsDefault", "Výchozí"), getText("Grid.colCurrency", "Měna") };
		}

		public override void PrepareData() {
			DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetLanguages());
		}

		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index) {
			return CreateMasterEditForm(editorMode, index, typeof(LanguagesCodebookEdit));
		}

		public override string ModalWindowCaption {
			// Without infrastructure no text lookup is possible, so the caption is empty.
			get { return Infrastructure != null ? getText("ModalWindowCaption", "Výběr jazyka") : string.Empty; }
		}
	}

	#endregion
}
