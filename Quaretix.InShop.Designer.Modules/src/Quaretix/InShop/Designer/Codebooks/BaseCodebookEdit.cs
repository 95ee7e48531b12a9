using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks {

	#region BaseCodebookEdit

	/// <summary>
	/// Spolecny zaklad editoru jednoduchych ciselniku (jazyky, meny): spojeni s MasterEditForm,
	/// priznak zmen a texty. Odvozeny editor zobrazi polozku v ShowItem, zkontroluje a zapise ji
	/// v WriteItem a vytvori novou v CreateNewItem.
	/// </summary>
	public abstract class BaseCodebookEdit : UserControl, IMasterEditControl {

		private IMasterEditForm masterEditForm;
		private bool dataChanged;
		private bool disableEvents;

		public DesignerInfrastructure Infrastructure { get; set; }

		public BaseBusinessObject ActualItem { get; set; }

		public UserControl ClientUserControl {
			get { return this; }
		}

		public EditorModes EditorMode { get; set; }

		public IMasterEditForm MasterEditForm {
			get { return masterEditForm; }
			set { masterEditForm = value; }
		}

		public bool IsDataChanged {
			get { return dataChanged; }
		}

		public abstract string CurrentWindowText { get; }

		/// <summary>
		/// Text editoru z jazykoveho souboru, jinak defaultText.
		/// </summary>
		protected string text(string key, string defaultText) {
			string value = Infrastructure != null && Infrastructure.LanguageManager != null ? Infrastructure.LanguageManager.GetString(this, key) : null;
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}

		public virtual void UpdateGUI() {
		}

		/// <summary>
		/// Zobrazi ActualItem v prvcich editoru.
		/// </summary>
		protected abstract void ShowItem();

		/// <summary>
		/// Zkontroluje udaje (chybu ukaze ve formulari) a zapise je do ActualItem; false = neplatne udaje.
		/// </summary>
		protected abstract bool WriteItem(bool showMessage);

		public abstract BaseBusinessObject CreateNewItem();

		public void IndexChanged() {
			if (ActualItem == null)
				return;
			disableEvents = true;
			try {
				ShowItem();
			}
			finally {
				disableEvents = false;
			}
			dataChanged = false;
		}

		public void DataChanged() {
			if (disableEvents || masterEditForm == null)
				return;
			dataChanged = true;
			masterEditForm.DataChanged();
		}

		/// <summary>
		/// Zapise udaje do polozky a ulozi ji.
		/// </summary>
		public bool UpdateObject(bool showMessage, bool checkVersion) {
			if (!WriteItem(showMessage))
				return false;
			if (masterEditForm != null)
				masterEditForm.ClearWarnings("check");
			ActualItem.Save(checkVersion);
			dataChanged = false;
			return true;
		}

		/// <summary>
		/// Ukaze chybu udaju ve formulari (kategorie "check") a presune fokus na chybny prvek.
		/// </summary>
		protected bool invalid(bool showMessage, Control control, string key, string defaultText) {
			if (showMessage && masterEditForm != null)
				masterEditForm.ShowError(text(key, defaultText), null, null, "check");
			control.Focus();
			return false;
		}

		/// <summary>
		/// Prida pole s popiskem na radek top; jeho zmena oznaci data jako zmenena.
		/// </summary>
		protected AVLabeledEdit addEdit(string name, string label, int top, int width, int maxLength) {
			AVLabeledEdit edit = new AVLabeledEdit();
			edit.Name = name;
			edit.LabelText = label;
			edit.Location = new Point(110, top);
			edit.Width = width;
			edit.MaxLength = maxLength;
			edit.TextChanged += (sender, e) => DataChanged();
			Controls.Add(edit);
			return edit;
		}

		/// <summary>
		/// Prida zaskrtavatko na radek top; jeho zmena oznaci data jako zmenena.
		/// </summary>
		protected CheckBox addCheck(string name, string text, int top) {
			CheckBox check = new CheckBox();
			check.Name = name;
			check.Text = text;
			check.Location = new Point(110, top);
			check.AutoSize = true;
			check.CheckedChanged += (sender, e) => DataChanged();
			Controls.Add(check);
			return check;
		}

		public virtual void FocusDefaultControl() {
		}

		public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item) {
			return item;
		}

		public bool RefreshItemInCollection(int index, SortedCollection dataCollection) {
			return false;
		}

		public void ActiveLanguageChanged() {
		}

		public void DefaultCurrencyChanged() {
		}

		public void MasterFormClosing() {
		}

		public void BeforeMasterFormClosing() {
		}
	}

	#endregion
}
