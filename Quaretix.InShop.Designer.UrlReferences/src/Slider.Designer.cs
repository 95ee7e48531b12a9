namespace Quaretix.InShop.Designer.UrlReferences {
    partial class Slider {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Slider));
            this.pSlide = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpSlideSetting = new System.Windows.Forms.TabPage();
            this.pSlideSetting = new System.Windows.Forms.Panel();
            this.txSlideLink = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txSlideDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txSlideTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbThumbnail = new System.Windows.Forms.TabPage();
            this.pSlideImage = new System.Windows.Forms.Panel();
            this.btnShowInfo = new System.Windows.Forms.PictureBox();
            this.pbSlide = new System.Windows.Forms.PictureBox();
            this.pImageInfo = new System.Windows.Forms.Panel();
            this.btnCloseInfo = new System.Windows.Forms.Button();
            this.lblImagePath = new System.Windows.Forms.Label();
            this.lblImageSize = new System.Windows.Forms.Label();
            this.avTitlePanel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnShowNext = new System.Windows.Forms.Button();
            this.btnShowPrev = new System.Windows.Forms.Button();
            this.panelEmpty = new System.Windows.Forms.Panel();
            this.lblEmpty = new System.Windows.Forms.Label();
            this.btnAddSlide2 = new System.Windows.Forms.Button();
            this.pSliderSettings = new System.Windows.Forms.Panel();
            this.pPictureView = new System.Windows.Forms.Panel();
            this.btnHoverDeleteImage = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.btnHoverSelectImage = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.lvSlides = new System.Windows.Forms.ListView();
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblSchema = new System.Windows.Forms.Label();
            this.chbAutomaticSlide = new System.Windows.Forms.CheckBox();
            this.chbShowNavigation = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMoveRight = new System.Windows.Forms.Button();
            this.btnMoveLeft = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAddSlide = new System.Windows.Forms.Button();
            this.chbSliderEnabled = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.hoverTimer = new System.Windows.Forms.Timer(this.components);
            this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.pSlide.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpSlideSetting.SuspendLayout();
            this.pSlideSetting.SuspendLayout();
            this.tbThumbnail.SuspendLayout();
            this.pSlideImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShowInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSlide)).BeginInit();
            this.pImageInfo.SuspendLayout();
            this.avTitlePanel.SuspendLayout();
            this.panelEmpty.SuspendLayout();
            this.pSliderSettings.SuspendLayout();
            this.pPictureView.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pSlide
            // 
            this.pSlide.Controls.Add(this.tabControl1);
            this.pSlide.Controls.Add(this.avTitlePanel);
            this.pSlide.Controls.Add(this.panelEmpty);
            this.pSlide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSlide.Location = new System.Drawing.Point(0, 301);
            this.pSlide.Name = "pSlide";
            this.pSlide.Size = new System.Drawing.Size(524, 219);
            this.pSlide.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpSlideSetting);
            this.tabControl1.Controls.Add(this.tbThumbnail);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(524, 185);
            this.tabControl1.TabIndex = 5;
            // 
            // tpSlideSetting
            // 
            this.tpSlideSetting.Controls.Add(this.pSlideSetting);
            this.tpSlideSetting.Location = new System.Drawing.Point(4, 22);
            this.tpSlideSetting.Name = "tpSlideSetting";
            this.tpSlideSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tpSlideSetting.Size = new System.Drawing.Size(516, 159);
            this.tpSlideSetting.TabIndex = 0;
            this.tpSlideSetting.Text = "Nastavení slidu";
            this.tpSlideSetting.UseVisualStyleBackColor = true;
            // 
            // pSlideSetting
            // 
            this.pSlideSetting.AutoScroll = true;
            this.pSlideSetting.AutoScrollMinSize = new System.Drawing.Size(257, 153);
            this.pSlideSetting.Controls.Add(this.txSlideLink);
            this.pSlideSetting.Controls.Add(this.txSlideDescription);
            this.pSlideSetting.Controls.Add(this.txSlideTitle);
            this.pSlideSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSlideSetting.Location = new System.Drawing.Point(3, 3);
            this.pSlideSetting.Name = "pSlideSetting";
            this.pSlideSetting.Size = new System.Drawing.Size(510, 153);
            this.pSlideSetting.TabIndex = 2;
            // 
            // txSlideLink
            // 
            this.txSlideLink.AcceptsReturn = true;
            this.txSlideLink.AcceptsTab = true;
            this.txSlideLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txSlideLink.EmptyText = "http://";
            this.txSlideLink.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txSlideLink.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txSlideLink.LabelSpacing = 3;
            this.txSlideLink.LabelText = "Cílová adresa reklamy";
            this.txSlideLink.Location = new System.Drawing.Point(16, 77);
            this.txSlideLink.Name = "txSlideLink";
            this.txSlideLink.Size = new System.Drawing.Size(471, 20);
            this.txSlideLink.TabIndex = 5;
            this.txSlideLink.TextChanged += new System.EventHandler(this.txSlideLink_TextChanged);
            // 
            // txSlideDescription
            // 
            this.txSlideDescription.AcceptsReturn = true;
            this.txSlideDescription.AcceptsTab = true;
            this.txSlideDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txSlideDescription.EmptyText = "";
            this.txSlideDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txSlideDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txSlideDescription.LabelSpacing = 3;
            this.txSlideDescription.LabelText = "Popisek";
            this.txSlideDescription.Location = new System.Drawing.Point(17, 125);
            this.txSlideDescription.MinimumSize = new System.Drawing.Size(100, 26);
            this.txSlideDescription.Multiline = true;
            this.txSlideDescription.Name = "txSlideDescription";
            this.txSlideDescription.Size = new System.Drawing.Size(470, 26);
            this.txSlideDescription.TabIndex = 3;
            // 
            // txSlideTitle
            // 
            this.txSlideTitle.AcceptsReturn = true;
            this.txSlideTitle.AcceptsTab = true;
            this.txSlideTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txSlideTitle.EmptyText = "";
            this.txSlideTitle.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txSlideTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.txSlideTitle.LabelSpacing = 3;
            this.txSlideTitle.LabelText = "Nadpis reklamy";
            this.txSlideTitle.Location = new System.Drawing.Point(16, 27);
            this.txSlideTitle.Name = "txSlideTitle";
            this.txSlideTitle.Size = new System.Drawing.Size(471, 20);
            this.txSlideTitle.TabIndex = 0;
            this.txSlideTitle.TextChanged += new System.EventHandler(this.txSlideTitle_TextChanged);
            // 
            // tbThumbnail
            // 
            this.tbThumbnail.BackColor = System.Drawing.Color.White;
            this.tbThumbnail.Controls.Add(this.pSlideImage);
            this.tbThumbnail.Controls.Add(this.pImageInfo);
            this.tbThumbnail.Location = new System.Drawing.Point(4, 22);
            this.tbThumbnail.Name = "tbThumbnail";
            this.tbThumbnail.Padding = new System.Windows.Forms.Padding(3);
            this.tbThumbnail.Size = new System.Drawing.Size(516, 159);
            this.tbThumbnail.TabIndex = 1;
            this.tbThumbnail.Text = "Náhled";
            // 
            // pSlideImage
            // 
            this.pSlideImage.Controls.Add(this.btnShowInfo);
            this.pSlideImage.Controls.Add(this.pbSlide);
            this.pSlideImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSlideImage.Location = new System.Drawing.Point(3, 3);
            this.pSlideImage.Name = "pSlideImage";
            this.pSlideImage.Size = new System.Drawing.Size(510, 114);
            this.pSlideImage.TabIndex = 1;
            // 
            // btnShowInfo
            // 
            this.btnShowInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowInfo.ErrorImage = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.bmpHelp16;
            this.btnShowInfo.Image = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.bmpHelp16;
            this.btnShowInfo.Location = new System.Drawing.Point(496, 100);
            this.btnShowInfo.Margin = new System.Windows.Forms.Padding(0);
            this.btnShowInfo.Name = "btnShowInfo";
            this.btnShowInfo.Size = new System.Drawing.Size(14, 14);
            this.btnShowInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnShowInfo.TabIndex = 14;
            this.btnShowInfo.TabStop = false;
            this.btnShowInfo.Click += new System.EventHandler(this.btnShowInfo_Click);
            // 
            // pbSlide
            // 
            this.pbSlide.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSlide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbSlide.Location = new System.Drawing.Point(0, 0);
            this.pbSlide.Name = "pbSlide";
            this.pbSlide.Size = new System.Drawing.Size(510, 114);
            this.pbSlide.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbSlide.TabIndex = 0;
            this.pbSlide.TabStop = false;
            this.pbSlide.Click += new System.EventHandler(this.pbSlide_Click);
            this.pbSlide.Paint += new System.Windows.Forms.PaintEventHandler(this.pbSlide_Paint);
            // 
            // pImageInfo
            // 
            this.pImageInfo.BackColor = System.Drawing.Color.Transparent;
            this.pImageInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pImageInfo.Controls.Add(this.btnCloseInfo);
            this.pImageInfo.Controls.Add(this.lblImagePath);
            this.pImageInfo.Controls.Add(this.lblImageSize);
            this.pImageInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pImageInfo.Location = new System.Drawing.Point(3, 117);
            this.pImageInfo.Name = "pImageInfo";
            this.pImageInfo.Size = new System.Drawing.Size(510, 39);
            this.pImageInfo.TabIndex = 2;
            this.pImageInfo.VisibleChanged += new System.EventHandler(this.pImageInfo_VisibleChanged);
            // 
            // btnCloseInfo
            // 
            this.btnCloseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnCloseInfo.BackgroundImage = global::Quaretix.InShop.Designer.UrlReferences.Properties.Resources.close_black_8x8;
            this.btnCloseInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCloseInfo.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnCloseInfo.FlatAppearance.BorderSize = 0;
            this.btnCloseInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.btnCloseInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseInfo.Location = new System.Drawing.Point(493, 2);
            this.btnCloseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.btnCloseInfo.Name = "btnCloseInfo";
            this.btnCloseInfo.Size = new System.Drawing.Size(12, 12);
            this.btnCloseInfo.TabIndex = 3;
            this.btnCloseInfo.UseVisualStyleBackColor = false;
            this.btnCloseInfo.Click += new System.EventHandler(this.btnCloseInfo_Click);
            // 
            // lblImagePath
            // 
            this.lblImagePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImagePath.AutoEllipsis = true;
            this.lblImagePath.Location = new System.Drawing.Point(12, 23);
            this.lblImagePath.Name = "lblImagePath";
            this.lblImagePath.Size = new System.Drawing.Size(493, 13);
            this.lblImagePath.TabIndex = 0;
            this.lblImagePath.Text = "–";
            // 
            // lblImageSize
            // 
            this.lblImageSize.AutoSize = true;
            this.lblImageSize.Location = new System.Drawing.Point(12, 8);
            this.lblImageSize.Name = "lblImageSize";
            this.lblImageSize.Size = new System.Drawing.Size(12, 13);
            this.lblImageSize.TabIndex = 0;
            this.lblImageSize.Text = "–";
            // 
            // avTitlePanel
            // 
            this.avTitlePanel.BackgroundImageEnabled = false;
            this.avTitlePanel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avTitlePanel.ColorGradientStart = System.Drawing.SystemColors.ControlDark;
            this.avTitlePanel.Controls.Add(this.btnShowNext);
            this.avTitlePanel.Controls.Add(this.btnShowPrev);
            this.avTitlePanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.avTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.avTitlePanel.DoubleBufferedEnabled = true;
            this.avTitlePanel.DrawBottomLine = true;
            this.avTitlePanel.DrawGradient = true;
            this.avTitlePanel.DrawLeftLine = true;
            this.avTitlePanel.DrawRightLine = true;
            this.avTitlePanel.DrawTopLine = true;
            this.avTitlePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avTitlePanel.ForeColor = System.Drawing.Color.White;
            this.avTitlePanel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avTitlePanel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avTitlePanel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avTitlePanel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avTitlePanel.GradientAngle = 90F;
            this.avTitlePanel.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avTitlePanel.Image = null;
            this.avTitlePanel.ImageXPos = 4;
            this.avTitlePanel.ImageYPos = 3;
            this.avTitlePanel.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.avTitlePanel.Name = "avTitlePanel";
            this.avTitlePanel.Size = new System.Drawing.Size(524, 34);
            this.avTitlePanel.TabIndex = 6;
            this.avTitlePanel.Text = "Slide 1/5";
            this.avTitlePanel.TextMargin = new System.Windows.Forms.Padding(0);
            this.avTitlePanel.ThemesEnabled = true;
            this.avTitlePanel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avTitlePanel.MouseEnter += new System.EventHandler(this.avTitlePanel_MouseEnter);
            this.avTitlePanel.MouseLeave += new System.EventHandler(this.avTitlePanel_MouseLeave);
            this.avTitlePanel.MouseHover += new System.EventHandler(this.avTitlePanel_MouseHover);
            // 
            // btnShowNext
            // 
            this.btnShowNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnShowNext.ForeColor = System.Drawing.Color.Black;
            this.btnShowNext.Location = new System.Drawing.Point(497, 5);
            this.btnShowNext.Name = "btnShowNext";
            this.btnShowNext.Size = new System.Drawing.Size(23, 23);
            this.btnShowNext.TabIndex = 5;
            this.btnShowNext.Text = ">";
            this.btnShowNext.UseVisualStyleBackColor = true;
            this.btnShowNext.Visible = false;
            this.btnShowNext.Click += new System.EventHandler(this.btnShowNext_Click);
            // 
            // btnShowPrev
            // 
            this.btnShowPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnShowPrev.ForeColor = System.Drawing.Color.Black;
            this.btnShowPrev.Location = new System.Drawing.Point(7, 6);
            this.btnShowPrev.Name = "btnShowPrev";
            this.btnShowPrev.Size = new System.Drawing.Size(23, 23);
            this.btnShowPrev.TabIndex = 5;
            this.btnShowPrev.Text = "<";
            this.btnShowPrev.UseVisualStyleBackColor = true;
            this.btnShowPrev.Visible = false;
            this.btnShowPrev.Click += new System.EventHandler(this.btnShowPrev_Click);
            // 
            // panelEmpty
            // 
            this.panelEmpty.Controls.Add(this.lblEmpty);
            this.panelEmpty.Controls.Add(this.btnAddSlide2);
            this.panelEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEmpty.Location = new System.Drawing.Point(0, 0);
            this.panelEmpty.Name = "panelEmpty";
            this.panelEmpty.Size = new System.Drawing.Size(524, 219);
            this.panelEmpty.TabIndex = 0;
            this.panelEmpty.Resize += new System.EventHandler(this.panelEmpty_Resize);
            // 
            // lblEmpty
            // 
            this.lblEmpty.Location = new System.Drawing.Point(33, 44);
            this.lblEmpty.Name = "lblEmpty";
            this.lblEmpty.Size = new System.Drawing.Size(478, 23);
            this.lblEmpty.TabIndex = 0;
            this.lblEmpty.Text = "Ve slideru není žádný snímek";
            this.lblEmpty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnAddSlide2
            // 
            this.btnAddSlide2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSlide2.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSlide2.Image")));
            this.btnAddSlide2.Location = new System.Drawing.Point(187, 78);
            this.btnAddSlide2.Name = "btnAddSlide2";
            this.btnAddSlide2.Size = new System.Drawing.Size(124, 25);
            this.btnAddSlide2.TabIndex = 4;
            this.btnAddSlide2.Text = "Přidat slide";
            this.btnAddSlide2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddSlide2.UseVisualStyleBackColor = true;
            this.btnAddSlide2.Click += new System.EventHandler(this.btnAddSlide_Click);
            // 
            // pSliderSettings
            // 
            this.pSliderSettings.Controls.Add(this.pPictureView);
            this.pSliderSettings.Controls.Add(this.panel2);
            this.pSliderSettings.Controls.Add(this.panel1);
            this.pSliderSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pSliderSettings.Location = new System.Drawing.Point(0, 78);
            this.pSliderSettings.Name = "pSliderSettings";
            this.pSliderSettings.Size = new System.Drawing.Size(524, 223);
            this.pSliderSettings.TabIndex = 4;
            // 
            // pPictureView
            // 
            this.pPictureView.AutoScroll = true;
            this.pPictureView.BackColor = System.Drawing.Color.White;
            this.pPictureView.Controls.Add(this.btnHoverDeleteImage);
            this.pPictureView.Controls.Add(this.btnHoverSelectImage);
            this.pPictureView.Controls.Add(this.lvSlides);
            this.pPictureView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pPictureView.Location = new System.Drawing.Point(0, 27);
            this.pPictureView.Name = "pPictureView";
            this.pPictureView.Size = new System.Drawing.Size(524, 156);
            this.pPictureView.TabIndex = 1;
            // 
            // btnHoverDeleteImage
            // 
            this.btnHoverDeleteImage.BackColor = System.Drawing.Color.Transparent;
            this.btnHoverDeleteImage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnHoverDeleteImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHoverDeleteImage.Location = new System.Drawing.Point(20, 0);
            this.btnHoverDeleteImage.Name = "btnHoverDeleteImage";
            this.btnHoverDeleteImage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnHoverDeleteImage.Size = new System.Drawing.Size(21, 21);
            this.btnHoverDeleteImage.TabIndex = 2;
            this.btnHoverDeleteImage.Text = "×";
            this.btnHoverDeleteImage.UseVisualStyleBackColor = false;
            this.btnHoverDeleteImage.Visible = false;
            this.btnHoverDeleteImage.Click += new System.EventHandler(this.btnHoverDeleteImage_Click);
            // 
            // btnHoverSelectImage
            // 
            this.btnHoverSelectImage.BackColor = System.Drawing.Color.Transparent;
            this.btnHoverSelectImage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnHoverSelectImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHoverSelectImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnHoverSelectImage.Location = new System.Drawing.Point(0, 0);
            this.btnHoverSelectImage.Name = "btnHoverSelectImage";
            this.btnHoverSelectImage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnHoverSelectImage.Size = new System.Drawing.Size(21, 21);
            this.btnHoverSelectImage.TabIndex = 1;
            this.btnHoverSelectImage.Text = "...";
            this.btnHoverSelectImage.UseVisualStyleBackColor = false;
            this.btnHoverSelectImage.Visible = false;
            this.btnHoverSelectImage.Click += new System.EventHandler(this.btnHoverSelectImage_Click);
            // 
            // lvSlides
            // 
            this.lvSlides.AllowDrop = true;
            this.lvSlides.BackColor = System.Drawing.Color.White;
            this.lvSlides.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvSlides.HideSelection = false;
            this.lvSlides.Location = new System.Drawing.Point(7, 3);
            this.lvSlides.MultiSelect = false;
            this.lvSlides.Name = "lvSlides";
            this.lvSlides.OwnerDraw = true;
            this.lvSlides.Scrollable = false;
            this.lvSlides.Size = new System.Drawing.Size(517, 126);
            this.lvSlides.StateImageList = this.stateImageList;
            this.lvSlides.TabIndex = 0;          
            this.lvSlides.UseCompatibleStateImageBehavior = false;
            this.lvSlides.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lvSlides_DrawItem);
            this.lvSlides.ItemActivate += new System.EventHandler(this.lvSlides_ItemActivate);
            this.lvSlides.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvSlides_ItemDrag);
            this.lvSlides.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvSlides_ItemMouseHover);
            this.lvSlides.SelectedIndexChanged += new System.EventHandler(this.lvSlides_SelectedIndexChanged);
            this.lvSlides.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvSlides_DragDrop);
            this.lvSlides.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvSlides_DragEnter);
            this.lvSlides.DragOver += new System.Windows.Forms.DragEventHandler(this.lvSlides_DragOver);
            this.lvSlides.Leave += new System.EventHandler(this.lvSlides_Leave);
            this.lvSlides.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvSlides_MouseClick);
            this.lvSlides.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvSlides_MouseDown);
            this.lvSlides.MouseLeave += new System.EventHandler(this.lvSlides_MouseLeave);
            this.lvSlides.MouseHover += new System.EventHandler(this.lvSlides_MouseHover);
            this.lvSlides.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvSlides_MouseUp);
            // 
            // stateImageList
            // 
            this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stateImageList.Images.SetKeyName(0, "Exclamation-16x16.png");

            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblSchema);
            this.panel2.Controls.Add(this.chbAutomaticSlide);
            this.panel2.Controls.Add(this.chbShowNavigation);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(524, 27);
            this.panel2.TabIndex = 6;
            // 
            // lblSchema
            // 
            this.lblSchema.AutoSize = true;
            this.lblSchema.Location = new System.Drawing.Point(417, 7);
            this.lblSchema.Name = "lblSchema";
            this.lblSchema.Size = new System.Drawing.Size(46, 13);
            this.lblSchema.TabIndex = 2;
            this.lblSchema.Text = "Schema";
            // 
            // chbAutomaticSlide
            // 
            this.chbAutomaticSlide.AutoSize = true;
            this.chbAutomaticSlide.Location = new System.Drawing.Point(24, 7);
            this.chbAutomaticSlide.Name = "chbAutomaticSlide";
            this.chbAutomaticSlide.Size = new System.Drawing.Size(151, 17);
            this.chbAutomaticSlide.TabIndex = 0;
            this.chbAutomaticSlide.Text = "Automaticky měnit reklamy";
            this.chbAutomaticSlide.UseVisualStyleBackColor = true;
            // 
            // chbShowNavigation
            // 
            this.chbShowNavigation.AutoSize = true;
            this.chbShowNavigation.Location = new System.Drawing.Point(204, 7);
            this.chbShowNavigation.Name = "chbShowNavigation";
            this.chbShowNavigation.Size = new System.Drawing.Size(206, 17);
            this.chbShowNavigation.TabIndex = 1;
            this.chbShowNavigation.Text = "Zobrazovat navigační tlačítka a šipky";
            this.chbShowNavigation.UseVisualStyleBackColor = true;
            this.chbShowNavigation.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnMoveRight);
            this.panel1.Controls.Add(this.btnMoveLeft);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnAddSlide);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 183);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(524, 40);
            this.panel1.TabIndex = 5;
            // 
            // btnMoveRight
            // 
            this.btnMoveRight.Location = new System.Drawing.Point(33, 3);
            this.btnMoveRight.Name = "btnMoveRight";
            this.btnMoveRight.Size = new System.Drawing.Size(25, 25);
            this.btnMoveRight.TabIndex = 5;
            this.btnMoveRight.Text = ">";
            this.btnMoveRight.UseVisualStyleBackColor = true;
            this.btnMoveRight.Click += new System.EventHandler(this.btnMoveRight_Click);
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.Location = new System.Drawing.Point(7, 3);
            this.btnMoveLeft.Name = "btnMoveLeft";
            this.btnMoveLeft.Size = new System.Drawing.Size(25, 25);
            this.btnMoveLeft.TabIndex = 5;
            this.btnMoveLeft.Text = "<";
            this.btnMoveLeft.UseVisualStyleBackColor = true;
            this.btnMoveLeft.Click += new System.EventHandler(this.btnMoveLeft_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(418, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(99, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Smazat slide";
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAddSlide
            // 
            this.btnAddSlide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSlide.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSlide.Image")));
            this.btnAddSlide.Location = new System.Drawing.Point(313, 3);
            this.btnAddSlide.Name = "btnAddSlide";
            this.btnAddSlide.Size = new System.Drawing.Size(99, 25);
            this.btnAddSlide.TabIndex = 4;
            this.btnAddSlide.Text = "Přidat slide";
            this.btnAddSlide.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddSlide.UseVisualStyleBackColor = true;
            this.btnAddSlide.Click += new System.EventHandler(this.btnAddSlide_Click);
            // 
            // chbSliderEnabled
            // 
            this.chbSliderEnabled.AutoSize = true;
            this.chbSliderEnabled.Checked = true;
            this.chbSliderEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSliderEnabled.Dock = System.Windows.Forms.DockStyle.Top;
            this.chbSliderEnabled.Location = new System.Drawing.Point(0, 0);
            this.chbSliderEnabled.Name = "chbSliderEnabled";
            this.chbSliderEnabled.Padding = new System.Windows.Forms.Padding(0, 20, 0, 5);
            this.chbSliderEnabled.Size = new System.Drawing.Size(524, 42);
            this.chbSliderEnabled.TabIndex = 2;
            this.chbSliderEnabled.Text = "Zobrazovat slider na úvodní stránce eshopu";
            this.chbSliderEnabled.UseVisualStyleBackColor = true;
            this.chbSliderEnabled.CheckedChanged += new System.EventHandler(this.chbSliderEnabled_CheckedChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgList.ImageSize = new System.Drawing.Size(16, 16);
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // hoverTimer
            // 
            this.hoverTimer.Tick += new System.EventHandler(this.hoverTimer_Tick);
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = false;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 42);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(524, 36);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Gradient;
            this.warningPanel1.TabIndex = 5;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.Visible = false;
            // 
            // Slider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pSlide);
            this.Controls.Add(this.pSliderSettings);
            this.Controls.Add(this.warningPanel1);
            this.Controls.Add(this.chbSliderEnabled);
            this.Name = "Slider";
            this.Size = new System.Drawing.Size(524, 520);
            this.pSlide.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpSlideSetting.ResumeLayout(false);
            this.pSlideSetting.ResumeLayout(false);
            this.pSlideSetting.PerformLayout();
            this.tbThumbnail.ResumeLayout(false);
            this.pSlideImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnShowInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSlide)).EndInit();
            this.pImageInfo.ResumeLayout(false);
            this.pImageInfo.PerformLayout();
            this.avTitlePanel.ResumeLayout(false);
            this.panelEmpty.ResumeLayout(false);
            this.pSliderSettings.ResumeLayout(false);
            this.pPictureView.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel pSlide;
        private System.Windows.Forms.Panel pSlideSetting;
        private System.Windows.Forms.Panel pSlideImage;
        private System.Windows.Forms.PictureBox pbSlide;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txSlideTitle;
        private System.Windows.Forms.Panel pSliderSettings;
        private System.Windows.Forms.CheckBox chbAutomaticSlide;
        private System.Windows.Forms.CheckBox chbShowNavigation;
        private System.Windows.Forms.CheckBox chbSliderEnabled;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txSlideDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txSlideLink;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel pPictureView;
        private System.Windows.Forms.ListView lvSlides;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAddSlide;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpSlideSetting;
        private System.Windows.Forms.TabPage tbThumbnail;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pImageInfo;
        private Quaretix.InShop.Designer.GUI.Components.WarningPanel warningPanel1;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel avTitlePanel;
        private System.Windows.Forms.Button btnMoveRight;
        private System.Windows.Forms.Button btnMoveLeft;
        private System.Windows.Forms.Button btnShowNext;
        private System.Windows.Forms.Button btnShowPrev;
        private  Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnHoverDeleteImage;
        private  Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnHoverSelectImage;
        private System.Windows.Forms.Timer hoverTimer;
        private System.Windows.Forms.Panel panelEmpty;
        private System.Windows.Forms.Label lblEmpty;
        private System.Windows.Forms.Button btnAddSlide2;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.Label lblImagePath;
        private System.Windows.Forms.Label lblImageSize;
        private System.Windows.Forms.PictureBox btnShowInfo;
        private System.Windows.Forms.Button btnCloseInfo;
        private System.Windows.Forms.Label lblSchema;

    }
}
