/*
 * Edits the text element of the order-number mask in one text box, reporting every edit through
 * DoDataChanged and exposing the text as UserText.
 */
namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Settings of the text element of the order-number mask: the text put into every number as it is.
    /// </summary>
    internal class OrderNumberUserTextSettings : OrderNumberBaseSettings
    {
        private Label lblValue;
        private TextBox tbValue;

        public OrderNumberUserTextSettings()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblValue = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(3, 0);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(34, 13);
            this.lblValue.TabIndex = 0;
            this.lblValue.Text = "Text";
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.Location = new System.Drawing.Point(6, 16);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(226, 21);
            this.tbValue.TabIndex = 1;
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            // 
            // OrderNumberUserTextSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.lblValue);
            this.Name = "OrderNumberUserTextSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void UpdateGUI()
        {
            // Only the label is translated; the typed text stays untouched.
            lblValue.Text = Infrastructure.LanguageManager.GetString(1938);
        }

        /// <summary>
        /// The text of the element as typed.
        /// </summary>
        public string UserText
        {
            get { return tbValue.Text; }
            // Assigning a different text raises TextChanged, so loading a value also reports a
            // data change.
            set { tbValue.Text = value; }
        }

        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            DoDataChanged();
        }
    }
}
