/*
 * Lets the user choose which product attribute feeds one custom-field setting, as a label and a
 * drop-down of the enum members. UpdateGuiData must run first: it binds the GlobalSettValue,
 * refills the list with enum members, sets the label from the setting's key and selects the stored
 * value. When the user later changes the selection, the member name, or null, is written into that
 * same GlobalSettValue object and OnChange is raised. Display text for each member comes from the
 * language manager in cbValues_Format, while the items themselves stay enum values.
 */
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.ValleTra.Services.Interface.ProductList;
    using Quaretix.Util;

    /// <summary>
    /// Edits one custom-field setting: the selected attribute is stored in Value as an enum member
    /// name, or null for none.
    /// </summary>
    public class OrderedProductOwnFieldSetting : UserControl
    {
        /// <summary>
        /// Member names are the stored values, because SetValue writes ToString() of the selected
        /// member, so renaming a member changes what is saved and what old settings load as.
        /// </summary>
        private enum EnumUserFieldValues
        {
            NONE, SUPPLIERNAME, MANUFACTURERNAME, TEXT1, TEXT2, TEXT3, TEXT4, TEXT5, NUMBER1, NUMBER2, NUMBER3, DELIVERYTIME, GUARANTEE
        };

        private IContainer components = null;
        private Label label;
        private ComboBox cbValues;
        /// <summary>
        /// Held by reference and changed in place by SetValue, so the caller's GlobalSettValue
        /// object sees the new selection without any copy back.
        /// </summary>
        private GlobalSettValue Value;
        /// <summary>
        /// A plain flag, set only by UpdateGuiData and not nested, checked in
        /// cbValues_SelectedIndexChanged.
        /// </summary>
        private bool DisableEvents = false;

        public OrderedProductOwnFieldSetting() : base()
        {
            InitializeComponent();
        }

        private void UpdateComboBox()
        {
            // Clearing drops the designer-time string items; only enum members stay, and only they
            // get display text in cbValues_Format.
            cbValues.Items.Clear();
            // Enum.GetValues returns the members in declaration order, so NONE is always the first
            // entry.
            foreach (EnumUserFieldValues value in Enum.GetValues(typeof(EnumUserFieldValues)))
                cbValues.Items.Add(value);
        }

        private void SelectValueInCombo()
        {
            if (Value.Value != null)
            {
                // Enum.IsDefined with a string is case-sensitive, so the stored text is
                // upper-cased first, e.g. "Text1" becomes "TEXT1". Unknown or null values select
                // NONE.
                string val = Value.Value.ToString().ToUpper();
                if (Enum.IsDefined(typeof(EnumUserFieldValues), val))
                {
                    // Enum.Parse returns a boxed member that equals the boxed item in Items, which
                    // is how SelectedItem finds the matching entry.
                    cbValues.SelectedItem = Enum.Parse(typeof(EnumUserFieldValues), val);
                }
                else
                {
                    cbValues.SelectedItem = EnumUserFieldValues.NONE;
                }
            }
            else
            {
                cbValues.SelectedItem = EnumUserFieldValues.NONE;
            }
        }

        public void UpdateGuiData(GlobalSettValue value)
        {
            // Blocks SetValue and OnChange while loading, so showing a value neither rewrites it
            // nor reports a change; finally clears the flag even if loading throws.
            DisableEvents = true;
            try
            {
                Value = value;
                UpdateComboBox();

                // Any key other than userfield1 to userfield3 leaves the label text unchanged.
                switch (value.KeyName.ToLower())
                {
                    case "userfield1":
                        label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), 1);
                        break;
                    case "userfield2":
                        label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), 2);
                        break;
                    case "userfield3":
                        label.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4368), 3);
                        break;
                }
                SelectValueInCombo();
            }
            finally
            {
                DisableEvents = false;
            }
        }

        /// <summary>
        /// Only enum items get text here; anything else in the list keeps its default text.
        /// </summary>
        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is EnumUserFieldValues)
            {
                EnumUserFieldValues item = (EnumUserFieldValues)e.ListItem;
                switch (item)
                {
                    case EnumUserFieldValues.NONE:
                        // NONE shows a fixed "- " with no language lookup.
                        e.Value = "- ";
                        break;
                    case EnumUserFieldValues.MANUFACTURERNAME:
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(357);
                        break;
                    case EnumUserFieldValues.SUPPLIERNAME:
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(335);
                        break;
                    case EnumUserFieldValues.NUMBER1:
                        // The NUMBER1..NUMBER3 cases share one language string and differ only in
                        // the number passed to String.Format, just as the TEXT1..TEXT5 cases do
                        // below.
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), 1);
                        break;
                    case EnumUserFieldValues.NUMBER2:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), 2);
                        break;
                    case EnumUserFieldValues.NUMBER3:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2245), 3);
                        break;
                    case EnumUserFieldValues.TEXT1:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), 1);
                        break;
                    case EnumUserFieldValues.TEXT2:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), 2);
                        break;
                    case EnumUserFieldValues.TEXT3:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), 3);
                        break;
                    case EnumUserFieldValues.TEXT4:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), 4);
                        break;
                    case EnumUserFieldValues.TEXT5:
                        e.Value = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2244), 5);
                        break;
                    case EnumUserFieldValues.DELIVERYTIME:
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(4355);
                        break;
                    case EnumUserFieldValues.GUARANTEE:
                        e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(4356);
                        break;
                }
            }
        }

        public event EventHandler OnChange;

        private void SetValue()
        {
            // NONE and no selection both store null, which the load side maps back to NONE.
            if (cbValues.SelectedItem == null || (EnumUserFieldValues)cbValues.SelectedItem == EnumUserFieldValues.NONE)
                Value.Value = null;
            else Value.Value = cbValues.SelectedItem.ToString();
        }

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While loading, this returns before both the write and the event, so the stored value
            // stays as loaded.
            if (DisableEvents) return;
            SetValue();
            // The null-conditional call means having no subscribers is not an error.
            OnChange?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // As shown, components stays null, so only the base class disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DropDownList style limits the user to the listed items. FormattingEnabled must be
        /// true for the Format event, and so for cbValues_Format, to be raised.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.cbValues = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(36, 6);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(72, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Vlastní pole 1";
            // 
            // cbValues
            // 
            this.cbValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValues.FormattingEnabled = true;
            this.cbValues.Items.AddRange(new object[] {
            "SupplierName",
            "ManufacturerName",
            "UserText1",
            "UserText2",
            "UserText3",
            "UserText4",
            "UserText5",
            "UserNumber1",
            "UserNumber2",
            "UserNumber3"});
            this.cbValues.Location = new System.Drawing.Point(159, 3);
            this.cbValues.Name = "cbValues";
            this.cbValues.Size = new System.Drawing.Size(203, 21);
            this.cbValues.TabIndex = 1;
            this.cbValues.SelectedIndexChanged += new System.EventHandler(this.cbValues_SelectedIndexChanged);
            this.cbValues.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbValues_Format);
            // 
            // OrderedProductOwnFieldSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Controls.Add(this.label);
            this.Name = "OrderedProductOwnFieldSetting";
            this.Size = new System.Drawing.Size(385, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
