namespace Quaretix.InShop.Designer.Modules.Scheduler
{
  partial class ScheduledTaskCodeBook
  {

    #region Auto-generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // warningPanel
      // 
      this.warningPanel.Location = new System.Drawing.Point(0, 75);
      // 
      // ScheduledTaskCodeBook
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.InfoPanelVisible = true;
      this.Name = "ScheduledTaskCodeBook";
      this.ShowDetailClientArea = true;
      this.ResumeLayout(false);

    }

    #endregion
  }

}
