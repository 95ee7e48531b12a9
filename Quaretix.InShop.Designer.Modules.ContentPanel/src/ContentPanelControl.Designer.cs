using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules
{
    public class ContentPanelControl : System.Windows.Forms.UserControl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPanelControl));
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ltvResult = new System.Windows.Forms.ListView();
            this.tvModules = new ContentPanelControl.MyTreeView();
            this.avThinPanelFavorite = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.ltvFavorite = new System.Windows.Forms.ListView();
            this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnHistoryForward = new System.Windows.Forms.Button();
            this.btnHistoryBack = new System.Windows.Forms.Button();
            this.btnGoHome = new System.Windows.Forms.Button();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.toolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.avThinPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbSearch).BeginInit();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "item.png");
            this.ilImages.Images.SetKeyName(1, "kostka.png");
            this.ilImages.Images.SetKeyName(2, "asterisk_red.png");
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 1000;
            this.toolTip2.AutoPopDelay = 10000;
            this.toolTip2.InitialDelay = 1000;
            this.toolTip2.ReshowDelay = 1000;
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.AllowDrop = true;
            this.avGradientPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.splitContainer1);
            this.avGradientPanel1.Controls.Add(this.avThinPanel1);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = true;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(301, 545);
            this.avGradientPanel1.TabIndex = 0;
            this.avGradientPanel1.Text = "avGradientPanel1";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Leave += new System.EventHandler(this.avGradientPanel1_Leave);
            // 
            // splitContainer1
            // 
            this.splitContainer1.AllowDrop = true;
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(1, 43);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AllowDrop = true;
            this.splitContainer1.Panel1.Controls.Add(this.ltvResult);
            this.splitContainer1.Panel1.Controls.Add(this.tvModules);
            this.splitContainer1.Panel1MinSize = 250;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AllowDrop = true;
            this.splitContainer1.Panel2.Controls.Add(this.avThinPanelFavorite);
            this.splitContainer1.Panel2.Controls.Add(this.ltvFavorite);
            this.splitContainer1.Panel2MinSize = 50;
            this.splitContainer1.Size = new System.Drawing.Size(299, 499);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 4;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // ltvResult
            // 
            this.ltvResult.AllowDrop = true;
            this.ltvResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ltvResult.HideSelection = false;
            this.ltvResult.Location = new System.Drawing.Point(0, 0);
            this.ltvResult.MinimumSize = new System.Drawing.Size(0, 200);
            this.ltvResult.MultiSelect = false;
            this.ltvResult.Name = "ltvResult";
            this.ltvResult.Size = new System.Drawing.Size(299, 250);
            this.ltvResult.SmallImageList = this.ilImages;
            this.ltvResult.TabIndex = 3;
            this.ltvResult.UseCompatibleStateImageBehavior = false;
            this.ltvResult.View = System.Windows.Forms.View.List;
            this.ltvResult.Visible = false;
            this.ltvResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ltvResult_KeyDown);
            this.ltvResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseDoubleClick);
            this.ltvResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseMove);
            // 
            // tvModules
            // 
            this.tvModules.AllowDrop = true;
            this.tvModules.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvModules.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvModules.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tvModules.HotTrackColor = System.Drawing.SystemColors.ButtonFace;
            this.tvModules.HotTracking = true;
            this.tvModules.ImageIndex = 0;
            this.tvModules.ImageList = this.ilImages;
            this.tvModules.ItemHeight = 24;
            this.tvModules.Location = new System.Drawing.Point(0, 0);
            this.tvModules.Name = "tvModules";
            this.tvModules.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.tvModules.SelectedImageIndex = 0;
            this.tvModules.ShowLines = false;
            this.tvModules.Size = new System.Drawing.Size(299, 250);
            this.tvModules.TabIndex = 0;
            this.tvModules.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvModules_ItemDrag);
            this.tvModules.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvModules_AfterSelect);
            this.tvModules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvModules_KeyDown);
            this.tvModules.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tvModules_KeyPress);
            this.tvModules.MouseHover += new System.EventHandler(this.tvModules_MouseHover);
            this.tvModules.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvModules_MouseMove);
            // 
            // avThinPanelFavorite
            // 
            this.avThinPanelFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanelFavorite.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.avThinPanelFavorite.BackgroundImageEnabled = false;
            this.avThinPanelFavorite.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelFavorite.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelFavorite.DoubleBufferedEnabled = true;
            this.avThinPanelFavorite.DrawBottomLine = true;
            this.avThinPanelFavorite.DrawGradient = true;
            this.avThinPanelFavorite.DrawLeftLine = false;
            this.avThinPanelFavorite.DrawRightLine = false;
            this.avThinPanelFavorite.DrawTopLine = true;
            this.avThinPanelFavorite.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanelFavorite.GradientAngle = 90F;
            this.avThinPanelFavorite.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelFavorite.Image = null;
            this.avThinPanelFavorite.ImageXPos = 4;
            this.avThinPanelFavorite.ImageYPos = 3;
            this.avThinPanelFavorite.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelFavorite.Location = new System.Drawing.Point(0, 0);
            this.avThinPanelFavorite.Name = "avThinPanelFavorite";
            this.avThinPanelFavorite.Resizable = false;
            this.avThinPanelFavorite.Size = new System.Drawing.Size(299, 25);
            this.avThinPanelFavorite.TabIndex = 2;
            this.avThinPanelFavorite.Text = " Favorite";
            this.avThinPanelFavorite.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanelFavorite.ThemesEnabled = true;
            this.avThinPanelFavorite.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ltvFavorite
            // 
            this.ltvFavorite.AllowColumnReorder = true;
            this.ltvFavorite.AllowDrop = true;
            this.ltvFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ltvFavorite.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltvFavorite.HideSelection = false;
            this.ltvFavorite.Location = new System.Drawing.Point(2, 33);
            this.ltvFavorite.Name = "ltvFavorite";
            this.ltvFavorite.Size = new System.Drawing.Size(294, 209);
            this.ltvFavorite.SmallImageList = this.ilImages;
            this.ltvFavorite.TabIndex = 0;
            this.ltvFavorite.UseCompatibleStateImageBehavior = false;
            this.ltvFavorite.View = System.Windows.Forms.View.List;
            this.ltvFavorite.DragDrop += new System.Windows.Forms.DragEventHandler(this.ltvFavorite_DragDrop);
            this.ltvFavorite.DragEnter += new System.Windows.Forms.DragEventHandler(this.ltvFavorite_DragEnter);
            this.ltvFavorite.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvFavorite_MouseDoubleClick);
            this.ltvFavorite.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseMove);
            // 
            // avThinPanel1
            // 
            this.avThinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.Left;
            this.avThinPanel1.BackgroundImageEnabled = false;
            this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel1.Controls.Add(this.btnHistoryForward);
            this.avThinPanel1.Controls.Add(this.btnHistoryBack);
            this.avThinPanel1.Controls.Add(this.btnGoHome);
            this.avThinPanel1.Controls.Add(this.btnClearSearch);
            this.avThinPanel1.Controls.Add(this.pbSearch);
            this.avThinPanel1.Controls.Add(this.txbSearch);
            this.avThinPanel1.DoubleBufferedEnabled = true;
            this.avThinPanel1.DrawBottomLine = true;
            this.avThinPanel1.DrawGradient = true;
            this.avThinPanel1.DrawLeftLine = false;
            this.avThinPanel1.DrawRightLine = false;
            this.avThinPanel1.DrawTopLine = true;
            this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanel1.GradientAngle = 90F;
            this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel1.Image = null;
            this.avThinPanel1.ImageXPos = 4;
            this.avThinPanel1.ImageYPos = 3;
            this.avThinPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel1.Location = new System.Drawing.Point(1, 0);
            this.avThinPanel1.Name = "avThinPanel1";
            this.avThinPanel1.Resizable = false;
            this.avThinPanel1.Size = new System.Drawing.Size(299, 37);
            this.avThinPanel1.TabIndex = 1;
            this.avThinPanel1.Text = " ";
            this.avThinPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avThinPanel1.ThemesEnabled = true;
            this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnHistoryForward
            // 
            this.btnHistoryForward.BackColor = System.Drawing.Color.Transparent;
            this.btnHistoryForward.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnHistoryForward.FlatAppearance.BorderSize = 0;
            this.btnHistoryForward.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnHistoryForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryForward.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.arrow_right;
            this.btnHistoryForward.Location = new System.Drawing.Point(49, 6);
            this.btnHistoryForward.Name = "btnHistoryForward";
            this.btnHistoryForward.Size = new System.Drawing.Size(25, 25);
            this.btnHistoryForward.TabIndex = 8;
            this.btnHistoryForward.UseVisualStyleBackColor = false;
            this.btnHistoryForward.Click += new System.EventHandler(this.btnHistoryForward_Click);
            // 
            // btnHistoryBack
            // 
            this.btnHistoryBack.BackColor = System.Drawing.Color.Transparent;
            this.btnHistoryBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnHistoryBack.FlatAppearance.BorderSize = 0;
            this.btnHistoryBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnHistoryBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryBack.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.arrow_left;
            this.btnHistoryBack.Location = new System.Drawing.Point(25, 6);
            this.btnHistoryBack.Name = "btnHistoryBack";
            this.btnHistoryBack.Size = new System.Drawing.Size(25, 25);
            this.btnHistoryBack.TabIndex = 7;
            this.btnHistoryBack.UseVisualStyleBackColor = false;
            this.btnHistoryBack.Click += new System.EventHandler(this.btnHistoryBack_Click);
            // 
            // btnGoHome
            // 
            this.btnGoHome.BackColor = System.Drawing.Color.Transparent;
            this.btnGoHome.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnGoHome.FlatAppearance.BorderSize = 0;
            this.btnGoHome.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.btnGoHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGoHome.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.home_16x16;
            this.btnGoHome.Location = new System.Drawing.Point(1, 6);
            this.btnGoHome.Name = "btnGoHome";
            this.btnGoHome.Size = new System.Drawing.Size(25, 25);
            this.btnGoHome.TabIndex = 6;
            this.btnGoHome.UseVisualStyleBackColor = false;
            this.btnGoHome.Click += new System.EventHandler(this.btnGoHome_Click);
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnClearSearch.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.close_red_8x8;
            this.btnClearSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClearSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnClearSearch.FlatAppearance.BorderSize = 0;
            this.btnClearSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
            this.btnClearSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearSearch.Location = new System.Drawing.Point(277, 11);
            this.btnClearSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(16, 16);
            this.btnClearSearch.TabIndex = 5;
            this.btnClearSearch.UseVisualStyleBackColor = false;
            this.btnClearSearch.Visible = false;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // pbSearch
            // 
            this.pbSearch.BackColor = System.Drawing.Color.Transparent;
            this.pbSearch.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.Search;
            this.pbSearch.Location = new System.Drawing.Point(78, 9);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(21, 20);
            this.pbSearch.TabIndex = 4;
            this.pbSearch.TabStop = false;
            // 
            // txbSearch
            // 
            this.txbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.txbSearch.Location = new System.Drawing.Point(101, 8);
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.Size = new System.Drawing.Size(195, 21);
            this.txbSearch.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txbSearch, "Hledat v agendách (Ctrl+F)");
            this.txbSearch.TextChanged += new System.EventHandler(this.txbSearch_TextChanged);
            this.txbSearch.Enter += new System.EventHandler(this.txbSearch_Enter);
            this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
            // 
            // toolTip1
            // 
            this.toolTip1.AdjustSize = true;
            this.toolTip1.AutomaticDelay = 1000;
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.Image = null;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ReshowDelay = 1000;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.TitleColor = System.Drawing.Color.Empty;
            this.toolTip1.TitleFontSize = 10F;
            // 
            // ContentPanelControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.avGradientPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ContentPanelControl";
            this.Size = new System.Drawing.Size(301, 545);
            this.Leave += new System.EventHandler(this.ContentPanelControl_Leave);
            this.Resize += new System.EventHandler(this.ContentPanelControl_Resize);
            this.avGradientPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.avThinPanel1.ResumeLayout(false);
            this.avThinPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbSearch).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ImageList ilImages;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanel1;
        private System.Windows.Forms.TextBox txbSearch;
        private System.Windows.Forms.ListView ltvResult;
        private System.Windows.Forms.PictureBox pbSearch;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView ltvFavorite;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avThinPanelFavorite;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip toolTip1;
        private System.Windows.Forms.Button btnClearSearch;
        private System.Windows.Forms.ToolTip toolTip2;
        private ContentPanelControl.MyTreeView tvModules;
        private System.Windows.Forms.Button btnGoHome;
        private System.Windows.Forms.Button btnHistoryBack;
        private System.Windows.Forms.Button btnHistoryForward;
        private Dictionary<int, System.Windows.Forms.ListViewItem> mapping = new Dictionary<int, System.Windows.Forms.ListViewItem>();
        private Dictionary<int, System.Windows.Forms.TreeNode> relace = new Dictionary<int, System.Windows.Forms.TreeNode>();
        private Dictionary<int, System.Windows.Forms.ListViewItem> favoriteAgends = new Dictionary<int, System.Windows.Forms.ListViewItem>();
        private int eventsLock = 0;
        private TreeItems _treeItems;
        private bool _onLoadExecuted = false;
        private bool _loadingSetting = false;
        private bool _historyLocked = false;
        private AgendHistory _history = null;
        private System.Windows.Forms.TreeNode _dashboardTreeNode;
        private bool _isDashboardVisible = false;
        private int _dashboardKey = 111151; 
        private Version _currentVersion;

        public static string SettingSection = string.Format("Modules.GUI.ContentPanelControl", Environment.MachineName, Environment.UserName); 
        public static string LastAgendaSelectedItemIDKey = string.Format("LastAgendaSelectedItemID.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string StartupAgendaItemIDKey = string.Format("StartupAgendaItemIDKey.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string FavoriteAgendsKey = string.Format("FavoriteAgends.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string SplitterDistanceKey = string.Format("SplitterDistance.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string SplitterRatioKey = string.Format("SplitterRatio.{0}.{1}", Environment.MachineName, Environment.UserName);

        public class TreeNodeOverlayImageEventArgs : EventArgs
        {
            public TreeNode Node;
            public Image OverlayImage;            
        }

        internal class MyTreeView : TreeView
        {
            public event EventHandler<TreeNodeOverlayImageEventArgs> NodeOverlayImageNeeded;

            private Color _hotTrackColor = SystemColors.HotTrack;
            private Color _selectedColor = SystemColors.Highlight;

            public MyTreeView()
            {
                DrawMode = TreeViewDrawMode.OwnerDrawText;
                HotTracking = true;
                HotTrackColor = SystemColors.ButtonFace;
            }

            public Color HotTrackColor
            {
                get
                {
                    return _hotTrackColor;
                }
                set
                {
                    _hotTrackColor = value;
                }
            }

            public Color SelectedColor
            {
                get
                {
                    return _selectedColor;
                }
                set
                {
                    _selectedColor = value;
                }
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.Style |= 0x80;
                    return cp;
                }
            }

            private Image getOverlayImage(TreeNode node)
            {
                if (NodeOverlayImageNeeded != null)
                {
                    TreeNodeOverlayImageEventArgs args = new TreeNodeOverlayImageEventArgs();
                    args.Node = node;
                    NodeOverlayImageNeeded(this, args);

                    return args.OverlayImage;
                }
                else
                    return null;
            }

            protected override void OnDrawNode(DrawTreeNodeEventArgs e)
            {
                base.OnDrawNode(e);

                Font nodeFont = GetTreeNodeFont(e.Node);
                Color foreColor = GetTreeNodeForeColor(e.Node, e.State);
                
                int nodeWidth = e.Bounds.Width;
                if (nodeFont.Bold)
                {
                    int chars = (e.Node.Text.Length - 5) / 5;
                    if(chars > 0)
                        nodeWidth = nodeWidth + 2 * chars;
                }

                Rectangle r = new Rectangle(e.Bounds.Location.X, e.Bounds.Location.Y, nodeWidth, e.Bounds.Height);

                Image im = null;
                if (e.Node.IsExpanded && e.Node.Nodes.Count>0)
                    im = Resources.zobacek_down;
                else if (e.Node.Nodes.Count > 0)
                    im = Resources.zobacek_right;

                if (im != null)
                {
                    Point rfxy = new Point(r.Location.X - 20 - 16 , r.Location.Y + 2);

                    Rectangle rf = new Rectangle(rfxy, new Size(16,16));
                    using (Brush b = new SolidBrush(BackColor))
                    {
                        e.Graphics.FillRectangle(b, rf);
                    }
                    e.Graphics.DrawImage(im, rfxy);
                }


                bool hasSelected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;
                bool hasHot = (e.State & TreeNodeStates.Hot) == TreeNodeStates.Hot;
                if (!hasSelected)
                {
                    Rectangle hr = new Rectangle(r.Location.X , r.Location.Y, nodeWidth, r.Height);
                    if (hasHot)
                    {                        
                        using (Brush hb = new SolidBrush(HotTrackColor))
                        {
                            e.Graphics.FillRectangle(hb, hr);
                        }
                    }
                    else
                    {
                        using (Brush hb = new SolidBrush(BackColor))
                        {
                            e.Graphics.FillRectangle(hb, hr);
                        }
                    }
                }

                if (hasSelected && nodeFont.Bold)
                {
                    if (Focused)
                    {
                        using (Brush b = new SolidBrush(SelectedColor))
                        {
                            e.Graphics.FillRectangle(b, r);
                        }
                    }
                    else
                    {                        
                        using (Brush b = new SolidBrush(BackColor))
                        {
                            e.Graphics.FillRectangle(b, r);
                        }
                    }
                }

                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, r, foreColor, TextFormatFlags.VerticalCenter);

                if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected &&
                    !Focused)
                {
                    Point point = new Point(e.Bounds.Location.X, e.Bounds.Location.Y -1);
                    Size size = new Size(nodeWidth, e.Bounds.Size.Height);
                    Rectangle rect = new Rectangle(point, size);
                    rect.Inflate(0, -1);
                    using (Pen p = new Pen(SelectedColor))
                    {
                        e.Graphics.DrawRectangle(p, rect);
                    }
                }
                               

                using (Image oi = getOverlayImage(e.Node))
                {
                    if (oi != null)
                    {
                        e.Graphics.DrawImage(oi, e.Node.Bounds.X - 24, e.Node.Bounds.Y - 2);
                    }
                }
            }

            private Font GetTreeNodeFont(TreeNode node)
            {
                Font font = node.NodeFont;
                if (font == null)
                {
                    font = this.Font;
                }

                return font;
            }

            private Color GetTreeNodeForeColor(TreeNode node, TreeNodeStates nodeState)
            {
                Color foreColor = Color.Empty;

                if (Focused &&
                    ((nodeState & TreeNodeStates.Selected) == TreeNodeStates.Selected))
                {
                    foreColor = Color.FromKnownColor(KnownColor.HighlightText);
                }
                else
                {
                    foreColor = node.ForeColor;
                    if (foreColor == Color.Empty)
                    {
                        foreColor = this.ForeColor;
                    }

                    if ((nodeState & TreeNodeStates.Hot) == TreeNodeStates.Hot)
                    {
                        double brightness = HotTrackColor.GetBrightness();
                        if (brightness < 0.5)
                            foreColor = Color.White;
                    }
                }

                return foreColor;
            }            

            protected override void OnNodeMouseHover(TreeNodeMouseHoverEventArgs e)
            {
                base.OnNodeMouseHover(e);
            }
        }


        public ContentPanelControl()
        {                        
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            tvModules.SelectedColor = ThemeColorManager.GetColorElementData(ColorElement.TreeViewSelectedControlText).FirstColor;
            Disposed += ContentPanelControl_Disposed;
            Load += ContentPanelControl_Load;
            ltvFavorite.ContextMenu = new ContextMenu();
            ltvFavorite.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3942), menuItemFavoriteUnpin_Click));
            ltvFavorite.ContextMenu.Popup += treeNodeContextMenu_Popup;
            MenuItem mi;
            mi = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click);
            mi.Name = "menuSetAsStartupAgend";
            ltvFavorite.ContextMenu.MenuItems.Add(mi);
            mi = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click);
            mi.Name = "menuRememberLastAgend";
            ltvFavorite.ContextMenu.MenuItems.Add(mi);            

            toolTip2.SetToolTip(btnClearSearch, getText(btnClearSearch, "ToolTip"));
            toolTip2.SetToolTip(txbSearch, getText(txbSearch, "ToolTip"));
            string ttHome = getText("btnGoHome.ToolTip");
            toolTip2.SetToolTip(btnGoHome, ttHome);


            ltvResult.ContextMenu = new ContextMenu();
            ltvResult.ContextMenu.Popup += treeNodeContextMenu_Popup;
            ltvResult.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3941), menuItemResultPin_Click));            
            mi = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click);
            mi.Name = "menuSetAsStartupAgend";
            ltvResult.ContextMenu.MenuItems.Add(mi);
            mi = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click);
            mi.Name = "menuRememberLastAgend";
            ltvResult.ContextMenu.MenuItems.Add(mi);

            InstanceInfo.Infrastructure.SetHelpTopic(this, "manual\\cleneni.html");
            tvModules.ShowNodeToolTips = false;


            _history = new AgendHistory();
            updateHistoryButtons();

            tvModules.HotTrackColor = ThemeColorManager.GetColorElementData(ColorElement.ListBoxHotTrackBackColor).FirstColor;

            tvModules.NodeOverlayImageNeeded += tvModules_NodeOverlayImageNeeded; 
        }

        private void tvModules_NodeOverlayImageNeeded(object sender, TreeNodeOverlayImageEventArgs e)
        {
            TreeItemInfo ti = e.Node.Tag as TreeItemInfo;

            if (ti != null && (ti.IsNew || ti.IsUpdated))
            {
                e.OverlayImage = Resources.asterisk_red;
            }
        }

        private string getText(System.Windows.Forms.Control control, string property)
        {
            string name = control.Name;
            if (string.IsNullOrEmpty(name))
                name = control.GetType().Name;
            if (!string.IsNullOrEmpty(property))
                name = name + "." + property;
            return getText(name);
        }

        private string getText(string key)
        {
            string value = InstanceInfo.Infrastructure.LanguageManager.GetString($"{nameof(ContentPanelControl)}.{key}");
            return value;
        }

        public void SelectItem(Guid moduleid, int ItemID)
        {
            SelectItem(moduleid, ItemID, null);
        }

        public void SelectItem(Guid moduleid, int ItemID, string action)
        {
            SelectItemInternal(moduleid, ItemID, action);
        }

        public void SelectItemWithoutHistory(Guid moduleid, int ItemID, string action)
        {
            _historyLocked = true;
            SelectItemInternal(moduleid, ItemID, action);
            _historyLocked = false;
        }

        private void SelectItemInternal(Guid moduleid, int ItemID, string action)
        {
            TreeNode searchedNode = FindItem(tvModules, moduleid, ItemID);
            if (searchedNode != null)
            {
                int nodeId = -1;  
                if (searchedNode.Tag is TreeItemInfo)
                {
                    TreeItemInfo info = searchedNode.Tag as TreeItemInfo;
                    info.TempAction = action;
                    nodeId = info.ItemID; // pro historii
                }

                if (_historyLocked == false)
                {                    
                    _history.Add(moduleid, nodeId, action);
                    updateHistoryButtons();
                }
                if (tvModules.SelectedNode != searchedNode)
                    tvModules.SelectedNode = searchedNode;
                else
                {
                    // Pokud se aktuální node nezmění, nezavolá se evenn "TreeView.SelectNode", který zajišťuje "InstanceInfo.Invoker.InvokeModuleMethod". Zde je nutno volat explicitně
                    if (InstanceInfo.Invoker != null)
                    {
                        TreeItemInfo ti = searchedNode.Tag as TreeItemInfo;
                        if (ti != null)
                        {
                            InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", ti.ModuleID, ti);
                            ti.TempAction = null;
                        }
                    }
                }
            }
            else
            {
                // Resetování (po aktivaci agendy z historie a neúspěšně nalezení node)
                _historyLocked = false;
            }
        }
               
        public void SelectFirstItem(Guid moduleid)
        {
            SelectFirstItem(moduleid, null);
        }

        public void SelectFirstItem(Guid moduleid, string action)
        {
            TreeNode nodeForSelect = FindFirstItem(tvModules, moduleid);
            if (nodeForSelect != null)
            {
                int nodeId = -1;
                if (nodeForSelect.Tag is TreeItemInfo)
                {
                    TreeItemInfo info = nodeForSelect.Tag as TreeItemInfo;
                    info.TempAction = action;
                    nodeId = info.ItemID; // pro historii
                }
                tvModules.SelectedNode = nodeForSelect;


                if (_historyLocked == false)
                {
                    _history.Add(moduleid, nodeId, action);
                    updateHistoryButtons();                    
                }

                _historyLocked = false;
            }
            else
                _historyLocked = false;
        }

        public TreeNode FindItem(TreeView tree, Guid moduleid, int ItemID)
        {
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                TreeNode tn = FindItem(tree.Nodes[i], moduleid, ItemID);
                if (tn != null)
                    return tn;
            }

            return null;
        }

        public TreeNode FindItem(TreeNode node, Guid moduleid, int ItemID)
        {
            {
                if (node.Tag != null && node.Tag is TreeItemInfo)
                {
                    TreeItemInfo ti = node.Tag as TreeItemInfo;
                    if (ti.ModuleID == moduleid && ItemID == ti.ItemID)
                        return node;
                }

                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    TreeNode tn = FindItem(node.Nodes[i], moduleid, ItemID);
                    if (tn != null)
                        return tn;
                }

                return null;
            }
        }

        public TreeNode FindFirstItem(TreeView tree, Guid moduleid)
        {
            for (int i = 0; i < tree.Nodes.Count; i++)
            {
                TreeNode tn = FindFirstItem(tree.Nodes[i], moduleid);
                if (tn != null)
                    return tn;
            }

            return null;
        }

        public TreeNode FindFirstItem(TreeNode node, Guid moduleid)
        {
            {
                if (node.Tag != null && node.Tag is TreeItemInfo)
                {
                    TreeItemInfo ti = node.Tag as TreeItemInfo;
                    if (ti.ModuleID == moduleid)
                        return node;
                }

                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    TreeNode tn = FindFirstItem(node.Nodes[i], moduleid);
                    if (tn != null)
                        return tn;
                }

                return null;
            }
        }

        public TreeItemInfo getTreeItemInfo(int ItemID)
        {
            TreeItemInfo tii = (TreeItemInfo)relace[ItemID].Tag;

            return tii;
        }

        public TreeItemInfo getTreeItemInfo(Guid moduleid)
        {
            if (tvModules != null && 
                tvModules.Nodes.Count > 0 &&
                tvModules.Nodes[0] != null)
            {
                TreeNode node = FindFirstItem(tvModules.Nodes[0], moduleid);
                if (node != null)
                {
                    return (node.Tag as TreeItemInfo);
                }
            }

            return null;
        }


        public bool IsDashboardVisible
        {
            get
            {
                return _isDashboardVisible;
            }
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            if (_onLoadExecuted)
                BuildTree(treeItems);
            else
                _treeItems = treeItems;
        }

        private void BuildTree(TreeItems treeItems)
        {
            lockEvents();
            try
            {                
                tvModules.BeginUpdate();
                try
                {
                    List<int> favoriteItemIds = new List<int>();
                    if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, FavoriteAgendsKey))
                    {
                        int iid = 0;
                        string[] ids = InstanceInfo.Infrastructure.SQLConfig.ReadString(SettingSection, FavoriteAgendsKey).Split(new[] {"|"}, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string id in ids)
                        {
                            if (int.TryParse(id, out iid))
                                favoriteItemIds.Add(iid);
                        }
                    }


                    tvModules.Nodes.Clear();
                    treeItems.SortItemsByRank();

                    TreeNode rootNode = null;

                    int imageIndex = 0;
                    foreach (TreeItemInfo tii in treeItems.Items)
                    {
                        TreeNode nodeTemp;

                        if (tii.ParentItemID == -1)
                        {
                            nodeTemp = rootNode;
                        }
                        else
                        {
                            nodeTemp = GetNodeByParentID(tii.ParentItemID);

                            if (nodeTemp == null)
                                nodeTemp = rootNode;
                        }

                        if (tii.Image != null)
                        {
                            ilImages.Images.Add(tii.Image);
                            imageIndex = ilImages.Images.Count - 1;
                        }
                        else
                            imageIndex = 0;

                        ListViewItem li = new ListViewItem(tii.Text, imageIndex);
                        li.ToolTipText = tii.Tooltip;
                        li.Tag = tii.ItemID;

                        mapping.Add(tii.ItemID, li);

                        if (favoriteItemIds.Contains(tii.ItemID))
                            PinToFavorite(tii.ItemID);

                        if (IsNewAgend(tii))
                            tii.IsNew = true;
                        else
                        if (IsUpdatedAgend(tii))
                            tii.IsUpdated = true;

                        TreeNode node = new TreeNode();
                        node.ImageIndex = imageIndex;
                        node.SelectedImageIndex = imageIndex;
                        node.ToolTipText = tii.Tooltip;
                        if (tii.IsUpdated && !string.IsNullOrEmpty(tii.UpdatedRemark))
                        {
                            if (!string.IsNullOrEmpty(node.ToolTipText))
                                node.ToolTipText += "\r\n\r\n* ";
                            node.ToolTipText += tii.UpdatedRemark;
                        }
                        else
                        if (tii.IsNew)
                        {
                            if (!string.IsNullOrEmpty(node.ToolTipText))
                                node.ToolTipText += "\r\n\r\n* ";
                            node.ToolTipText += string.Format(getText("TreeItemIsNewInVersion"), tii.NewInVersion);
                        }
                        node.Tag = tii;
                        node.ContextMenu = new ContextMenu();
                        node.ContextMenu.Popup += treeNodeContextMenu_Popup;
                        node.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3941), menuItemFavoritePin_Click) { Tag = li });
                        MenuItem mi = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click) { Tag = li };
                        mi.Name = "menuSetAsStartupAgend";
                        node.ContextMenu.MenuItems.Add(mi);
                        mi = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click) { Tag = li };
                        mi.Name = "menuRememberLastAgend";
                        node.ContextMenu.MenuItems.Add(mi);

                        if (nodeTemp == rootNode)
                        {
                            node.NodeFont = new Font(tvModules.Font, FontStyle.Bold);
                            node.Text = tii.Text + "    ";
                        }
                        else
                            node.Text = tii.Text;

                        if (!tii.IsHidden)
                        {
                            if (nodeTemp != null)
                                nodeTemp.Nodes.Add(node);
                            else
                                tvModules.Nodes.Add(node);
                        }

                        node.Text += string.Empty;
                        
                        if(tii.ItemID == _dashboardKey)
                        {
                            _isDashboardVisible = !tii.IsHidden;
                            _dashboardTreeNode = node;
                        }

                        relace.Add(tii.ItemID, node);
                    }

                    showStartupAgenda();                    
                }
                finally
                {
                    tvModules.EndUpdate();
                    if (tvModules.Nodes.Count > 0)
                        tvModules.Nodes[0].Expand();
                }
            }
            finally
            {
                unlockEvents();
                RaiseFavoritesChanged();
            }
        }

        private bool IsUpdatedAgend(TreeItemInfo tii)
        {
            if (string.IsNullOrEmpty(tii.UpdatedInVersion))
                return false;

            Version updatedInVersion = new Version(tii.UpdatedInVersion);
            if (updatedInVersion.Revision == -1)
                updatedInVersion = new Version(updatedInVersion.Major, updatedInVersion.Minor, updatedInVersion.Build, 0);

            int cmp = CompareVersion(updatedInVersion, CurrentVersion);
            if (cmp >= 0)
                return true;

            return false;
        }

        internal Version CurrentVersion
        {
            get
            {
                if (_currentVersion != null)
                    return _currentVersion;
                else
                {
                    Version ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                    int rev = 0;
                    Version aver = new Version(ver.Major, ver.Minor, ver.Build, rev);
                    _currentVersion = aver;
                    return aver;
                }
            }
        }

        private bool IsNewAgend(TreeItemInfo tii)
        {
            if (string.IsNullOrEmpty(tii.NewInVersion))
                return false;

            Version newInVersion = new Version(tii.NewInVersion);
            if (newInVersion.Revision == -1)
                newInVersion = new Version(newInVersion.Major, newInVersion.Minor, newInVersion.Build, 0);

            int cmp = CompareVersion(newInVersion, CurrentVersion);
            if (cmp >= 0)
                return true;

            return false;
        }

        // ret: -1 ? ver1 < ver2
        // ret:  0 ? ver1 = ver2
        // ret:  1 ? ver1 > ver2
        private int CompareVersion(Version ver1, Version ver2)
        {
            if (ver1.Major == ver2.Major &&
                ver1.Minor == ver2.Minor &&
                ver1.Build == ver2.Build)
                return 0;

            else if (
                (ver1.Major == ver2.Major
                && (ver1.Minor > ver2.Minor || (ver1.Minor == ver2.Minor && ver1.Build > ver2.Build))
                ) || (
                ver1.Major > ver2.Major))
                return 1;

            else
                return -1;            
        }
        
        private void showStartupAgenda()
        {            
            if (getSettingUseLastAgenda())
            {
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, LastAgendaSelectedItemIDKey))
                {
                    int lastAgendaItemID = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, LastAgendaSelectedItemIDKey);                    
                    showAgenda(lastAgendaItemID);
                }
            }
            else
            {
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, StartupAgendaItemIDKey))
                {
                    int startupAgendaItemID = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, StartupAgendaItemIDKey);
                    if (startupAgendaItemID > 0)
                        showAgenda(startupAgendaItemID);
                }
                else
                {                                  
                    if(IsDashboardVisible)
                        showAgenda(_dashboardKey);
                }
            }

            BeginInvoke(new Action(() => InvokeStartupAgendaShown()));
        }

        private void InvokeStartupAgendaShown()
        {
            global::System.Windows.Forms.Timer timerStartupAgenda = new global::System.Windows.Forms.Timer();
            timerStartupAgenda.Tick += timerStartupAgendaShown_Tick;
            // Nastavím 1s dobu T, která leze v ms
            timerStartupAgenda.Interval = 1000;
            // Spuštění časovače
            timerStartupAgenda.Start();
        }

        private void timerStartupAgendaShown_Tick(object sender, EventArgs e)
        {
            // Stop timeru na začátku
            global::System.Windows.Forms.Timer ts = ((global::System.Windows.Forms.Timer)sender);
            ts.Stop();

            DoStartupAgendaShown();
        }

        private void DoStartupAgendaShown()
        {
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("__$$ModuleBroadcast$_", "StartupAgendaShown");
        }

        private void showAgenda(int key)
        {
            if (relace.ContainsKey(key))
            {
                tvModules.SelectedNode = relace[key];
                if (!Visible)
                {
                    // #25740 zajištění, aby se zobrazilo při startu okno stromu agend (ContentPanelControl)
                    TreeItemInfo ti = (TreeItemInfo)tvModules.SelectedNode.Tag;
                    if (ti != null)
                        InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", ti.ModuleID, ti);
                }
            }
        }
        
        private bool getSettingUseLastAgenda()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SQLConfig.GlobalSettingSection, SQLConfig.UseLastAgendaKey))
                return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(SQLConfig.GlobalSettingSection, SQLConfig.UseLastAgendaKey);
            else
                return false;
        }

        private int getSettingStartupAgenda()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, StartupAgendaItemIDKey))
                return InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, StartupAgendaItemIDKey);
            else
                return -1;
        }

        private void setSettingUseLastAgenda(bool value)
        {
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SQLConfig.GlobalSettingSection, SQLConfig.UseLastAgendaKey, value);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        public Dictionary<int, ListViewItem> FavoriteAgends
        {
            get { return favoriteAgends; }
        }
        #region favoriteLock

        private void lockEvents()
        {
            eventsLock++;
        }

        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }
        #endregion

        public event EventHandler OnFavoritesChanged; 
        private void RaiseFavoritesChanged()
        {
            if (OnFavoritesChanged != null)
                OnFavoritesChanged(this, EventArgs.Empty);
        }

        private TreeNode GetNodeByParentID(int parentNodeID)
        {
            return ScanLevel(tvModules.Nodes, parentNodeID);
        }

        private TreeNode ScanLevel(TreeNodeCollection level, int parentNodeID)
        {
            TreeNode founded = null;

            foreach (TreeNode node in level)
            {
                if (node.Tag != null)
                {
                    if (((TreeItemInfo)node.Tag).ItemID == parentNodeID)
                    {
                        founded = node;
                        break;
                    }
                }

                if (node.Nodes.Count > 0)
                {
                    founded = ScanLevel(node.Nodes, parentNodeID);

                    if (founded != null)
                    {
                        break;
                    }
                }
            }
            return founded;
        }
        private void SelectTreeNodeBySearchRule()
        {
            txbSearch.Clear();
            if (ltvResult.SelectedItems.Count > 0)
                tvModules.SelectedNode = relace[(int)ltvResult.SelectedItems[0].Tag];
        }
        private void PinToFavorite(int itemID)
        {
            if (!favoriteAgends.ContainsKey(itemID))
            {
                ListViewItem newItem = (ListViewItem)mapping[itemID].Clone();

                favoriteAgends.Add(itemID, newItem);
                ltvFavorite.Items.Add(newItem);                
            }

            if (eventsLock == 0)
            {
                RaiseFavoritesChanged();
            }
        }

        private void UnpinToFavorite(int itemID)
        {
            ltvFavorite.Items.Remove(favoriteAgends[itemID]);
            favoriteAgends.Remove(itemID);

            if (eventsLock == 0)
                RaiseFavoritesChanged();
        }

        private void ContentPanelControl_Load(object sender, EventArgs e)
        {
            try
            {
                _loadingSetting = true;
                try
                {
                    if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, SplitterRatioKey))
                        SplitterRatio = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, SplitterRatioKey);
                    else
                        splitContainer1.SplitterDistance = splitContainer1.Height - (avThinPanelFavorite.Height + 100);
                }
                finally
                {
                    _loadingSetting = false;
                }
            }
            catch
            {
            }

            _onLoadExecuted = true;
            avThinPanelFavorite.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3940);

            if (_treeItems != null)
                BuildTree(_treeItems);
        }

        private void ContentPanelControl_Disposed(Object sender, EventArgs e)
        {
            try
            {
                if (tvModules.SelectedNode != null)
                {
                    TreeItemInfo ti = (TreeItemInfo)this.tvModules.SelectedNode.Tag;
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, LastAgendaSelectedItemIDKey, ti.ItemID);
                }

                var sb = new System.Text.StringBuilder();
                foreach (int key in favoriteAgends.Keys)
                {
                    if (sb.Length > 0)
                        sb.Append("|");
                    sb.Append(key.ToString());
                }
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, FavoriteAgendsKey, sb.ToString());
            }
            catch
            {
            }
        }

        private void tvModules_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null)
            {
                TreeItemInfo tag = (TreeItemInfo)e.Node.Tag;
                if (tag != null && tag.ModuleID != null)
                {
                    if (InstanceInfo.Invoker != null)
                    {
                        InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", tag.ModuleID, tag);
                        e.Node.Expand();

                        if (_historyLocked == false)
                        {                            
                            _history.Add(tag.ModuleID, tag.ItemID, tag.TempAction);
                            updateHistoryButtons();
                        }
                        tag.TempAction = null;
                    }
                }
            }
            _historyLocked = false;
        }

        private void HistoryBack()
        {
            if (_history.CanUndo)
            {                
                HistoryItem historyActual = _history.Current;

                // Dojde k posunu v historii
                HistoryItem hi = _history.Undo();
                
                if ((historyActual != null && hi != null) && !(historyActual.Equals(hi)))
                {
                    _historyLocked = true;
                    SelectItem(hi.ModuleId, hi.TreeItemId, hi.Action);
                }

                updateHistoryButtons();
            }
        }

        private void HistoryForward()
        {
            if (_history.CanRedo)
            {
                HistoryItem historyActual = _history.Current;

                // Dojde k posunu v historii
                HistoryItem hi = _history.Redo();

                if (hi != null)
                {
                    if (!(historyActual != null && historyActual.Equals(hi)))
                    {
                        _historyLocked = true;
                        SelectItem(hi.ModuleId, hi.TreeItemId, hi.Action);
                    }
                }

                updateHistoryButtons();                
            }
        }

        private void ltvResult_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Return) // Enter
                SelectTreeNodeBySearchRule();
            else if (e.KeyValue == (int)Keys.Up)
            {
                if (ltvResult.SelectedItems.Count > 0 && ltvResult.SelectedItems[0] == ltvResult.TopItem)
                {
                    txbSearch.Focus();
                }
            }
            else if (e.Control && e.KeyCode == Keys.F)
            {
                txbSearch.Focus();
            }
        }

        private void txbSearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txbSearch.Text))
            {
                ltvResult.Visible = false;
                tvModules.Focus();
                btnClearSearch.Visible = false;
            }
            else
            {
                btnClearSearch.Visible = true;
                ltvResult.Visible = true;
                ltvResult.Items.Clear();
                string searchedText = StringUtils.RemoveDiacriticsStr(txbSearch.Text.ToLower());
                foreach (ListViewItem item in mapping.Values)
                {
                    if (ItemContainsText(item, searchedText))
                        ltvResult.Items.Add(item);
                }

                if (ltvResult.Items.Count < 5)
                {
                    foreach (ListViewItem item in mapping.Values)
                    {
                        if (ltvResult.Items.IndexOf(item) == -1)
                        {
                            TreeItemInfo ti = relace[(int)item.Tag].Tag as TreeItemInfo;
                            string[] keywords = ti.keywords;
                            if (keywords == null)
                            {
                                ModuleInfo mi = InstanceInfo.Infrastructure.ModuleManager.GetModuleInfo(ti.ModuleID);
                                keywords = mi.Keywords;
                            }

                            if (keywords != null)
                            {
                                if (foundInKeywords(keywords, searchedText))
                                {
                                    ltvResult.Items.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool ItemContainsText(ListViewItem item, string searchedText)
        {
            bool found = StringUtils.RemoveDiacriticsStr(item.Text.ToLower()).Contains(searchedText) || (item.ToolTipText != null && (StringUtils.RemoveDiacriticsStr(item.ToolTipText.ToLower()).Contains(searchedText)));
            return found;
        }

        private bool foundInKeywords(string[] keywords, string searchedText)
        {
            foreach (string s in keywords)
            {
                if (StringUtils.RemoveDiacriticsStr(s).ToLower().StartsWith(searchedText))
                    return true;
            }

            return false;
        }

        private void txbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
                txbSearch.Clear();
            else
            if ((e.KeyValue == (int)Keys.Down || e.KeyValue == (int)Keys.Return) && ltvResult.Items.Count > 0)
                ltvResult.Focus();
        }

        private void ltvResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelectTreeNodeBySearchRule();
        }

        private void ltvFavorite_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ltvFavorite.SelectedItems.Count > 0)
                tvModules.SelectedNode = relace[(int)ltvFavorite.SelectedItems[0].Tag];
        }

        private void menuItemFavoriteUnpin_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in ltvFavorite.SelectedItems)
            {
                UnpinToFavorite((int)item.Tag);
            }
        }

        private void menuItemResultPin_Click(object sender, EventArgs e)
        {
            if (ltvResult.SelectedItems.Count > 0)
                PinToFavorite((int)ltvResult.SelectedItems[0].Tag);
        }

        private void menuItemFavoritePin_Click(object sender, EventArgs e)
        {
            ListViewItem item = (ListViewItem)((MenuItem)sender).Tag;
            PinToFavorite((int)item.Tag);
        }

        private void menuSetAsStartupAgend_Click(object sender, EventArgs e)
        {
            ListViewItem item = (ListViewItem)((MenuItem)sender).Tag;
            int itemId = -1;
            if (item != null && item.Tag != null)
            {
                itemId = ((int)item.Tag);
            }
            else
            {
                MenuItem mi = (MenuItem)sender;
                ContextMenu cm = mi.GetContextMenu();
                ListView lv = ltvFavorite;
                if (cm == ltvResult.ContextMenu)
                    lv = ltvResult;

                if (lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Tag != null)
                    itemId = (int)(lv.SelectedItems[0].Tag);
            }

            if (itemId != -1)
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, StartupAgendaItemIDKey, itemId);
        }

        private void menuRememberLastAgend_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;

            mi.Checked = !mi.Checked ;
            setSettingUseLastAgenda(mi.Checked);
        }

        private void treeNodeContextMenu_Popup(System.Object sender, System.EventArgs e)
        {
            // Zjistím co si uložil v Settings v poslední agendě. Tedy jestli jsem klikl na "Startovací agendu" nebo "Next Start agendu"
            //    * setEnabled(false); když ANO
            //    * setCheced(true/false); pokud je startovací agenda ANO, zobrazím jak bylo klikatelné výše

            bool useLastAgenda = getSettingUseLastAgenda();
            int startupAgenda = getSettingStartupAgenda();
            ContextMenu contextMenu = (sender as ContextMenu);
            
            foreach
                (MenuItem c in contextMenu.MenuItems)
            {
                if (c.Name == "menuRememberLastAgend")
                {
                    c.Checked = useLastAgenda;
                }

                if (c.Name == "menuSetAsStartupAgend")
                {

                    c.Enabled = !(useLastAgenda); // Enable if NOT useLastAgenda
                    if (c.Enabled)
                    {
                        // Pokud nedáš jinou hodnotu, v tomto režimu bude checkbox stále checknutý
                        c.Checked = false;
                        if (startupAgenda != -1)
                        {
                            int itemId = -1;
                            if (c.Tag is ListViewItem)
                            {
                                ListViewItem item = c.Tag as ListViewItem;
                                if (item.Tag is TreeItemInfo)
                                {
                                    itemId = (((TreeItemInfo)item.Tag).ItemID);
                                }

                                else if (item.Tag is int)
                                {
                                    itemId = ((int)item.Tag);
                                }
                            }
                            else if (c.Tag is TreeItemInfo)
                            {
                                TreeItemInfo ti = c.Tag as TreeItemInfo;
                                itemId = (ti.ItemID);
                            }
                            else if (c.Tag is int)
                            {
                                itemId = ((int)c.Tag);
                            }
                            else
                            {
                                ListView lv = null;
                                ContextMenu cm = contextMenu;
                                if (cm == ltvFavorite.ContextMenu)
                                    lv = ltvFavorite;
                                else
                                    lv = ltvResult;

                                if (lv != null && lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Tag != null)
                                {
                                    if (lv.SelectedItems[0].Tag is int)
                                        itemId = ((int)lv.SelectedItems[0].Tag);
                                }
                            }

                            if (itemId != -1 && itemId == startupAgenda) 
                            {
                                c.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        private void menuItemCollapsed_Click(object sender, EventArgs e)
        {
            tvModules.CollapseAll();
        }

        private void menuItemUncollapsed_Click(object sender, EventArgs e)
        {
            tvModules.ExpandAll();
        }

        private void ltvFavorite_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;
        }

        private void ltvFavorite_DragDrop(object sender, DragEventArgs e)
        {
            PinToFavorite((int)e.Data.GetData(typeof(int)));
        }

        private void tvModules_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = ((TreeNode)e.Item);
            TreeItemInfo tii = node.Tag as TreeItemInfo;
            if (tii != null)
                DoDragDrop(tii.ItemID, DragDropEffects.Link);
        }

        private void avGradientPanel1_Leave(object sender, EventArgs e)
        {
        }

        private void ContentPanelControl_Leave(object sender, EventArgs e)
        {
            InstanceInfo.Invoker.InvokeModuleMethod("core", "LostFocus", InstanceInfo.ModuleInstance.ModuleUniqueID, null);
        }

        private void tvModules_MouseHover(object sender, EventArgs e)
        {
        }

        private void tvModules_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode oNode = tvModules.GetNodeAt(tvModules.PointToClient(Cursor.Position));
            if (oNode != null)
            {
                
                if (toolTip1.Tag != oNode || !toolTip1.Active)
                {
                    toolTip1.RemoveAll();
                    string toolText = oNode.ToolTipText;
                    if (!string.IsNullOrEmpty(toolText))
                    {                        
                        toolTip1.Tag = oNode;
                        toolTip1.ToolTipTitle = oNode.Text;
                        toolText += "\r\n ";
                        toolTip1.SetToolTip(tvModules, toolText);
                        
                    }
                    else
                    {
                        toolTip1.Tag = null;
                        toolTip1.RemoveAll();
                    }
                }
                
            }
            else
            {
                toolTip1.RemoveAll();
                toolTip1.Tag = null;
            }
        }

        private void ltvResult_MouseMove(object sender, MouseEventArgs e)
        {
            ListView oList = (sender as ListView);
            System.Drawing.Point oPoint = oList.PointToClient(Cursor.Position);
            ListViewItem oItem = oList.GetItemAt(oPoint.X, oPoint.Y);
            if (oItem != null)
            {
                if (toolTip1.Tag != oItem || !toolTip1.Active)
                {                    
                    string toolText = oItem.ToolTipText;
                    if (!string.IsNullOrEmpty(toolText))
                    {
                        
                        toolTip1.Tag = oItem;
                        toolTip1.ToolTipTitle = oItem.Text;
                        toolTip1.SetToolTip(oList, toolText);                        
                        toolTip1.Active = true;
                    }
                    else
                    {
                        toolTip1.Tag = null;
                        toolTip1.RemoveAll();
                    }
                }
            }
            else
            {
                toolTip1.RemoveAll();
                toolTip1.Tag = null;
            }
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            txbSearch.Clear();
        }

        private void tvModules_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tvModules_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                txbSearch.Focus();
            }

            // Aktivace Dashboardu přes Ctrl+Shift+F5
            if(e.Control && e.Shift && e.KeyCode == Keys.F5)
            {
                if(!IsDashboardVisible && _dashboardTreeNode != null)
                {
                    _isDashboardVisible = true;                    
                    tvModules.Nodes[0].Nodes.Insert(0, _dashboardTreeNode);
                    showAgenda(_dashboardKey);
                }
            }
        }

        private void txbSearch_Enter(object sender, EventArgs e)
        {
            txbSearch.SelectAll();
        }

        private void btnGoHome_Click(object sender, System.EventArgs e)
        {
            showAgenda(_dashboardKey);
        }

        /// <summary>
        /// Po každé změně kontrolu rozsvícení tlačltek vpřed/vzad
        /// </summary>
        private void updateHistoryButtons()
        {
            if (_history.Current == null || _history.Current.TreeItemId == _dashboardKey)
                btnGoHome.Enabled = false;
            else
                btnGoHome.Enabled = true;

            btnHistoryBack.Enabled = _history.CanUndo;
            btnHistoryForward.Enabled = _history.CanRedo;

            string ttBack;
            if (btnHistoryBack.Enabled)
            {
                string ttAgendName = string.Empty;
                if (_history.PrevItem != null)
                {
                    ttAgendName = getAgendName(_history.PrevItem.TreeItemId);
                }

                ttBack = string.Format(getText("HistoryBack.ToolTip"), ttAgendName);
            }
            else
                ttBack = getText("NoHistoryBack.ToolTip");

            toolTip2.SetToolTip(btnHistoryBack, ttBack);

            string ttForward;
            if (btnHistoryForward.Enabled)
            {

                string ttAgendName = string.Empty;
                if (_history.NextItem != null)
                {
                    ttAgendName = getAgendName(_history.NextItem.TreeItemId);
                }

                ttForward = string.Format(getText("HistoryForward.ToolTip"), ttAgendName);
            }
            else
                ttForward = getText("NoHistoryForward.ToolTip");

            toolTip2.SetToolTip(btnHistoryForward, ttForward);
        }

        private string getAgendName(int itemId)
        {
            TreeItemInfo ti = getTreeItemInfo(itemId);
            if (ti != null)
            {
                return ti.Text;
            }
            else
                return string.Empty;
        }

        private void btnHistoryBack_Click(object sender, System.EventArgs e)
        {
            HistoryBack();
        }

        private void btnHistoryForward_Click(object sender, System.EventArgs e)
        {
            HistoryForward();
        }

        public int? SplitterRatio
        {
            get
            {

                if (splitContainer1.Height > 0)
                {
                    double rat = (double)splitContainer1.SplitterDistance / (double)splitContainer1.Height;
                    int rati = Convert.ToInt32(Math.Round(rat * 100));
                    if (rati > 100)
                        rati = 100;
                    return rati;
                }
                else
                    return null;
            }
            set
            {
                if (value.HasValue)
                    splitContainer1.SplitterDistance = value.Value * splitContainer1.Height / 100;
            }
        }

        private void saveSplitterSetting()
        {
            if (!_loadingSetting && this.SplitterRatio != null)
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, SplitterRatioKey, SplitterRatio);
        }
        private void ContentPanelControl_Resize(object sender, EventArgs e)
        {
            if (this._onLoadExecuted)
                saveSplitterSetting();
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this._onLoadExecuted)
                saveSplitterSetting();
        }
    }
}
