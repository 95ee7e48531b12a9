namespace Quaretix.InShop.Designer.Modules {
    partial class PictureList {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lbImages = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tsShowPictsLabel = new System.Windows.Forms.ToolStripLabel();
            this.tsPictureSel = new System.Windows.Forms.ToolStripComboBox();
            this.tsBtnClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSetSmall = new Quaretix.InShop.Designer.GUI.Components.PKToolStripButton();
            this.btnSetMedium = new Quaretix.InShop.Designer.GUI.Components.PKToolStripButton();
            this.btnSetBig = new Quaretix.InShop.Designer.GUI.Components.PKToolStripButton();
            this.panel8.SuspendLayout();
            this.panel14.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.Control;
            this.panel8.Controls.Add(this.panel14);
            this.panel8.Controls.Add(this.toolStrip3);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(407, 326);
            this.panel8.TabIndex = 2;
            this.panel8.Leave += new System.EventHandler(this.lbImages_Leave);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.lbImages);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 31);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(407, 295);
            this.panel14.TabIndex = 10;
            // 
            // lbImages
            // 
            this.lbImages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbImages.FormattingEnabled = true;
            this.lbImages.IntegralHeight = false;
            this.lbImages.Location = new System.Drawing.Point(0, 0);
            this.lbImages.Name = "lbImages";
            this.lbImages.Size = new System.Drawing.Size(407, 295);
            this.lbImages.TabIndex = 0;
            this.lbImages.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbImages_MouseClick);
            this.lbImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbImages_DrawItem);
            this.lbImages.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbImages_MeasureItem);
            this.lbImages.Enter += new System.EventHandler(this.lbImages_Enter);
            this.lbImages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbImages_KeyDown);
            this.lbImages.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lbImages_KeyPress);
            // 
            // toolStrip3
            // 
            this.toolStrip3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsShowPictsLabel,
            this.tsPictureSel,
            this.tsBtnClose,
            this.toolStripSeparator1,
            this.btnSetSmall,
            this.btnSetMedium,
            this.btnSetBig});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(407, 31);
            this.toolStrip3.TabIndex = 8;
            this.toolStrip3.Text = "toolStrip2";
            // 
            // tsShowPictsLabel
            // 
            this.tsShowPictsLabel.Name = "tsShowPictsLabel";
            this.tsShowPictsLabel.Size = new System.Drawing.Size(86, 28);
            this.tsShowPictsLabel.Text = "toolStripLabel1";
            // 
            // tsPictureSel
            // 
            this.tsPictureSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsPictureSel.Name = "tsPictureSel";
            this.tsPictureSel.Size = new System.Drawing.Size(121, 31);
            this.tsPictureSel.SelectedIndexChanged += new System.EventHandler(this.tsPictureSel_SelectedIndexChanged);
            this.tsPictureSel.Click += new System.EventHandler(this.tsPictureSel_Click);
            // 
            // tsBtnClose
            // 
            this.tsBtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnClose.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
            this.tsBtnClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnClose.Name = "tsBtnClose";
            this.tsBtnClose.Size = new System.Drawing.Size(23, 28);
            this.tsBtnClose.Text = "toolStripButton1";
            this.tsBtnClose.Click += new System.EventHandler(this.tsBtnClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // btnSetSmall
            // 
            this.btnSetSmall.ContextMenuStrip = null;
            this.btnSetSmall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetSmall.Group = 1;
            this.btnSetSmall.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btnSmallImage;
            this.btnSetSmall.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSetSmall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetSmall.Name = "btnSetSmall";
            this.btnSetSmall.Size = new System.Drawing.Size(28, 28);
            this.btnSetSmall.Text = "toolStripButton1";
            this.btnSetSmall.Click += new System.EventHandler(this.btnSetSmall_Click);
            // 
            // btnSetMedium
            // 
            this.btnSetMedium.ContextMenuStrip = null;
            this.btnSetMedium.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetMedium.Group = 1;
            this.btnSetMedium.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btnMediumImage;
            this.btnSetMedium.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSetMedium.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetMedium.Name = "btnSetMedium";
            this.btnSetMedium.Size = new System.Drawing.Size(28, 28);
            this.btnSetMedium.Text = "pkToolStripButton1";
            this.btnSetMedium.Click += new System.EventHandler(this.btnSetMedium_Click);
            // 
            // btnSetBig
            // 
            this.btnSetBig.ContextMenuStrip = null;
            this.btnSetBig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSetBig.Group = 1;
            this.btnSetBig.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.btnBigImage;
            this.btnSetBig.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSetBig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSetBig.Name = "btnSetBig";
            this.btnSetBig.Size = new System.Drawing.Size(28, 28);
            this.btnSetBig.Text = "pkToolStripButton2";
            this.btnSetBig.Click += new System.EventHandler(this.btnSetBig_Click);
            // 
            // PictureList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel8);
            this.Name = "PictureList";
            this.Size = new System.Drawing.Size(407, 326);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel14;
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbImages;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel tsShowPictsLabel;
        private System.Windows.Forms.ToolStripComboBox tsPictureSel;
        private System.Windows.Forms.ToolStripButton tsBtnClose;
        private Quaretix.InShop.Designer.GUI.Components.PKToolStripButton btnSetSmall;
        private Quaretix.InShop.Designer.GUI.Components.PKToolStripButton btnSetMedium;
        private Quaretix.InShop.Designer.GUI.Components.PKToolStripButton btnSetBig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
