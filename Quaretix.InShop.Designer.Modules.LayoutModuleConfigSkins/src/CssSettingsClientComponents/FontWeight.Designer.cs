namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
  partial class FontWeight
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
      this.cbFontWeight = new System.Windows.Forms.ComboBox();
      this.lblInfo = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // cbFontWeight
      // 
      this.cbFontWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbFontWeight.FormattingEnabled = true;
      this.cbFontWeight.Items.AddRange(new object[] { "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
      this.cbFontWeight.Location = new System.Drawing.Point(8, 20);
      this.cbFontWeight.Name = "cbFontWeight";
      this.cbFontWeight.Size = new System.Drawing.Size(290, 21);
      this.cbFontWeight.TabIndex = 4;
      this.cbFontWeight.SelectedIndexChanged += new System.EventHandler(this.cbAlign_SelectedIndexChanged);
      // 
      // lblInfo
      // 
      this.lblInfo.AutoSize = true;
      this.lblInfo.Location = new System.Drawing.Point(6, 6);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(55, 13);
      this.lblInfo.TabIndex = 5;
      this.lblInfo.Text = "Zarovnani";
      // 
      // FontWeight
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.cbFontWeight);
      this.Controls.Add(this.lblInfo);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "FontWeight";
      this.Size = new System.Drawing.Size(310, 62);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FontWeight_KeyDown);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ComboBox cbFontWeight;
    private System.Windows.Forms.Label lblInfo;
  }
}
