/*
 * Edits one currency inside MasterEditForm. ShowItem copies code, symbol and the root flag into
 * the controls, WriteItem checks the code and copies the trimmed values back, and CreateNewItem
 * asks the business core for a new currency in Add mode.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CurrenciesCodebookEdit

	/// <summary>
	/// Editor meny: kod (ISO, povinny), symbol a priznak zakladni meny.
	/// </summary>
	public class CurrenciesCodebookEdit : BaseCodebookEdit {

		private readonly AVLabeledEdit edtCode;
		private readonly AVLabeledEdit edtSymbol;
		private readonly CheckBox chkIsRoot;

		public CurrenciesCodebookEdit() {
			// Preferred size; when the editor is attached, MasterEditForm enlarges its client area
			// to fit it.
			Size = new Size(320, 110);
			edtCode = addEdit("edtCode", "Kód", 16, 80, 10);
			edtSymbol = addEdit("edtSymbol", "Symbol", 46, 80, 10);
			chkIsRoot = addCheck("chkIsRoot", "Základní měna", 74);
		}

		private Currency currency {
			// The cast requires ActualItem to be a Currency; any other object type throws
			// InvalidCastException.
			get { return (Currency)ActualItem; }
		}

		public override string CurrentWindowText {
			get {
				// A new record has no code yet, so a generic title is used.
				if (EditorMode == EditorModes.Add || ActualItem == null)
					return text("NewCurrency", "Nová měna");
				return string.Format(text("EditCurrency", "Měna {0}"), currency.Code);
			}
		}

		public override void UpdateGUI() {
			edtCode.LabelText = text("lblCode", edtCode.LabelText);
			edtSymbol.LabelText = text("lblSymbol", edtSymbol.LabelText);
			chkIsRoot.Text = text("chkIsRoot", chkIsRoot.Text);
			if (MasterEditForm != null)
				MasterEditForm.HeaderText = text("HeaderText", "Měna");
		}

		protected override void ShowItem() {
			edtCode.Text = currency.Code;
			edtSymbol.Text = currency.Symbol;
			chkIsRoot.Checked = currency.IsRoot;
		}

		protected override bool WriteItem(bool showMessage) {
			// A code made only of spaces counts as empty, and if the check fails nothing is
			// written to the currency.
			if (edtCode.Text.Trim().Length == 0)
				return invalid(showMessage, edtCode, "errCodeRequired", "Vyplňte kód měny.");
			// Values are trimmed before they are stored, so " EUR " is saved as "EUR".
			currency.Code = edtCode.Text.Trim();
			currency.Symbol = edtSymbol.Text.Trim();
			currency.IsRoot = chkIsRoot.Checked;
			// The symbol may be empty; the code is the only required field.
			return true;
		}

		public override BaseBusinessObject CreateNewItem() {
			return Infrastructure.BusinessCore.CreateCurrency();
		}

		public override void FocusDefaultControl() {
			edtCode.Focus();
		}
	}

	#endregion
}
