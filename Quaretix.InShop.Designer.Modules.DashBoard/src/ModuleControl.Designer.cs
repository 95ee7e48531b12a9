namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    partial class ModuleControl
    {
        private System.Windows.Forms.Panel topContainer;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel mainContainer;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel bottomContainer;        
        private System.Windows.Forms.Splitter bottomSplitter;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;        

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
			this.topContainer = new System.Windows.Forms.Panel();
			this.bottomSplitter = new System.Windows.Forms.Splitter();			
			this.mainContainer = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();			
			this.bottomContainer = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
			this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
			this.SuspendLayout();
			// 
			// topContainer
			// 
			this.topContainer.Dock = System.Windows.Forms.DockStyle.Top;
			this.topContainer.Location = new System.Drawing.Point(0, 0);
			this.topContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.topContainer.MinimumSize = new System.Drawing.Size(0, 15);
			this.topContainer.Name = "topContainer";
			this.topContainer.Size = new System.Drawing.Size(1354, 102);
			this.topContainer.TabIndex = 0;
			// 
			// bottomSplitter
			// 
			this.bottomSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSplitter.Location = new System.Drawing.Point(0, 680);
			this.bottomSplitter.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.bottomSplitter.Name = "bottomSplitter";
			this.bottomSplitter.Size = new System.Drawing.Size(1354, 5);
			this.bottomSplitter.TabIndex = 0;
			this.bottomSplitter.TabStop = false;
			// 
			// mainContainer
			// 
			this.mainContainer.AutoScroll = true;
			this.mainContainer.AutoSize = true;
			this.mainContainer.BackColor = System.Drawing.Color.Transparent;
			this.mainContainer.BackgroundImage = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.ManagerIconBackground;
			this.mainContainer.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.BottomRight;
			this.mainContainer.BackgroundImageEnabled = true;
			this.mainContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.mainContainer.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.mainContainer.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.mainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainContainer.DoubleBufferedEnabled = true;
			this.mainContainer.DrawBottomLine = true;
			this.mainContainer.DrawGradient = true;
			this.mainContainer.DrawLeftLine = true;
			this.mainContainer.DrawRightLine = true;
			this.mainContainer.DrawTopLine = true;
			this.mainContainer.FrameBottomColor = System.Drawing.Color.Gray;
			this.mainContainer.FrameLeftColor = System.Drawing.Color.Gray;
			this.mainContainer.FrameRightColor = System.Drawing.Color.Gray;
			this.mainContainer.FrameTopColor = System.Drawing.Color.Gray;
			this.mainContainer.GradientAngle = 90F;
			this.mainContainer.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.mainContainer.Image = null;
			this.mainContainer.ImageXPos = 4;
			this.mainContainer.ImageYPos = 3;
			this.mainContainer.InnerMargin = new System.Windows.Forms.Padding(0);
			this.mainContainer.Location = new System.Drawing.Point(0, 156);
			this.mainContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.mainContainer.Name = "mainContainer";
			this.mainContainer.Resizable = false;
			this.mainContainer.Size = new System.Drawing.Size(1354, 524);
			this.mainContainer.TabIndex = 0;
			this.mainContainer.Text = " ";
			this.mainContainer.TextMargin = new System.Windows.Forms.Padding(0);
			this.mainContainer.ThemesEnabled = false;
			this.mainContainer.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// bottomContainer
			// 
			this.bottomContainer.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
			this.bottomContainer.BackgroundImageEnabled = false;
			this.bottomContainer.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.bottomContainer.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.bottomContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomContainer.DoubleBufferedEnabled = true;
			this.bottomContainer.DrawBottomLine = true;
			this.bottomContainer.DrawGradient = true;
			this.bottomContainer.DrawLeftLine = true;
			this.bottomContainer.DrawRightLine = true;
			this.bottomContainer.DrawTopLine = true;
			this.bottomContainer.FrameBottomColor = System.Drawing.Color.Gray;
			this.bottomContainer.FrameLeftColor = System.Drawing.Color.Gray;
			this.bottomContainer.FrameRightColor = System.Drawing.Color.Gray;
			this.bottomContainer.FrameTopColor = System.Drawing.Color.Gray;
			this.bottomContainer.GradientAngle = 90F;
			this.bottomContainer.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.bottomContainer.Image = null;
			this.bottomContainer.ImageXPos = 4;
			this.bottomContainer.ImageYPos = 3;
			this.bottomContainer.InnerMargin = new System.Windows.Forms.Padding(0);
			this.bottomContainer.Location = new System.Drawing.Point(0, 685);
			this.bottomContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.bottomContainer.Name = "bottomContainer";
			this.bottomContainer.Resizable = false;
			this.bottomContainer.Size = new System.Drawing.Size(1354, 220);
			this.bottomContainer.TabIndex = 1;
			this.bottomContainer.Text = " ";
			this.bottomContainer.TextMargin = new System.Windows.Forms.Padding(0);
			this.bottomContainer.ThemesEnabled = true;
			this.bottomContainer.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// mkToolTip1
			// 
			this.mkToolTip1.AdjustSize = false;
			this.mkToolTip1.AutoPopDelay = 10000;
			this.mkToolTip1.Image = null;
			this.mkToolTip1.InitialDelay = 500;
			this.mkToolTip1.OwnerDraw = true;
			this.mkToolTip1.ReshowDelay = 100;
			this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
			this.mkToolTip1.TitleFontSize = 0F;
			// 
			// warningPanel1
			// 
			this.warningPanel1.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Standard;
			this.warningPanel1.AutoChange = false;
			this.warningPanel1.AutoHide = true;
			this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
			this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
			this.warningPanel1.CanClose = false;
			this.warningPanel1.CloseLastEnabled = true;
			this.warningPanel1.CounterVisible = true;
			this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
			this.warningPanel1.H1Color = System.Drawing.Color.Black;
			this.warningPanel1.H1Size = 14F;
			this.warningPanel1.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.Small;
			this.warningPanel1.Location = new System.Drawing.Point(0, 102);
			this.warningPanel1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
			this.warningPanel1.Name = "warningPanel1";
			this.warningPanel1.Owner = this;
			this.warningPanel1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.warningPanel1.Period = 300;
			this.warningPanel1.SelectedIndex = -1;
			this.warningPanel1.Size = new System.Drawing.Size(1354, 54);
			this.warningPanel1.SoundForAnnouncementEnabled = false;
			this.warningPanel1.SoundForInfoEnabled = false;
			this.warningPanel1.SoundForLightWarningEnabled = false;
			this.warningPanel1.SoundForOfferEnabled = false;
			this.warningPanel1.SoundsEnabled = false;
			this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Standard;
			this.warningPanel1.TabIndex = 0;
			this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
			this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
			this.warningPanel1.TopMargin = 7;
			this.warningPanel1.OnActionButtonClick += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs>(this.warningPanel1_OnActionButtonClick);
			// 
			// ModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainContainer);
			this.Controls.Add(this.warningPanel1);
			this.Controls.Add(this.topContainer);
			this.Controls.Add(this.bottomSplitter);			
			this.Controls.Add(this.bottomContainer);
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "ModuleControl";
			this.Size = new System.Drawing.Size(1354, 905);
			this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion        
    }
}
