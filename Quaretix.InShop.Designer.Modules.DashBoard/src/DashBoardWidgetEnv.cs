/*
 * Frames one dashboard widget: a caption bar with title, icons and an optional right button, above
 * a holder panel that receives the widget's own control. The host calls LoadWidget first; it
 * stores the widget, builds the caption from the widget's properties and docks WidgetInstance into
 * the holder. The control's Load event then calls Widget.LoadData, guarded by the loaded flag.
 * Clicks on the title and on the right button go back to the widget through TitleClicked and
 * RightIconClicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public class DashBoardWidgetEnv : UserControl
    {
        public DashBoardWidgetEnv()
        {
            InitializeComponent();
        }

        private AVGradientPanel pHolder;
        private AVGradientPanel pTitle;
        private PictureBox hlpName;
        private bool loaded = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Assigned only in LoadWidget; title_clicked is subscribed there after this assignment, so
        /// that handler always finds it set.
        /// </summary>
        public IDashBoardWidget Widget { get; private set; }

        /// <summary>
        /// Before LoadWidget runs, Widget is null and the title counts as shown. Returns 0 when the
        /// widget disables its caption bar.
        /// </summary>
        public int HeaderHeight
        {
            get
            {
                bool showTitle = true;
                if (Widget != null) showTitle = Widget.CaptionBarEnabled;
                // At the designer size this is 43 px, the pTitle height.
                if (showTitle) return pTitle.Height;
                return 0;
            }
        }
        private System.Windows.Forms.PictureBox pbMainIcon;
        public ToolTip ToolTip { get; set; }
        private AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.Label lblTitle;
        private PictureBox pbMainIcon2;
        private PKHoverButton pbRightIcon;
        /// <summary>
        /// The getter is true only if the button is both visible and enabled. The setter changes
        /// Enabled alone and cannot show a hidden button.
        /// </summary>
        public bool RightIconEnabled
        {
            get
            {
                return pbRightIcon.Visible && pbRightIcon.Enabled;
            }
            set
            {
                pbRightIcon.Enabled = value;
            }
        }

        /// <summary>
        /// Must run before the Load event, because DashBoardWidgetEnv_Load calls Widget.LoadData.
        /// </summary>
        public void LoadWidget(IDashBoardWidget widget)
        {
            this.Widget = widget;
            if (widget.CaptionBarEnabled)
            {
                
                // The language key is the widget name plus ".Title"; for a widget named "Sales"
                // the lookup is "Sales.Title", and a null or empty result falls back to "Sales".
                string name = InstanceInfo.Infrastructure.LanguageManager.GetString(widget.Name + ".Title");
                if (string.IsNullOrEmpty(name)) name = widget.Name;
                lblTitle.Text = name;
                pTitle.Visible = true;
                // The handler is added on every LoadWidget call and never removed, so loading a
                // second widget into the same env stacks subscriptions.
                lblTitle.Click += title_clicked;
                if (widget.MainIcon != null)
                {
                    // Both boxes draw the same 43 px image. pbMainIcon2 sits at y -16 inside the
                    // strip, which starts at y 15, so it lands at y -1 in pTitle. That is exactly
                    // over pbMainIcon, so the icon reads as one picture across the strip's top
                    // edge.
                    pbMainIcon.Image = widget.MainIcon;
                    pbMainIcon2.Image = widget.MainIcon;
                    pbMainIcon.Visible = true;
                    pbMainIcon2.Visible = true;
                }
                else
                {
                    pbMainIcon.Visible = false;
                    pbMainIcon2.Visible = false;
                    // With no icon, the title moves from x 51 (just past the 43 px icon at x 6) to
                    // x 5.
                    lblTitle.Left = 5;
                }
                if (widget is IDashBoardWidgetEx)
                {
                    IDashBoardWidgetEx widgetEx = (widget as IDashBoardWidgetEx);
                    pbRightIcon.Image = widgetEx.RightIcon;
                    pbRightIcon.Enabled = widgetEx.RightIconEnabled;
                    // ToolTip must be assigned before LoadWidget for the button to get its tip;
                    // set later, it has no effect here.
                    if (ToolTip != null)
                    {
                        ToolTip.SetToolTip(pbRightIcon, widgetEx.RightIconToolTip);
                    }
                    // The button is shown only when the widget supplies an image, whatever
                    // RightIconEnabled says.
                    pbRightIcon.Visible = pbRightIcon.Image != null;
                    // Sits 2 px left of the help icon when that icon is visible, otherwise flush
                    // right. Example: title width 286 and button width 24 give x 262.
                    if (hlpName.Visible)
                    {
                        pbRightIcon.Left = hlpName.Left - pbRightIcon.Width - 2;
                    }
                    else
                        pbRightIcon.Left = pTitle.Width - pbRightIcon.Width;
                }
                else
                    pbRightIcon.Visible = false;
            }
            else
            {
                pTitle.Visible = false;
                // Without the title bar, the holder fills the env instead of starting at y 41
                // below it.
                pHolder.Dock = DockStyle.Fill;
            }
            // The holder contains at most one widget control (none for a widget without an
            // instance); earlier content is removed first.
            pHolder.Controls.Clear();
            // A widget without an instance leaves the holder empty but still gets its caption and
            // LoadData call.
            if (widget.WidgetInstance != null)
            {
                pHolder.Controls.Add(widget.WidgetInstance);
                // Filling the holder lets pHolder's AutoScroll and its four-side anchor size the
                // widget with the env.
                widget.WidgetInstance.Dock = DockStyle.Fill;
            }
        }

        private void pbRightIcon_Click(object sender, EventArgs e)
        {
            // With no widget loaded, or one that is not IDashBoardWidgetEx, the click does
            // nothing.
            if (Widget != null && Widget is IDashBoardWidgetEx)
            {
                IDashBoardWidgetEx widgetEx = (Widget as IDashBoardWidgetEx);
                widgetEx.RightIconClicked();
            }
        }

      
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
        }

        private void title_clicked(object sender, EventArgs args)
        {
            Widget.TitleClicked();
        }

        /// <summary>
        /// The loaded flag limits LoadData to a single call per env.
        /// </summary>
        private void DashBoardWidgetEnv_Load(object sender, EventArgs e)
        {
            if (!loaded)
            {
                // LoadData runs before the flag is set, so if it throws, loaded stays false and a
                // later Load event calls it again.
                Widget.LoadData();
                loaded = true;
            }
        }

        /// <summary>
        /// Underlining on hover matches the hand cursor and marks the title as clickable;
        /// MouseLeave restores the regular style.
        /// </summary>
        private void label1_MouseHover(object sender, EventArgs e)
        {
            lblTitle.Font = new System.Drawing.Font(lblTitle.Font, System.Drawing.FontStyle.Underline);
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            lblTitle.Font = new System.Drawing.Font(lblTitle.Font, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Enter underlines at once and Hover underlines again after the hover delay; each call
        /// builds a new Font from the current one.
        /// </summary>
        private void label1_MouseEnter(object sender, EventArgs e)
        {
            lblTitle.Font = new System.Drawing.Font(lblTitle.Font, System.Drawing.FontStyle.Underline);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout at design size: pTitle docks to the top at 43 px, holding a 26 px strip at y 15
        /// that ends at y 41. pHolder starts at y 41 with height 377, matching 418 − 41. The
        /// transparent 15 px band above the strip lets the main icon rise over it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashBoardWidgetEnv));
            this.pTitle = new AVGradientPanel();
            this.avGradientPanel1 = new AVGradientPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pHolder = new AVGradientPanel();
            this.pbRightIcon = new PKHoverButton();
            this.hlpName = new System.Windows.Forms.PictureBox();
            this.pbMainIcon2 = new System.Windows.Forms.PictureBox();
            this.pbMainIcon = new System.Windows.Forms.PictureBox();
            this.pTitle.SuspendLayout();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMainIcon2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMainIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pTitle
            // 
            this.pTitle.BackColor = System.Drawing.Color.Transparent;
            this.pTitle.BackgroundImageAlign = default(ImageAlign);
            this.pTitle.BackgroundImageEnabled = false;
            this.pTitle.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.pTitle.ColorGradientStart = System.Drawing.Color.Transparent;
            this.pTitle.Controls.Add(this.avGradientPanel1);
            this.pTitle.Controls.Add(this.pbMainIcon);
            this.pTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTitle.DoubleBufferedEnabled = true;
            this.pTitle.DrawBottomLine = false;
            this.pTitle.DrawGradient = false;
            this.pTitle.DrawLeftLine = false;
            this.pTitle.DrawRightLine = false;
            this.pTitle.DrawTopLine = false;
            this.pTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pTitle.FrameBottomColor = System.Drawing.SystemColors.ControlDark;
            this.pTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.pTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.pTitle.GradientAngle = 0F;
            this.pTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pTitle.Image = null;
            this.pTitle.ImageXPos = 4;
            this.pTitle.ImageYPos = 3;
            this.pTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pTitle.Location = new System.Drawing.Point(0, 0);
            this.pTitle.Margin = new System.Windows.Forms.Padding(1);
            this.pTitle.Name = "pTitle";
            this.pTitle.Size = new System.Drawing.Size(286, 43);
            this.pTitle.TabIndex = 17;
            this.pTitle.Text = " ";
            this.pTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.pTitle.ThemesEnabled = false;
            this.pTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avGradientPanel1.BackColor = System.Drawing.Color.Transparent;
            this.avGradientPanel1.BackgroundImageAlign = default(ImageAlign);
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.Color.White;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.Color.LightSteelBlue;
            this.avGradientPanel1.Controls.Add(this.pbRightIcon);
            this.avGradientPanel1.Controls.Add(this.hlpName);
            this.avGradientPanel1.Controls.Add(this.pbMainIcon2);
            this.avGradientPanel1.Controls.Add(this.lblTitle);
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = false;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = true;
            this.avGradientPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.LightSteelBlue;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.LightSteelBlue;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.LightSteelBlue;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.LightSteelBlue;
            this.avGradientPanel1.GradientAngle = 0F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 15);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Size = new System.Drawing.Size(286, 26);
            this.avGradientPanel1.TabIndex = 18;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = false;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblTitle.Location = new System.Drawing.Point(51, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(57, 22);
            this.lblTitle.TabIndex = 15;
            this.lblTitle.Text = "Název";
            this.lblTitle.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            this.lblTitle.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            this.lblTitle.MouseHover += new System.EventHandler(this.label1_MouseHover);
            // 
            // pHolder
            // 
            this.pHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pHolder.AutoScroll = true;
            this.pHolder.BackgroundImageAlign = default(ImageAlign);
            this.pHolder.BackgroundImageEnabled = false;
            this.pHolder.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pHolder.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pHolder.DoubleBufferedEnabled = true;
            this.pHolder.DrawBottomLine = true;
            this.pHolder.DrawGradient = true;
            this.pHolder.DrawLeftLine = true;
            this.pHolder.DrawRightLine = true;
            this.pHolder.DrawTopLine = true;
            this.pHolder.FrameBottomColor = System.Drawing.Color.Gray;
            this.pHolder.FrameLeftColor = System.Drawing.Color.Gray;
            this.pHolder.FrameRightColor = System.Drawing.Color.Gray;
            this.pHolder.FrameTopColor = System.Drawing.Color.Gray;
            this.pHolder.GradientAngle = 90F;
            this.pHolder.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pHolder.Image = null;
            this.pHolder.ImageXPos = 4;
            this.pHolder.ImageYPos = 3;
            this.pHolder.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pHolder.Location = new System.Drawing.Point(0, 41);
            this.pHolder.Name = "pHolder";
            this.pHolder.Size = new System.Drawing.Size(286, 377);
            this.pHolder.TabIndex = 1;
            this.pHolder.TextMargin = new System.Windows.Forms.Padding(0);
            this.pHolder.ThemesEnabled = true;
            this.pHolder.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbRightIcon
            // 
            this.pbRightIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbRightIcon.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pbRightIcon.FlatAppearance.BorderSize = 0;
            this.pbRightIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbRightIcon.Location = new System.Drawing.Point(242, 1);
            this.pbRightIcon.Name = "pbRightIcon";
            this.pbRightIcon.Size = new System.Drawing.Size(24, 24);
            this.pbRightIcon.TabIndex = 17;
            this.pbRightIcon.UseVisualStyleBackColor = true;
            this.pbRightIcon.Visible = false;
            this.pbRightIcon.Click += new System.EventHandler(this.pbRightIcon_Click);
            // 
            // hlpName
            // 
            this.hlpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpName.BackColor = System.Drawing.Color.Transparent;
            this.hlpName.Image = ((System.Drawing.Image)(resources.GetObject("hlpName.Image")));
            this.hlpName.Location = new System.Drawing.Point(268, 3);
            this.hlpName.Margin = new System.Windows.Forms.Padding(0);
            this.hlpName.Name = "hlpName";
            this.hlpName.Size = new System.Drawing.Size(14, 20);
            this.hlpName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpName.TabIndex = 13;
            this.hlpName.TabStop = false;
            this.hlpName.Visible = false;
            // 
            // pbMainIcon2
            // 
            this.pbMainIcon2.BackColor = System.Drawing.Color.Transparent;
            this.pbMainIcon2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbMainIcon2.Location = new System.Drawing.Point(6, -16);
            this.pbMainIcon2.Name = "pbMainIcon2";
            this.pbMainIcon2.Padding = new System.Windows.Forms.Padding(2);
            this.pbMainIcon2.Size = new System.Drawing.Size(43, 43);
            this.pbMainIcon2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMainIcon2.TabIndex = 16;
            this.pbMainIcon2.TabStop = false;
            this.pbMainIcon2.Visible = false;
            // 
            // pbMainIcon
            // 
            this.pbMainIcon.BackColor = System.Drawing.Color.Transparent;
            this.pbMainIcon.Location = new System.Drawing.Point(6, -1);
            this.pbMainIcon.Name = "pbMainIcon";
            this.pbMainIcon.Padding = new System.Windows.Forms.Padding(2);
            this.pbMainIcon.Size = new System.Drawing.Size(43, 43);
            this.pbMainIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMainIcon.TabIndex = 15;
            this.pbMainIcon.TabStop = false;
            this.pbMainIcon.Visible = false;
            // 
            // DashBoardWidgetEnv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pTitle);
            this.Controls.Add(this.pHolder);
            this.Name = "DashBoardWidgetEnv";
            this.Size = new System.Drawing.Size(286, 418);
            this.Load += new System.EventHandler(this.DashBoardWidgetEnv_Load);
            this.pTitle.ResumeLayout(false);
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMainIcon2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMainIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
