namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents {
  partial class BackgroundColor {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.lblInfo = new System.Windows.Forms.Label();
      this.cbColors = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo();
      this.btnSelectColor = new System.Windows.Forms.Button();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.tbColorCode = new System.Windows.Forms.MaskedTextBox();
      this.lblColorCode = new System.Windows.Forms.Label();
      this.lblTransparency = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.chbAuto = new System.Windows.Forms.CheckBox();
      this.panelColor = new System.Windows.Forms.Panel();
      this.btnRemoveCustom = new System.Windows.Forms.Button();
      this.numTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
      this.lblInheritFrom = new System.Windows.Forms.Label();
      this.panelColor.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).BeginInit();
      this.SuspendLayout();
      // 
      // lblInfo
      // 
      this.lblInfo.AutoSize = true;
      this.lblInfo.Location = new System.Drawing.Point(3, 7);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(35, 13);
      this.lblInfo.TabIndex = 4;
      this.lblInfo.Text = "Barva";
      // 
      // cbColors
      // 
      this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbColors.FormattingEnabled = true;
      this.cbColors.Location = new System.Drawing.Point(46, 4);
      this.cbColors.Name = "cbColors";
      this.cbColors.Size = new System.Drawing.Size(157, 22);
      this.cbColors.TabIndex = 5;
      // 
      // btnSelectColor
      // 
      this.btnSelectColor.Location = new System.Drawing.Point(203, 5);
      this.btnSelectColor.Name = "btnSelectColor";
      this.btnSelectColor.Size = new System.Drawing.Size(22, 21);
      this.btnSelectColor.TabIndex = 6;
      this.btnSelectColor.Text = "…";
      this.btnSelectColor.UseVisualStyleBackColor = true;
      // 
      // colorDialog
      // 
      this.colorDialog.FullOpen = true;
      // 
      // tbColorCode
      // 
      this.tbColorCode.AsciiOnly = true;
      this.tbColorCode.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
      this.tbColorCode.Location = new System.Drawing.Point(159, 32);
      this.tbColorCode.Mask = "\\#AAAAAA";
      this.tbColorCode.Name = "tbColorCode";
      this.tbColorCode.Size = new System.Drawing.Size(72, 21);
      this.tbColorCode.TabIndex = 7;
      // 
      // lblColorCode
      // 
      this.lblColorCode.AutoSize = true;
      this.lblColorCode.Location = new System.Drawing.Point(2, 38);
      this.lblColorCode.Name = "lblColorCode";
      this.lblColorCode.Size = new System.Drawing.Size(56, 13);
      this.lblColorCode.TabIndex = 8;
      this.lblColorCode.Text = "Kód barvy";
      // 
      // lblTransparency
      // 
      this.lblTransparency.AutoSize = true;
      this.lblTransparency.Location = new System.Drawing.Point(252, 7);
      this.lblTransparency.Name = "lblTransparency";
      this.lblTransparency.Size = new System.Drawing.Size(64, 13);
      this.lblTransparency.TabIndex = 9;
      this.lblTransparency.Text = "Průhlednost";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(371, 5);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(18, 13);
      this.label2.TabIndex = 11;
      this.label2.Text = "%";
      // 
      // chbAuto
      // 
      this.chbAuto.AutoSize = true;
      this.chbAuto.Location = new System.Drawing.Point(0, 6);
      this.chbAuto.Name = "chbAuto";
      this.chbAuto.Size = new System.Drawing.Size(216, 17);
      this.chbAuto.TabIndex = 12;
      this.chbAuto.Text = "Nenastavovat - ponechat automatickou";
      this.chbAuto.UseVisualStyleBackColor = true;
      this.chbAuto.CheckedChanged += new System.EventHandler(this.chbAuto_CheckedChanged);
      // 
      // panelColor
      // 
      this.panelColor.Controls.Add(this.btnRemoveCustom);
      this.panelColor.Controls.Add(this.label2);
      this.panelColor.Controls.Add(this.numTransparency);
      this.panelColor.Controls.Add(this.lblTransparency);
      this.panelColor.Controls.Add(this.tbColorCode);
      this.panelColor.Controls.Add(this.lblColorCode);
      this.panelColor.Controls.Add(this.btnSelectColor);
      this.panelColor.Controls.Add(this.cbColors);
      this.panelColor.Controls.Add(this.lblInfo);
      this.panelColor.Location = new System.Drawing.Point(13, 24);
      this.panelColor.Name = "panelColor";
      this.panelColor.Size = new System.Drawing.Size(393, 58);
      this.panelColor.TabIndex = 13;
      this.panelColor.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      // 
      // btnRemoveCustom
      // 
      this.btnRemoveCustom.Location = new System.Drawing.Point(224, 5);
      this.btnRemoveCustom.Name = "btnRemoveCustom";
      this.btnRemoveCustom.Size = new System.Drawing.Size(22, 21);
      this.btnRemoveCustom.TabIndex = 12;
      this.btnRemoveCustom.Text = "×";
      this.btnRemoveCustom.UseVisualStyleBackColor = true;
      // 
      // numTransparency
      // 
      this.numTransparency.Location = new System.Drawing.Point(322, 5);
      this.numTransparency.Name = "numTransparency";
      this.numTransparency.Size = new System.Drawing.Size(47, 21);
      this.numTransparency.TabIndex = 10;
      // 
      // lblInheritFrom
      // 
      this.lblInheritFrom.AutoSize = true;
      this.lblInheritFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lblInheritFrom.Location = new System.Drawing.Point(227, 7);
      this.lblInheritFrom.Name = "lblInheritFrom";
      this.lblInheritFrom.Size = new System.Drawing.Size(0, 13);
      this.lblInheritFrom.TabIndex = 18;
      // 
      // BackgroundColor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.lblInheritFrom);
      this.Controls.Add(this.chbAuto);
      this.Controls.Add(this.panelColor);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "BackgroundColor";
      this.Size = new System.Drawing.Size(406, 85);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackgroundColor_KeyDown);
      this.panelColor.ResumeLayout(false);
      this.panelColor.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numTransparency)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label lblInfo;
    private ColorCombo cbColors;
    private System.Windows.Forms.Button btnSelectColor;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.MaskedTextBox tbColorCode;
    private System.Windows.Forms.Label lblColorCode;
    private System.Windows.Forms.Label lblTransparency;
    private GUI.Components.PKNumericUpDown numTransparency;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.CheckBox chbAuto;
    private System.Windows.Forms.Panel panelColor;
    private System.Windows.Forms.Button btnRemoveCustom;
    private System.Windows.Forms.Label lblInheritFrom;
  }
}
