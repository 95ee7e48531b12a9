/*
 * Wizard page that lets the user attach optional grouping conditions to the rule being edited by
 * the owning GroupingRuleWizard. Shown copies the rule's conditions into a fresh
 * GroupingConditions object for the conditions editor and ticks the checkbox when the rule has
 * any. Edits therefore stay off the rule until they are accepted. Validate requires at least one
 * condition when the checkbox is ticked, and once Shown has run it writes the editor's conditions
 * back into the rule or clears them. Both next-page keys lead to PropertyBindingsPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    /// <summary>
    /// The control name matches the prefix getText builds from "AGSettingsWizard." plus PageKey, so
    /// localized control texts and looked-up strings share one key space.
    /// </summary>
    [Localisation(ControlName = "AGSettingsWizard.GroupingConditionsPage")]
    public class GroupingConditionsPage : UserControl, IWizardPage
    {
        /// <summary>
        /// Assigned through the Wizard property; Rule casts it with as, so it must be a
        /// GroupingRuleWizard for Rule to be usable.
        /// </summary>
        private DefaultWizard _wizard = null;
        private ConditionsControl conditionsControl1;
        private System.Windows.Forms.CheckBox chkUseGroupingConditions;
        /// <summary>
        /// Set by Shown; until then Validate skips acceptData, so validating a page that was never
        /// shown leaves the rule untouched.
        /// </summary>
        public bool _initialized = false;
        private System.ComponentModel.IContainer components = null;

        #region constructors
        public GroupingConditionsPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls exist when the language manager
            // localizes them.
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            // Without infrastructure or a language manager the controls keep their built-in texts.
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }
        #endregion

        #region IWizardPage: Members        
        /// <summary>
        /// Returns null until Wizard is assigned, and Shown and acceptData dereference it, so the
        /// wizard must be set before the page is shown or validated.
        /// </summary>
        public GroupingRule Rule { 
            get {
                if (_wizard != null)
                    return (_wizard as GroupingRuleWizard).Rule;
                else return null;
            }
        }

        public static string Key
        {
            get { return "GroupingConditionsPage"; }
        }

        public string PageKey
        {
            get { return Key; }
        }

        public string MainNextPageKey
        {
            get { return PropertyBindingsPage.Key; }
        }
        public string NextPageKey {
            get { return PropertyBindingsPage.Key; }
        }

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

        /// <summary>
        /// Saving happens inside Validate through acceptData, so this only forwards the result.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            ValidationResult res = Validate();
            return res;
        }

        public ValidationResult Validate()
        {
            ValidationResult res = new ValidationResult();
            res.Result = true;
            // An unticked checkbox always passes; a ticked one with empty conditions fails with
            // the localized errNoConditions text, or the built-in default when no translation
            // exists.
            if (chkUseGroupingConditions.Checked) {
                res.Result = !conditionsControl1.Conditions.IsEmpty;
                if (!res.Result) res.ResultMsg = getText("errNoConditions", "Nejsou zadané žádné podmínky!");
            }
            // acceptData runs whatever res.Result is, so the rule receives the editor's state even
            // when the check failed.
            if (_initialized)
                 acceptData();
            return res;
        }

        public void Shown()
        {
            _initialized = true;

            // A separate copy keeps editor changes off the rule until acceptData copies them back.
            GroupingConditions conditions = new GroupingConditions();
            chkUseGroupingConditions.Checked = Rule.GroupingConditions != null && !Rule.GroupingConditions.IsEmpty;
            Rule.GroupingConditions.CopyTo(conditions);
            conditionsControl1.Conditions = conditions;
        }

        private void acceptData()
        {
            // When unticked, the rule's conditions object is cleared rather than replaced, so it
            // remains available for a later Shown to copy from.
            if (chkUseGroupingConditions.Checked)
                conditionsControl1.Conditions.CopyTo(Rule.GroupingConditions);
            else Rule.GroupingConditions.Clear();
        }
        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        #region helpers
        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Looks up "AGSettingsWizard.GroupingConditionsPage." plus key, e.g.
        /// "AGSettingsWizard.GroupingConditionsPage.PageCaption", and returns def when the manager
        /// is missing or the string is null or empty.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                string txt = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard." + PageKey + "." + key);
                if (string.IsNullOrEmpty(txt))
                    txt = def;
                return txt;
            }
            else
                return def;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.conditionsControl1 = new Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard.ConditionsControl();
            this.chkUseGroupingConditions = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // conditionsControl1
            // 
            this.conditionsControl1.Location = new System.Drawing.Point(35, 83);
            this.conditionsControl1.Name = "conditionsControl1";
            this.conditionsControl1.Size = new System.Drawing.Size(469, 195);
            this.conditionsControl1.TabIndex = 1;
            // 
            // chkUseGroupingConditions
            // 
            this.chkUseGroupingConditions.AutoSize = true;
            this.chkUseGroupingConditions.Location = new System.Drawing.Point(29, 47);
            this.chkUseGroupingConditions.Name = "chkUseGroupingConditions";
            this.chkUseGroupingConditions.Size = new System.Drawing.Size(309, 17);
            this.chkUseGroupingConditions.TabIndex = 2;
            this.chkUseGroupingConditions.Text = "Další podmínky, které musí seskupované položky splňovat:";
            this.chkUseGroupingConditions.UseVisualStyleBackColor = true;
            // 
            // GroupingConditionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUseGroupingConditions);
            this.Controls.Add(this.conditionsControl1);
            this.Name = "GroupingConditionsPage";
            this.Size = new System.Drawing.Size(513, 284);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
