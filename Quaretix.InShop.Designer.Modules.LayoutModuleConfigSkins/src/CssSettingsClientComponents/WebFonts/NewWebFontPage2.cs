/*
 * Second wizard page, where the user sets the list of fallback font families as comma-separated
 * text, typed directly or filled in by picking an entry in the alternatives combo box. On every
 * call, Validate stores the raw text in the wizard's Data under this page's key. It then parses
 * the text with createFamilyList and shows a warning for an empty or malformed list. Each text
 * change, and each call to Shown, allows or blocks moving to the next step according to the
 * validation result. Names are resolved against the wizard's AllFontFamilies by lower-cased name,
 * and unknown names become new WebFontFamily objects.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    public partial class NewWebFontPage2 : System.Windows.Forms.UserControl, IWizardPage
    {
        private NewWebfontFamilyForm _wizard;
        private DesignerInfrastructure infrastructure;

        private string getText(string key)
        {
            return infrastructure.LanguageManager.GetString("Normal", "NewWebFontPage2." + key);
        }
               
        /// <summary>
        /// Leaves infrastructure null, so UpdateGUI and the warning texts, which read the language
        /// manager, work only after the other constructor.
        /// </summary>
        public NewWebFontPage2()
        {
            InitializeComponent();
        }
        
        public NewWebFontPage2(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            cbAlternativeFamilies.EmptyEnabled = false;
            // Labels are translated once, at construction.
            UpdateGUI();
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

        public void UpdateGUI()
        {
            lblSelectAlternative.Text = getText("lblSelectAlternative");
            lblEditAlternatives.Text = getText("lblEditAlternatives");                          
        }      
               
        public string PageKey
        {
            get { return "SelectAlternatives"; }
        }

        public string MainNextPageKey
        {
            get
            {
                return PageKey;
            }
        }

        public string NextPageKey
        {
            get { return PageKey; }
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
                return "2";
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
            // Validation also saves, since Validate writes the text into Data before checking it.
            return Validate();
        }
        
        public ValidationResult Validate()
        {
            ValidationResult valid = new ValidationResult();

            // The text is stored before any check, so an empty or invalid list still replaces the
            // earlier entry.
            if (_wizard.Data.ContainsKey(PageKey))
                _wizard.Data[PageKey] = eFamilies.Text;
            else
            {
                _wizard.Data.Add(PageKey, eFamilies.Text);
            }

            if (!string.IsNullOrEmpty(eFamilies.Text))
            {
                // A null result means a name still started or ended with a quote after quote
                // removal.
                WebFontFamilyList families = createFamilyList(eFamilies.Text);
                if (families == null)
                {
                    showWarning("InvalidSyntaxInAlternativesList");
                    valid.setError("InvalidSyntaxInAlternativesList");
                }
                else
                {
                    if (families.Families.Count > 0)
                    {
                        hideWarning();
                    }
                    else
                    {
                        showWarning("NoAlternativesFound");
                        valid.setError("NoAlternativesFound");
                    }
                }
            }
            else
            {
                showWarning("AlternativesListIsEmpty");
                valid.setError("AlternativesListIsEmpty");
            }

            return valid;
        }

        private WebFontFamilyList createFamilyList(string text)
        {
            WebFontFamilyList list = new WebFontFamilyList();

            //divide font names
            string[] subFontList = text.Split(new char[] { ',' });

            //go through all parts
            foreach (string subFont in subFontList)
            {
                // Parts are trimmed, so "Arial,  serif" yields "Arial" and "serif"; an empty part
                // between two commas is not skipped here.
                string name = subFont.Trim();

                //remove quotes if there are any     
                name = WebFontFamily.removeQuotes(name);

                // A quote still at either end after removeQuotes rejects the whole list: the
                // method returns null rather than skipping that part.
                if (name.StartsWith("\"") || name.StartsWith("'") || name.EndsWith("\"") || name.EndsWith("'"))
                {
                    return null;
                }
                else
                {
                    // Known families are reused from the wizard and other names become new
                    // WebFontFamily objects, so an unknown name never fails validation.
                    WebFontFamily family = getFont(name);
                    if (family != null)
                        list.Families.Add(family);
                    else
                    {
                        family = new WebFontFamily(name);
                        list.Families.Add(family);
                    }
                }
            }
            return list;
        }
                      
        public void Shown()
        {
            //This cannot be execute if this is a design mode
            if (DesignMode)
                return;

            // Items are assigned only when missing or when their count differs from the wizard's
            // list, so a list of the same size is not reassigned.
            if (_wizard.AlternativeFamilies != null)
            {
                if (cbAlternativeFamilies.Items == null || cbAlternativeFamilies.Items.Count != _wizard.AlternativeFamilies.Count) 
                    cbAlternativeFamilies.Items = _wizard.AlternativeFamilies;
            }

            if (_wizard.Editing)
            {
                // The stored text is parsed back; on success, the combo selection and the Names
                // text replace the text box content, which fires eFamilies_TextChanged.
                string families = _wizard.Data[PageKey] as string;
                WebFontFamilyList list = createFamilyList(families);
                if (list != null)
                {
                    cbAlternativeFamilies.SelectedItem = list;
                    eFamilies.Text = list.Names;
                }
            }
            
            // Moving on is allowed only when the current text validates.
            if (ValidAndSave().Result)
            {
                _wizard.EnableMoveToNextStep();
                
            }
            else
                _wizard.DisableMoveToNextStep();
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {

        }

        private WebFontFamily getFont(string familyName)
        {
            // Without a wizard or a family table, every name is treated as unknown.
            if (_wizard == null || _wizard.AllFontFamilies == null)
                return null;

            // Lookup is by lower-cased name, so "Arial" is found under the key "arial".
            if (_wizard.AllFontFamilies.ContainsKey(familyName.ToLower())) return _wizard.AllFontFamilies[familyName.ToLower()];
            return null;
        }

        private void cbAlternativeFamilies_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copying the entry's Names into the text box fires eFamilies_TextChanged when the
            // text changes, and that handler updates the next-step state; the ValidAndSave call
            // below does not change that state.
            if (cbAlternativeFamilies.SelectedItem != null)
                eFamilies.Text = cbAlternativeFamilies.SelectedItem.Names;
            else
                eFamilies.Text = string.Empty;

            ValidAndSave();
        }

        private void eFamilies_TextChanged(object sender, EventArgs e)
        {
            if (ValidAndSave().Result)
            {
                _wizard.EnableMoveToNextStep();
            }
            else
                _wizard.DisableMoveToNextStep();
        }
    }
}
