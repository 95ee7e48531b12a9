/*
 * Lets the user pick a boolean tag value from a drop-down list. Setting TagProperty fills the list
 * with the property's PossibleValues, or with true and false when it has none. The Format handler
 * turns each item into display text, and the selected item is the value. SetDefault marks the
 * control as holding the default, and any later selection change clears that mark. TagProperty
 * must be set before SetDefault is called or the list is drawn, because both read it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;
using TagProperty = Quaretix.InShop.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Allows to edit boolean value.
    /// </summary>
    public class TagValueEditControlBooleanValues : UserControl, ITagValueEditControl
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private ComboBox cbValues;
        /// <summary>
        /// True from SetDefault until the next selection change that SetDefault did not cause.
        /// </summary>
        private bool _IsDefault = false;
        /// <summary>
        /// Set only while SetDefault changes the selection, so the handler that clears _IsDefault
        /// skips that change.
        /// </summary>
        private bool eventDisabled = false;

        public TagValueEditControlBooleanValues()
        {
            InitializeComponent();
        }

        #region implementation of interface ITagValueEditControl
        /// <summary>
        /// Gets or sets the value of tag property.
        /// </summary>
        public object TagValue
        {
            get
            {
                // Gives the selected item itself, or null when no row is selected.
                return cbValues.SelectedItem;
            }
            set
            {
                // The combo box finds the row by item equality, so a boxed true selects the true
                // row.
                cbValues.SelectedItem = value;
            }
        }

        /// <summary>
        /// Gets if edit control contains the default value of the tag.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return _IsDefault;
            }
        }

        /// <summary>
        /// Sets the edit control in the state of using the default value of the tag.
        /// </summary>
        public void SetDefault()
        {
            _IsDefault = true;
            // Raised before the value is assigned, because that assignment fires
            // SelectedIndexChanged; without the guard the default mark would be cleared at once.
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }

        /// <summary>
        /// Gets or sets the tag property.
        /// </summary>
        public TagProperty TagProperty
        {
            get
            {
                return tagProperty;
            }
            set
            {
                tagProperty = value;
                // Refills the list at once, so any earlier selection is gone after a new property
                // is assigned.
                UpdateGUIData();
            }
        }

        private void UpdateGUIData()
        {
            cbValues.BeginUpdate();
            // The finally block makes EndUpdate run even if filling the list throws, so drawing
            // always resumes.
            try
            {
                cbValues.Items.Clear();

                // jsou-li dostupné hodnoty, naplní se seznam dostupných hodnot
                if (tagProperty.PossibleValues == null || tagProperty.PossibleValues.Count == 0)
                {
                    // With no possible values the list is true at index 0 and false at index 1.
                    cbValues.Items.Add(true);
                    cbValues.Items.Add(false);
                }
                else
                {
                    for (int i = 0; i <= tagProperty.PossibleValues.Count - 1; i++)
                        cbValues.Items.Add(tagProperty.PossibleValues[i]);
                }
            }
            finally
            {
                cbValues.EndUpdate();
            }
        }

        #endregion

        #region designer generated code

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
            this.cbValues = new ComboBox();
            this.SuspendLayout();
            // 
            // cbValues
            // 
            this.cbValues.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbValues.FormattingEnabled = true;
            this.cbValues.Location = new Point(0, 0);
            this.cbValues.Name = "cbValues";
            this.cbValues.Size = new Size(126, 21);
            this.cbValues.TabIndex = 0;
            this.cbValues.SelectedIndexChanged += new EventHandler(this.cbValues_SelectedIndexChanged);
            this.cbValues.Format += new ListControlConvertEventHandler(this.cbValues_Format);
            // 
            // TagValueEditControlBooleanValues
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlBooleanValues";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
        }
        
        #endregion
        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            // With two or more texts, text 0 is shown for true and text 1 for false; any further
            // texts are ignored. For example, texts ["On", "Off"] show false as "Off".
            if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count >= 2)
            {
                // Every list item must be a bool here, because the cast requires it.
                if ((bool)e.ListItem)
                    e.Value = tagProperty.PossibleTexts[0];
                else
                    e.Value = tagProperty.PossibleTexts[1];

                return;
            }

            // nenastaveny zadne texty
            if ((bool)e.ListItem)
                e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1156);
            else
                e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(1157);
        }

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!eventDisabled)
                _IsDefault = false;
        }
    }
}
