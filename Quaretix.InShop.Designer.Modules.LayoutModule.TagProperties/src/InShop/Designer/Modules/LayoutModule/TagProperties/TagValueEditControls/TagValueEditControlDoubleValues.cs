/*
 * Lets the user pick a double tag value from the tag's PossibleValues in a drop-down list, and the
 * selected item is the value. There is no Format handler, so rows show each item's ToString.
 * Unlike the boolean control there is no fallback list, so PossibleValues must be non-null when
 * TagProperty is assigned. SetDefault marks the value as default, and a later selection change
 * clears that mark.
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
    /// Allows to edit double value from list of possible values.
    /// </summary>
    public class TagValueEditControlDoubleValues : UserControl, ITagValueEditControl
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private ComboBox cbValues;
        private bool _IsDefault = false;
        private bool eventDisabled = false;

        public TagValueEditControlDoubleValues()
        {
            InitializeComponent();
        }

        #region ITagValueEditControl Members
        /// <summary>
        /// Gets or sets the value of tag property.
        /// </summary>
        public object TagValue
        {
            get
            {
                // Gives the selected item as it was added from PossibleValues, or null when no row
                // is selected.
                return cbValues.SelectedItem;
            }
            set
            {
                // Rows are matched by equality, so a boxed double selects a row only if that row
                // holds an equal boxed double.
                cbValues.SelectedItem = value;
            }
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
                // Assigning the property refills the list and drops the current selection.
                UpdateGUIData();
            }
        }
        #endregion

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
            // Raised before the assignment so the SelectedIndexChanged it fires leaves the default
            // mark set.
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }

        private void UpdateGUIData()
        {
            cbValues.BeginUpdate();
            try
            {
                cbValues.Items.Clear();

                // Count is read without a null check, so a null PossibleValues throws here.
                for (int i = 0; i <= tagProperty.PossibleValues.Count - 1; i++)
                        cbValues.Items.Add(tagProperty.PossibleValues[i]);
            }
            finally
            {
                cbValues.EndUpdate();
            }
        }
        private  void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only selection changes that SetDefault did not cause clear the default mark.
            if (!eventDisabled)
                _IsDefault = false;
        }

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
            // 
            // TagValueEditControlDoubleValues
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlDoubleValues";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
