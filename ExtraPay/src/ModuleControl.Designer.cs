namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  partial class ModuleControl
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

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ModuleControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "ModuleControl";
      this.Size = new System.Drawing.Size(345, 346);
      this.ResumeLayout(false);
    }
  }
}
