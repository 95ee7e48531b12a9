namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class BoxShadow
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbHUnits = new System.Windows.Forms.ComboBox();
            this.ceHValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblHInfo = new System.Windows.Forms.Label();
            this.pnlDesktop = new System.Windows.Forms.Panel();
            this.btnRemoveCustom = new System.Windows.Forms.Button();
            this.lblColorTitle = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblOffsetTitle = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.numTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.lblTransparency = new System.Windows.Forms.Label();
            this.chbInset = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
            this.lblColorCode = new System.Windows.Forms.Label();
            this.btnColorSelect = new System.Windows.Forms.Button();
            this.cbColors = new ColorCombo();
            this.lblRadius = new System.Windows.Forms.Label();
            this.lblVInfo = new System.Windows.Forms.Label();
            this.ceRadius = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.ceVValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbVUnits = new System.Windows.Forms.ComboBox();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkShadowEnabled = new System.Windows.Forms.CheckBox();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            pnlDesktop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbHUnits
            // 
            this.cbHUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHUnits.FormattingEnabled = true;
            this.cbHUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbHUnits.Location = new System.Drawing.Point(128, 30);
            this.cbHUnits.Name = "cbHUnits";
            this.cbHUnits.Size = new System.Drawing.Size(36, 21);
            this.cbHUnits.TabIndex = 1;
            this.cbHUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // ceHValue
            // 
            this.ceHValue.AutoUpdateInterval = 1500;
            this.ceHValue.AutoUpdateValue = false;
            this.ceHValue.CurrencyFormat = "{0}";
            this.ceHValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceHValue.IgnoreDecimalSeparator = false;
            this.ceHValue.Location = new System.Drawing.Point(80, 30);
            this.ceHValue.MaxLength = 20;
            this.ceHValue.MinusValueEnabled = true;
            this.ceHValue.Name = "ceHValue";
            this.ceHValue.NullString = "(nezadáno)";
            this.ceHValue.NumberFormat = "#,##0.00";
            this.ceHValue.Size = new System.Drawing.Size(42, 20);
            this.ceHValue.TabIndex = 0;
            this.ceHValue.Text = "0";
            this.ceHValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceHValue.TruncateNumberFormat = "#,##0.";
            this.ceHValue.Value = 0D;
            this.ceHValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceHValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // lblHInfo
            // 
            this.lblHInfo.AutoSize = true;
            this.lblHInfo.Location = new System.Drawing.Point(8, 32);
            this.lblHInfo.Name = "lblHInfo";
            this.lblHInfo.Size = new System.Drawing.Size(66, 13);
            this.lblHInfo.TabIndex = 7;
            this.lblHInfo.Text = "Horizontálně";
            // 
            // pnlDesktop
            // 
            this.pnlDesktop.AutoScroll = true;
            this.pnlDesktop.BackColor = System.Drawing.Color.Transparent;
            this.pnlDesktop.Controls.Add(this.btnRemoveCustom);
            this.pnlDesktop.Controls.Add(this.lblColorTitle);
            this.pnlDesktop.Controls.Add(this.lblOffsetTitle);
            this.pnlDesktop.Controls.Add(this.label1);
            this.pnlDesktop.Controls.Add(this.numTransparency);
            this.pnlDesktop.Controls.Add(this.lblTransparency);
            this.pnlDesktop.Controls.Add(this.chbInset);
            this.pnlDesktop.Controls.Add(this.label2);
            this.pnlDesktop.Controls.Add(this.tbColorCode);
            this.pnlDesktop.Controls.Add(this.lblColorCode);
            this.pnlDesktop.Controls.Add(this.btnColorSelect);
            this.pnlDesktop.Controls.Add(this.cbColors);
            this.pnlDesktop.Controls.Add(this.lblRadius);
            this.pnlDesktop.Controls.Add(this.lblVInfo);
            this.pnlDesktop.Controls.Add(this.cbHUnits);
            this.pnlDesktop.Controls.Add(this.ceRadius);
            this.pnlDesktop.Controls.Add(this.ceVValue);
            this.pnlDesktop.Controls.Add(this.ceHValue);
            this.pnlDesktop.Controls.Add(this.lblHInfo);
            this.pnlDesktop.Controls.Add(this.cbVUnits);
            this.pnlDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesktop.Location = new System.Drawing.Point(0, 65);
            this.pnlDesktop.Name = "pnlDesktop";
            this.pnlDesktop.Size = new System.Drawing.Size(446, 130);
            this.pnlDesktop.TabIndex = 20;
            this.pnlDesktop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDesktop_Paint);
            this.pnlDesktop.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlDesktop_MouseDoubleClick);
            // 
            // btnRemoveCustom
            // 
            this.btnRemoveCustom.Location = new System.Drawing.Point(394, 30);
            this.btnRemoveCustom.Name = "btnRemoveCustom";
            this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
            this.btnRemoveCustom.TabIndex = 121;
            this.btnRemoveCustom.Text = "×";
            this.btnRemoveCustom.UseVisualStyleBackColor = true;
            // 
            // lblColorTitle
            // 
            this.lblColorTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblColorTitle.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblColorTitle.GradientHeight = 1;
            this.lblColorTitle.GradientLength = 80;
            this.lblColorTitle.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblColorTitle.LineStartLeft = 0;
            this.lblColorTitle.LineStartTop = 18;
            this.lblColorTitle.Location = new System.Drawing.Point(191, 8);
            this.lblColorTitle.Name = "lblColorTitle";
            this.lblColorTitle.Size = new System.Drawing.Size(198, 19);
            this.lblColorTitle.TabIndex = 120;
            this.lblColorTitle.Text = "Barva stínu";
            // 
            // lblOffsetTitle
            // 
            this.lblOffsetTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOffsetTitle.GradientEndColor = System.Drawing.Color.Transparent;
            this.lblOffsetTitle.GradientHeight = 1;
            this.lblOffsetTitle.GradientLength = 80;
            this.lblOffsetTitle.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblOffsetTitle.LineStartLeft = 0;
            this.lblOffsetTitle.LineStartTop = 18;
            this.lblOffsetTitle.Location = new System.Drawing.Point(9, 8);
            this.lblOffsetTitle.Name = "lblOffsetTitle";
            this.lblOffsetTitle.Size = new System.Drawing.Size(165, 19);
            this.lblOffsetTitle.TabIndex = 120;
            this.lblOffsetTitle.Text = "Posunutí stínu";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(351, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 119;
            this.label1.Text = "%";
            // 
            // numTransparency
            // 
            this.numTransparency.Location = new System.Drawing.Point(298, 83);
            this.numTransparency.Name = "numTransparency";
            this.numTransparency.Size = new System.Drawing.Size(47, 20);
            this.numTransparency.TabIndex = 118;
            // 
            // lblTransparency
            // 
            this.lblTransparency.AutoSize = true;
            this.lblTransparency.Location = new System.Drawing.Point(191, 85);
            this.lblTransparency.Name = "lblTransparency";
            this.lblTransparency.Size = new System.Drawing.Size(63, 13);
            this.lblTransparency.TabIndex = 117;
            this.lblTransparency.Text = "Průhlednost";
            // 
            // chbInset
            // 
            this.chbInset.AutoSize = true;
            this.chbInset.Location = new System.Drawing.Point(80, 109);
            this.chbInset.Name = "chbInset";
            this.chbInset.Size = new System.Drawing.Size(78, 17);
            this.chbInset.TabIndex = 20;
            this.chbInset.Text = "vnitřní stín";
            this.chbInset.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(128, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "px";
            // 
            // tbColorCode
            // 
            this.tbColorCode.AsciiOnly = true;
            this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.tbColorCode.Location = new System.Drawing.Point(298, 55);
            this.tbColorCode.Mask = "\\#AAAAAA";
            this.tbColorCode.Name = "tbColorCode";
            this.tbColorCode.Size = new System.Drawing.Size(72, 20);
            this.tbColorCode.TabIndex = 17;
            // 
            // lblColorCode
            // 
            this.lblColorCode.AutoSize = true;
            this.lblColorCode.Location = new System.Drawing.Point(191, 58);
            this.lblColorCode.Name = "lblColorCode";
            this.lblColorCode.Size = new System.Drawing.Size(55, 13);
            this.lblColorCode.TabIndex = 18;
            this.lblColorCode.Text = "Kód barvy";
            // 
            // btnColorSelect
            // 
            this.btnColorSelect.Location = new System.Drawing.Point(372, 30);
            this.btnColorSelect.Name = "btnColorSelect";
            this.btnColorSelect.Size = new System.Drawing.Size(22, 21);
            this.btnColorSelect.TabIndex = 16;
            this.btnColorSelect.Text = "…";
            this.btnColorSelect.UseVisualStyleBackColor = true;
            // 
            // cbColors
            // 
            this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColors.FormattingEnabled = true;
            this.cbColors.Location = new System.Drawing.Point(194, 31);
            this.cbColors.Name = "cbColors";
            this.cbColors.Size = new System.Drawing.Size(176, 21);
            this.cbColors.TabIndex = 15;
            // 
            // lblRadius
            // 
            this.lblRadius.AutoSize = true;
            this.lblRadius.Location = new System.Drawing.Point(9, 86);
            this.lblRadius.Name = "lblRadius";
            this.lblRadius.Size = new System.Drawing.Size(47, 13);
            this.lblRadius.TabIndex = 10;
            this.lblRadius.Text = "Hloubka";
            // 
            // lblVInfo
            // 
            this.lblVInfo.AutoSize = true;
            this.lblVInfo.Location = new System.Drawing.Point(8, 56);
            this.lblVInfo.Name = "lblVInfo";
            this.lblVInfo.Size = new System.Drawing.Size(54, 13);
            this.lblVInfo.TabIndex = 10;
            this.lblVInfo.Text = "Vertikálně";
            // 
            // ceRadius
            // 
            this.ceRadius.AutoUpdateInterval = 1500;
            this.ceRadius.AutoUpdateValue = false;
            this.ceRadius.CurrencyFormat = "{0}";
            this.ceRadius.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRadius.IgnoreDecimalSeparator = false;
            this.ceRadius.Location = new System.Drawing.Point(80, 83);
            this.ceRadius.MaxLength = 20;
            this.ceRadius.MinusValueEnabled = false;
            this.ceRadius.Name = "ceRadius";
            this.ceRadius.NullString = "(nezadáno)";
            this.ceRadius.NumberFormat = "#,##0.00";
            this.ceRadius.Size = new System.Drawing.Size(42, 20);
            this.ceRadius.TabIndex = 2;
            this.ceRadius.Text = "0";
            this.ceRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRadius.TruncateNumberFormat = "#,##0.";
            this.ceRadius.Value = 0D;
            this.ceRadius.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceRadius.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // ceVValue
            // 
            this.ceVValue.AutoUpdateInterval = 1500;
            this.ceVValue.AutoUpdateValue = false;
            this.ceVValue.CurrencyFormat = "{0}";
            this.ceVValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceVValue.IgnoreDecimalSeparator = false;
            this.ceVValue.Location = new System.Drawing.Point(80, 51);
            this.ceVValue.MaxLength = 20;
            this.ceVValue.MinusValueEnabled = true;
            this.ceVValue.Name = "ceVValue";
            this.ceVValue.NullString = "(nezadáno)";
            this.ceVValue.NumberFormat = "#,##0.00";
            this.ceVValue.Size = new System.Drawing.Size(42, 20);
            this.ceVValue.TabIndex = 2;
            this.ceVValue.Text = "0";
            this.ceVValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceVValue.TruncateNumberFormat = "#,##0.";
            this.ceVValue.Value = 0D;
            this.ceVValue.OnValueChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            this.ceVValue.TextChanged += new System.EventHandler(this.ceValue_OnValueChanged);
            // 
            // cbVUnits
            // 
            this.cbVUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVUnits.FormattingEnabled = true;
            this.cbVUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbVUnits.Location = new System.Drawing.Point(128, 51);
            this.cbVUnits.Name = "cbVUnits";
            this.cbVUnits.Size = new System.Drawing.Size(36, 21);
            this.cbVUnits.TabIndex = 3;
            this.cbVUnits.SelectedIndexChanged += new System.EventHandler(this.cbUnits_SelectedIndexChanged);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkShadowEnabled);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 25);
            this.panel1.TabIndex = 121;
            // 
            // chkShadowEnabled
            // 
            this.chkShadowEnabled.AutoSize = true;
            this.chkShadowEnabled.Location = new System.Drawing.Point(12, 8);
            this.chkShadowEnabled.Name = "chkShadowEnabled";
            this.chkShadowEnabled.Size = new System.Drawing.Size(78, 17);
            this.chkShadowEnabled.TabIndex = 0;
            this.chkShadowEnabled.Text = "Použít stín";
            this.chkShadowEnabled.UseVisualStyleBackColor = true;
            this.chkShadowEnabled.CheckedChanged += new System.EventHandler(this.chkShadowEnabled_CheckedChanged);
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(446, 40);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.GrayLine;
            this.warningPanel1.TabIndex = 121;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            // 
            // BoxShadow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDesktop);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.warningPanel1);
            this.Name = "BoxShadow";
            this.Size = new System.Drawing.Size(446, 195);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BoxShadow_KeyDown);
            pnlDesktop.ResumeLayout(false);
            pnlDesktop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbHUnits;
        private GUI.Components.CurrencyEdit ceHValue;
        private System.Windows.Forms.Label lblHInfo;
        private System.Windows.Forms.Panel pnlDesktop;
        private System.Windows.Forms.Button btnRemoveCustom;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblColorTitle;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblOffsetTitle;
        private System.Windows.Forms.Label label1;
        private GUI.Components.PKNumericUpDown numTransparency;
        private System.Windows.Forms.Label lblTransparency;
        private GUI.Components.CurrencyEdit ceVValue;
        private System.Windows.Forms.ComboBox cbVUnits;
        private System.Windows.Forms.CheckBox chbInset;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblVInfo;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.MaskedTextBox tbColorCode;
        private System.Windows.Forms.Label lblColorCode;
        private System.Windows.Forms.Button btnColorSelect;
        private ColorCombo cbColors;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkShadowEnabled;
        private GUI.Components.CurrencyEdit ceRadius;
        private System.Windows.Forms.Label lblRadius;
        private GUI.Components.WarningPanel warningPanel1;
    }
}
