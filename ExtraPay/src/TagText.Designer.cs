namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  partial class TagText
  {
    private System.ComponentModel.IContainer components = null;

    private Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox lTagText;
    private System.Windows.Forms.CheckBox chbDefault;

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
      this.chbDefault = new System.Windows.Forms.CheckBox();
      this.lTagText = new Quaretix.InShop.Designer.GUI.Components.MKHtmlTextBox();
      this.SuspendLayout();
      // 
      // chbDefault
      // 
      this.chbDefault.AutoSize = true;
      this.chbDefault.Location = new System.Drawing.Point(3, 48);
      this.chbDefault.Name = "chbDefault";
      this.chbDefault.Size = new System.Drawing.Size(80, 17);
      this.chbDefault.TabIndex = 2;
      this.chbDefault.Text = "checkBox1";
      this.chbDefault.UseVisualStyleBackColor = true;
      this.chbDefault.CheckedChanged += new System.EventHandler(this.chbDefault_CheckedChanged);
      // 
      // lTagText
      // 
      this.lTagText.AcceptsReturn = true;
      this.lTagText.AcceptsTab = true;
      this.lTagText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lTagText.HtmlText = "";
      this.lTagText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.lTagText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
      this.lTagText.LabelSpacing = 8;
      this.lTagText.LabelText = "AVLabeledEdit";
      this.lTagText.Location = new System.Drawing.Point(3, 23);
      this.lTagText.Multiline = true;
      this.lTagText.Name = "lTagText";
      this.lTagText.Size = new System.Drawing.Size(274, 19);
      this.lTagText.TabIndex = 0;
      this.lTagText.TextChanged += new System.EventHandler(this.lTagText_TextChanged);
      // 
      // TagText
      // 
      this.AutoScroll = true;
      this.Controls.Add(this.chbDefault);
      this.Controls.Add(this.lTagText);
      this.Name = "TagText";
      this.Size = new System.Drawing.Size(280, 80);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
