namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageEnd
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

        private void InitializeComponent()
        {
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tvEnd = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLabel.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLabel.GradientHeight = 1;
            this.ulLabel.GradientLength = 80;
            this.ulLabel.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLabel.LineStartLeft = 0;
            this.ulLabel.LineStartTop = 14;
            this.ulLabel.Location = new System.Drawing.Point(14, 16);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new System.Drawing.Size(312, 15);
            this.ulLabel.TabIndex = 6;
            this.ulLabel.Text = "Závěrečná zpráva:";
            // 
            // tvEnd
            // 
            this.tvEnd.Location = new System.Drawing.Point(55, 56);
            this.tvEnd.Name = "tvEnd";
            this.tvEnd.ShowNodeToolTips = true;
            this.tvEnd.ShowPlusMinus = false;
            this.tvEnd.Size = new System.Drawing.Size(295, 127);
            this.tvEnd.TabIndex = 8;
            this.tvEnd.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvEnd_BeforeSelect);
            this.tvEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvEnd_MouseDown);
            // 
            // WizardPageEnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvEnd);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageEnd";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);
        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
        private System.Windows.Forms.TreeView tvEnd;
    }
}
