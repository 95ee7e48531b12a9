namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Aliases {
    partial class AliasRedirectionForm {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlMain;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel pnlTop;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblSettingDomain;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel panel2;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private System.Windows.Forms.PictureBox pbProcessing;
        private System.Windows.Forms.Label lblStatus;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AliasRedirectionForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.panel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pnlTop = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblSettingDomain = new System.Windows.Forms.Label();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pbProcessing = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProcessing)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSend);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 567);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 53);
            this.panel1.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Enabled = false;
            this.btnSend.Location = new System.Drawing.Point(228, 14);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Odeslat";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(339, 14);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Zavřít";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 95);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(454, 472);
            this.pnlMain.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.panel2.BackgroundImageEnabled = false;
            this.panel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.panel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.Controls.Add(this.pbProcessing);
            this.panel2.Controls.Add(this.lblStatus);
            this.panel2.Controls.Add(this.warningPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.DoubleBufferedEnabled = true;
            this.panel2.DrawBottomLine = false;
            this.panel2.DrawGradient = true;
            this.panel2.DrawLeftLine = false;
            this.panel2.DrawRightLine = false;
            this.panel2.DrawTopLine = false;
            this.panel2.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel2.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel2.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel2.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.panel2.GradientAngle = 90F;
            this.panel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.panel2.Image = null;
            this.panel2.ImageXPos = 4;
            this.panel2.ImageYPos = 3;
            this.panel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panel2.Location = new System.Drawing.Point(0, 58);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(454, 37);
            this.panel2.TabIndex = 0;
            this.panel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.panel2.ThemesEnabled = false;
            this.panel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // warningPanel1
            // 
            this.warningPanel1.ArrowsLayout = default(Quaretix.InShop.Designer.GUI.Components.ArrowsLayout);
            this.warningPanel1.AutoChange = false;
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.LightYellow;
            this.warningPanel1.BackgroundColorStart = System.Drawing.Color.White;
            this.warningPanel1.CanClose = true;
            this.warningPanel1.CloseLastEnabled = true;
            this.warningPanel1.CounterVisible = false;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.H1Color = System.Drawing.Color.Black;
            this.warningPanel1.H1Size = 14F;
            this.warningPanel1.IconSize = default(Quaretix.InShop.Designer.GUI.Components.IconSize);
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Owner = this.panel2;
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.Period = 300;
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(454, 37);
            this.warningPanel1.SoundForAnnouncementEnabled = false;
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundForOfferEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = default(Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle);
            this.warningPanel1.TabIndex = 1;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.TopMargin = 7;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTop.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
            this.pnlTop.BackgroundImageEnabled = false;
            this.pnlTop.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlTop.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlTop.Controls.Add(this.pictureBox1);
            this.pnlTop.Controls.Add(this.lblDomain);
            this.pnlTop.Controls.Add(this.lblSettingDomain);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.DoubleBufferedEnabled = true;
            this.pnlTop.DrawBottomLine = false;
            this.pnlTop.DrawGradient = false;
            this.pnlTop.DrawLeftLine = false;
            this.pnlTop.DrawRightLine = false;
            this.pnlTop.DrawTopLine = false;
            this.pnlTop.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.pnlTop.ForeColor = System.Drawing.Color.White;
            this.pnlTop.FrameBottomColor = System.Drawing.Color.Silver;
            this.pnlTop.FrameLeftColor = System.Drawing.Color.Gray;
            this.pnlTop.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlTop.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlTop.GradientAngle = 90F;
            this.pnlTop.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlTop.Image = null;
            this.pnlTop.ImageXPos = 4;
            this.pnlTop.ImageYPos = 3;
            this.pnlTop.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(454, 58);
            this.pnlTop.TabIndex = 0;
            this.pnlTop.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlTop.ThemesEnabled = false;
            this.pnlTop.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDomain.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblDomain.Location = new System.Drawing.Point(65, 37);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(68, 18);
            this.lblDomain.TabIndex = 80;
            this.lblDomain.Text = "Doména";
            // 
            // lblSettingDomain
            // 
            this.lblSettingDomain.AutoSize = true;
            this.lblSettingDomain.BackColor = System.Drawing.Color.Transparent;
            this.lblSettingDomain.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSettingDomain.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblSettingDomain.Location = new System.Drawing.Point(64, 13);
            this.lblSettingDomain.Name = "lblSettingDomain";
            this.lblSettingDomain.Size = new System.Drawing.Size(190, 19);
            this.lblSettingDomain.TabIndex = 79;
            this.lblSettingDomain.Text = "Přesměrování domény";
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(46, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 81;
            this.pictureBox1.TabStop = false;
            // 
            // pbProcessing
            // 
            this.pbProcessing.Image = global::Quaretix.InShop.Designer.Modules.LayoutModule.Profile.Properties.Resources.processing;
            this.pbProcessing.Location = new System.Drawing.Point(15, 11);
            this.pbProcessing.Name = "pbProcessing";
            this.pbProcessing.Size = new System.Drawing.Size(16, 16);
            this.pbProcessing.TabIndex = 10;
            this.pbProcessing.TabStop = false;
            this.pbProcessing.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(35, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(174, 13);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "Nastavení je odesíláno na server...";
            this.lblStatus.Visible = false;
            // 
            // AliasRedirectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 620);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AliasRedirectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Přesměrování na doméně";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbProcessing)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
