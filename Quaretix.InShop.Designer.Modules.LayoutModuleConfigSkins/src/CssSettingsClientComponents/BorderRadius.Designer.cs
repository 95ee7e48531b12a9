namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class BorderRadius
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.ceValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbUnits = new System.Windows.Forms.ComboBox();
            this.chbTopLeft = new System.Windows.Forms.CheckBox();
            this.chbTopRight = new System.Windows.Forms.CheckBox();
            this.chbBottomLeft = new System.Windows.Forms.CheckBox();
            this.chbBottomRight = new System.Windows.Forms.CheckBox();
            this.pnlBorders = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(27, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Info";
            // 
            // ceValue
            // 
            this.ceValue.AutoUpdateInterval = 1500;
            this.ceValue.AutoUpdateValue = false;
            this.ceValue.CurrencyFormat = "{0}";
            this.ceValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceValue.IgnoreDecimalSeparator = false;
            this.ceValue.Location = new System.Drawing.Point(8, 20);
            this.ceValue.MaxLength = 20;
            this.ceValue.MinusValueEnabled = false;
            this.ceValue.Name = "ceValue";
            this.ceValue.NullString = "(nezadáno)";
            this.ceValue.NumberFormat = "#,##0.00";
            this.ceValue.Size = new System.Drawing.Size(82, 21);
            this.ceValue.TabIndex = 1;
            this.ceValue.Text = "0";
            this.ceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceValue.TruncateNumberFormat = "#,##0.";
            this.ceValue.Value = 0D;
            this.ceValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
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
            this.cbUnits.Location = new System.Drawing.Point(94, 20);
            this.cbUnits.Name = "cbUnits";
            this.cbUnits.Size = new System.Drawing.Size(46, 21);
            this.cbUnits.TabIndex = 3;
            this.cbUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // chbTopLeft
            // 
            this.chbTopLeft.AutoSize = true;
            this.chbTopLeft.Location = new System.Drawing.Point(181, 13);
            this.chbTopLeft.Name = "chbTopLeft";
            this.chbTopLeft.Size = new System.Drawing.Size(15, 14);
            this.chbTopLeft.TabIndex = 4;
            this.chbTopLeft.UseVisualStyleBackColor = true;
            this.chbTopLeft.CheckedChanged += new System.EventHandler(this.chbTopLeft_CheckedChanged);
            // 
            // chbTopRight
            // 
            this.chbTopRight.AutoSize = true;
            this.chbTopRight.Location = new System.Drawing.Point(227, 13);
            this.chbTopRight.Name = "chbTopRight";
            this.chbTopRight.Size = new System.Drawing.Size(15, 14);
            this.chbTopRight.TabIndex = 4;
            this.chbTopRight.UseVisualStyleBackColor = true;
            this.chbTopRight.CheckedChanged += new System.EventHandler(this.chbTopLeft_CheckedChanged);
            // 
            // chbBottomLeft
            // 
            this.chbBottomLeft.AutoSize = true;
            this.chbBottomLeft.Location = new System.Drawing.Point(181, 44);
            this.chbBottomLeft.Name = "chbBottomLeft";
            this.chbBottomLeft.Size = new System.Drawing.Size(15, 14);
            this.chbBottomLeft.TabIndex = 4;
            this.chbBottomLeft.UseVisualStyleBackColor = true;
            this.chbBottomLeft.CheckedChanged += new System.EventHandler(this.chbTopLeft_CheckedChanged);
            // 
            // chbBottomRight
            // 
            this.chbBottomRight.AutoSize = true;
            this.chbBottomRight.Location = new System.Drawing.Point(227, 44);
            this.chbBottomRight.Name = "chbBottomRight";
            this.chbBottomRight.Size = new System.Drawing.Size(15, 14);
            this.chbBottomRight.TabIndex = 4;
            this.chbBottomRight.UseVisualStyleBackColor = true;
            this.chbBottomRight.CheckedChanged += new System.EventHandler(this.chbTopLeft_CheckedChanged);
            // 
            // pnlBorders
            // 
            this.pnlBorders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBorders.Location = new System.Drawing.Point(187, 20);
            this.pnlBorders.Name = "pnlBorders";
            this.pnlBorders.Size = new System.Drawing.Size(46, 32);
            this.pnlBorders.TabIndex = 5;
            // 
            // BorderRadius
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbBottomRight);
            this.Controls.Add(this.chbTopRight);
            this.Controls.Add(this.chbBottomLeft);
            this.Controls.Add(this.chbTopLeft);
            this.Controls.Add(this.cbUnits);
            this.Controls.Add(this.ceValue);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.pnlBorders);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "BorderRadius";
            this.Size = new System.Drawing.Size(266, 65);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BorderRadius_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceValue;
        private System.Windows.Forms.ComboBox cbUnits;
        private System.Windows.Forms.CheckBox chbTopLeft;
        private System.Windows.Forms.CheckBox chbTopRight;
        private System.Windows.Forms.CheckBox chbBottomLeft;
        private System.Windows.Forms.CheckBox chbBottomRight;
        private System.Windows.Forms.Panel pnlBorders;
    }
}
