/*
 * Wizard page where the user picks the font a new family is based on: either a font installed on
 * this PC, chosen from a font combo box, or a web font given by a name and a URL. Every change to
 * a radio button, the combo box or either text box runs ValidAndSave. ValidAndSave validates the
 * input, shows or hides the warning label and, on success, stores the shared selection object in
 * the wizard's Data under this page's key. When the wizard is editing, Shown restores a stored
 * selection and then locks the choice of font type. The Wizard property must be set before any of
 * these run, because they read the wizard's Data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    public partial class NewWebFontPage1 : System.Windows.Forms.UserControl, IWizardPage
    {
        /// <summary>
        /// Null when the assigned wizard is not a NewWebfontFamilyForm, because the Wizard setter
        /// casts with as.
        /// </summary>
        private NewWebfontFamilyForm _wizard;        
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// One instance is reused across validations: Validate overwrites its fields and
        /// ValidAndSave stores this same reference, so after the first successful save, later edits
        /// also change the stored entry.
        /// </summary>
        NewWebfontFamilyForm.FontSelectionTypeData _data = new NewWebfontFamilyForm.FontSelectionTypeData();

        public NewWebFontPage1(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            // The font list is filled once, at construction.
            cbSystemFont.InsertFontList();
        }

        private string getText(string key)
        {
            // Keys are prefixed with the page name under the "Normal" section, so
            // showWarning("familyAndUrlCannotBeEmpty") looks up
            // "NewWebFontPage1.warning.familyAndUrlCannotBeEmpty".
            return infrastructure.LanguageManager.GetString("Normal", "NewWebFontPage1." + key);
        }

        public string PageKey
        {
            get { return "SelectFontType"; }
        }
        
        public string MainNextPageKey
        {
            get
            {
                // Matches the PageKey of NewWebFontPage2, so the wizard moves from this page to
                // the alternatives page.
                return "SelectAlternatives";
            }
        }

        public string NextPageKey
        {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                _wizard = value as NewWebfontFamilyForm;
            }
        }

        public string PageCaption
        {
            get
            {
                return getText("PageCaption");
            }
        }

        public string NavigatorCaption
        {
            get
            {
                return "1";
            }
        }

        public bool CanClose
        {
            get { return true; }
        }

        public string HelpKeyword
        {
            get
            {
                return string.Empty;
            }
        }

        public ValidationResult ValidAndSave()
        {
            ValidationResult valid = Validate();
            // Data is written only on success, and a failed validation leaves any earlier entry in
            // place; the add-or-replace keeps a single entry under the key.
            if (valid.Result)
            {
                if (!_wizard.Data.ContainsKey(PageKey))
                    _wizard.Data.Add(PageKey, _data);
                else
                    _wizard.Data[PageKey] = _data;
            }
            return valid;
        }

        public ValidationResult Validate()
        {
            ValidationResult valid = new ValidationResult();

            // The system branch needs a non-empty combo selection, and the family name is taken
            // from the selected item's ToString.
            if (rbSystemFont.Checked)
            {
                if (cbSystemFont.SelectedItem == null || cbSystemFont.SelectedItem.ToString() == string.Empty)
                {
                    showWarning("systemFamilyMustBeSelected");
                    valid.setError("systemFamilyMustBeSelected");
                }
                else
                {
                    _data.FontType = NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.system;
                    if (cbSystemFont.SelectedItem != null && cbSystemFont.SelectedItem.ToString() != string.Empty)
                    {
                        _data.FamilyName = cbSystemFont.SelectedItem.ToString();
                        hideWarning();
                    }
                    else
                    {
                        showWarning("systemFamilyMustBeSelected");
                        valid.setError("systemFamilyMustBeSelected");
                    }
                }
            }
            else
            {
                if(rbWebFont.Checked)
                {
                    // The fields are copied before the checks, so _data holds the typed values
                    // even when the validation below fails.
                    _data.FontType = NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.web;
                    _data.FamilyName = eWebFontName.Text;
                    _data.Url = eWebFontUrl.Text;

                    if (string.IsNullOrEmpty(_data.FamilyName) || string.IsNullOrEmpty(_data.Url))
                    {
                        showWarning("familyAndUrlCannotBeEmpty");
                        valid.setError("familyAndUrlCannotBeEmpty");
                    }
                    else if (_wizard.AllFontFamilies.ContainsKey(_data.FamilyName.ToLower()))
                    {
                        // Reached when the lower-cased name, such as "roboto" for "Roboto", is
                        // already a key of AllFontFamilies, so only keys stored in lower case can
                        // match; system fonts get no such check.
                        showWarning("familyWithSameNameAlreadyExists");
                        valid.setError("familyWithSameNameAlreadyExists");
                    }
                }
                else
                {
                    // Reached when neither button is checked; this error text is passed as is
                    // rather than as a resource key, and no warning is shown.
                    valid.setError("Zaškrtněte jednu možnost");
                }

                
            }

            return valid;
        }

        private void showWarning(string key)
        {
            lblWarning.Text = getText("warning." + key);
            lblWarning.Visible = true;
        }
        
        private void hideWarning()
        {
            lblWarning.Visible = false;
        }

        public void Shown()
        {
            rbSystemFont.Enabled = true;
            rbWebFont.Enabled = true;

            // Setting Checked, SelectedItem and Text below fires the change handlers, which run
            // ValidAndSave again during the restore.
            if (_wizard.Editing)
            {
                NewWebfontFamilyForm.FontSelectionTypeData data = _wizard.Data[PageKey] as NewWebfontFamilyForm.FontSelectionTypeData;
                if (data != null)
                {
                    if (data.FontType == NewWebfontFamilyForm.FontSelectionTypeData.FontTypeEnum.system)
                    {
                        rbSystemFont.Checked = true;
                        cbSystemFont.SelectedItem = data.FamilyName;
                        eWebFontUrl.Enabled = false;
                    }
                    else
                    {
                        rbWebFont.Checked = true;
                        eWebFontUrl.Text = data.Url;
                        eWebFontName.Text = data.FamilyName;
                        eWebFontUrl.Enabled = true;
                    }

                    // After restoring, the font type and the family name can no longer be changed;
                    // for a web font, only the URL stays editable.
                    eWebFontName.Enabled = false;
                    rbSystemFont.Enabled = false;
                    rbWebFont.Enabled = false;
                }
            }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void rbSystemFont_CheckedChanged(object sender, EventArgs e)
        {
            // Radio buttons in the same parent uncheck each other, so this handler fires on every
            // switch in both directions and is where the web font panel and the combo box are
            // enabled to match the selection.
            pnlWebFont.Enabled = rbWebFont.Checked;
            cbSystemFont.Enabled = rbSystemFont.Checked;

            ValidAndSave();
        }

        private void cbSystemFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidAndSave();
        }

        private void rbWebFont_CheckedChanged(object sender, EventArgs e)
        {
            ValidAndSave();
        }

        private void eWebFontName_TextChanged(object sender, EventArgs e)
        {
            ValidAndSave();
        }

        private void eWebFontUrl_TextChanged(object sender, EventArgs e)
        {
            ValidAndSave();
        }
    }
}
