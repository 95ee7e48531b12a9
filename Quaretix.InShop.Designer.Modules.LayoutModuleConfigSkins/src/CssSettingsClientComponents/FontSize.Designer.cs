namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class FontSize
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbUnits = new System.Windows.Forms.ComboBox();
            this.ceSize = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblSize = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbUnits
            // 
            this.cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnits.FormattingEnabled = true;
            this.cbUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbUnits.Location = new System.Drawing.Point(64, 20);
            this.cbUnits.Name = "cbUnits";
            this.cbUnits.Size = new System.Drawing.Size(46, 21);
            this.cbUnits.TabIndex = 2;
            this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // ceSize
            // 
            this.ceSize.AutoUpdateInterval = 1500;
            this.ceSize.AutoUpdateValue = false;
            this.ceSize.CurrencyFormat = "{0}";
            this.ceSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceSize.IgnoreDecimalSeparator = false;
            this.ceSize.Location = new System.Drawing.Point(6, 20);
            this.ceSize.MaxLength = 20;
            this.ceSize.MinusValueEnabled = false;
            this.ceSize.Name = "ceSize";
            this.ceSize.NullString = "(nezadáno)";
            this.ceSize.NumberFormat = "#,##0.00";
            this.ceSize.Size = new System.Drawing.Size(54, 21);
            this.ceSize.TabIndex = 0;
            this.ceSize.Text = "0";
            this.ceSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceSize.TruncateNumberFormat = "#,##0.";
            this.ceSize.Value = 0D;
            this.ceSize.OnValueChanged += new System.EventHandler(this.ceSize_OnValueChanged);
            this.ceSize.TextChanged += new System.EventHandler(this.ceSize_TextChanged);
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(6, 6);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(43, 13);
            this.lblSize.TabIndex = 3;
            this.lblSize.Text = "Velikost";
            // 
            // FontSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbUnits);
            this.Controls.Add(this.ceSize);
            this.Controls.Add(this.lblSize);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FontSize";
            this.Size = new System.Drawing.Size(247, 60);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FontSize_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceSize;
        private System.Windows.Forms.ComboBox cbUnits;
        private System.Windows.Forms.Label lblSize;
    }
}
