/*
 * Lists the processing reasons assigned to up to two personal-data holders in a grouped list view
 * and lets the user revoke a selected valid consent. The host sets Infrastructure, the holders,
 * ReadOnly and AutoAssignSetting, then calls ShowData. A revocation changes the reason object in
 * place, redraws the list and raises DataChanged, so the host can mark its editor as changed; the
 * change is stored when the owning object is saved. The three-state check box maps to a nullable
 * bool, and AutoAssignSettingChanged fires only for changes made by the user, not for values set
 * through the property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks.GDPR {

	/// <summary>
	/// Duvody zpracovani osobnich udaju objektu (uctu, objednavky) v editoru: seznam duvodu drzitele udaju
	/// zakaznika (MainPersonalDataHolder) a drzitele udaju dalsi osoby (AuxPersonalDataHolder) s datem
	/// prirazeni, platnosti a odvolani; vybrany platny souhlas lze odvolat. Volba AutoAssignSetting rika,
	/// zda se chybejici duvody pri ulozeni prirazuji automaticky (null = zeptat se).
	/// </summary>
	public class AssignedProcessingReasonsControl : UserControl {

		/// <summary>
		/// The indeterminate state stands for null in AutoAssignSetting.
		/// </summary>
		private readonly CheckBox chbAutoAssign = new CheckBox();
		private readonly ListView lvReasons = new ListView();
		private readonly Button btnRevoke = new Button();
		/// <summary>
		/// True while the AutoAssignSetting setter changes the check box, so the CheckStateChanged
		/// handler raises no event for changes made by code.
		/// </summary>
		private bool showing;

		/// <summary>
		/// Raised after a revocation; nothing is saved by this control.
		/// </summary>
		public event EventHandler DataChanged;
		public event EventHandler AutoAssignSettingChanged;

		public AssignedProcessingReasonsControl() {
			chbAutoAssign.Dock = DockStyle.Top;
			chbAutoAssign.ThreeState = true;
			chbAutoAssign.Height = 24;
			chbAutoAssign.Text = "Chybějící důvody zpracování přiřadit automaticky";
			chbAutoAssign.CheckStateChanged += (sender, e) => {
				if (showing)
					return;
				if (AutoAssignSettingChanged != null)
					AutoAssignSettingChanged(this, EventArgs.Empty);
			};

			lvReasons.Dock = DockStyle.Fill;
			lvReasons.View = View.Details;
			lvReasons.FullRowSelect = true;
			lvReasons.HideSelection = false;
			lvReasons.MultiSelect = false;
			foreach (string column in new string[] { "Důvod", "Kód", "Přiřazen", "Platí do", "Odvolán" })
				lvReasons.Columns.Add(column, 120);
			// Revoke is enabled only when exactly one valid reason is selected and the control is
			// editable; the reason's kind is checked later, in revokeSelected.
			lvReasons.SelectedIndexChanged += (sender, e) => btnRevoke.Enabled = selectedReason() != null && selectedReason().IsValid && !ReadOnly;

			btnRevoke.Dock = DockStyle.Bottom;
			btnRevoke.Height = 25;
			btnRevoke.Text = "Odvolat souhlas";
			btnRevoke.Enabled = false;
			btnRevoke.Click += (sender, e) => revokeSelected();

			// The Fill list is added first: docking is laid out from the last added control
			// backwards, so the Top check box and the Bottom button claim their edges before the
			// list takes the rest.
			Controls.Add(lvReasons);
			Controls.Add(btnRevoke);
			Controls.Add(chbAutoAssign);
			Size = new Size(400, 300);
		}

		#region Vlastnosti

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DesignerInfrastructure Infrastructure { get; set; }

		/// <summary>
		/// Objekt, jehoz osobni udaje se zobrazuji (ucet, objednavka).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseBusinessObject Owner { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PersonalDataHolder MainPersonalDataHolder { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PersonalDataHolder AuxPersonalDataHolder { get; set; }

		/// <summary>
		/// Bez prava na zmenu: souhlasy nelze odvolat.
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Chybejici duvody priradit pri ulozeni automaticky: true ano, false ne, null zeptat se.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool? AutoAssignSetting {
			get {
				switch (chbAutoAssign.CheckState) {
					case CheckState.Checked: return true;
					case CheckState.Unchecked: return false;
					default: return null;
				}
			}
			set {
				showing = true;
				try {
					// Mapping: null gives Indeterminate, true gives Checked, false gives
					// Unchecked.
					chbAutoAssign.CheckState = value == null ? CheckState.Indeterminate : value.Value ? CheckState.Checked : CheckState.Unchecked;
				}
				finally {
					showing = false;
				}
			}
		}

		public bool AutoAssignSettingVisible {
			get { return chbAutoAssign.Visible; }
			set { chbAutoAssign.Visible = value; }
		}

		#endregion

		/// <summary>
		/// Zobrazi duvody obou drzitelu.
		/// </summary>
		public void ShowData() {
			// Texts are localised here rather than in the constructor, because Infrastructure is
			// set only after construction.
			if (Infrastructure != null && Infrastructure.LanguageManager != null) {
				chbAutoAssign.Text = text("AutoAssign", chbAutoAssign.Text);
				btnRevoke.Text = text("Revoke", btnRevoke.Text);
			}
			// BeginUpdate and EndUpdate stop repainting while the list is rebuilt.
			lvReasons.BeginUpdate();
			try {
				lvReasons.Items.Clear();
				// Groups are cleared too; otherwise each call would add another pair of groups.
				lvReasons.Groups.Clear();
				addHolder(MainPersonalDataHolder, text("MainHolder", "Zákazník"));
				// A null holder is skipped, so a group appears only for a holder that exists.
				addHolder(AuxPersonalDataHolder, text("AuxHolder", "Další osoba"));
			}
			finally {
				lvReasons.EndUpdate();
			}
			// Clearing the items drops the selection, so the button stays disabled until the user
			// selects a row again.
			btnRevoke.Enabled = false;
		}

		private void addHolder(PersonalDataHolder holder, string caption) {
			if (holder == null)
				return;
			ListViewGroup group = new ListViewGroup(caption);
			lvReasons.Groups.Add(group);
			// Each reason becomes a row in the holder's group, and Tag keeps the reason so that
			// selectedReason can get it back.
			for (int i = 0; i < holder.ProcessingReasons.Count; i++) {
				AssignedProcessingReason reason = holder.ProcessingReasons[i];
				ProcessingReasonKind kind = reason.ProcessingReasonKind;
				ListViewItem item = new ListViewItem(new string[] {
					kind != null ? kind.Name : string.Empty,
					reason.Code,
					date(reason.AssignedOn),
					date(reason.ValidTo),
					date(reason.RevokedOn) }, group);
				item.Tag = reason;
				// Reasons that are not valid stay in the list but are shown in grey.
				if (!reason.IsValid)
					item.ForeColor = SystemColors.GrayText;
				lvReasons.Items.Add(item);
			}
		}

		private static string date(DateTime value) {
			// The database's null date is shown as an empty cell; other dates use the short date
			// and time pattern "g" of the current culture.
			return value == DBEngine.DATETIME_NULL_VALUE ? string.Empty : value.ToString("g");
		}

		private AssignedProcessingReason selectedReason() {
			// With MultiSelect off there is at most one selected item; the result is also null
			// when the tag is not a reason.
			return lvReasons.SelectedItems.Count == 1 ? lvReasons.SelectedItems[0].Tag as AssignedProcessingReason : null;
		}

		/// <summary>
		/// Odvola vybrany platny souhlas (ulozi se s objektem).
		/// </summary>
		private void revokeSelected() {
			AssignedProcessingReason reason = selectedReason();
			// The conditions are checked again because the button state was computed at selection
			// time, and ReadOnly may have changed since then.
			if (reason == null || !reason.IsValid || ReadOnly)
				return;
			ProcessingReasonKind kind = reason.ProcessingReasonKind;
			// Only consents can be revoked; a reason whose kind is missing is still allowed
			// through.
			if (kind != null && !kind.IsConsent)
				return;
			reason.PrepareForUpdate();
			// The revocation time is local time, and the event records that the revocation came
			// from the designer.
			reason.RevokedOn = DateTime.Now;
			reason.RevokeEvent = DataInputEventEnum.Designer;
			// The redraw greys the row if IsValid now reports false, and it disables the button
			// again.
			ShowData();
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
		}

		private string text(string key, string defaultText) {
			if (Infrastructure == null || Infrastructure.LanguageManager == null)
				return defaultText;
			string value = Infrastructure.LanguageManager.GetString(this, key);
			// A missing or empty translation falls back to the built-in text, and without a
			// language manager the default is returned directly.
			return string.IsNullOrEmpty(value) ? defaultText : value;
		}
	}
}
