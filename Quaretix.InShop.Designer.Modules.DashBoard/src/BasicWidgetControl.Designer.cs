namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    partial class BasicWidgetControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlError = new System.Windows.Forms.Panel();
            this.lblErrorDetail = new System.Windows.Forms.Label();
            this.lblMainError = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.mainPanel = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbLoading = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlError
            // 
            this.pnlError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlError.Controls.Add(this.lblErrorDetail);
            this.pnlError.Controls.Add(this.lblMainError);
            this.pnlError.Controls.Add(this.pictureBox2);
            this.pnlError.Location = new System.Drawing.Point(4, 94);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(285, 83);
            this.pnlError.TabIndex = 11;
            this.pnlError.Visible = false;
            // 
            // lblErrorDetail
            // 
            this.lblErrorDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblErrorDetail.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorDetail.Location = new System.Drawing.Point(50, 34);
            this.lblErrorDetail.Name = "lblErrorDetail";
            this.lblErrorDetail.Size = new System.Drawing.Size(232, 45);
            this.lblErrorDetail.TabIndex = 2;
            this.lblErrorDetail.Text = "Detail chyby";
            // 
            // lblMainError
            // 
            this.lblMainError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMainError.BackColor = System.Drawing.Color.Transparent;
            this.lblMainError.ForeColor = System.Drawing.Color.Coral;
            this.lblMainError.Location = new System.Drawing.Point(51, 9);
            this.lblMainError.Name = "lblMainError";
            this.lblMainError.Size = new System.Drawing.Size(231, 29);
            this.lblMainError.TabIndex = 1;
            this.lblMainError.Text = "Chyba při komunikaci se serverem abcd efgh";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Warning_48x48;
            this.pictureBox2.Location = new System.Drawing.Point(3, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(44, 44);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // mainPanel
            // 
            this.mainPanel.BackgroundImageEnabled = false;
            this.mainPanel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.mainPanel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.DoubleBufferedEnabled = true;
            this.mainPanel.DrawBottomLine = true;
            this.mainPanel.DrawGradient = true;
            this.mainPanel.DrawLeftLine = true;
            this.mainPanel.DrawRightLine = true;
            this.mainPanel.DrawTopLine = false;
            this.mainPanel.FrameBottomColor = System.Drawing.SystemColors.ControlDark;
            this.mainPanel.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.mainPanel.FrameRightColor = System.Drawing.SystemColors.ControlDark;
            this.mainPanel.FrameTopColor = System.Drawing.Color.Gray;
            this.mainPanel.GradientAngle = 90F;
            this.mainPanel.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.mainPanel.Image = null;
            this.mainPanel.ImageXPos = 4;
            this.mainPanel.ImageYPos = 3;
            this.mainPanel.InnerMargin = new System.Windows.Forms.Padding(0);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(289, 74);
            this.mainPanel.TabIndex = 12;
            this.mainPanel.TextMargin = new System.Windows.Forms.Padding(0);
            this.mainPanel.ThemesEnabled = true;
            this.mainPanel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbLoading
            // 
            this.pbLoading.BackColor = System.Drawing.Color.Transparent;
            this.pbLoading.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.progress_circle_anim;
            this.pbLoading.Location = new System.Drawing.Point(85, 24);
            this.pbLoading.Name = "pbLoading";
            this.pbLoading.Size = new System.Drawing.Size(32, 34);
            this.pbLoading.TabIndex = 10;
            this.pbLoading.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 60000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // BasicWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlError);
            this.Controls.Add(this.pbLoading);
            this.Controls.Add(this.mainPanel);
            this.Name = "BasicWidgetControl";
            this.Size = new System.Drawing.Size(289, 74);
            this.pnlError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblErrorDetail;
        private System.Windows.Forms.Label lblMainError;
        private System.Windows.Forms.PictureBox pictureBox2;
        protected Quaretix.InShop.Designer.GUI.Components.AVGradientPanel mainPanel;
        protected System.Windows.Forms.PictureBox pbLoading;
        protected System.Windows.Forms.Panel pnlError;
        private System.Windows.Forms.Timer timer1;
    }
}
