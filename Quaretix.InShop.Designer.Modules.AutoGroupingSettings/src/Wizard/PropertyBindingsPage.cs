/*
 * Wizard page that edits up to three property value bindings of the rule held by the owning
 * GroupingRuleWizard, one PropertyBindingControl per slot. Shown resets all three controls, then
 * ticks and fills one control for each of the rule's first three bindings. Validate first rebuilds
 * the rule's PropertyBindings list from the ticked controls in slot order. It then adds a
 * localized error line for each ticked control that reports itself invalid, followed by that
 * control's own messages. Both next-page keys lead to OptionsPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Custom.AutoGrouping;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard
{
    [Localisation(ControlName = "AGSettingsWizard.PropertyBindingsPage")]
    public class PropertyBindingsPage : UserControl, IWizardPage
    {
        private DefaultWizard _wizard = null;
        private PropertyBindingControl propertyBindingControl3;
        private PropertyBindingControl propertyBindingControl2;
        private PropertyBindingControl propertyBindingControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Set at the end of Shown; until then Validate does not rebuild the rule's bindings.
        /// </summary>
        public bool _initialized = false;
        private System.ComponentModel.IContainer components = null;

        #region constructors
        public PropertyBindingsPage()
        {
            InitializeComponent();
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            if (InstanceInfo.Infrastructure != null && InstanceInfo.Infrastructure.LanguageManager != null)
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }
        #endregion

        #region IWizardPage: Members        
        public GroupingRule Rule { 
            get {
                if (_wizard != null)
                    return (_wizard as GroupingRuleWizard).Rule;
                else return null;
            }
        }

        public static string Key
        {
            get { return "PropertyBindingsPage"; }
        }

        public string PageKey
        {
            get { return Key; }
        }

        public string MainNextPageKey
        {
            get { return OptionsPage.Key; }
        }
        public string NextPageKey {
            get { return OptionsPage.Key; }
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

        public ValidationResult ValidAndSave()
        {
            ValidationResult res = Validate();
            return res;
        }

        public ValidationResult Validate()
        {
            ValidationResult res = new ValidationResult();
            // The rule is rewritten before the checks, so it holds the ticked bindings even when
            // validation fails.
            if (_initialized)
                acceptData();
            // Starting empty lets appendErrorMessage decide whether a newline separator is needed.
            res.ResultMsg = string.Empty;
            // Example: if slots 1 and 3 are ticked and invalid, the message is the
            // errPropertyBindingWithErrors text formatted with 1, then slot 1's Err lines, then
            // the same text with 3 and slot 3's lines, all joined by newlines.
            if (propertyBindingControl1.IsChecked && !propertyBindingControl1.IsValid) {
                res.Result = false;
                appendErrorMessage(res, "errPropertyBindingWithErrors", 1);
                appendErrorMessages(res, propertyBindingControl1.Err);
            }
            if (propertyBindingControl2.IsChecked && !propertyBindingControl2.IsValid) {
                res.Result = false;
                appendErrorMessage(res, "errPropertyBindingWithErrors", 2);
                appendErrorMessages(res, propertyBindingControl2.Err);
            }
            if (propertyBindingControl3.IsChecked && !propertyBindingControl3.IsValid) {
                res.Result = false;
                appendErrorMessage(res, "errPropertyBindingWithErrors", 3);
                appendErrorMessages(res, propertyBindingControl3.Err);
            }


            return res;
        }

        /// <summary>
        /// Each entry of Err is treated as a text key and falls back to itself when no translation
        /// exists, so plain messages pass through unchanged.
        /// </summary>
        private void appendErrorMessages(ValidationResult result, List<string> list)
        {
            foreach (string s in list) {
                appendErrorMessage(result, s);
            }
        }

        /// <summary>
        /// The key doubles as its own default text, and args fill the template's placeholders, e.g.
        /// {0} receives the slot number.
        /// </summary>
        private void appendErrorMessage(ValidationResult result, string msgKey, params object[] args) 
        {
            if (!string.IsNullOrEmpty(result.ResultMsg))
                result.ResultMsg += "\n";
            result.ResultMsg += string.Format(getText(msgKey, msgKey), args);
        }

        public void Shown()
        {
            // Resetting all slots first makes slots beyond the rule's binding count appear
            // unticked and empty when the page is shown again.
            propertyBindingControl1.IsChecked = false;
            propertyBindingControl2.IsChecked = false;
            propertyBindingControl3.IsChecked = false;
            propertyBindingControl1.PropertyBinding = null;
            propertyBindingControl2.PropertyBinding = null;
            propertyBindingControl3.PropertyBinding = null;

            if (Rule.PropertyBindings != null)
            {
                // Only the first three bindings are loaded; acceptData rebuilds the list from
                // these three controls, so entries past the third do not survive the next
                // Validate.
                if (Rule.PropertyBindings.Count > 0) {
                    propertyBindingControl1.IsChecked = true;
                    Rule.PropertyBindings[0].CopyTo(propertyBindingControl1.PropertyBinding);
                    // Assigning the property back to itself runs its setter again after CopyTo has
                    // changed the binding's contents.
                    propertyBindingControl1.PropertyBinding = propertyBindingControl1.PropertyBinding;
                }

                if (Rule.PropertyBindings.Count > 1) {
                    propertyBindingControl2.IsChecked = true;
                    Rule.PropertyBindings[1].CopyTo(propertyBindingControl2.PropertyBinding);
                    propertyBindingControl2.PropertyBinding = propertyBindingControl2.PropertyBinding;
                }

                if (Rule.PropertyBindings.Count > 2) {
                    propertyBindingControl3.IsChecked = true;
                    Rule.PropertyBindings[2].CopyTo(propertyBindingControl3.PropertyBinding);
                    propertyBindingControl3.PropertyBinding = propertyBindingControl3.PropertyBinding;
                }
            }

            _initialized = true;
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        }

        #endregion

        #region helpers
        private void acceptData()
        {
            // The list is created when null, then cleared and refilled in slot order. Example:
            // ticking only slots 1 and 3 yields two entries, with slot 3's binding at index 1.
            if (Rule.PropertyBindings == null)
                Rule.PropertyBindings = new List<PropertyValueBinding>();
            Rule.PropertyBindings.Clear();

            if (propertyBindingControl1.IsChecked) {
                // A new PropertyValueBinding receives a copy, so the rule does not share the
                // control's object.
                PropertyValueBinding b = new PropertyValueBinding();
                propertyBindingControl1.PropertyBinding.CopyTo(b);
                Rule.PropertyBindings.Add(b);
            }

            if (propertyBindingControl2.IsChecked) {
                PropertyValueBinding b = new PropertyValueBinding();
                propertyBindingControl2.PropertyBinding.CopyTo(b);
                Rule.PropertyBindings.Add(b);
            }

            if (propertyBindingControl3.IsChecked) {
                PropertyValueBinding b = new PropertyValueBinding();
                propertyBindingControl3.PropertyBinding.CopyTo(b);
                Rule.PropertyBindings.Add(b);
            }
        }
        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// The prefix is written out in full here and matches the value of PageKey.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                string txt = InstanceInfo.Infrastructure.LanguageManager.GetString("AGSettingsWizard.PropertyBindingsPage." + key);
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

        /// <summary>
        /// Each control receives its own default PropertyValueBinding whose PropertyDefinition has
        /// CreateMissingEnabled set. Because the controls are docked to the top and added to the
        /// panel in reverse order, slot 1 ends up at the top.
        /// </summary>
        private void InitializeComponent()
        {
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding propertyValueBinding4 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding();
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition propertyDefinition4 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition();
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding propertyValueBinding5 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding();
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition propertyDefinition5 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition();
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding propertyValueBinding6 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyValueBinding();
            Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition propertyDefinition6 = new Quaretix.InShop.Modules.Custom.AutoGrouping.PropertyDefinition();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyBindingControl3 = new Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard.PropertyBindingControl();
            this.propertyBindingControl2 = new Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard.PropertyBindingControl();
            this.propertyBindingControl1 = new Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard.PropertyBindingControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.propertyBindingControl3);
            this.panel1.Controls.Add(this.propertyBindingControl2);
            this.panel1.Controls.Add(this.propertyBindingControl1);
            this.panel1.Location = new System.Drawing.Point(25, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 295);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(27, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Vytvářet vazbu na vlastnosti";
            // 
            // propertyBindingControl3
            // 
            this.propertyBindingControl3.BottomLineVisible = false;
            this.propertyBindingControl3.Caption = "3. vlastnost";
            this.propertyBindingControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyBindingControl3.IsChecked = false;
            this.propertyBindingControl3.Location = new System.Drawing.Point(0, 194);
            this.propertyBindingControl3.MainCheckVisible = true;
            this.propertyBindingControl3.Name = "propertyBindingControl3";
            this.propertyBindingControl3.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            propertyValueBinding4.CodeTable = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>)(null));
            propertyDefinition4.CreateMissingEnabled = true;
            propertyValueBinding4.PropertyDefinition = propertyDefinition4;
            propertyValueBinding4.PropertyValueField = null;
            propertyValueBinding4.UseValueAsCode = false;
            this.propertyBindingControl3.PropertyBinding = propertyValueBinding4;
            this.propertyBindingControl3.Size = new System.Drawing.Size(528, 95);
            this.propertyBindingControl3.TabIndex = 2;
            // 
            // propertyBindingControl2
            // 
            this.propertyBindingControl2.BottomLineVisible = true;
            this.propertyBindingControl2.Caption = "2. vlastnost";
            this.propertyBindingControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyBindingControl2.IsChecked = false;
            this.propertyBindingControl2.Location = new System.Drawing.Point(0, 97);
            this.propertyBindingControl2.MainCheckVisible = true;
            this.propertyBindingControl2.Name = "propertyBindingControl2";
            this.propertyBindingControl2.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            propertyValueBinding5.CodeTable = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>)(null));
            propertyDefinition5.CreateMissingEnabled = true;
            propertyValueBinding5.PropertyDefinition = propertyDefinition5;
            propertyValueBinding5.PropertyValueField = null;
            propertyValueBinding5.UseValueAsCode = false;
            this.propertyBindingControl2.PropertyBinding = propertyValueBinding5;
            this.propertyBindingControl2.Size = new System.Drawing.Size(528, 97);
            this.propertyBindingControl2.TabIndex = 1;
            // 
            // propertyBindingControl1
            // 
            this.propertyBindingControl1.BottomLineVisible = true;
            this.propertyBindingControl1.Caption = "1. vlastnost";
            this.propertyBindingControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyBindingControl1.IsChecked = false;
            this.propertyBindingControl1.Location = new System.Drawing.Point(0, 0);
            this.propertyBindingControl1.MainCheckVisible = true;
            this.propertyBindingControl1.Name = "propertyBindingControl1";
            this.propertyBindingControl1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            propertyValueBinding6.CodeTable = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>)(null));
            propertyDefinition6.CreateMissingEnabled = true;
            propertyValueBinding6.PropertyDefinition = propertyDefinition6;
            propertyValueBinding6.PropertyValueField = null;
            propertyValueBinding6.UseValueAsCode = false;
            this.propertyBindingControl1.PropertyBinding = propertyValueBinding6;
            this.propertyBindingControl1.Size = new System.Drawing.Size(528, 97);
            this.propertyBindingControl1.TabIndex = 0;
            // 
            // PropertyBindingsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "PropertyBindingsPage";
            this.Size = new System.Drawing.Size(578, 335);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
