namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard {
  partial class GroupingRuleWizard {

    private System.Windows.Forms.PictureBox pictureBox1;
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent() {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.SetChildIndex(this.pbHeadLineIco, 0);
            this.panel1.Controls.SetChildIndex(this.pictureBox1, 0);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Properties.Resources.AutoGrouping;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(541, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(141, 65);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // GroupingRuleWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 439);
            this.Name = "GroupingRuleWizard";
            this.Text = "GroupingRuleWizard";
            ((System.ComponentModel.ISupportInitialize)(this.pbHeadLineIco)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

    }
  }
}
