namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  partial class ModuleControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Timer serviceTimer;
    private System.Windows.Forms.Panel pModuleHeader;
    private System.Windows.Forms.Panel pModuleContent;

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pModuleHeader = new System.Windows.Forms.Panel();
      this.pModuleContent = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // pModuleHeader
      // 
      this.pModuleHeader.Dock = System.Windows.Forms.DockStyle.Top;
      this.pModuleHeader.Location = new System.Drawing.Point(0, 0);
      this.pModuleHeader.Name = "pModuleHeader";
      this.pModuleHeader.Size = new System.Drawing.Size(549, 43);
      this.pModuleHeader.TabIndex = 0;
      // 
      // pModuleContent
      // 
      this.pModuleContent.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pModuleContent.Location = new System.Drawing.Point(0, 43);
      this.pModuleContent.Name = "pModuleContent";
      this.pModuleContent.Size = new System.Drawing.Size(549, 283);
      this.pModuleContent.TabIndex = 1;
      // 
      // ModuleControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pModuleContent);
      this.Controls.Add(this.pModuleHeader);
      this.Name = "ModuleControl";
      this.Size = new System.Drawing.Size(549, 326);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
