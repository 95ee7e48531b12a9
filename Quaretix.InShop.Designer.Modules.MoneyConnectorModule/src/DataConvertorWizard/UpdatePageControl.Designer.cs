namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard
{
    partial class UpdatePageControl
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
            this.pControlHolder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pControlHolder
            // 
            this.pControlHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pControlHolder.Location = new System.Drawing.Point(0, 0);
            this.pControlHolder.Name = "pControlHolder";
            this.pControlHolder.Size = new System.Drawing.Size(150, 150);
            this.pControlHolder.TabIndex = 2;
            // 
            // UpdatePageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pControlHolder);
            this.Name = "UpdatePageControl";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pControlHolder;
    }
}
