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

		private readonly AVLabeledEdit edtCode = new AVLabeledEdit();
		private readonly AVLabeledEdit edtSymbol = new AVLabeledEdit();
		private readonly CheckBox chkIsRoot = new CheckBox();

		public CurrenciesCodebookEdit() {
			Size = new Size(320, 110);
			edtCode.Name = "edtCode";
			edtCode.LabelText = "Kód";
			edtCode.Location = new Point(110, 16);
			edtCode.Width = 80;
			edtCode.MaxLength = 10;
			edtSymbol.Name = "edtSymbol";
			edtSymbol.LabelText = "Symbol";
			edtSymbol.Location = new Point(110, 46);
			edtSymbol.Width = 80;
			edtSymbol.MaxLength = 10;
			chkIsRoot.Name = "chkIsRoot";
			chkIsRoot.Text = "Základní měna";
			chkIsRoot.Location = new Point(110, 74);
			chkIsRoot.AutoSize = true;
			Controls.AddRange(new Control[] { edtCode, edtSymbol, chkIsRoot });

			edtCode.TextChanged += (sender, e) => DataChanged();
			edtSymbol.TextChanged += (sender, e) => DataChanged();
			chkIsRoot.CheckedChanged += (sender, e) => DataChanged();
		}

		private Currency currency {
			get { return (Currency)ActualItem; }
		}

		public override string CurrentWindowText {
			get {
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
			if (edtCode.Text.Trim().Length == 0)
				return invalid(showMessage, edtCode, "errCodeRequired", "Vyplňte kód měny.");
			currency.Code = edtCode.Text.Trim();
			currency.Symbol = edtSymbol.Text.Trim();
			currency.IsRoot = chkIsRoot.Checked;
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
