/*
 * Wizard page that sets how a new main product is built for a grouping rule: which grouped item
 * supplies its data, which sign field marks the model item, how its name is derived, and a
 * catalogue number prefix. Shown fills the controls from Rule.MainSetting.NewMainSetting while an
 * event lock is held, then marks the page initialized. While the lock is held, most change
 * handlers only adjust visibility and do not write back. Afterwards each handler writes straight
 * into the rule, and Validate copies the control state again through acceptData before checking
 * the one required input. The rule is reached through the owning wizard, so Wizard must be
 * assigned before Shown runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Lib;
using Quaretix.InShop.Designer.Modules.AutoGrouping.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.ToolFrameWork;
using Quaretix.InShop.Designer.Lib;
using Quaretix.InShop.Infrastructure.Interfaces;
using Quaretix.InShop.Designer.Modules.OperateCustomer.Fields;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.AutoGrouping.Lib;
using Quaretix.InShop.Designer;
using System.Linq;
using System.Text;
using Quaretix.InShop.Data;
using Quaretix.InShop.Data.DataException;
using Quaretix.InShop.Data.Helper;
using Quaretix.InShop.Data.Implementation.XMLDataAdapters;
using Quaretix.InShop.Data.Interfaces;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    [Localisation(ControlName = "AGSettingsWizard.NewMainProductPage")]
    public partial class NewMainProductPage : UserControl , IWizardPage
    {
        public NewMainProductPage()
        {
            InitializeComponent();
            // Localizes the controls right after creation. When the infrastructure or its language
            // manager is missing, the designer texts stay as they are.
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null) InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        DefaultWizard _wizard;
        /// <summary>
        /// A counter rather than a flag, so nested lockEvents/unlockEvents pairs stay locked until
        /// the outermost unlock.
        /// </summary>
        int _eventsLock = 0;
        /// <summary>
        /// Set by Shown after the first fill. Until then Validate neither reads the controls nor
        /// sets Result, because the controls still hold designer defaults rather than rule values.
        /// </summary>
        public bool _initialized = false;

        #region lock events
        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            // Stops at zero, so an extra unlock cannot leave the counter negative and make a later
            // lock ineffective.
            if (_eventsLock > 0) _eventsLock--;
        }

        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }
        #endregion

        public GroupingRule Rule
        {
            get
            {
                // The rule lives on the wizard, so this is null until Wizard is assigned.
                if (_wizard != null) return (_wizard as GroupingRuleWizard).Rule;
                else return null;
            }
        }

        public static string Key { get { return "MainProductOptions"; } }
        public string PageKey { get { return Key; } }
        public string MainNextPageKey { get { return GroupingConditionsPage.Key; } }
        /// <summary>
        /// Both next-page keys lead to the grouping conditions page, so this page never branches.
        /// </summary>
        public string NextPageKey { get { return GroupingConditionsPage.Key; } }

        public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
        public string PageCaption { get { return getText("PageCaption"); } }
        public string NavigatorCaption { get { return getText("NavigatorCaption"); } }
        
        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        public string HelpKeyword { get { return "NewMainProductPage"; } }

        public ValidationResult ValidAndSave()
        {
            ValidationResult result = new ValidationResult();
            // Returns a fresh result without checking anything; the copy and the check happen in
            // Validate.
            return result;
        }

        private void acceptData ()
        {
            // Creates the settings object on demand so that the assignments below never
            // dereference null.
            if (Rule.MainSetting.NewMainSetting == null) Rule.MainSetting.NewMainSetting = new NewMainSetting ();
            NewMainSetting.NewMainSourceEnum ns = getNewMainSource (cbNewMainSource.SelectedIndex);
            Rule.MainSetting.NewMainSetting.Source = ns;
            Rule.MainSetting.NewMainSetting.SigningField = getSignField (cbSigningMark.SelectedIndex);
            Rule.MainSetting.CreateNewOnlyWhenMarkedExists = rbDontGroupWhenSignMissing.Checked;
            // Name combo indexes: 0 trims the name from a given text, 1 and 2 use the common part,
            // 3 keeps the name. CommonPartOfNameMethod and the catalogue prefix fields are not
            // copied here; only their handlers write them.
            Rule.MainSetting.NewMainSetting.RemoveSuffixFromName = cbNewMainName.SelectedIndex == 0;
            Rule.MainSetting.NewMainSetting.SuffixStartingChar = eRemoveSuffixFromName.Text;
            Rule.MainSetting.NewMainSetting.UseCommonPartOfName = cbNewMainName.SelectedIndex == 1 || cbNewMainName.SelectedIndex == 2;
            Rule.MainSetting.NewMainSetting.BalastWords = getBalastWords(tbBalastWords.Text);
            Rule.MainSetting.NewMainSetting.RemoveBalastWords = chkNewMainRemoveBalastWords.Checked;
        }

        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            if (Rule == null)
            {
                result.Result = false;
                return result;
            }
            if (_initialized)
            {
                acceptData();
                // Only suffix trimming has a required input. For example, index 0 with an empty
                // text box fails with the localized message, or with the built-in default when no
                // translation exists.
                if (Rule.MainSetting.NewMainSetting != null && Rule.MainSetting.NewMainSetting.RemoveSuffixFromName && string.IsNullOrEmpty(Rule.MainSetting.NewMainSetting.SuffixStartingChar))
                {
                    result.Result = false;
                    result.ResultMsg = getText("errSuffixStartingCharMissing", "Není zadán znak/text uvozující konec názvu, který se má odstranit");
                }
                else result.Result = true;
            }
            return result;
        }

        public void Shown()
        {
            showData();
            // Set only after the fill, so Validate never copies control state into the rule before
            // the controls hold rule values.
            _initialized = true;
        }

        private void showData()
        {
            // The lock spans the whole fill, so the SelectedIndex, Text and Checked assignments
            // fire handlers that only update visibility. The finally block releases the lock even
            // if the fill throws.
            lockEvents();
            try
            {
                showValues();
            }
            finally
            {
                unlockEvents();
            }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                // Keys share the prefix used in the class's Localisation attribute. A missing or
                // empty translation falls back to def.
                string val = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.NewMainProductPage." + key);
                if (string.IsNullOrEmpty(val)) val = def;
                return val;
            }
            else return def;
        }
        #region dat.do.controlu

        private void showValues()
        {
            if (Rule.MainSetting.NewMainSetting == null) Rule.MainSetting.NewMainSetting = new NewMainSetting ();
            // Assigning SelectedIndex fires cbNewMainSource_SelectedIndexChanged, which already
            // toggles the sign controls. The explicit setNoSignVisible calls below repeat that
            // toggle.
            cbNewMainSource.SelectedIndex = getNewMainSourceIndex (Rule.MainSetting.NewMainSetting.Source);
            if (Rule.MainSetting.NewMainSetting.Source == NewMainSetting.NewMainSourceEnum.markedbysignitem)
            {
                setNoSignVisible(true);
                cbSigningMark.SelectedIndex = getSignFieldIndex(Rule.MainSetting.NewMainSetting.SigningField);
                // Both radios are set explicitly so that exactly one of them reflects the stored
                // flag. Their shared handler has no lock check, so it writes the same value back
                // during the fill.
                rbDontGroupWhenSignMissing.Checked = Rule.MainSetting.CreateNewOnlyWhenMarkedExists;
                rbUseAnyWhenSignMissing.Checked = !Rule.MainSetting.CreateNewOnlyWhenMarkedExists;
            }
            else
            {
                setNoSignVisible(false);
            }
            // Hidden first, then the SelectedIndex assignments below fire
            // cbNewMainName_SelectedIndexChanged, which recomputes the panel visibility from the
            // chosen index.
            pnlNameCommonPart.Visible = false;
            if (Rule.MainSetting.NewMainSetting.RemoveSuffixFromName) cbNewMainName.SelectedIndex = 0;
            else if (Rule.MainSetting.NewMainSetting.UseCommonPartOfName)
            {
                pnlNameCommonPart.Visible = true;
                // Matched case-insensitively. "" and "simple" map to index 1, and "removedifwords"
                // and "omitdifwords" map to index 2. Any other value leaves the combo index as it
                // was.
                switch (Rule.MainSetting.NewMainSetting.CommonPartOfNameMethod.ToLower())
                {
                    case "":
                    case "simple":
                        cbNewMainName.SelectedIndex = 1;
                        break;
                    case "removedifwords":
                    case "omitdifwords":
                        cbNewMainName.SelectedIndex = 2;
                        break;
                }
            }
            else cbNewMainName.SelectedIndex = 3;
            // Joined with ", " so that getBalastWords splits the text back into the same words;
            // for example {"a","b"} is shown as "a, b".
            if (Rule.MainSetting.NewMainSetting.BalastWords != null) tbBalastWords.Text = string.Join(", ", Rule.MainSetting.NewMainSetting.BalastWords);
            else tbBalastWords.Text = string.Empty;
            chkNewMainRemoveBalastWords.Checked = Rule.MainSetting.NewMainSetting.RemoveBalastWords;
            eRemoveSuffixFromName.Text = Rule.MainSetting.NewMainSetting.SuffixStartingChar;
            eRemoveSuffixFromName.Visible = Rule.MainSetting.NewMainSetting.RemoveSuffixFromName;
            chkUseCatalogueNumberPrefix.Checked = Rule.MainSetting.NewMainSetting.UseCatalogueNumberPrefix;
            eCatalogueNumberPrefix.Text = Rule.MainSetting.NewMainSetting.CatalogueNumberPrefix;
        }

        /// <summary>
        /// Shows or hides the sign selector and the missing-sign radios as one group, since they
        /// only apply when the source is the marked item.
        /// </summary>
        private void setNoSignVisible(bool value)
        {
            lblSigningMark.Visible = value;
            cbSigningMark.Visible = value;
            lblNoSigningMark.Visible = value;
            rbDontGroupWhenSignMissing.Visible = value;
            rbUseAnyWhenSignMissing.Visible = value;
        }


        /// <summary>
        /// Inverse of getNewMainSource. Both follow the item order of cbNewMainSource, and unknown
        /// values fall back to index 0, the any-item choice.
        /// </summary>
        private int getNewMainSourceIndex (NewMainSetting.NewMainSourceEnum source)
        {
            switch (source)
            {
                case NewMainSetting.NewMainSourceEnum.anyitem :
                    return 0;
                case NewMainSetting.NewMainSourceEnum.markedbysignitem :
                    return 1;
                case NewMainSetting.NewMainSourceEnum.minpriceitem:
                    return 2;
                case NewMainSetting.NewMainSourceEnum.firstcataloguenumber:
                    return 3;
                default :
                    return 0;
            }
        }

        private NewMainSetting.NewMainSourceEnum getNewMainSource (int index)
        {
            switch (index)
            {
                case 0 :
                    return NewMainSetting.NewMainSourceEnum.anyitem;
                case 1 :
                    return NewMainSetting.NewMainSourceEnum.markedbysignitem;
                case 2:
                    return NewMainSetting.NewMainSourceEnum.minpriceitem;
                case 3:
                    return NewMainSetting.NewMainSourceEnum.firstcataloguenumber;
                default :
                    return NewMainSetting.NewMainSourceEnum.anyitem;
            }
        }

        /// <summary>
        /// Stored field names, aligned by index with the ten items of cbSigningMark. The combo
        /// shows display texts, while the rule stores these names.
        /// </summary>
        string[] signFields = { "Tip", "Action", "Newbie", "Sale", "Preparing", "Sign1", "Sign2", "Sign3", "Sign4", "Sign5" };

        private int getSignFieldIndex (string fieldName)
        {
            for (int i = 0; i < signFields.Length; i++)
            {
                // Compared case-insensitively. Returns -1 when no name matches, and assigning -1
                // clears the combo selection.
                if (signFields[i].ToLower() == fieldName.ToLower()) return i;
            }
            return -1;
        }

        #endregion

        private void cbNewMainSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility is updated even while events are locked, so the layout follows the
            // selection during the fill; only the write to the rule is suppressed.
            NewMainSetting.NewMainSourceEnum source = getNewMainSource(cbNewMainSource.SelectedIndex);
            if (source == NewMainSetting.NewMainSourceEnum.markedbysignitem)
            {
                setNoSignVisible(true);
            }
            else setNoSignVisible(false);
            if (!eventsLocked())
            {
                Rule.MainSetting.NewMainSetting.Source = source;
            }
        }

        private string getSignField (int index)
        {
            // An out-of-range index, such as -1 when nothing is selected, falls back to the first
            // field name.
            if (index > -1 && index < signFields.Length) return signFields[index];
            else return signFields[0];
        }

        private void cbSigningMark_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.SigningField = getSignField (cbSigningMark.SelectedIndex);
        }

        private void rbDontGroupWhenSignMissing_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler. A switch fires it for the button being
            // unchecked and for the one being checked, and each call writes the same "don't group"
            // state. It has no lock check, so it also writes during showData.
            Rule.MainSetting.CreateNewOnlyWhenMarkedExists = rbDontGroupWhenSignMissing.Checked;
        }

        private void chkRemoveSuffixFromName_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.RemoveSuffixFromName = cbNewMainName.SelectedIndex == 0;
        }

        private void eRemoveSuffixFromName_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.SuffixStartingChar = eRemoveSuffixFromName.Text;
        }

        private void eCatalogueNumberPrefix_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.CatalogueNumberPrefix = eCatalogueNumberPrefix.Text;
        }

        private void chkUseCatalogueNumberPrefix_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.UseCatalogueNumberPrefix = chkUseCatalogueNumberPrefix.Checked;
        }

        private void btnBalastWords_Click(object sender, EventArgs e)
        {
            // The balast-word text box stays hidden on the page. It is handed to the popup, and
            // Show is called with the checkbox.
            PKPopup pkPopup = new PKPopup(tbBalastWords);
            pkPopup.Show(chkNewMainRemoveBalastWords);
        }

        private void cbNewMainName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility is computed before the lock check, so it also follows index changes made
            // during showData.
            pnlNameCommonPart.Visible = cbNewMainName.SelectedIndex == 1 || cbNewMainName.SelectedIndex == 2;
            eRemoveSuffixFromName.Visible = cbNewMainName.SelectedIndex == 0;
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.RemoveSuffixFromName = cbNewMainName.SelectedIndex == 0;
            Rule.MainSetting.NewMainSetting.UseCommonPartOfName = cbNewMainName.SelectedIndex == 1 || cbNewMainName.SelectedIndex == 2;
            if (Rule.MainSetting.NewMainSetting.UseCommonPartOfName)
            {
                // Index 1 stores "simple" and index 2 stores "omitdifwords"; showValues maps both
                // back to the same indexes.
                if (cbNewMainName.SelectedIndex == 1) Rule.MainSetting.NewMainSetting.CommonPartOfNameMethod = "simple";
                else if (cbNewMainName.SelectedIndex == 2) Rule.MainSetting.NewMainSetting.CommonPartOfNameMethod = "omitdifwords";
            }
        }

        private void tbBalastWords_TextChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            // The word list is re-parsed on every text change, so the rule always holds the
            // current split of the text box.
            Rule.MainSetting.NewMainSetting.BalastWords = getBalastWords(tbBalastWords.Text);
        }

        private string[] getBalastWords (string text)
        {
            // Splits on spaces, commas, semicolons and line breaks, and drops empty pieces; for
            // example "a, b;\r\nc" gives {"a","b","c"}.
            string[] result = text.Split(new char[] { ' ', ',', ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return result;
        }

        private void chkNewMainRemoveBalastWords_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsLocked()) return;
            Rule.MainSetting.NewMainSetting.RemoveBalastWords = chkNewMainRemoveBalastWords.Checked;
        }
    }
}
