/*
 * Lets the user edit a string tag value in a text box. Leading and trailing spaces are trimmed
 * when focus leaves the box. SetDefault puts the tag's default text in the box and marks it as the
 * default. Any text change that SetDefault did not cause clears that mark.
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
    /// Allows to edit string value.
    /// </summary>
    public class TagValueEditControlString : UserControl, ITagValueEditControl
    {
        private new IContainer components = null;
        private TagProperty tagProperty = null;
        private TextBox tbValue;
        private bool eventDisabled = false;
        private bool _IsDefault = false;
        
        public TagValueEditControlString()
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
                return tbValue.Text;
            }
            set
            {
                // A non-string value throws InvalidCastException; null passes the cast and leaves
                // the box empty.
                tbValue.Text = (string)value;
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
                // Only stores the property; nothing is shown until TagValue or SetDefault is set.
                tagProperty = value;
            }
        }

        private void tbValue_Leave(object sender, EventArgs e)
        {
            // Example: "  abc " becomes "abc". This change raises TextChanged and clears the
            // default mark, so a default text with outer spaces stops counting as the default once
            // focus leaves the box.
            tbValue.Text = tbValue.Text.Trim();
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
            // Raised before the assignment so the TextChanged it causes keeps _IsDefault true.
            eventDisabled = true;
            TagValue = tagProperty.DefaultValue;
            eventDisabled = false;
        }

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            // Typing, and trimming on leave when it changes the text, clear the default mark.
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
            this.tbValue = new TextBox();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tbValue.Location = new Point(0, 0);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(258, 21);
            this.tbValue.TabIndex = 0;
            this.tbValue.TextChanged += new EventHandler(this.tbValue_TextChanged);
            this.tbValue.Leave += new EventHandler(this.tbValue_Leave);
            // 
            // TagValueEditControlString
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tbValue);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TagValueEditControlString";
            this.Size = new Size(268, 49);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion       
    }
}
