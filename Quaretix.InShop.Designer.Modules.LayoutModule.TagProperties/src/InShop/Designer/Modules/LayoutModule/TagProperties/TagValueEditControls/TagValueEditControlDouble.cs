/*
 * Lets the user enter a double tag value through a CurrencyEdit box. The box starts at
 * int.MinValue. When its value changes to int.MinValue, the handler replaces it with the tag's
 * default. Any text change that SetDefault did not cause clears the IsDefault mark. TagProperty
 * must be set before the value can reach int.MinValue or before SetDefault is called, because both
 * read it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.GUI.Components;
using TagProperty = Quaretix.InShop.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls
{
    /// <summary>
    /// Allows to edit double value from range defined by <see cref="Quaretix.InShop.LayoutModule.TagProperties"/>.
    /// </summary>
    public class TagValueEditControlDouble : UserControl, ITagValueEditControl
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private CurrencyEdit ceValue;
        private bool _IsDefault = false;
        private bool eventDisabled = false;

        public TagValueEditControlDouble()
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
                return ceValue.Value;
            }
            set
            {
                // Unboxing needs a boxed double: a boxed int throws InvalidCastException and null
                // throws NullReferenceException.
                ceValue.Value = (double)value;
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
                // Only stores the property; this control has no list to refill.
                tagProperty = value;
            }
        }

        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            // Example: clearing the box back to -2147483648 makes it take the tag's DefaultValue,
            // which must be a boxed double.
            if (ceValue.Value == int.MinValue)
                ceValue.Value = (double)tagProperty.DefaultValue;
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
            // Raised around the assignment so the TextChanged it causes keeps _IsDefault true.
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }

        private void ceValue_TextChanged(object sender, EventArgs e)
        {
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

        /// <summary>
        /// The value is set to -2147483648 before the handlers are attached, so this starting value
        /// neither triggers the default replacement nor clears the default mark.
        /// </summary>
        private void InitializeComponent()
        {
            this.ceValue = new CurrencyEdit();
            this.SuspendLayout();
            // 
            // ceValue
            // 
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = SystemColors.GrayText;
            this.ceValue.IgnoreDecimalSeparator = false;
            this.ceValue.Location = new Point(0, 0);
            this.ceValue.MaxLength = 20;
            this.ceValue.MinusValueEnabled = false;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "(nezadáno)";
            this.ceValue.NumberFormat = "#,##0.00";
            this.ceValue.Size = new Size(111, 21);
            this.ceValue.TabIndex = 0;
            this.ceValue.Text = "(nezadáno)        ";
            this.ceValue.TextAlign = HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.";
            this.ceValue.Value = -2147483648D;
            this.ceValue.OnValueChanged += new EventHandler(this.ceValue_OnValueChanged);
            this.ceValue.TextChanged += new EventHandler(this.ceValue_TextChanged);
            // 
            // TagValueEditControlDouble
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ceValue);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlDouble";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
       
        #endregion

    }
}
