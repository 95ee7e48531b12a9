/*
 * Edits one language inside MasterEditForm. ShowItem fills in name, code and the default flag, and
 * rebuilds the currency drop-down from the business core's currencies each time, preselecting the
 * language's currency. WriteItem requires a name and a code and writes the trimmed values and the
 * chosen currency back. Choosing a currency reports a change through DataChanged, so the hosting
 * form can enable saving.
 */
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region LanguagesCodebookEdit

	/// <summary>
	/// Editor jazyka: nazev, kod (ISObject.TextID), vychozi jazyk a mena jazyka. Nazev i kod jsou
	/// povinne.
	/// </summary>
	public class LanguagesCodebookEdit : BaseCodebookEdit {

		private readonly AVLabeledEdit edtName;
		private readonly AVLabeledEdit edtCode;
		private readonly CheckBox chkIsDefault;
		/// <summary>
		/// The label and the combo are created here by hand, unlike the fields built through
		/// addEdit and addCheck.
		/// </summary>
		private readonly Label lblCurrency = new Label();
		private readonly ComboBox cbCurrency = new ComboBox();

		public LanguagesCodebookEdit() {
			Size = new Size(380, 150);
			edtName = addEdit("edtName", "Název", 16, 240, 255);
			edtCode = addEdit("edtCode", "Kód", 46, 80, 10);
			chkIsDefault = addCheck("chkIsDefault", "Výchozí jazyk", 74);
			lblCurrency.Text = "Měna";
			lblCurrency.AutoSize = true;
			lblCurrency.Location = new Point(70, 107);
			cbCurrency.Name = "cbCurrency";
			cbCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCurrency.Location = new Point(110, 104);
			cbCurrency.Width = 120;
			cbCurrency.FormattingEnabled = true;
			// The items are Currency objects, and this handler shows their code; the leading empty
			// string is not a Currency and is left as it is.
			cbCurrency.Format += (sender, e) => { Currency currency = e.ListItem as Currency; if (currency != null) e.Value = currency.Code; };
			// SelectedIndexChanged fires for every selection change, including the ones ShowItem
			// makes.
			cbCurrency.SelectedIndexChanged += (sender, e) => DataChanged();
			Controls.AddRange(new Control[] { lblCurrency, cbCurrency });
		}

		private Language language {
			get { return (Language)ActualItem; }
		}

		public override string CurrentWindowText {
			get {
				if (EditorMode == EditorModes.Add || ActualItem == null)
					return text("NewLanguage", "Nový jazyk");
				return string.Format(text("EditLanguage", "Jazyk {0}"), language.Name);
			}
		}

		public override void UpdateGUI() {
			edtName.LabelText = text("lblName", edtName.LabelText);
			edtCode.LabelText = text("lblCode", edtCode.LabelText);
			chkIsDefault.Text = text("chkIsDefault", chkIsDefault.Text);
			lblCurrency.Text = text("lblCurrency", lblCurrency.Text);
			if (MasterEditForm != null)
				MasterEditForm.HeaderText = text("HeaderText", "Jazyk");
		}

		protected override void ShowItem() {
			edtName.Text = language.Name;
			edtCode.Text = language.Code;
			chkIsDefault.Checked = language.IsDefault;
			cbCurrency.Items.Clear();
			// Index 0 is the empty entry, meaning no currency.
			cbCurrency.Items.Add(string.Empty);
			CurrencyCollection currencies = Infrastructure.BusinessCore.GetCurrencies();
			for (int i = 0; i < currencies.Count; i++) {
				cbCurrency.Items.Add(currencies[i]);
				// Currencies are matched on IDCurrency; for example, with currencies of id 1 and 2
				// and a language whose IDCurrency is 2, the second currency is item 2 and becomes
				// selected.
				if (currencies[i].IDCurrency == language.IDCurrency)
					cbCurrency.SelectedIndex = cbCurrency.Items.Count - 1;
			}
			// If no currency matches, or none is assigned, the empty entry is selected.
			if (cbCurrency.SelectedIndex < 0)
				cbCurrency.SelectedIndex = 0;
		}

		protected override bool WriteItem(bool showMessage) {
			// Name is checked before code, so with both empty only the name error is reported.
			if (edtName.Text.Trim().Length == 0)
				return invalid(showMessage, edtName, "errNameRequired", "Vyplňte název jazyka.");
			if (edtCode.Text.Trim().Length == 0)
				return invalid(showMessage, edtCode, "errCodeRequired", "Vyplňte kód jazyka.");
			language.Name = edtName.Text.Trim();
			language.Code = edtCode.Text.Trim();
			language.IsDefault = chkIsDefault.Checked;
			// The empty entry is a string, so "as Currency" gives null and the language is left
			// without a currency.
			language.Currency = cbCurrency.SelectedItem as Currency;
			return true;
		}

		public override BaseBusinessObject CreateNewItem() {
			return new Language(Infrastructure.BusinessCore);
		}

		public override void FocusDefaultControl() {
			edtName.Focus();
		}
	}

	#endregion
}
