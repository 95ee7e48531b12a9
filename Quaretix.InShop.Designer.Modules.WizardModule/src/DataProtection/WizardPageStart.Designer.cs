namespace Quaretix.InShop.Designer.Modules.WizardModule.DataProtection
{
    partial class WizardPageStart
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardPageStart));
            this.lblMainDescription = new System.Windows.Forms.Label();
            this.lblTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMainDescription
            // 
            this.lblMainDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblMainDescription.Location = new System.Drawing.Point(31, 49);
            this.lblMainDescription.Name = "lblMainDescription";
            this.lblMainDescription.Size = new System.Drawing.Size(492, 121);
            this.lblMainDescription.TabIndex = 59;
            this.lblMainDescription.Text = resources.GetString("lblMainDescription.Text");
            // 
            // lblTitle
            // 
            this.lblTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Center;
            this.lblTitle.BackgroundImageEnabled = false;
            this.lblTitle.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.lblTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblTitle.DoubleBufferedEnabled = true;
            this.lblTitle.DrawBottomLine = false;
            this.lblTitle.DrawGradient = true;
            this.lblTitle.DrawLeftLine = false;
            this.lblTitle.DrawRightLine = false;
            this.lblTitle.DrawTopLine = false;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.FrameBottomColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameLeftColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.lblTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.lblTitle.GradientAngle = 90F;
            this.lblTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblTitle.Image = null;
            this.lblTitle.ImageXPos = 4;
            this.lblTitle.ImageYPos = 3;
            this.lblTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Location = new System.Drawing.Point(14, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Resizable = false;
            this.lblTitle.Size = new System.Drawing.Size(553, 21);
            this.lblTitle.TabIndex = 70;
            this.lblTitle.Text = "Zabezpečení osobních údajů  –  GDPR";
            this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.ThemesEnabled = true;
            this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblDescription2
            // 
            this.lblDescription2.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription2.Location = new System.Drawing.Point(31, 186);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(416, 49);
            this.lblDescription2.TabIndex = 59;
            this.lblDescription2.Text = "Průvodce můžete uzavřít před jeho dokončením, v takovém případě bude opět spuštěn" +
    " při dalším spuštění Quaretix Inshop Manageru.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
            this.pictureBox1.Location = new System.Drawing.Point(456, 174);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 146);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            // 
            // WizardPageStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblDescription2);
            this.Controls.Add(this.lblMainDescription);
            this.Name = "WizardPageStart";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.WizardPageStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMainDescription;
        private GUI.Components.AVGradientPanel avGradientPanel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private GUI.Components.AVGradientPanel avGradientPanel1;
        private GUI.Components.AVGradientPanel lblTitle;
        private System.Windows.Forms.Label lblDescription2;
    }
}
