namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    partial class ViewRunning
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pControlHolder;

        private void InitializeComponent()
        {
            this.pControlHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pControlHolder
            // 
            this.pControlHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pControlHolder.Location = new System.Drawing.Point(0, 0);
            this.pControlHolder.Name = "pControlHolder";
            this.pControlHolder.Size = new System.Drawing.Size(535, 378);
            this.pControlHolder.TabIndex = 0;
            // 
            // ViewRunning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pControlHolder);
            this.Name = "ViewRunning";
            this.Size = new System.Drawing.Size(535, 378);
            this.Load += new System.EventHandler(this.ViewRunning_Load);
            this.ResumeLayout(false);
        }
    }
}
