using System.ComponentModel;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class DemoDataPage
    {
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnFillDemoData;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblTitle;
        private System.Windows.Forms.Label lbFillDemoData;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DemoDataPage));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnFillDemoData = new System.Windows.Forms.Button();
            this.lbFillDemoData = new System.Windows.Forms.Label();
            this.lblTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
            this.pictureBox1.Location = new System.Drawing.Point(456, 174);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 146);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            // 
            // btnFillDemoData
            // 
            this.btnFillDemoData.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnFillDemoData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnFillDemoData.ForeColor = System.Drawing.Color.Black;
            this.btnFillDemoData.Location = new System.Drawing.Point(196, 250);
            this.btnFillDemoData.Name = "btnFillDemoData";
            this.btnFillDemoData.Size = new System.Drawing.Size(142, 29);
            this.btnFillDemoData.TabIndex = 65;
            this.btnFillDemoData.Text = "Naplnit demodata";
            this.btnFillDemoData.UseVisualStyleBackColor = false;
            this.btnFillDemoData.Click += new System.EventHandler(this.btnFillDemoData_Click);
            // 
            // lbFillDemoData
            // 
            this.lbFillDemoData.BackColor = System.Drawing.Color.Transparent;
            this.lbFillDemoData.Location = new System.Drawing.Point(14, 55);
            this.lbFillDemoData.Name = "lbFillDemoData";
            this.lbFillDemoData.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.lbFillDemoData.Size = new System.Drawing.Size(433, 181);
            this.lbFillDemoData.Text = resources.GetString("lbFillDemoData.Text");
            this.lbFillDemoData.TabIndex = 68;
            // 
            // lblTitle
            // 
            this.lblTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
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
            this.lblTitle.Location = new System.Drawing.Point(14, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Resizable = false;
            this.lblTitle.Size = new System.Drawing.Size(553, 16);
            this.lblTitle.Text = "Ukázková data:";
            this.lblTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblTitle.TabIndex = 69;
            this.lblTitle.ThemesEnabled = true;
            this.lblTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // DemoDataPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lbFillDemoData);
            this.Controls.Add(this.btnFillDemoData);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "DemoDataPage";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.WizardPageStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
