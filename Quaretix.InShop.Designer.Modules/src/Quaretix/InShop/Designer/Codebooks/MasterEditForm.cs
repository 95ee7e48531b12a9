/*
 * Hosts a codebook record editor (an IMasterEditControl) in a dialog with a header, a message
 * panel, record navigation and OK, Cancel and Save buttons. The caller sets Infrastructure,
 * DataCollection, Index, ReadOnly and ClientUserControl; once the form loads, loadItem gives the
 * editor either a new item (Add mode) or the collection item at Index, refreshed first. Save asks
 * the editor to UpdateObject, raises the added or updated event, refreshes the codebook grid and,
 * after an add, switches to Edit mode and looks up the new record's position. Moving between
 * records and closing both pass through confirmChanges, which offers to save pending edits unless
 * the form is read-only or force-closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Codebooks {

	#region MasterEditForm

	/// <summary>
	/// Editacni okno ciselniku kolem editoru zaznamu (ClientUserControl, IMasterEditControl). Pri
	/// zobrazeni preda editoru novou polozku (CreateNewItem, rezim Add) nebo polozku DataCollection
	/// na pozici Index, kterou lze listovat listou zaznamu. OK a Ulozit predaji zmeny editoru
	/// (UpdateObject), ten je ulozi pres business objekt; po ulozeni nastane ObjectAddedEvent nebo
	/// ObjectUpdatedEvent a seznam ciselniku se obnovi. Bez prav (ReadOnly) se zmeny neulozi.
	/// Zpravy editoru ukazuje panel zprav nahore.
	/// </summary>
	public class MasterEditForm : Form, IMasterEditForm {

		private readonly string name;
		private readonly AVGradientPanel headerPanel = new AVGradientPanel();
		private readonly WarningPanel warningPanel = new WarningPanel();
		private readonly Panel clientPanel = new Panel();
		private readonly Panel buttonPanel = new Panel();
		private readonly RecordsToolbarControl recordsToolbar = new RecordsToolbarControl();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();
		private readonly Button btnApply = new Button();
		/// <summary>
		/// Collections that RefreshActualItem reloads along with the item.
		/// </summary>
		private readonly List<BasicCollection> registeredCollections = new List<BasicCollection>();

		private IMasterEditControl client;
		private EditorModes editorMode;
		/// <summary>
		/// Item given before an editor is attached, or loaded from the collection; the ActualItem
		/// getter prefers the editor's own item.
		/// </summary>
		private BaseBusinessObject actualItem;
		/// <summary>
		/// -1 means no position, and loadIndex then does nothing.
		/// </summary>
		private int index = -1;
		/// <summary>
		/// Set in OnLoad; until then, Index and ClientUserControl only store their values and
		/// loading waits for OnLoad.
		/// </summary>
		private bool loaded;
		/// <summary>
		/// Set by ForceClose so that OnFormClosing skips the unsaved-changes prompt.
		/// </summary>
		private bool forceClose;
		private bool readOnly;

		public MasterEditForm(string name, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, EditorModes editorMode) {
			this.name = name;
			this.editorMode = editorMode;
			Infrastructure = infrastructure;
			Invoker = invoker;

			SuspendLayout();
			Font = new Font("Tahoma", 8.25f);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			Size = new Size(640, 520);

			headerPanel.Dock = DockStyle.Top;
			headerPanel.Height = 30;
			headerPanel.Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
			headerPanel.TextMargin = new Padding(8, 0, 0, 0);
			headerPanel.VerticalStringAlignment = StringAlignment.Center;

			warningPanel.Dock = DockStyle.Top;
			warningPanel.AutoHide = true;
			warningPanel.CanClose = true;
			warningPanel.CloseLastEnabled = true;
			warningPanel.Owner = this;
			warningPanel.OnLinkClick += (sender, e) => { if (WarningLinkClick != null) WarningLinkClick(this, e); };

			clientPanel.Dock = DockStyle.Fill;
			clientPanel.AutoScroll = true;

			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 36;
			recordsToolbar.Location = new Point(4, 5);
			recordsToolbar.Size = new Size(230, 25);
			recordsToolbar.Visible = false;
			recordsToolbar.OnFirstItemClick += (sender, e) => moveTo(0);
			// Targets out of range are ignored by moveTo; for example, Prev at index 0 gives -1
			// and nothing happens.
			recordsToolbar.OnPrevItemClick += (sender, e) => moveTo(index - 1);
			recordsToolbar.OnNextItemClick += (sender, e) => moveTo(index + 1);
			// With no collection, Last targets the current index, which moveTo ignores.
			recordsToolbar.OnLastItemClick += (sender, e) => moveTo(DataCollection != null ? DataCollection.Count - 1 : index);
			recordsToolbar.OnIndexChanged += (sender, e) => moveTo(e.Index);
			prepareButton(btnApply, "btnApply", "Uložit", (sender, e) => Save());
			prepareButton(btnCancel, "btnCancel", "Storno", (sender, e) => Close());
			// OK closes only after a successful save, and it uses ForceClose because the changes
			// are already saved, so no prompt appears.
			prepareButton(btnOK, "btnOK", "OK", (sender, e) => { if (save()) { DialogResult = DialogResult.OK; ForceClose(); } });
			// Save stays disabled until the editor reports a change.
			btnApply.Enabled = false;
			buttonPanel.Controls.Add(recordsToolbar);
			buttonPanel.Resize += (sender, e) => layoutButtons();

			// Docking is laid out from the last added control backwards, so headerPanel, added
			// last, takes the very top, warningPanel comes below it, and the Fill panel, added
			// first, gets what is left.
			Controls.Add(clientPanel);
			Controls.Add(buttonPanel);
			Controls.Add(warningPanel);
			Controls.Add(headerPanel);
			CancelButton = btnCancel;
			layoutButtons();
			ResumeLayout(false);

			if (infrastructure != null && infrastructure.FormPlacementManager != null)
				infrastructure.FormPlacementManager.RegisterForm(this, name);
		}

		private void prepareButton(Button button, string buttonName, string text, EventHandler click) {
			button.Name = buttonName;
			button.Text = text;
			button.Size = new Size(80, 25);
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button.UseVisualStyleBackColor = true;
			button.Click += click;
			buttonPanel.Controls.Add(button);
		}

		private void layoutButtons() {
			// Buttons are placed from right to left with 6-pixel gaps; with 80-pixel buttons and a
			// panel 640 pixels wide, Save is at x 554, Cancel at 468 and OK at 382.
			int x = buttonPanel.ClientSize.Width - 6;
			foreach (Button button in new Button[] { btnApply, btnCancel, btnOK }) {
				x -= button.Width;
				button.Location = new Point(x, 5);
				x -= 6;
			}
		}

		#region Udalosti

		public event LinkClickedEventHandler WarningLinkClick;

		/// <summary>
		/// Ulozeni zmen existujiciho zaznamu.
		/// </summary>
		public event ObjectUpdatedDelegate ObjectUpdatedEvent;

		/// <summary>
		/// Ulozeni noveho zaznamu.
		/// </summary>
		public event ObjectAddedDelegate ObjectAddedEvent;

		/// <summary>
		/// Pozadavek na synchronizaci dat editoru se serverem.
		/// </summary>
		public event EventHandler<DataSyncEventArgs> OnDataSync;

		#endregion

		#region Vlastnosti

		[Browsable(false)]
		public DesignerInfrastructure Infrastructure { get; set; }

		[Browsable(false)]
		public InterModuleMethodInvoker Invoker { get; set; }

		/// <summary>
		/// Ciselnik, ze ktereho byl formular otevren (obnovi se po ulozeni).
		/// </summary>
		[Browsable(false)]
		public BaseCodebook Codebook { get; set; }

		public object objCodebook {
			get { return Codebook; }
		}

		[Browsable(false)]
		public SortedCollection DataCollection { get; set; }

		/// <summary>
		/// Pozice upravovaneho zaznamu v DataCollection; zmena po zobrazeni nacte jiny zaznam.
		/// </summary>
		public int Index {
			get { return index; }
			set {
				index = value;
				// After load, a new Index reloads the editor at once without asking about unsaved
				// changes; moveTo asks before it sets Index.
				if (loaded && client != null)
					loadIndex();
			}
		}

		public EditorModes EditorMode {
			get { return editorMode; }
		}

		/// <summary>
		/// Editor nema vytvaret novou polozku: v rezimu Add dostane ActualItem predem.
		/// </summary>
		public bool IgnoreCreateItem { get; set; }

		public bool AddingByTemplate { get; set; }

		/// <summary>
		/// Bez prava na zmenu: ukladani je vypnute.
		/// </summary>
		public bool ReadOnly {
			get { return readOnly; }
			set {
				readOnly = value;
				btnOK.Enabled = !value;
				// Save is enabled again only if the editor already has unsaved changes.
				btnApply.Enabled = !value && client != null && client.IsDataChanged;
			}
		}

		/// <summary>
		/// Upravovana polozka (editoru).
		/// </summary>
		[Browsable(false)]
		public BaseBusinessObject ActualItem {
			// Once an editor with an item is attached, its item takes precedence over the one
			// stored in the form.
			get { return client != null && client.ActualItem != null ? client.ActualItem : actualItem; }
			set {
				actualItem = value;
				if (client != null)
					client.ActualItem = value;
			}
		}

		/// <summary>
		/// Editor zaznamu; musi implementovat IMasterEditControl.
		/// </summary>
		public UserControl ClientUserControl {
			get { return client != null ? client.ClientUserControl : null; }
			set {
				// The previous editor's control is removed from the panel before the new one
				// replaces it.
				if (client != null)
					clientPanel.Controls.Remove(client.ClientUserControl);
				// The cast throws InvalidCastException for a control that does not implement
				// IMasterEditControl.
				client = (IMasterEditControl)value;
				if (client == null)
					return;
				client.Infrastructure = Infrastructure;
				client.MasterEditForm = this;
				client.EditorMode = editorMode;
				// An item assigned to the form before the editor is passed on here.
				if (actualItem != null)
					client.ActualItem = actualItem;
				// the editor's own size, before the fill dock sizes it to the panel
				Size preferred = value.Size;
				value.Dock = DockStyle.Fill;
				clientPanel.Controls.Add(value);
				// The form only grows; for example, an editor of 380×150 with a 30-pixel header
				// and a 36-pixel button panel needs a client height of at least 216.
				ClientSize = new Size(Math.Max(ClientSize.Width, preferred.Width),
					Math.Max(ClientSize.Height, preferred.Height + headerPanel.Height + buttonPanel.Height));
				// If the form is already shown, the new editor is loaded at once; otherwise OnLoad
				// loads it.
				if (loaded)
					loadItem();
			}
		}

		public string HeaderText {
			get { return headerPanel.Text; }
			set { headerPanel.Text = value; }
		}

		[Browsable(false)]
		public IButtonControl OKButton {
			get { return btnOK; }
		}

		/// <summary>
		/// Format titulku okna: {0} text editoru, {1} priznak neulozenych zmen.
		/// </summary>
		public string TaskBarTextFormat {
			// For example, editor text "Měna EUR" with unsaved changes gives "Měna EUR *".
			get { return "{0}{1}"; }
		}

		#endregion

		#region Nacteni polozky

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Buttons are localised only when a language manager exists, because text() itself
			// requires one.
			if (Infrastructure != null && Infrastructure.LanguageManager != null) {
				btnOK.Text = text("btnOK", btnOK.Text);
				btnCancel.Text = text("btnCancel", btnCancel.Text);
				btnApply.Text = text("btnApply", btnApply.Text);
			}
			// loaded is set before loadItem, so later changes to Index or to the editor reload
			// directly.
			loaded = true;
			if (client != null)
				loadItem();
			if (readOnly)
				warningPanel.AddInfo(text("ReadOnly", "Záznam je jen pro čtení: nemáte oprávnění k jeho změně."));
		}

		private string text(string key, string defaultText) {
			// Keys are prefixed with "MasterEditForm." and looked up without a control; an empty
			// result falls back to the default.
			string value = Infrastructure.LanguageManager.GetString("MasterEditForm." + key);
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}

		private void loadItem() {
			// UpdateGUI runs first, so labels are localised before the item is shown.
			client.UpdateGUI();
			if (editorMode == EditorModes.Add) {
				// In Add mode a new item comes from CreateNewItem, unless IgnoreCreateItem is set
				// and the editor already has an item; with IgnoreCreateItem and an item preset on
				// the form, that item is used instead.
				if (!IgnoreCreateItem || client.ActualItem == null)
					client.ActualItem = IgnoreCreateItem && actualItem != null ? actualItem : client.CreateNewItem();
				client.IndexChanged();
				updateRecordsToolbar();
			}
			else if (DataCollection != null && index >= 0)
				loadIndex();
			else
				client.IndexChanged();
			// A fresh load counts as unchanged, so Save is disabled and the title has no asterisk.
			DataUnchanged();
			client.FocusDefaultControl();
		}

		/// <summary>
		/// Preda editoru polozku DataCollection na pozici Index, obnovenou z databaze.
		/// </summary>
		private void loadIndex() {
			if (DataCollection == null || index < 0 || index >= DataCollection.Count)
				return;
			// The editor may refresh the item itself; if it returns false, the collection reloads
			// the item at that index.
			if (!client.RefreshItemInCollection(index, DataCollection))
				DataCollection.RefreshCollectionItem(index);
			BaseBusinessObject item = DataCollection[index];
			// OnActualItemChanging may return a different object, and that object becomes the
			// edited item.
			actualItem = client.OnActualItemChanging(item);
			client.ActualItem = actualItem;
			client.IndexChanged();
			updateRecordsToolbar();
			UpdateWindowText();
		}

		private void updateRecordsToolbar() {
			// Navigation is offered only in Edit mode and only with more than one record.
			bool browse = editorMode != EditorModes.Add && DataCollection != null && DataCollection.Count > 1;
			recordsToolbar.Visible = browse;
			if (browse) {
				recordsToolbar.Infrastructure = Infrastructure;
				recordsToolbar.ItemsCount = DataCollection.Count;
				recordsToolbar.Index = index;
			}
		}

		private void moveTo(int newIndex) {
			// Moving to the current index is ignored, so it causes no prompt.
			if (DataCollection == null || newIndex < 0 || newIndex >= DataCollection.Count || newIndex == index)
				return;
			if (!confirmChanges())
				return;
			Index = newIndex;
			// loadIndex does not reset the changed state, so it is cleared here.
			DataUnchanged();
		}

		/// <summary>
		/// Zepta se na ulozeni neulozenych zmen; vraci false, ma-li se akce zrusit.
		/// </summary>
		private bool confirmChanges() {
			// There is nothing to ask when nothing has changed, or when the changes cannot be
			// saved anyway.
			if (client == null || !client.IsDataChanged || readOnly)
				return true;
			// Yes continues only if the save succeeds, No discards the changes and continues, and
			// Cancel stops the action.
			DialogResult result = StandardHTMLDialog.Show(Text, Infrastructure != null ? text("SaveChanges", "Uložit provedené změny?") : "Uložit provedené změny?",
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Cancel)
				return false;
			return result == DialogResult.No || save();
		}

		/// <summary>
		/// Vybere v prvnim TabControl editoru stranku, jejiz jmeno obsahuje namePart.
		/// </summary>
		public void SelectPage(string namePart) {
			if (string.IsNullOrEmpty(namePart) || client == null)
				return;
			TabControl tabs = findTabControl(client.ClientUserControl);
			if (tabs == null)
				return;
			// Page names are matched case-insensitively by substring; for example, "address"
			// matches a page named "tpAddressDetail".
			foreach (TabPage page in tabs.TabPages)
				if (page.Name.IndexOf(namePart, StringComparison.OrdinalIgnoreCase) >= 0) {
					tabs.SelectedTab = page;
					return;
				}
		}

		private static TabControl findTabControl(Control parent) {
			foreach (Control control in parent.Controls) {
				// The search is depth first: a child that is itself a TabControl wins before its
				// descendants are searched, and earlier siblings' subtrees are searched before
				// later siblings.
				TabControl tabs = control as TabControl ?? findTabControl(control);
				if (tabs != null)
					return tabs;
			}
			return null;
		}

		#endregion

		#region Ukladani

		public void Save() {
			save();
		}

		/// <summary>
		/// Preda zmeny editoru k ulozeni; vraci true po uspesnem ulozeni.
		/// </summary>
		private bool save() {
			if (client == null)
				return false;
			// In read-only mode the editor is not called; an error is shown in the "rights"
			// category instead.
			if (readOnly) {
				ShowError(Infrastructure != null ? text("AccountHasNotRight", "Nemáte oprávnění k této změně.") : "Nemáte oprávnění k této změně.", null, null, "rights");
				return false;
			}
			// The mode is recorded before saving, because a successful add switches the form to
			// Edit.
			bool added = editorMode == EditorModes.Add;
			bool ok;
			try {
				// The editor validates and saves; false means it did not save, and the form state
				// is left as it was.
				ok = client.UpdateObject(true, true);
			}
			catch (EAccountHasNotRight) {
				ShowError(Infrastructure != null ? text("AccountHasNotRight", "Nemáte oprávnění k této změně.") : "Nemáte oprávnění k této změně.", null, null, "rights");
				return false;
			}
			catch (Exception ex) {
				// Other exceptions are logged, and their message is shown in the "save" category.
				ProtocolSender.Instance.LogException(ex, Infrastructure);
				ShowError(ex.Message, null, null, "save");
				return false;
			}
			if (!ok)
				return false;

			// Earlier save errors are cleared after a successful save.
			ClearWarnings("save");
			BaseBusinessObject item = client.ActualItem;
			if (added) {
				// After the first save of a new record, later saves update the same item.
				editorMode = EditorModes.Edit;
				client.EditorMode = editorMode;
				if (ObjectAddedEvent != null)
					ObjectAddedEvent(item);
			}
			else if (ObjectUpdatedEvent != null)
				ObjectUpdatedEvent(item);
			DataUnchanged();
			RefreshCodebookGrid();
			// After an add, the saved item is selected in the codebook grid by primary key, and
			// the selected grid row's index becomes the form's position, so navigation continues
			// from the new record.
			if (added && item != null && !item.IsNew && DataCollection != null && Codebook != null && Codebook.SelectItem(item.PrimaryKey))
				index = Codebook.DataGrid.SelectedRows[0].Index;
			updateRecordsToolbar();
			UpdateWindowText();
			return true;
		}

		public void RefreshCodebookGrid() {
			if (Codebook != null && !Codebook.IsDisposed)
				Codebook.RefreshGrid();
		}

		/// <summary>
		/// Nacte upravovanou polozku znovu z databaze.
		/// </summary>
		public void RefreshActualItem() {
			// Registered collections are refreshed before the item is reloaded.
			foreach (BasicCollection collection in registeredCollections)
				collection.Refresh();
			if (client == null)
				return;
			if (editorMode != EditorModes.Add && DataCollection != null && index >= 0)
				loadIndex();
			else
				client.IndexChanged();
			DataUnchanged();
		}

		/// <summary>
		/// Editor ma neulozene zmeny.
		/// </summary>
		public void DataChanged() {
			// In read-only mode Save stays off even when the editor has changes.
			btnApply.Enabled = !readOnly;
			UpdateWindowText();
		}

		public void DataUnchanged() {
			btnApply.Enabled = false;
			UpdateWindowText();
		}

		/// <summary>
		/// Titulek okna podle editoru (s hvezdickou pri neulozenych zmenach).
		/// </summary>
		public void UpdateWindowText() {
			if (client == null)
				return;
			string current = client.CurrentWindowText;
			// An empty editor text falls back to HeaderText; the asterisk marks unsaved changes.
			Text = string.Format(TaskBarTextFormat, string.IsNullOrEmpty(current) ? HeaderText : current, client.IsDataChanged ? " *" : string.Empty);
		}

		public void AddRegisteredCollection(BasicCollection collection) {
			// Null and duplicate collections are ignored.
			if (collection != null && !registeredCollections.Contains(collection))
				registeredCollections.Add(collection);
		}

		public void RemoveRegisteredCollection(BasicCollection collection) {
			registeredCollections.Remove(collection);
		}

		public void EnableCancel() {
			btnCancel.Enabled = true;
		}

		public void DisableCancel() {
			btnCancel.Enabled = false;
		}

		/// <summary>
		/// Zavre okno bez dotazu na ulozeni zmen.
		/// </summary>
		public void ForceClose() {
			forceClose = true;
			Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			if (client != null) {
				// The editor is told that the form is about to close before the unsaved-changes
				// prompt appears.
				client.BeforeMasterFormClosing();
				// Cancel, Escape and the window's close box all end up here; if the user cancels
				// the prompt, the form stays open and the base closing logic is skipped.
				if (!forceClose && !confirmChanges()) {
					e.Cancel = true;
					return;
				}
			}
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e) {
			// The editor is notified after the form has actually closed.
			if (client != null)
				client.MasterFormClosing();
			base.OnFormClosed(e);
		}

		#endregion

		#region Zpravy

		public void ShowInfo(string text) {
			warningPanel.AddInfo(text);
		}

		public void ShowWarning(string text, string buttonText, string key, string category) {
			warningPanel.AddWarning(text, buttonText, key, category);
		}

		public void ShowStrongWarning(string text, string buttonText, string key, string category) {
			warningPanel.AddStrongWarning(text, buttonText, key, category);
		}

		public void ShowError(string text, string buttonText, string key, string category) {
			warningPanel.AddError(text, buttonText, key, category);
		}

		public void ClearWarnings(string category) {
			// Clears only the messages of one category, such as "save" errors after a successful
			// save.
			warningPanel.ClearAll(category);
		}

		public void HideWarnings() {
			// Clears messages of every category.
			warningPanel.ClearAll();
		}

		/// <summary>
		/// Zpravy formulare.
		/// </summary>
		[Browsable(false)]
		public WarningPanel WarningPanel {
			get { return warningPanel; }
		}

		#endregion
	}

	#endregion
}
