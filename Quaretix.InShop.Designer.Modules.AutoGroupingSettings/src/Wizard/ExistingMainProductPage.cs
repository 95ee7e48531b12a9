/*
 * Edits the main-product part of the GroupingRule held by the hosting GroupingRuleWizard: which
 * field holds the grouping value, optional conditions the main product must meet, the
 * sale-forbidden flag and which language texts are copied to grouped items. Shown loads the rule
 * into the controls and marks the page initialized. Validate, also reached through ValidAndSave,
 * checks the input and, once the page is initialized, writes the check boxes and field setting
 * back to the rule. Two ClickPopup instances drop down an editor under a summary label, and their
 * Closed handlers store the result in the rule unless the popup was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Custom.AutoGrouping;
using Quaretix.InShop.Designer.Modules.WizardModule;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    [Languages.Localisation(ControlName = "AGSettingsWizard.ExistingMainProductPage")]
    public partial class ExistingMainProductPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Nesting counter for lockEvents and unlockEvents; showData raises it while it pushes rule
        /// values into the controls, and unlockEvents never lets it drop below zero.
        /// </summary>
        private int _eventsLock = 0;
        /// <summary>
        /// Set by Shown. Until then Validate neither marks the field as missing nor calls
        /// acceptData, so validating before the page is displayed cannot overwrite the rule with
        /// default control values.
        /// </summary>
        public bool _initialized = false;
        private FieldValueControl fieldValueControl;
        /// <summary>
        /// _clickPopup1 drops down chkList under lblTextsToCopy; _clickPopup2 drops down
        /// conditionsControl under lblMainConditions.
        /// </summary>
        private ClickPopup _clickPopup1, _clickPopup2;
        private string[] fields = new string[] { "name", "text1", "text2", "text3", "text4", "text5", "number1", "number2", "number3", "number4", "number5" };
        /// <summary>
        /// Language attribute names listed in chkList; checked names are stored unchanged in
        /// Rule.LangAttrsToCopy and shown through their "Field." + name captions.
        /// </summary>
        private string[] textFields = new string[] { "Name", "Description", "EnhancedDescription", "Text1", "Text2", "Text3", "Text4", "Text5", "Title", "Keywords", "PageDescription", "EnhancedName", "FriendlyName" };
        private ConditionsControl conditionsControl;

        public ExistingMainProductPage()
        {
            // fillTextFields must follow InitializeComponent, which creates chkList.
            InitializeComponent();
            fillTextFields();

            fieldValueControl = new FieldValueControl();
            this.Controls.Add(fieldValueControl);
            fieldValueControl.Top = 44;
            fieldValueControl.Left = 71;

            conditionsControl = new ConditionsControl();
            conditionsControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // Hidden at first; it is shown only as the popup of _clickPopup2.
            conditionsControl.Visible = false;
            this.Controls.Add(conditionsControl);

            _clickPopup1 = new ClickPopup();
            _clickPopup1.MainControl = lblTextsToCopy;
            _clickPopup1.Button = btnSelectTexts;
            _clickPopup1.PopupControl = chkList;
            _clickPopup1.PopupShift = new Point(0, -lblTextsToCopy.Height);
            _clickPopup1.Opened += new EventHandler(_clickPopup1_Opened);
            _clickPopup1.Closed += new EventHandler(_clickPopup_Closed);

            _clickPopup2 = new ClickPopup();
            _clickPopup2.MainControl = lblMainConditions;
            _clickPopup2.Button = btnMainConditions;
            _clickPopup2.PopupControl = conditionsControl;
            _clickPopup2.PopupShift = new Point(0, -lblMainConditions.Height);
            _clickPopup2.Closed += new EventHandler(_clickPopup2_Closed);
            _clickPopup2.Opened += new EventHandler(_clickPopup2_Opened);

            // Localises the page only when the infrastructure and its language manager both exist.
            UpdateGUI();
        }

        void UpdateGUI()
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// The control gets a copy of the rule's conditions, so edits in the popup reach Rule only
        /// when _clickPopup2_Closed copies them back; a cancelled popup leaves the rule untouched.
        /// </summary>
        void _clickPopup2_Opened(object sender, EventArgs e)
        {
            GroupingConditions conditions = new GroupingConditions();
            if (Rule.MainSetting.Conditions != null)
                Rule.MainSetting.Conditions.CopyTo(conditions);
            conditionsControl.Conditions = conditions;
        }

        private void _clickPopup1_Opened(object sender, EventArgs e)
        {
            showLangAttrsToCopyInList();
        }

        /// <summary>
        /// On accept, Rule.LangAttrsToCopy is replaced by the checked names and the label lists
        /// their captions, e.g. checking Name and Title shows the two captions joined by ", ". An
        /// empty selection shows the grey placeholder; a non-empty one also ticks
        /// chkCopyLangTextsFromMain, while an empty one leaves that box as it is.
        /// </summary>
        private void _clickPopup_Closed(object sender, EventArgs e)
        {
            if (!_clickPopup1.Cancelled)
            {
                Rule.LangAttrsToCopy = acceptLangAttrsToCopy();
                lblTextsToCopy.Text = string.Join(", ", getFieldCaptions(Rule.LangAttrsToCopy));
                if (string.IsNullOrEmpty(lblTextsToCopy.Text))
                {
                    lblTextsToCopy.Text = getText("emptyTextsToCopy", "Vyberte texty...");
                    SetLabelFilled(lblTextsToCopy, false);
                }
                else
                {
                    SetLabelFilled(lblTextsToCopy, true);
                    chkCopyLangTextsFromMain.Checked = true;
                }
            }
        }

        /// <summary>
        /// Copies the edited conditions into the rule's conditions object, creating it first if it
        /// is null. Non-empty conditions update the summary and tick chkMainConditions; empty ones
        /// restore the grey placeholder and leave the check box unchanged.
        /// </summary>
        private void _clickPopup2_Closed(object sender, EventArgs e)
        {
            if (!_clickPopup2.Cancelled)
            {
                if (Rule.MainSetting.Conditions == null)
                    Rule.MainSetting.Conditions = new GroupingConditions();
                conditionsControl.Conditions.CopyTo(Rule.MainSetting.Conditions);

                if (!conditionsControl.Conditions.IsEmpty)
                {
                    lblMainConditions.Text = ConditionsControl.getConditionsDescription(conditionsControl.Conditions);
                    SetLabelFilled(lblMainConditions, true);
                    chkMainConditions.Checked = true;
                }
                else
                {
                    lblMainConditions.Text = getText("emptyMainConditions", "Nejsou podmínky");
                    SetLabelFilled(lblMainConditions, false);
                }
            }
        }

        /// <summary>
        /// Maps each field name to its localised "Field.&lt;name&gt;" caption, falling back to the
        /// name itself, keeping order and count.
        /// </summary>
        private List<string> getFieldCaptions(List<string> fields)
        {
            List<string> result = new List<string>();
            foreach (string fieldName in fields)
            {
                string fieldCaption = getText("Field." + fieldName, fieldName);
                result.Add(fieldCaption);
            }
            return result;
        }

        private void lockEvents()
        {
            _eventsLock++;
        }

        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }

        private bool eventsLocked()
        {
            return _eventsLock > 0;
        }

        /// <summary>
        /// Returns null before Wizard is set; the handlers, Validate and acceptData use it without
        /// checking, so a GroupingRuleWizard must be assigned before the page is used.
        /// </summary>
        public GroupingRule Rule
        {
            get
            {
                if (_wizard != null)
                    return (_wizard as GroupingRuleWizard).Rule;
                else
                    return null;
            }
        }

        #region IWizardPage Members

        public string PageKey
        {
            get { return "MainProductOptions"; }
        }

        /// <summary>
        /// Both next-page keys point to the grouping conditions page, so this page never branches.
        /// </summary>
        public string MainNextPageKey
        {
            get { return GroupingConditionsPage.Key; }
        }

        public string NextPageKey
        {
            get { return GroupingConditionsPage.Key; }
        }

        private DefaultWizard _wizard;
        public DefaultWizard Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public string PageCaption
        {
            get { return getText("PageCaption"); }
        }

        public string NavigatorCaption
        {
            get { return getText("NavigatorCaption"); }
        }



        public bool CanClose
        {
            get { return true; }
        }

        public string HelpKeyword
        {
            get { return "GroupingValue"; }
        }

        #endregion

        #region IWizardPage Members


        /// <summary>
        /// Saving already happens inside Validate through acceptData, so this only forwards its
        /// result.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            ValidationResult result = Validate();
            return result;
        }

        /// <summary>
        /// Two checks: a grouping value field must be chosen, and if chkMainConditions is ticked
        /// the rule must hold non-empty conditions. When both fail, the two messages are joined
        /// with a newline.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            result.Result = (fieldValueControl.Setting != null && !string.IsNullOrEmpty(fieldValueControl.Setting.ValueField));
            result.ResultMsg = string.Empty;
            if (!result.Result)
            {
                if (_initialized)
                    fieldValueControl.SetFieldMissing(true);
                result.ResultMsg = getText("errGroupingValueFieldNotSelected", "Musí být zvoleno pole se seskupovací hodnotou!");
            }
            else
                fieldValueControl.SetFieldMissing(false);
            // Looks at the conditions stored in the rule, not at the popup control, so only
            // conditions accepted through _clickPopup2 count.
            if (chkMainConditions.Checked && (Rule.MainSetting.Conditions == null || Rule.MainSetting.Conditions.IsEmpty))
            {
                result.Result = false;
                if (!string.IsNullOrEmpty(result.ResultMsg))
                    result.ResultMsg += "\n";
                result.ResultMsg += getText("errMainConditionsIsEMpty", "Nejsou zadány žádné podmínky!");
            }

            // Runs whether or not validation passed.
            if (_initialized)
                acceptData();

            return result;
        }

        /// <summary>
        /// LangAttrsToCopy and Conditions are not written here because the popup Closed handlers
        /// store them.
        /// </summary>
        private void acceptData()
        {
            Rule.CopyLangAttrsFromMainToCoupled = chkCopyLangTextsFromMain.Checked;
            Rule.MainSetting.GroupingValueField = fieldValueControl.Setting;
            Rule.MainSetting.UseConditions = chkMainConditions.Checked;
            Rule.MainSetting.SetSaleForbidden = chkSetSaleForbidden.Checked;
        }

        /// <summary>
        /// Collects the checked attribute names in list order; the items are raw names, whatever
        /// the Format handler displays.
        /// </summary>
        private List<string> acceptLangAttrsToCopy()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < chkList.CheckedItems.Count; i++)
            {
                result.Add((string)chkList.CheckedItems[i]);
            }
            return result;
        }

        /// <summary>
        /// showData runs before _initialized is set, so validation during loading never writes back
        /// to the rule.
        /// </summary>
        public void Shown()
        {
            showData();
            _initialized = true;
        }

        /// <summary>
        /// Loads every rule value into the controls and summary labels; the finally block releases
        /// the event lock even if reading the rule throws.
        /// </summary>
        private void showData()
        {
            lockEvents();
            try
            {
                fieldValueControl.Setting = Rule.MainSetting.GroupingValueField;

                chkCopyLangTextsFromMain.Checked = Rule.CopyLangAttrsFromMainToCoupled;
                if (Rule.LangAttrsToCopy != null)
                {
                    lblTextsToCopy.Text = string.Join(", ", getFieldCaptions(Rule.LangAttrsToCopy));
                    SetLabelFilled(lblTextsToCopy, true);
                }
                else
                {
                    lblTextsToCopy.Text = getText("emptyTextsToCopy", "Vyberte texty...");
                    SetLabelFilled(lblTextsToCopy, false);
                }
                chkMainConditions.Checked = Rule.MainSetting.UseConditions;
                if (Rule.MainSetting.Conditions != null && !Rule.MainSetting.Conditions.IsEmpty)
                {
                    lblMainConditions.Text = ConditionsControl.getConditionsDescription(Rule.MainSetting.Conditions);
                    SetLabelFilled(lblMainConditions, true);
                }
                else
                {
                    lblMainConditions.Text = getText("emptyMainConditions", "Nejsou podmínky");
                    SetLabelFilled(lblMainConditions, false);
                }
                chkSetSaleForbidden.Checked = Rule.MainSetting.SetSaleForbidden;
            }
            finally
            {
                unlockEvents();
            }
        }

        /// <summary>
        /// Filled labels use the normal text colour and placeholders use grey; both branches set
        /// italic.
        /// </summary>
        private void SetLabelFilled(Control control, bool value)
        {
            if (value)
            {
                control.ForeColor = SystemColors.ControlText;
                control.Font = new Font(control.Font, FontStyle.Italic);
            }
            else
            {
                control.ForeColor = SystemColors.GrayText;
                control.Font = new Font(control.Font, FontStyle.Italic);
            }
        }

        /// <summary>
        /// Unticks every item, then ticks each name from the rule by looking it up in
        /// chkList.Items, so stored names must match entries of textFields exactly.
        /// </summary>
        private void showLangAttrsToCopyInList()
        {
            for (int i = 0; i < chkList.Items.Count; i++)
            {
                chkList.SetItemChecked(i, false);
            }
            if (Rule.LangAttrsToCopy != null)
            {
                foreach (string fieldName in Rule.LangAttrsToCopy)
                {
                    int i = chkList.Items.IndexOf(fieldName);
                    chkList.SetItemChecked(i, true);
                }
                lblTextsToCopy.Text = string.Join(", ", getFieldCaptions(Rule.LangAttrsToCopy));
            }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Lower-cases the name before searching fields and returns -1 when it is absent.
        /// </summary>
        private int getFieldIndex(string fieldName)
        {
            return Array.IndexOf(fields, fieldName.ToLower());
        }

        /// <summary>
        /// Falls back to "Text1" for -1 or an index past the end of fields.
        /// </summary>
        private string getFieldName(int index)
        {
            if (index != -1 && index < fields.Length)
                return fields[index];
            else
                return "Text1";
        }

        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Keys are prefixed with "AGSettingsWizard.ExistingMainProductPage.", matching the
        /// Localisation attribute; an empty or missing string yields def. This requires
        /// InstanceInfo.Infrastructure to be non-null.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string result = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.ExistingMainProductPage." + key);
                if (string.IsNullOrEmpty(result))
                    result = def;
                return result;
            }
            else
                return def;
        }

        private void cbGroupingValueField_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Vyplni list textovych poli
        /// </summary>
        private void fillTextFields()
        {
            // Clearing first means a repeated call does not duplicate entries.
            chkList.Items.Clear();

            for (int i = 0; i < textFields.Length; i++)
                chkList.Items.Add(textFields[i]);
        }

        /// <summary>
        /// Changes only what is displayed: items stay raw attribute names, so CheckedItems and
        /// IndexOf keep working with names, and a name with no caption is shown as is.
        /// </summary>
        private void chkList_Format(object sender, ListControlConvertEventArgs e)
        {
            string caption = getText("Field." + e.Value);
            if (!string.IsNullOrEmpty(caption))
                e.Value = caption;
        }

    }
}
