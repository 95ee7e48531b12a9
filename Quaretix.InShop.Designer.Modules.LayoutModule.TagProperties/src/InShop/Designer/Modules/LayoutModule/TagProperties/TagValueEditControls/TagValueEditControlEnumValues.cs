/*
 * Lets the user pick an enumeration tag value from a drop-down list. The list holds the tag's
 * PossibleValues, or every member of tagProperty.Type when there are none. Each row's text comes
 * from InstanceInfo.Instance.GetTagValueEnum. The selected item is the value. SetDefault marks the
 * value as default until the next selection change that it did not cause, so TagProperty must be
 * set before SetDefault or before the list is filled.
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
    /// Allows to edit enumeration value.
    /// </summary>
    public class TagValueEditControlEnumValues : UserControl, ITagValueEditControl
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private ComboBox cbValues;
        private bool _IsDefault = false;
        private bool eventDisabled = false;
        public TagValueEditControlEnumValues()
        {
            InitializeComponent();
        }

        #region implementaion of interface ITagValueEditControl
        /// <summary>
        /// Gets or sets the value of tag property.
        /// </summary>
        public object TagValue
        {
            get
            {
                // Gives the selected item, a boxed enum value or a PossibleValues entry, or null
                // when nothing is selected.
                return cbValues.SelectedItem;
            }
            set
            {
                // Rows are found by equality, and boxed enums of different types are never equal,
                // so the value must have the same enum type as the listed items.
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
                // Refills the list, so the selection must be set again after a new property is
                // assigned.
                UpdateGUIData();
            }
        }

        private void UpdateGUIData()
        {
            cbValues.BeginUpdate();
            try
            {
                cbValues.Items.Clear();

                if (tagProperty.PossibleValues == null || tagProperty.PossibleValues.Count == 0)
                {
                    // Enum.GetValues requires Type to be an enum type and throws ArgumentException
                    // otherwise; the items are boxed members of that enum.
                    foreach (object o in Enum.GetValues(tagProperty.Type))
                        cbValues.Items.Add(o);
                }
                else
                {
                    // When possible values exist, they replace the full enum member list and keep
                    // their order.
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
        private void cbValues_Format(object sender, ListControlConvertEventArgs e)
        {
            // Each row is shown with the text the instance gives for that item, not the enum
            // member's own name.
            e.Value = InstanceInfo.Instance.GetTagValueEnum(e.ListItem);
        }

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!eventDisabled)
                _IsDefault = false;
        }

        #region ITagValueEditControl memebers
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
            // Raised before the assignment so the SelectedIndexChanged it fires does not clear the
            // default mark.
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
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
            this.cbValues.Size = new Size(255, 21);
            this.cbValues.TabIndex = 0;
            this.cbValues.SelectedIndexChanged += new EventHandler(this.cbValues_SelectedIndexChanged);
            this.cbValues.Format += new ListControlConvertEventHandler(this.cbValues_Format);
            // 
            // TagValueEditControlEnumValues
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbValues);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlEnumValues";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
