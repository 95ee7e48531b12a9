/*
 * Lets the user choose which of the shop's languages a profile offers and which one is its
 * default, then writes the difference to the database. Setting Profile fills the checklist with
 * every language the business core knows and checks those the profile already has. It then seeds
 * the default combo through FillDefault. Each check change rebuilds the combo from the checked
 * items and keeps the current choice while it stays checked. On OK the checked set is compared
 * with the stored rows: unchecked rows are deleted, changed default flags are saved, new rows are
 * created, and the collection is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Dialog jazyku profilu: ktere jazyky obchodu profil nabizi a ktery z nich je vychozi. OK ulozi
    /// zmeny jazyku profilu (nove, odebrane, vychozi) hned do databaze.
    /// </summary>
    public class ProfileSupportedLanguages : Form
    {
        private Quaretix.InShop.LayoutModule.Profile _profile;
        private LanguageCollection _languages;

        private CheckedListBox clbLanguages;
        private ComboBox cbDefault;
        private Label lblLanguages;
        private Label lblDefault;
        private Button btnOK;
        private Button btnCancel;

        public ProfileSupportedLanguages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Profil, jehoz jazyky dialog upravuje; musi byt nastaven pred ShowDialog.
        /// </summary>
        public Quaretix.InShop.LayoutModule.Profile Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;
                // Assigning the profile rebuilds both lists at once, so it needs the controls
                // built by the constructor and a non-null value.
                LoadLanguages();
            }
        }

        private void LoadLanguages()
        {
            clbLanguages.Items.Clear();
            _languages = _profile.ProfileLanguages.BusinessCore.GetLanguages();
            ProfileLanguage defaultLanguage = _profile.ProfileLanguages.FindDefaultInProfile();
            for (int i = 0; i < _languages.Count; i++)
            {
                Language language = _languages[i];
                // Items are the Language objects themselves, shown by language_Format; an item
                // starts checked when the profile already enables that language.
                clbLanguages.Items.Add(language, _profile.IsLanguageEnabled(language));
            }
            // int.MinValue stands for no default: it matches no language id, so FillDefault falls
            // back to the first checked language.
            FillDefault(defaultLanguage != null ? defaultLanguage.IDLanguage : int.MinValue);
        }

        /// <summary>
        /// Nabidka vychoziho jazyka obsahuje jen zaskrtnute jazyky; zustane vybrany dany jazyk, je-li mezi nimi.
        /// </summary>
        private void FillDefault(int idLanguage)
        {
            cbDefault.Items.Clear();
            foreach (Language language in CheckedLanguages())
            {
                int index = cbDefault.Items.Add(language);
                if (language.IDLanguage == idLanguage)
                    cbDefault.SelectedIndex = index;
            }
            // If the wanted id is not among the checked languages, for example because the old
            // default was just unchecked, the first checked language becomes the default. With
            // nothing checked the combo stays empty and unselected.
            if (cbDefault.SelectedIndex < 0 && cbDefault.Items.Count > 0)
                cbDefault.SelectedIndex = 0;
        }

        private List<Language> CheckedLanguages()
        {
            List<Language> result = new List<Language>();
            for (int i = 0; i < clbLanguages.Items.Count; i++)
                if (clbLanguages.GetItemChecked(i))
                    result.Add((Language)clbLanguages.Items[i]);
            return result;
        }

        private void clbLanguages_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck prichazi pred zmenou stavu, nabidka se proto obnovi az po ni.
            BeginInvoke(new Action(() =>
            {
                // The previous choice is read before FillDefault clears the combo, so it survives
                // as long as that language is still checked.
                Language selected = cbDefault.SelectedItem as Language;
                FillDefault(selected != null ? selected.IDLanguage : int.MinValue);
            }));
        }

        /// <summary>
        /// Bez jazyku profil nelze ulozit; odebrane jazyky se smazou, nove se pridaji a vychozi je
        /// prave jeden.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            List<Language> selected = CheckedLanguages();
            // OK is refused while nothing is checked or the combo has no selection; the dialog
            // stays open and nothing is saved.
            if (selected.Count == 0 || !(cbDefault.SelectedItem is Language))
            {
                MessageBox.Show(this, "Profil musí mít alespoň jeden jazyk a jeden z nich výchozí.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int idDefault = ((Language)cbDefault.SelectedItem).IDLanguage;
            BusinessCore core = _profile.ProfileLanguages.BusinessCore;

            ProfileLanguageCollection current = _profile.ProfileLanguages;
            for (int i = 0; i < current.Count; i++)
            {
                ProfileLanguage profileLanguage = current[i];
                if (!selected.Exists(l => l.IDLanguage == profileLanguage.IDLanguage))
                {
                    profileLanguage.SignedAsDeleted();
                    profileLanguage.Save();
                }
                else if (profileLanguage.IsDefault != (profileLanguage.IDLanguage == idDefault))
                {
                    // Only rows whose default flag actually changes are saved. Moving the default
                    // from id 2 to id 5 saves row 2 with false and, if row 5 is stored, row 5 with
                    // true.
                    profileLanguage.IsDefault = profileLanguage.IDLanguage == idDefault;
                    profileLanguage.Save();
                }
            }
            foreach (Language language in selected)
            {
                // Checked languages the profile does not have yet get a new row, which is created
                // with its default flag already set.
                if (!_profile.IsLanguageEnabled(language))
                {
                    ProfileLanguage profileLanguage = new ProfileLanguage(core);
                    profileLanguage.IDProfile = _profile.IDProfile;
                    profileLanguage.Language = language;
                    profileLanguage.IsDefault = language.IDLanguage == idDefault;
                    profileLanguage.Save();
                }
            }
            // Reloads the profile's languages so the caller sees the saved state once the dialog
            // returns OK.
            current.Refresh();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void language_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is Language)
                e.Value = ((Language)e.ListItem).Name;
        }

        /// <summary>
        /// Cancel closes through its DialogResult without saving. OK has no DialogResult, so
        /// btnOK_Click can keep the dialog open.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLanguages = new Label();
            this.clbLanguages = new CheckedListBox();
            this.lblDefault = new Label();
            this.cbDefault = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblLanguages
            // 
            this.lblLanguages.AutoSize = true;
            this.lblLanguages.Location = new Point(12, 12);
            this.lblLanguages.Name = "lblLanguages";
            this.lblLanguages.Text = "Jazyky profilu:";
            // 
            // clbLanguages
            // 
            this.clbLanguages.CheckOnClick = true;
            this.clbLanguages.FormattingEnabled = true;
            this.clbLanguages.Location = new Point(12, 30);
            this.clbLanguages.Name = "clbLanguages";
            this.clbLanguages.Size = new Size(280, 139);
            this.clbLanguages.TabIndex = 0;
            this.clbLanguages.Format += new ListControlConvertEventHandler(this.language_Format);
            this.clbLanguages.ItemCheck += new ItemCheckEventHandler(this.clbLanguages_ItemCheck);
            // 
            // lblDefault
            // 
            this.lblDefault.AutoSize = true;
            this.lblDefault.Location = new Point(12, 180);
            this.lblDefault.Name = "lblDefault";
            this.lblDefault.Text = "Výchozí jazyk:";
            // 
            // cbDefault
            // 
            this.cbDefault.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDefault.FormattingEnabled = true;
            this.cbDefault.Location = new Point(12, 198);
            this.cbDefault.Name = "cbDefault";
            this.cbDefault.Size = new Size(280, 21);
            this.cbDefault.TabIndex = 1;
            this.cbDefault.Format += new ListControlConvertEventHandler(this.language_Format);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(136, 234);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(217, 234);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Storno";
            // 
            // ProfileSupportedLanguages
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(304, 269);
            this.Controls.Add(this.lblLanguages);
            this.Controls.Add(this.clbLanguages);
            this.Controls.Add(this.lblDefault);
            this.Controls.Add(this.cbDefault);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProfileSupportedLanguages";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Jazyky profilu";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
