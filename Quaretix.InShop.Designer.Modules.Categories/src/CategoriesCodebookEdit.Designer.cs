namespace Quaretix.InShop.Designer.Modules
{
	partial class CategoriesCodebookEdit
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesCodebookEdit));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tpImages = new System.Windows.Forms.TabPage();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pBanner = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.tsBanner = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.pbBanner = new System.Windows.Forms.PictureBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAddPicture = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnAddThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAddBigPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAddBanner = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDeletePicture = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnDeleteThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDeleteBigPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDeleteBanner = new System.Windows.Forms.ToolStripMenuItem();
			this.imageListBox = new Quaretix.InShop.Designer.GUI.Components.ImageListBox();
			this.tbParams = new System.Windows.Forms.TabPage();
			this.gbLangAttrs = new System.Windows.Forms.GroupBox();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tpDescription = new System.Windows.Forms.TabPage();
			this.wysiwygEditorDescription = new Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor();
			this.tpEnhancedDescription = new System.Windows.Forms.TabPage();
			this.wysiwygEditorEnhancedDescription = new Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor();
			this.leCategoryName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.gbCheckboxes = new System.Windows.Forms.GroupBox();
			this.cbHidden = new System.Windows.Forms.CheckBox();
			this.cbSaleForbidden = new System.Windows.Forms.CheckBox();
			this.tbFiles = new System.Windows.Forms.TabControl();
			this.tpDiscounts = new System.Windows.Forms.TabPage();
			this.tcDiscounts = new System.Windows.Forms.TabControl();
			this.tpGlobal = new System.Windows.Forms.TabPage();
			this.ceGuestDiscount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceDiscount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.tpAccountGroupsDiscount = new System.Windows.Forms.TabPage();
			this.dgAccountGroupDiscount = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.btnAccountGroupDiscountAdd = new System.Windows.Forms.ToolStripButton();
			this.btnAccountGroupDiscountEdit = new System.Windows.Forms.ToolStripButton();
			this.btnAccountGroupDiscountDelete = new System.Windows.Forms.ToolStripButton();
			this.tpAccountDiscount = new System.Windows.Forms.TabPage();
			this.dgAccountDiscount = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.btnAccountDiscountAdd = new System.Windows.Forms.ToolStripButton();
			this.btnAccountDiscountEdit = new System.Windows.Forms.ToolStripButton();
			this.btnAccountDiscountDelete = new System.Windows.Forms.ToolStripButton();
			this.tabSEO = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel12 = new System.Windows.Forms.Panel();
			this.tbPageDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbTitleEnabled = new System.Windows.Forms.CheckBox();
			this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel17 = new System.Windows.Forms.Panel();
			this.tbOldUrl = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leShowUrl = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbFriendlyName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbFriendlyNameEnabled = new System.Windows.Forms.CheckBox();
			this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbKeyWords = new System.Windows.Forms.ListBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.btnUpdateKeyWord = new System.Windows.Forms.Button();
			this.btnDeleteKeyWord = new System.Windows.Forms.Button();
			this.btnAddKeyWord = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.ulKeywords = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.tpExternalCategorizations = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnSelectZboziCZCategory = new System.Windows.Forms.Button();
			this.tbZboziCZCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnSelectHeurekaSKCategory = new System.Windows.Forms.Button();
			this.btnSelectHeurekaCategory = new System.Windows.Forms.Button();
			this.btnSelectGoogleSKCategory = new System.Windows.Forms.Button();
			this.btnSelectGoogleCategory = new System.Windows.Forms.Button();
			this.tbHeurekaSKCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbHeurekaCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbGoogleSKCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbGoogleCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.underlineLabel3 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.tabUrl = new System.Windows.Forms.TabPage();
			this.tbOwnFields = new System.Windows.Forms.TabPage();
			this.tpParams = new System.Windows.Forms.TabPage();
			this.tsProperties = new System.Windows.Forms.ToolStrip();
			this.tsParamKindUp = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.tsParamKindDown = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.lbSelectPropertyKinds = new System.Windows.Forms.Label();
			this.clPropertyKinds = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
			this.tpProductSaveRules = new System.Windows.Forms.TabPage();
			this.productSaveRulesControl1 = new Quaretix.InShop.Designer.Codebooks.ProductSaveRulesControl();
			this.panelMain = new System.Windows.Forms.Panel();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.warningPanel = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
			this.tpImages.SuspendLayout();
			this.pBanner.SuspendLayout();
			this.tsBanner.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbBanner)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.tbParams.SuspendLayout();
			this.gbLangAttrs.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tpDescription.SuspendLayout();
			this.tpEnhancedDescription.SuspendLayout();
			this.gbCheckboxes.SuspendLayout();
			this.tbFiles.SuspendLayout();
			this.tpDiscounts.SuspendLayout();
			this.tcDiscounts.SuspendLayout();
			this.tpGlobal.SuspendLayout();
			this.tpAccountGroupsDiscount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAccountGroupDiscount)).BeginInit();
			this.toolStrip2.SuspendLayout();
			this.tpAccountDiscount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAccountDiscount)).BeginInit();
			this.toolStrip3.SuspendLayout();
			this.tabSEO.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel12.SuspendLayout();
			this.panel17.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.tpExternalCategorizations.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tpParams.SuspendLayout();
			this.tsProperties.SuspendLayout();
			this.tpProductSaveRules.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tpImages
			// 
			this.tpImages.Controls.Add(this.splitter1);
			this.tpImages.Controls.Add(this.pBanner);
			this.tpImages.Controls.Add(this.toolStrip1);
			this.tpImages.Controls.Add(this.imageListBox);
			this.tpImages.Location = new System.Drawing.Point(4, 22);
			this.tpImages.Name = "tpImages";
			this.tpImages.Padding = new System.Windows.Forms.Padding(3);
			this.tpImages.Size = new System.Drawing.Size(918, 677);
			this.tpImages.TabIndex = 2;
			this.tpImages.Text = "Obrazky";
			this.tpImages.UseVisualStyleBackColor = true;
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(3, 146);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(912, 3);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// pBanner
			// 
			this.pBanner.AutoScroll = true;
			this.pBanner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pBanner.Controls.Add(this.linkLabel1);
			this.pBanner.Controls.Add(this.tsBanner);
			this.pBanner.Controls.Add(this.pbBanner);
			this.pBanner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pBanner.Location = new System.Drawing.Point(3, 146);
			this.pBanner.MinimumSize = new System.Drawing.Size(2, 50);
			this.pBanner.Name = "pBanner";
			this.pBanner.Size = new System.Drawing.Size(912, 528);
			this.pBanner.TabIndex = 10;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.linkLabel1.Location = new System.Drawing.Point(0, 513);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(910, 13);
			this.linkLabel1.TabIndex = 2;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkLabel1";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// tsBanner
			// 
			this.tsBanner.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.tsBanner.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
			this.tsBanner.Location = new System.Drawing.Point(0, 0);
			this.tsBanner.Name = "tsBanner";
			this.tsBanner.Size = new System.Drawing.Size(910, 25);
			this.tsBanner.TabIndex = 1;
			this.tsBanner.Text = "toolStrip4";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(44, 22);
			this.toolStripLabel1.Text = "Banner";
			// 
			// pbBanner
			// 
			this.pbBanner.Location = new System.Drawing.Point(0, 28);
			this.pbBanner.Name = "pbBanner";
			this.pbBanner.Size = new System.Drawing.Size(127, 50);
			this.pbBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbBanner.TabIndex = 0;
			this.pbBanner.TabStop = false;
			this.pbBanner.Click += new System.EventHandler(this.pbBanner_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddPicture,
            this.btnDeletePicture});
			this.toolStrip1.Location = new System.Drawing.Point(3, 121);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(912, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnAddPicture
			// 
			this.btnAddPicture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddThumbnail,
            this.btnAddBigPicture,
            this.btnAddBanner});
			this.btnAddPicture.Image = ((System.Drawing.Image)(resources.GetObject("btnAddPicture.Image")));
			this.btnAddPicture.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAddPicture.Name = "btnAddPicture";
			this.btnAddPicture.Size = new System.Drawing.Size(126, 22);
			this.btnAddPicture.Text = "Priradit obrazek";
			// 
			// btnAddThumbnail
			// 
			this.btnAddThumbnail.Image = ((System.Drawing.Image)(resources.GetObject("btnAddThumbnail.Image")));
			this.btnAddThumbnail.Name = "btnAddThumbnail";
			this.btnAddThumbnail.Size = new System.Drawing.Size(222, 30);
			this.btnAddThumbnail.Text = "Priradit nahledovy obrazek";
			this.btnAddThumbnail.Click += new System.EventHandler(this.btnAddThumbnail_Click);
			// 
			// btnAddBigPicture
			// 
			this.btnAddBigPicture.Image = ((System.Drawing.Image)(resources.GetObject("btnAddBigPicture.Image")));
			this.btnAddBigPicture.Name = "btnAddBigPicture";
			this.btnAddBigPicture.Size = new System.Drawing.Size(222, 30);
			this.btnAddBigPicture.Text = "Priradit obrazek";
			this.btnAddBigPicture.Click += new System.EventHandler(this.btnAddBigPicture_Click);
			// 
			// btnAddBanner
			// 
			this.btnAddBanner.Image = ((System.Drawing.Image)(resources.GetObject("btnAddBanner.Image")));
			this.btnAddBanner.Name = "btnAddBanner";
			this.btnAddBanner.Size = new System.Drawing.Size(222, 30);
			this.btnAddBanner.Text = "Priradit banner";
			this.btnAddBanner.Click += new System.EventHandler(this.btnAddBanner_Click);
			// 
			// btnDeletePicture
			// 
			this.btnDeletePicture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeleteThumbnail,
            this.btnDeleteBigPicture,
            this.btnDeleteBanner});
			this.btnDeletePicture.Image = ((System.Drawing.Image)(resources.GetObject("btnDeletePicture.Image")));
			this.btnDeletePicture.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDeletePicture.Name = "btnDeletePicture";
			this.btnDeletePicture.Size = new System.Drawing.Size(137, 22);
			this.btnDeletePicture.Text = "Odstranit obrazek";
			// 
			// btnDeleteThumbnail
			// 
			this.btnDeleteThumbnail.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteThumbnail.Image")));
			this.btnDeleteThumbnail.Name = "btnDeleteThumbnail";
			this.btnDeleteThumbnail.Size = new System.Drawing.Size(175, 30);
			this.btnDeleteThumbnail.Text = "Odstranit nahled";
			this.btnDeleteThumbnail.Click += new System.EventHandler(this.btnDeleteThumbnail_Click);
			// 
			// btnDeleteBigPicture
			// 
			this.btnDeleteBigPicture.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteBigPicture.Image")));
			this.btnDeleteBigPicture.Name = "btnDeleteBigPicture";
			this.btnDeleteBigPicture.Size = new System.Drawing.Size(175, 30);
			this.btnDeleteBigPicture.Text = "Odstranit obrazek";
			this.btnDeleteBigPicture.Click += new System.EventHandler(this.btnDeleteBigPicture_Click);
			// 
			// btnDeleteBanner
			// 
			this.btnDeleteBanner.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteBanner.Image")));
			this.btnDeleteBanner.Name = "btnDeleteBanner";
			this.btnDeleteBanner.Size = new System.Drawing.Size(175, 30);
			this.btnDeleteBanner.Text = "Odstranit banner";
			this.btnDeleteBanner.Click += new System.EventHandler(this.btnDeleteBanner_Click);
			// 
			// imageListBox
			// 
			this.imageListBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.imageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.imageListBox.FiltToView = true;
			this.imageListBox.FormattingEnabled = true;
			this.imageListBox.IntegralHeight = false;
			this.imageListBox.ItemHeight = 115;
			this.imageListBox.Location = new System.Drawing.Point(3, 3);
			this.imageListBox.MinimumSize = new System.Drawing.Size(4, 70);
			this.imageListBox.Name = "imageListBox";
			this.imageListBox.Size = new System.Drawing.Size(912, 118);
			this.imageListBox.StrImageNoItem = "Obrazek neni k dispozici.";
			this.imageListBox.StrSizeFormat = "{0}x{1} pixelu, {2} kB";
			this.imageListBox.StrThumbnailNoItem = "Obrazek neni k dispozici.";
			this.imageListBox.TabIndex = 10;
			this.imageListBox.ThumbnailSize = Quaretix.InShop.Designer.GUI.Components.EnumThumbnailSize.Small;
			this.imageListBox.MouseImageClick += new Quaretix.InShop.Designer.GUI.Components.ImageListBox.OnMouseImageClick(this.imageListBox_MouseImageClick);
			this.imageListBox.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tbParams
			// 
			this.tbParams.BackColor = System.Drawing.Color.Transparent;
			this.tbParams.Controls.Add(this.gbLangAttrs);
			this.tbParams.Controls.Add(this.gbCheckboxes);
			this.tbParams.Location = new System.Drawing.Point(4, 22);
			this.tbParams.Name = "tbParams";
			this.tbParams.Padding = new System.Windows.Forms.Padding(3);
			this.tbParams.Size = new System.Drawing.Size(918, 677);
			this.tbParams.TabIndex = 0;
			this.tbParams.Text = "Parametry";
			this.tbParams.UseVisualStyleBackColor = true;
			this.tbParams.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// gbLangAttrs
			// 
			this.gbLangAttrs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbLangAttrs.Controls.Add(this.tabControl2);
			this.gbLangAttrs.Controls.Add(this.leCategoryName);
			this.gbLangAttrs.Location = new System.Drawing.Point(13, 12);
			this.gbLangAttrs.Name = "gbLangAttrs";
			this.gbLangAttrs.Size = new System.Drawing.Size(893, 590);
			this.gbLangAttrs.TabIndex = 6;
			this.gbLangAttrs.TabStop = false;
			this.gbLangAttrs.Text = "gbLangAttrs";
			this.gbLangAttrs.MouseHover += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.Controls.Add(this.tpDescription);
			this.tabControl2.Controls.Add(this.tpEnhancedDescription);
			this.tabControl2.Location = new System.Drawing.Point(15, 72);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(862, 503);
			this.tabControl2.TabIndex = 4;
			// 
			// tpDescription
			// 
			this.tpDescription.Controls.Add(this.wysiwygEditorDescription);
			this.tpDescription.Location = new System.Drawing.Point(4, 22);
			this.tpDescription.Name = "tpDescription";
			this.tpDescription.Padding = new System.Windows.Forms.Padding(3);
			this.tpDescription.Size = new System.Drawing.Size(854, 477);
			this.tpDescription.TabIndex = 0;
			this.tpDescription.Text = "Popis";
			this.tpDescription.UseVisualStyleBackColor = true;
			// 
			// wysiwygEditorDescription
			// 
			this.wysiwygEditorDescription.AllowAllRelativeImages = false;
			this.wysiwygEditorDescription.DesignMode = true;
			this.wysiwygEditorDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wysiwygEditorDescription.Domain = null;
			this.wysiwygEditorDescription.FileLog = null;
			this.wysiwygEditorDescription.FormPlacementManager = null;
			this.wysiwygEditorDescription.HtmlBodyCode = "";
			this.wysiwygEditorDescription.InsertImageEnabled = false;
			this.wysiwygEditorDescription.IsFullScreenEnabled = true;
			this.wysiwygEditorDescription.KeepSourceInTextMode = true;
			this.wysiwygEditorDescription.LocalImages = null;
			this.wysiwygEditorDescription.LocalImagesRoot = null;
			this.wysiwygEditorDescription.Location = new System.Drawing.Point(3, 3);
			this.wysiwygEditorDescription.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.wysiwygEditorDescription.Name = "wysiwygEditorDescription";
			this.wysiwygEditorDescription.ReadOnly = false;
			this.wysiwygEditorDescription.Size = new System.Drawing.Size(848, 471);
			this.wysiwygEditorDescription.TabIndex = 1;
			this.wysiwygEditorDescription.WarnOnDataLost = true;
			this.wysiwygEditorDescription.WasImageInserted = false;
			this.wysiwygEditorDescription.WysiwygModeDisabled = false;
			this.wysiwygEditorDescription.XhtmlBodyCode = "";
			this.wysiwygEditorDescription.CodeChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
			this.wysiwygEditorDescription.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// tpEnhancedDescription
			// 
			this.tpEnhancedDescription.Controls.Add(this.wysiwygEditorEnhancedDescription);
			this.tpEnhancedDescription.Location = new System.Drawing.Point(4, 22);
			this.tpEnhancedDescription.Name = "tpEnhancedDescription";
			this.tpEnhancedDescription.Padding = new System.Windows.Forms.Padding(3);
			this.tpEnhancedDescription.Size = new System.Drawing.Size(854, 477);
			this.tpEnhancedDescription.TabIndex = 1;
			this.tpEnhancedDescription.Text = "Rozsireny popis";
			this.tpEnhancedDescription.UseVisualStyleBackColor = true;
			// 
			// wysiwygEditorEnhancedDescription
			// 
			this.wysiwygEditorEnhancedDescription.AllowAllRelativeImages = false;
			this.wysiwygEditorEnhancedDescription.DesignMode = true;
			this.wysiwygEditorEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wysiwygEditorEnhancedDescription.Domain = null;
			this.wysiwygEditorEnhancedDescription.FileLog = null;
			this.wysiwygEditorEnhancedDescription.FormPlacementManager = null;
			this.wysiwygEditorEnhancedDescription.HtmlBodyCode = "";
			this.wysiwygEditorEnhancedDescription.InsertImageEnabled = false;
			this.wysiwygEditorEnhancedDescription.IsFullScreenEnabled = true;
			this.wysiwygEditorEnhancedDescription.KeepSourceInTextMode = true;
			this.wysiwygEditorEnhancedDescription.LocalImages = null;
			this.wysiwygEditorEnhancedDescription.LocalImagesRoot = null;
			this.wysiwygEditorEnhancedDescription.Location = new System.Drawing.Point(3, 3);
			this.wysiwygEditorEnhancedDescription.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.wysiwygEditorEnhancedDescription.Name = "wysiwygEditorEnhancedDescription";
			this.wysiwygEditorEnhancedDescription.ReadOnly = false;
			this.wysiwygEditorEnhancedDescription.Size = new System.Drawing.Size(848, 471);
			this.wysiwygEditorEnhancedDescription.TabIndex = 5;
			this.wysiwygEditorEnhancedDescription.WarnOnDataLost = true;
			this.wysiwygEditorEnhancedDescription.WasImageInserted = false;
			this.wysiwygEditorEnhancedDescription.WysiwygModeDisabled = false;
			this.wysiwygEditorEnhancedDescription.XhtmlBodyCode = "";
			this.wysiwygEditorEnhancedDescription.CodeChanged += new System.EventHandler(this.wysiwygEditorDescription_CodeChanged);
			this.wysiwygEditorEnhancedDescription.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// leCategoryName
			// 
			this.leCategoryName.AcceptsReturn = true;
			this.leCategoryName.AcceptsTab = true;
			this.leCategoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.leCategoryName.ClearButtonVisible = false;
			this.leCategoryName.ClearOnBack = false;
			this.leCategoryName.EmptyText = "";
			this.leCategoryName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.leCategoryName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.leCategoryName.LabelSpacing = 0;
			this.leCategoryName.LabelText = "Název";
			this.leCategoryName.Location = new System.Drawing.Point(15, 36);
			this.leCategoryName.Name = "leCategoryName";
			this.leCategoryName.Size = new System.Drawing.Size(862, 21);
			this.leCategoryName.TabIndex = 0;
			this.leCategoryName.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.leCategoryName.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// gbCheckboxes
			// 
			this.gbCheckboxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbCheckboxes.Controls.Add(this.cbHidden);
			this.gbCheckboxes.Controls.Add(this.cbSaleForbidden);
			this.gbCheckboxes.Location = new System.Drawing.Point(13, 608);
			this.gbCheckboxes.Name = "gbCheckboxes";
			this.gbCheckboxes.Size = new System.Drawing.Size(893, 57);
			this.gbCheckboxes.TabIndex = 5;
			this.gbCheckboxes.TabStop = false;
			this.gbCheckboxes.Text = "gbCheckboxes";
			this.gbCheckboxes.MouseHover += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// cbHidden
			// 
			this.cbHidden.AutoSize = true;
			this.cbHidden.Location = new System.Drawing.Point(18, 24);
			this.cbHidden.Name = "cbHidden";
			this.cbHidden.Size = new System.Drawing.Size(95, 17);
			this.cbHidden.TabIndex = 2;
			this.cbHidden.Text = "Skryt kategorii";
			this.cbHidden.UseVisualStyleBackColor = true;
			this.cbHidden.CheckedChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// cbSaleForbidden
			// 
			this.cbSaleForbidden.AutoSize = true;
			this.cbSaleForbidden.Location = new System.Drawing.Point(162, 24);
			this.cbSaleForbidden.Name = "cbSaleForbidden";
			this.cbSaleForbidden.Size = new System.Drawing.Size(198, 17);
			this.cbSaleForbidden.TabIndex = 3;
			this.cbSaleForbidden.Text = "Zakaz nakupu zbozi z teto kategorie";
			this.cbSaleForbidden.UseVisualStyleBackColor = true;
			this.cbSaleForbidden.CheckedChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// tbFiles
			// 
			this.tbFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFiles.Controls.Add(this.tbParams);
			this.tbFiles.Controls.Add(this.tpImages);
			this.tbFiles.Controls.Add(this.tpDiscounts);
			this.tbFiles.Controls.Add(this.tabSEO);
			this.tbFiles.Controls.Add(this.tpExternalCategorizations);
			this.tbFiles.Controls.Add(this.tabUrl);
			this.tbFiles.Controls.Add(this.tbOwnFields);
			this.tbFiles.Controls.Add(this.tpParams);
			this.tbFiles.Controls.Add(this.tpProductSaveRules);
			this.tbFiles.Location = new System.Drawing.Point(13, 6);
			this.tbFiles.Name = "tbFiles";
			this.tbFiles.SelectedIndex = 0;
			this.tbFiles.Size = new System.Drawing.Size(926, 703);
			this.tbFiles.TabIndex = 4;
			this.tbFiles.TabStop = false;
			this.tbFiles.SelectedIndexChanged += new System.EventHandler(this.tbFiles_SelectedIndexChanged);
			this.tbFiles.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tpDiscounts
			// 
			this.tpDiscounts.Controls.Add(this.tcDiscounts);
			this.tpDiscounts.Location = new System.Drawing.Point(4, 22);
			this.tpDiscounts.Name = "tpDiscounts";
			this.tpDiscounts.Padding = new System.Windows.Forms.Padding(3);
			this.tpDiscounts.Size = new System.Drawing.Size(918, 677);
			this.tpDiscounts.TabIndex = 3;
			this.tpDiscounts.Text = "Slevy";
			this.tpDiscounts.UseVisualStyleBackColor = true;
			// 
			// tcDiscounts
			// 
			this.tcDiscounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcDiscounts.Controls.Add(this.tpGlobal);
			this.tcDiscounts.Controls.Add(this.tpAccountGroupsDiscount);
			this.tcDiscounts.Controls.Add(this.tpAccountDiscount);
			this.tcDiscounts.Location = new System.Drawing.Point(13, 11);
			this.tcDiscounts.Name = "tcDiscounts";
			this.tcDiscounts.SelectedIndex = 0;
			this.tcDiscounts.Size = new System.Drawing.Size(892, 654);
			this.tcDiscounts.TabIndex = 0;
			this.tcDiscounts.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tpGlobal
			// 
			this.tpGlobal.Controls.Add(this.ceGuestDiscount);
			this.tpGlobal.Controls.Add(this.ceDiscount);
			this.tpGlobal.Location = new System.Drawing.Point(4, 22);
			this.tpGlobal.Name = "tpGlobal";
			this.tpGlobal.Padding = new System.Windows.Forms.Padding(3);
			this.tpGlobal.Size = new System.Drawing.Size(884, 628);
			this.tpGlobal.TabIndex = 0;
			this.tpGlobal.Text = "Sleva";
			this.tpGlobal.UseVisualStyleBackColor = true;
			// 
			// ceGuestDiscount
			// 
			this.ceGuestDiscount.AutoUpdateInterval = 500;
			this.ceGuestDiscount.AutoUpdateValue = true;
			this.ceGuestDiscount.CurrencyFormat = "{0}%";
			this.ceGuestDiscount.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceGuestDiscount.IgnoreDecimalSeparator = false;
			this.ceGuestDiscount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ceGuestDiscount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.ceGuestDiscount.LabelSpacing = 8;
			this.ceGuestDiscount.LabelText = "Sleva pro neregistrované zákazníky";
			this.ceGuestDiscount.Location = new System.Drawing.Point(232, 38);
			this.ceGuestDiscount.MaxLength = 20;
			this.ceGuestDiscount.MinusValueEnabled = false;
			this.ceGuestDiscount.Name = "ceGuestDiscount";
			this.ceGuestDiscount.NullString = "(nezadáno)";
			this.ceGuestDiscount.NumberFormat = "#,##0.00";
			this.ceGuestDiscount.Size = new System.Drawing.Size(44, 21);
			this.ceGuestDiscount.TabIndex = 3;
			this.ceGuestDiscount.Text = "0%";
			this.ceGuestDiscount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceGuestDiscount.TruncateNumberFormat = "#,##0.";
			this.ceGuestDiscount.Value = 0D;
			this.ceGuestDiscount.OnValueChanged += new System.EventHandler(this.ceGuestDiscount_OnValueChanged);
			// 
			// ceDiscount
			// 
			this.ceDiscount.AutoUpdateInterval = 500;
			this.ceDiscount.AutoUpdateValue = true;
			this.ceDiscount.CurrencyFormat = "{0}%";
			this.ceDiscount.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ceDiscount.IgnoreDecimalSeparator = false;
			this.ceDiscount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ceDiscount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.ceDiscount.LabelSpacing = 8;
			this.ceDiscount.LabelText = "Sleva pro vsechny vyrobky v teto kategorie";
			this.ceDiscount.Location = new System.Drawing.Point(232, 14);
			this.ceDiscount.MaxLength = 20;
			this.ceDiscount.MinusValueEnabled = false;
			this.ceDiscount.Name = "ceDiscount";
			this.ceDiscount.NullString = "(nezadáno)";
			this.ceDiscount.NumberFormat = "#,##0.00";
			this.ceDiscount.Size = new System.Drawing.Size(44, 21);
			this.ceDiscount.TabIndex = 0;
			this.ceDiscount.Text = "0%";
			this.ceDiscount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceDiscount.TruncateNumberFormat = "#,##0.";
			this.ceDiscount.Value = 0D;
			this.ceDiscount.OnValueChanged += new System.EventHandler(this.ceDiscount_OnValueChanged);
			this.ceDiscount.TextChanged += new System.EventHandler(this.ceDiscount_TextChanged);
			// 
			// tpAccountGroupsDiscount
			// 
			this.tpAccountGroupsDiscount.Controls.Add(this.dgAccountGroupDiscount);
			this.tpAccountGroupsDiscount.Controls.Add(this.toolStrip2);
			this.tpAccountGroupsDiscount.Location = new System.Drawing.Point(4, 22);
			this.tpAccountGroupsDiscount.Name = "tpAccountGroupsDiscount";
			this.tpAccountGroupsDiscount.Padding = new System.Windows.Forms.Padding(3);
			this.tpAccountGroupsDiscount.Size = new System.Drawing.Size(884, 628);
			this.tpAccountGroupsDiscount.TabIndex = 1;
			this.tpAccountGroupsDiscount.Text = "Slevy pro skupiny uctu";
			this.tpAccountGroupsDiscount.UseVisualStyleBackColor = true;
			// 
			// dgAccountGroupDiscount
			// 
			this.dgAccountGroupDiscount.AllowUserToAddRows = false;
			this.dgAccountGroupDiscount.AllowUserToDeleteRows = false;
			this.dgAccountGroupDiscount.AllowUserToOrderColumns = true;
			this.dgAccountGroupDiscount.AllowUserToResizeRows = false;
			this.dgAccountGroupDiscount.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgAccountGroupDiscount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgAccountGroupDiscount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgAccountGroupDiscount.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
			this.dgAccountGroupDiscount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgAccountGroupDiscount.Location = new System.Drawing.Point(3, 3);
			this.dgAccountGroupDiscount.MultiSelect = false;
			this.dgAccountGroupDiscount.Name = "dgAccountGroupDiscount";
			this.dgAccountGroupDiscount.ReadOnly = true;
			this.dgAccountGroupDiscount.RowHeadersVisible = false;
			this.dgAccountGroupDiscount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgAccountGroupDiscount.Size = new System.Drawing.Size(878, 622);
			this.dgAccountGroupDiscount.TabIndex = 1;
			this.dgAccountGroupDiscount.VirtualMode = true;
			this.dgAccountGroupDiscount.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgAccountGroupDiscount_CellValueNeeded);
			this.dgAccountGroupDiscount.SelectionChanged += new System.EventHandler(this.dgAccountGroupDiscount_SelectionChanged);
			this.dgAccountGroupDiscount.DoubleClick += new System.EventHandler(this.dgAccountGroupDiscount_DoubleClick);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column1.FillWeight = 80F;
			this.Column1.HeaderText = "Column1";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Column2.DefaultCellStyle = dataGridViewCellStyle1;
			this.Column2.FillWeight = 20F;
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			// 
			// toolStrip2
			// 
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAccountGroupDiscountAdd,
            this.btnAccountGroupDiscountEdit,
            this.btnAccountGroupDiscountDelete});
			this.toolStrip2.Location = new System.Drawing.Point(3, 3);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(878, 31);
			this.toolStrip2.TabIndex = 0;
			this.toolStrip2.Text = "toolStrip2";
			this.toolStrip2.Visible = false;
			// 
			// btnAccountGroupDiscountAdd
			// 
			this.btnAccountGroupDiscountAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountGroupDiscountAdd.Image")));
			this.btnAccountGroupDiscountAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountGroupDiscountAdd.Name = "btnAccountGroupDiscountAdd";
			this.btnAccountGroupDiscountAdd.Size = new System.Drawing.Size(189, 28);
			this.btnAccountGroupDiscountAdd.Text = "Pridat slevu pro skupinu uctu";
			this.btnAccountGroupDiscountAdd.Click += new System.EventHandler(this.btnAccountGroupDiscountAdd_Click);
			// 
			// btnAccountGroupDiscountEdit
			// 
			this.btnAccountGroupDiscountEdit.Enabled = false;
			this.btnAccountGroupDiscountEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountGroupDiscountEdit.Image")));
			this.btnAccountGroupDiscountEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountGroupDiscountEdit.Name = "btnAccountGroupDiscountEdit";
			this.btnAccountGroupDiscountEdit.Size = new System.Drawing.Size(73, 28);
			this.btnAccountGroupDiscountEdit.Text = "Upravit";
			this.btnAccountGroupDiscountEdit.Click += new System.EventHandler(this.btnAccountGroupDiscountEdit_Click);
			// 
			// btnAccountGroupDiscountDelete
			// 
			this.btnAccountGroupDiscountDelete.Enabled = false;
			this.btnAccountGroupDiscountDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountGroupDiscountDelete.Image")));
			this.btnAccountGroupDiscountDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountGroupDiscountDelete.Name = "btnAccountGroupDiscountDelete";
			this.btnAccountGroupDiscountDelete.Size = new System.Drawing.Size(175, 28);
			this.btnAccountGroupDiscountDelete.Text = "Odstranit oznacenou slevu";
			this.btnAccountGroupDiscountDelete.Click += new System.EventHandler(this.btnAccountGroupDiscountDelete_Click);
			// 
			// tpAccountDiscount
			// 
			this.tpAccountDiscount.Controls.Add(this.dgAccountDiscount);
			this.tpAccountDiscount.Controls.Add(this.toolStrip3);
			this.tpAccountDiscount.Location = new System.Drawing.Point(4, 22);
			this.tpAccountDiscount.Name = "tpAccountDiscount";
			this.tpAccountDiscount.Padding = new System.Windows.Forms.Padding(3);
			this.tpAccountDiscount.Size = new System.Drawing.Size(884, 628);
			this.tpAccountDiscount.TabIndex = 2;
			this.tpAccountDiscount.Text = "Slevy pro ucty";
			this.tpAccountDiscount.UseVisualStyleBackColor = true;
			// 
			// dgAccountDiscount
			// 
			this.dgAccountDiscount.AllowUserToAddRows = false;
			this.dgAccountDiscount.AllowUserToDeleteRows = false;
			this.dgAccountDiscount.AllowUserToOrderColumns = true;
			this.dgAccountDiscount.AllowUserToResizeRows = false;
			this.dgAccountDiscount.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgAccountDiscount.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgAccountDiscount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgAccountDiscount.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
			this.dgAccountDiscount.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgAccountDiscount.Location = new System.Drawing.Point(3, 3);
			this.dgAccountDiscount.MultiSelect = false;
			this.dgAccountDiscount.Name = "dgAccountDiscount";
			this.dgAccountDiscount.ReadOnly = true;
			this.dgAccountDiscount.RowHeadersVisible = false;
			this.dgAccountDiscount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgAccountDiscount.Size = new System.Drawing.Size(878, 622);
			this.dgAccountDiscount.TabIndex = 1;
			this.dgAccountDiscount.VirtualMode = true;
			this.dgAccountDiscount.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgAccountDiscount_CellValueNeeded);
			this.dgAccountDiscount.SelectionChanged += new System.EventHandler(this.dgAccountDiscount_SelectionChanged);
			this.dgAccountDiscount.DoubleClick += new System.EventHandler(this.dgAccountDiscount_DoubleClick);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.FillWeight = 80F;
			this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn2.FillWeight = 20F;
			this.dataGridViewTextBoxColumn2.HeaderText = "Column2";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// toolStrip3
			// 
			this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip3.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAccountDiscountAdd,
            this.btnAccountDiscountEdit,
            this.btnAccountDiscountDelete});
			this.toolStrip3.Location = new System.Drawing.Point(3, 3);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(878, 31);
			this.toolStrip3.TabIndex = 0;
			this.toolStrip3.Text = "toolStrip3";
			this.toolStrip3.Visible = false;
			// 
			// btnAccountDiscountAdd
			// 
			this.btnAccountDiscountAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountDiscountAdd.Image")));
			this.btnAccountDiscountAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountDiscountAdd.Name = "btnAccountDiscountAdd";
			this.btnAccountDiscountAdd.Size = new System.Drawing.Size(143, 28);
			this.btnAccountDiscountAdd.Text = "Pridat slevu pro ucet";
			this.btnAccountDiscountAdd.Click += new System.EventHandler(this.btnAccountDiscountAdd_Click);
			// 
			// btnAccountDiscountEdit
			// 
			this.btnAccountDiscountEdit.Enabled = false;
			this.btnAccountDiscountEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountDiscountEdit.Image")));
			this.btnAccountDiscountEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountDiscountEdit.Name = "btnAccountDiscountEdit";
			this.btnAccountDiscountEdit.Size = new System.Drawing.Size(73, 28);
			this.btnAccountDiscountEdit.Text = "Upravit";
			this.btnAccountDiscountEdit.Click += new System.EventHandler(this.btnAccountDiscountEdit_Click);
			// 
			// btnAccountDiscountDelete
			// 
			this.btnAccountDiscountDelete.Enabled = false;
			this.btnAccountDiscountDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnAccountDiscountDelete.Image")));
			this.btnAccountDiscountDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAccountDiscountDelete.Name = "btnAccountDiscountDelete";
			this.btnAccountDiscountDelete.Size = new System.Drawing.Size(114, 28);
			this.btnAccountDiscountDelete.Text = "Odstranit slevu";
			this.btnAccountDiscountDelete.Click += new System.EventHandler(this.btnAccountDiscountDelete_Click);

			// 
			// tabSEO
			// 
			this.tabSEO.Controls.Add(this.panel2);
			this.tabSEO.Controls.Add(this.panel1);
			this.tabSEO.Location = new System.Drawing.Point(4, 22);
			this.tabSEO.Name = "tabSEO";
			this.tabSEO.Padding = new System.Windows.Forms.Padding(3);
			this.tabSEO.Size = new System.Drawing.Size(918, 677);
			this.tabSEO.TabIndex = 4;
			this.tabSEO.Text = "SEO";
			this.tabSEO.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel12);
			this.panel2.Controls.Add(this.panel17);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(668, 671);
			this.panel2.TabIndex = 19;
			// 
			// panel12
			// 
			this.panel12.Controls.Add(this.tbPageDescription);
			this.panel12.Controls.Add(this.tbTitle);
			this.panel12.Controls.Add(this.chbTitleEnabled);
			this.panel12.Controls.Add(this.underlineLabel2);
			this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel12.Location = new System.Drawing.Point(0, 179);
			this.panel12.Name = "panel12";
			this.panel12.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.panel12.Size = new System.Drawing.Size(668, 492);
			this.panel12.TabIndex = 18;
			this.panel12.Paint += new System.Windows.Forms.PaintEventHandler(this.panel12_Paint);
			this.panel12.DoubleClick += new System.EventHandler(this.panel12_DoubleClick);
			this.panel12.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tbPageDescription
			// 
			this.tbPageDescription.AcceptsReturn = true;
			this.tbPageDescription.AcceptsTab = true;
			this.tbPageDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPageDescription.ClearButtonVisible = false;
			this.tbPageDescription.ClearOnBack = false;
			this.tbPageDescription.EmptyText = "";
			this.tbPageDescription.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbPageDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbPageDescription.LabelSpacing = 4;
			this.tbPageDescription.LabelText = "Popis stránky";
			this.tbPageDescription.Location = new System.Drawing.Point(15, 104);
			this.tbPageDescription.MaxLength = 250;
			this.tbPageDescription.Multiline = true;
			this.tbPageDescription.Name = "tbPageDescription";
			this.tbPageDescription.Size = new System.Drawing.Size(643, 385);
			this.tbPageDescription.TabIndex = 140;
			this.tbPageDescription.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.tbPageDescription.Leave += new System.EventHandler(this.tbPageDescription_Leave);
			// 
			// tbTitle
			// 
			this.tbTitle.AcceptsReturn = true;
			this.tbTitle.AcceptsTab = true;
			this.tbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTitle.ClearButtonVisible = false;
			this.tbTitle.ClearOnBack = false;
			this.tbTitle.EmptyText = "";
			this.tbTitle.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.tbTitle.LabelSpacing = 8;
			this.tbTitle.LabelText = "Vlastní titulek";
			this.tbTitle.Location = new System.Drawing.Point(90, 55);
			this.tbTitle.MaxLength = 250;
			this.tbTitle.Name = "tbTitle";
			this.tbTitle.Size = new System.Drawing.Size(568, 21);
			this.tbTitle.TabIndex = 138;
			this.tbTitle.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.tbTitle.Leave += new System.EventHandler(this.tbTitle_Leave);
			// 
			// chbTitleEnabled
			// 
			this.chbTitleEnabled.AutoSize = true;
			this.chbTitleEnabled.Location = new System.Drawing.Point(15, 29);
			this.chbTitleEnabled.Name = "chbTitleEnabled";
			this.chbTitleEnabled.Size = new System.Drawing.Size(234, 17);
			this.chbTitleEnabled.TabIndex = 130;
			this.chbTitleEnabled.Text = "Požít jiný titulek stránky než název výrobku";
			this.chbTitleEnabled.UseVisualStyleBackColor = true;
			this.chbTitleEnabled.CheckedChanged += new System.EventHandler(this.chbTitle_CheckedChanged);
			// 
			// underlineLabel2
			// 
			this.underlineLabel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.underlineLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.underlineLabel2.GradientEndColor = System.Drawing.Color.Transparent;
			this.underlineLabel2.GradientHeight = 1;
			this.underlineLabel2.GradientLength = 80;
			this.underlineLabel2.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.underlineLabel2.LineStartLeft = 0;
			this.underlineLabel2.LineStartTop = 14;
			this.underlineLabel2.Location = new System.Drawing.Point(0, 0);
			this.underlineLabel2.Name = "underlineLabel2";
			this.underlineLabel2.Size = new System.Drawing.Size(658, 15);
			this.underlineLabel2.TabIndex = 111;
			this.underlineLabel2.Text = "Parametry stránky s výpisem zboží (katalog/ceník)";
			// 
			// panel17
			// 
			this.panel17.Controls.Add(this.tbOldUrl);
			this.panel17.Controls.Add(this.leShowUrl);
			this.panel17.Controls.Add(this.tbFriendlyName);
			this.panel17.Controls.Add(this.chbFriendlyNameEnabled);
			this.panel17.Controls.Add(this.underlineLabel1);
			this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel17.Location = new System.Drawing.Point(0, 0);
			this.panel17.Name = "panel17";
			this.panel17.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.panel17.Size = new System.Drawing.Size(668, 179);
			this.panel17.TabIndex = 17;
			this.panel17.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tbOldUrl
			// 
			this.tbOldUrl.AcceptsReturn = true;
			this.tbOldUrl.AcceptsTab = true;
			this.tbOldUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbOldUrl.ClearButtonVisible = false;
			this.tbOldUrl.ClearOnBack = false;
			this.tbOldUrl.EmptyText = "";
			this.tbOldUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbOldUrl.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbOldUrl.LabelSpacing = 4;
			this.tbOldUrl.LabelText = "Puvodni url";
			this.tbOldUrl.Location = new System.Drawing.Point(16, 150);
			this.tbOldUrl.MaxLength = 250;
			this.tbOldUrl.Name = "tbOldUrl";
			this.tbOldUrl.Size = new System.Drawing.Size(643, 21);
			this.tbOldUrl.TabIndex = 140;
			this.tbOldUrl.TextChanged += new System.EventHandler(this.tbOldUrl_TextChanged);
			this.tbOldUrl.Leave += new System.EventHandler(this.tbOldUrl_Leave);
			// 
			// leShowUrl
			// 
			this.leShowUrl.AcceptsReturn = true;
			this.leShowUrl.AcceptsTab = true;
			this.leShowUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.leShowUrl.ClearButtonVisible = false;
			this.leShowUrl.ClearOnBack = false;
			this.leShowUrl.EmptyText = "";
			this.leShowUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leShowUrl.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.leShowUrl.LabelSpacing = 4;
			this.leShowUrl.LabelText = "Ukazka";
			this.leShowUrl.Location = new System.Drawing.Point(15, 102);
			this.leShowUrl.MaxLength = 250;
			this.leShowUrl.Name = "leShowUrl";
			this.leShowUrl.Size = new System.Drawing.Size(643, 21);
			this.leShowUrl.TabIndex = 136;
			this.leShowUrl.Visible = false;
			// 
			// tbFriendlyName
			// 
			this.tbFriendlyName.AcceptsReturn = true;
			this.tbFriendlyName.AcceptsTab = true;
			this.tbFriendlyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFriendlyName.ClearButtonVisible = false;
			this.tbFriendlyName.ClearOnBack = false;
			this.tbFriendlyName.EmptyText = "";
			this.tbFriendlyName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbFriendlyName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.tbFriendlyName.LabelSpacing = 8;
			this.tbFriendlyName.LabelText = "Vlastní text";
			this.tbFriendlyName.Location = new System.Drawing.Point(87, 52);
			this.tbFriendlyName.MaxLength = 250;
			this.tbFriendlyName.Name = "tbFriendlyName";
			this.tbFriendlyName.Size = new System.Drawing.Size(571, 21);
			this.tbFriendlyName.TabIndex = 134;
			this.tbFriendlyName.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.tbFriendlyName.Leave += new System.EventHandler(this.tbFriendlyName_Leave);
			// 
			// chbFriendlyNameEnabled
			// 
			this.chbFriendlyNameEnabled.AutoSize = true;
			this.chbFriendlyNameEnabled.Location = new System.Drawing.Point(15, 29);
			this.chbFriendlyNameEnabled.Name = "chbFriendlyNameEnabled";
			this.chbFriendlyNameEnabled.Size = new System.Drawing.Size(332, 17);
			this.chbFriendlyNameEnabled.TabIndex = 130;
			this.chbFriendlyNameEnabled.Text = "Vkládat do odkazu vlastní text místo automaticky generovaného";
			this.chbFriendlyNameEnabled.UseVisualStyleBackColor = true;
			this.chbFriendlyNameEnabled.CheckedChanged += new System.EventHandler(this.chbFriendlyNameEnabled_CheckedChanged);
			// 
			// underlineLabel1
			// 
			this.underlineLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.underlineLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
			this.underlineLabel1.GradientHeight = 1;
			this.underlineLabel1.GradientLength = 80;
			this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.underlineLabel1.LineStartLeft = 0;
			this.underlineLabel1.LineStartTop = 18;
			this.underlineLabel1.Location = new System.Drawing.Point(0, 0);
			this.underlineLabel1.Name = "underlineLabel1";
			this.underlineLabel1.Size = new System.Drawing.Size(658, 23);
			this.underlineLabel1.TabIndex = 111;
			this.underlineLabel1.Text = "Odkaz na výpis zboží v kategorii (katalog/ceník)";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lbKeyWords);
			this.panel1.Controls.Add(this.panel7);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.ulKeywords);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(671, 3);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
			this.panel1.Size = new System.Drawing.Size(244, 671);
			this.panel1.TabIndex = 18;
			// 
			// lbKeyWords
			// 
			this.lbKeyWords.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbKeyWords.FormattingEnabled = true;
			this.lbKeyWords.Location = new System.Drawing.Point(5, 23);
			this.lbKeyWords.Name = "lbKeyWords";
			this.lbKeyWords.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbKeyWords.Size = new System.Drawing.Size(234, 624);
			this.lbKeyWords.TabIndex = 117;
			this.lbKeyWords.SelectedIndexChanged += new System.EventHandler(this.lbKeyWords_SelectedIndexChanged);
			this.lbKeyWords.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.btnUpdateKeyWord);
			this.panel7.Controls.Add(this.btnDeleteKeyWord);
			this.panel7.Controls.Add(this.btnAddKeyWord);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel7.Location = new System.Drawing.Point(5, 647);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(234, 24);
			this.panel7.TabIndex = 116;
			// 
			// btnUpdateKeyWord
			// 
			this.btnUpdateKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdateKeyWord.Location = new System.Drawing.Point(80, 3);
			this.btnUpdateKeyWord.Name = "btnUpdateKeyWord";
			this.btnUpdateKeyWord.Size = new System.Drawing.Size(75, 21);
			this.btnUpdateKeyWord.TabIndex = 20;
			this.btnUpdateKeyWord.Text = "Upravit...";
			this.btnUpdateKeyWord.UseVisualStyleBackColor = true;
			this.btnUpdateKeyWord.Click += new System.EventHandler(this.btnUpdateKeyWord_Click);
			// 
			// btnDeleteKeyWord
			// 
			this.btnDeleteKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeleteKeyWord.Location = new System.Drawing.Point(158, 3);
			this.btnDeleteKeyWord.Name = "btnDeleteKeyWord";
			this.btnDeleteKeyWord.Size = new System.Drawing.Size(75, 21);
			this.btnDeleteKeyWord.TabIndex = 19;
			this.btnDeleteKeyWord.Text = "Odstranit...";
			this.btnDeleteKeyWord.UseVisualStyleBackColor = true;
			this.btnDeleteKeyWord.Click += new System.EventHandler(this.btnDeleteKeyWord_Click);
			// 
			// btnAddKeyWord
			// 
			this.btnAddKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddKeyWord.Location = new System.Drawing.Point(2, 3);
			this.btnAddKeyWord.Name = "btnAddKeyWord";
			this.btnAddKeyWord.Size = new System.Drawing.Size(75, 21);
			this.btnAddKeyWord.TabIndex = 18;
			this.btnAddKeyWord.Text = "Pridat...";
			this.btnAddKeyWord.UseVisualStyleBackColor = true;
			this.btnAddKeyWord.Click += new System.EventHandler(this.btnAddKeyWord_Click);
			// 
			// label4
			// 
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Location = new System.Drawing.Point(5, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(234, 3);
			this.label4.TabIndex = 115;
			// 
			// ulKeywords
			// 
			this.ulKeywords.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulKeywords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulKeywords.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulKeywords.GradientHeight = 1;
			this.ulKeywords.GradientLength = 80;
			this.ulKeywords.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ulKeywords.LineStartLeft = 0;
			this.ulKeywords.LineStartTop = 14;
			this.ulKeywords.Location = new System.Drawing.Point(5, 5);
			this.ulKeywords.Name = "ulKeywords";
			this.ulKeywords.Size = new System.Drawing.Size(234, 15);
			this.ulKeywords.TabIndex = 112;
			this.ulKeywords.Text = "Klíčová slova";
			// 
			// tpExternalCategorizations
			// 
			this.tpExternalCategorizations.Controls.Add(this.panel3);
			this.tpExternalCategorizations.Location = new System.Drawing.Point(4, 22);
			this.tpExternalCategorizations.Name = "tpExternalCategorizations";
			this.tpExternalCategorizations.Padding = new System.Windows.Forms.Padding(3);
			this.tpExternalCategorizations.Size = new System.Drawing.Size(918, 677);
			this.tpExternalCategorizations.TabIndex = 7;
			this.tpExternalCategorizations.Text = "Porovnávače";
			this.tpExternalCategorizations.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnSelectZboziCZCategory);
			this.panel3.Controls.Add(this.tbZboziCZCategory);
			this.panel3.Controls.Add(this.btnSelectHeurekaSKCategory);
			this.panel3.Controls.Add(this.btnSelectHeurekaCategory);
			this.panel3.Controls.Add(this.btnSelectGoogleSKCategory);
			this.panel3.Controls.Add(this.btnSelectGoogleCategory);
			this.panel3.Controls.Add(this.tbHeurekaSKCategory);
			this.panel3.Controls.Add(this.tbHeurekaCategory);
			this.panel3.Controls.Add(this.tbGoogleSKCategory);
			this.panel3.Controls.Add(this.tbGoogleCategory);
			this.panel3.Controls.Add(this.underlineLabel3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 3);
			this.panel3.Name = "panel3";
			this.panel3.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.panel3.Size = new System.Drawing.Size(912, 671);
			this.panel3.TabIndex = 19;
			// 
			// btnSelectZboziCZCategory
			// 
			this.btnSelectZboziCZCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectZboziCZCategory.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectZboziCZCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectZboziCZCategory.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue;
			this.btnSelectZboziCZCategory.Location = new System.Drawing.Point(875, 296);
			this.btnSelectZboziCZCategory.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectZboziCZCategory.Name = "btnSelectZboziCZCategory";
			this.btnSelectZboziCZCategory.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectZboziCZCategory.Size = new System.Drawing.Size(21, 21);
			this.btnSelectZboziCZCategory.TabIndex = 153;
			this.btnSelectZboziCZCategory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectZboziCZCategory.UseVisualStyleBackColor = true;
			this.btnSelectZboziCZCategory.Click += new System.EventHandler(this.btnSelectExternal_Click_1);
			// 
			// tbZboziCZCategory
			// 
			this.tbZboziCZCategory.AcceptsReturn = true;
			this.tbZboziCZCategory.AcceptsTab = true;
			this.tbZboziCZCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbZboziCZCategory.ClearButtonVisible = false;
			this.tbZboziCZCategory.ClearOnBack = false;
			this.tbZboziCZCategory.EmptyText = "";
			this.tbZboziCZCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbZboziCZCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbZboziCZCategory.LabelSpacing = 4;
			this.tbZboziCZCategory.LabelText = "Zboží.cz";
			this.tbZboziCZCategory.Location = new System.Drawing.Point(18, 297);
			this.tbZboziCZCategory.MaxLength = 250;
			this.tbZboziCZCategory.Name = "tbZboziCZCategory";
			this.tbZboziCZCategory.Size = new System.Drawing.Size(854, 21);
			this.tbZboziCZCategory.TabIndex = 152;
			this.tbZboziCZCategory.TextChanged += new System.EventHandler(this.tbZboziCZCategory_TextChanged);
			// 
			// btnSelectHeurekaSKCategory
			// 
			this.btnSelectHeurekaSKCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectHeurekaSKCategory.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectHeurekaSKCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectHeurekaSKCategory.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue;
			this.btnSelectHeurekaSKCategory.Location = new System.Drawing.Point(876, 239);
			this.btnSelectHeurekaSKCategory.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectHeurekaSKCategory.Name = "btnSelectHeurekaSKCategory";
			this.btnSelectHeurekaSKCategory.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectHeurekaSKCategory.Size = new System.Drawing.Size(21, 21);
			this.btnSelectHeurekaSKCategory.TabIndex = 148;
			this.btnSelectHeurekaSKCategory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectHeurekaSKCategory.UseVisualStyleBackColor = true;
			this.btnSelectHeurekaSKCategory.Click += new System.EventHandler(this.btnSelectExternal_Click_1);
			// 
			// btnSelectHeurekaCategory
			// 
			this.btnSelectHeurekaCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectHeurekaCategory.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectHeurekaCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectHeurekaCategory.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue;
			this.btnSelectHeurekaCategory.Location = new System.Drawing.Point(876, 124);
			this.btnSelectHeurekaCategory.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectHeurekaCategory.Name = "btnSelectHeurekaCategory";
			this.btnSelectHeurekaCategory.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectHeurekaCategory.Size = new System.Drawing.Size(21, 21);
			this.btnSelectHeurekaCategory.TabIndex = 148;
			this.btnSelectHeurekaCategory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectHeurekaCategory.UseVisualStyleBackColor = true;
			this.btnSelectHeurekaCategory.Click += new System.EventHandler(this.btnSelectExternal_Click_1);
			// 
			// btnSelectGoogleSKCategory
			// 
			this.btnSelectGoogleSKCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectGoogleSKCategory.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectGoogleSKCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectGoogleSKCategory.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue;
			this.btnSelectGoogleSKCategory.Location = new System.Drawing.Point(876, 181);
			this.btnSelectGoogleSKCategory.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectGoogleSKCategory.Name = "btnSelectGoogleSKCategory";
			this.btnSelectGoogleSKCategory.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectGoogleSKCategory.Size = new System.Drawing.Size(21, 21);
			this.btnSelectGoogleSKCategory.TabIndex = 147;
			this.btnSelectGoogleSKCategory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectGoogleSKCategory.UseVisualStyleBackColor = true;
			this.btnSelectGoogleSKCategory.Click += new System.EventHandler(this.btnSelectExternal_Click_1);
			// 
			// btnSelectGoogleCategory
			// 
			this.btnSelectGoogleCategory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectGoogleCategory.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnSelectGoogleCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectGoogleCategory.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue;
			this.btnSelectGoogleCategory.Location = new System.Drawing.Point(876, 66);
			this.btnSelectGoogleCategory.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectGoogleCategory.Name = "btnSelectGoogleCategory";
			this.btnSelectGoogleCategory.Padding = new System.Windows.Forms.Padding(1);
			this.btnSelectGoogleCategory.Size = new System.Drawing.Size(21, 21);
			this.btnSelectGoogleCategory.TabIndex = 147;
			this.btnSelectGoogleCategory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSelectGoogleCategory.UseVisualStyleBackColor = true;
			this.btnSelectGoogleCategory.Click += new System.EventHandler(this.btnSelectExternal_Click_1);
			// 
			// tbHeurekaSKCategory
			// 
			this.tbHeurekaSKCategory.AcceptsReturn = true;
			this.tbHeurekaSKCategory.AcceptsTab = true;
			this.tbHeurekaSKCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbHeurekaSKCategory.ClearButtonVisible = false;
			this.tbHeurekaSKCategory.ClearOnBack = false;
			this.tbHeurekaSKCategory.EmptyText = "";
			this.tbHeurekaSKCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbHeurekaSKCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbHeurekaSKCategory.LabelSpacing = 4;
			this.tbHeurekaSKCategory.LabelText = "Heureka.SK";
			this.tbHeurekaSKCategory.Location = new System.Drawing.Point(18, 239);
			this.tbHeurekaSKCategory.MaxLength = 250;
			this.tbHeurekaSKCategory.Name = "tbHeurekaSKCategory";
			this.tbHeurekaSKCategory.Size = new System.Drawing.Size(854, 21);
			this.tbHeurekaSKCategory.TabIndex = 140;
			this.tbHeurekaSKCategory.TextChanged += new System.EventHandler(this.tbHeurekaSKCategory_TextChanged);
			// 
			// tbHeurekaCategory
			// 
			this.tbHeurekaCategory.AcceptsReturn = true;
			this.tbHeurekaCategory.AcceptsTab = true;
			this.tbHeurekaCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbHeurekaCategory.ClearButtonVisible = false;
			this.tbHeurekaCategory.ClearOnBack = false;
			this.tbHeurekaCategory.EmptyText = "";
			this.tbHeurekaCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbHeurekaCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbHeurekaCategory.LabelSpacing = 4;
			this.tbHeurekaCategory.LabelText = "Heureka.cz";
			this.tbHeurekaCategory.Location = new System.Drawing.Point(18, 124);
			this.tbHeurekaCategory.MaxLength = 250;
			this.tbHeurekaCategory.Name = "tbHeurekaCategory";
			this.tbHeurekaCategory.Size = new System.Drawing.Size(854, 21);
			this.tbHeurekaCategory.TabIndex = 140;
			this.tbHeurekaCategory.TextChanged += new System.EventHandler(this.tbHeurekaCategory_TextChanged);
			// 
			// tbGoogleSKCategory
			// 
			this.tbGoogleSKCategory.AcceptsReturn = true;
			this.tbGoogleSKCategory.AcceptsTab = true;
			this.tbGoogleSKCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbGoogleSKCategory.ClearButtonVisible = false;
			this.tbGoogleSKCategory.ClearOnBack = false;
			this.tbGoogleSKCategory.EmptyText = "";
			this.tbGoogleSKCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbGoogleSKCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbGoogleSKCategory.LabelSpacing = 4;
			this.tbGoogleSKCategory.LabelText = "Google Nákupy SK";
			this.tbGoogleSKCategory.Location = new System.Drawing.Point(18, 181);
			this.tbGoogleSKCategory.MaxLength = 250;
			this.tbGoogleSKCategory.Name = "tbGoogleSKCategory";
			this.tbGoogleSKCategory.Size = new System.Drawing.Size(854, 21);
			this.tbGoogleSKCategory.TabIndex = 138;
			this.tbGoogleSKCategory.TextChanged += new System.EventHandler(this.tbGoogleSKCategory_TextChanged);
			// 
			// tbGoogleCategory
			// 
			this.tbGoogleCategory.AcceptsReturn = true;
			this.tbGoogleCategory.AcceptsTab = true;
			this.tbGoogleCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbGoogleCategory.ClearButtonVisible = false;
			this.tbGoogleCategory.ClearOnBack = false;
			this.tbGoogleCategory.EmptyText = "";
			this.tbGoogleCategory.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.tbGoogleCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.tbGoogleCategory.LabelSpacing = 4;
			this.tbGoogleCategory.LabelText = "Google Nákupy";
			this.tbGoogleCategory.Location = new System.Drawing.Point(18, 66);
			this.tbGoogleCategory.MaxLength = 250;
			this.tbGoogleCategory.Name = "tbGoogleCategory";
			this.tbGoogleCategory.Size = new System.Drawing.Size(854, 21);
			this.tbGoogleCategory.TabIndex = 138;
			this.tbGoogleCategory.TextChanged += new System.EventHandler(this.tbGoogleCategory_TextChanged);
			// 
			// underlineLabel3
			// 
			this.underlineLabel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.underlineLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.underlineLabel3.GradientEndColor = System.Drawing.Color.Transparent;
			this.underlineLabel3.GradientHeight = 1;
			this.underlineLabel3.GradientLength = 80;
			this.underlineLabel3.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.underlineLabel3.LineStartLeft = 0;
			this.underlineLabel3.LineStartTop = 18;
			this.underlineLabel3.Location = new System.Drawing.Point(0, 0);
			this.underlineLabel3.Name = "underlineLabel3";
			this.underlineLabel3.Size = new System.Drawing.Size(902, 24);
			this.underlineLabel3.TabIndex = 111;
			this.underlineLabel3.Text = "Zařazení do kategorií porovnávačů zboží";
			// 
			// tabUrl
			// 
			this.tabUrl.Location = new System.Drawing.Point(4, 22);
			this.tabUrl.Name = "tabUrl";
			this.tabUrl.Padding = new System.Windows.Forms.Padding(3);
			this.tabUrl.Size = new System.Drawing.Size(918, 677);
			this.tabUrl.TabIndex = 5;
			this.tabUrl.Text = "Úvodní stránka";
			this.tabUrl.UseVisualStyleBackColor = true;
			this.tabUrl.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tbOwnFields
			// 
			this.tbOwnFields.Location = new System.Drawing.Point(4, 22);
			this.tbOwnFields.Name = "tbOwnFields";
			this.tbOwnFields.Padding = new System.Windows.Forms.Padding(3);
			this.tbOwnFields.Size = new System.Drawing.Size(918, 677);
			this.tbOwnFields.TabIndex = 6;
			this.tbOwnFields.Text = "tabPage1";
			this.tbOwnFields.UseVisualStyleBackColor = true;
			this.tbOwnFields.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			// 
			// tpParams
			// 
			this.tpParams.Controls.Add(this.tsProperties);
			this.tpParams.Controls.Add(this.lbSelectPropertyKinds);
			this.tpParams.Controls.Add(this.clPropertyKinds);
			this.tpParams.Location = new System.Drawing.Point(4, 22);
			this.tpParams.Name = "tpParams";
			this.tpParams.Padding = new System.Windows.Forms.Padding(3);
			this.tpParams.Size = new System.Drawing.Size(918, 677);
			this.tpParams.TabIndex = 8;
			this.tpParams.Text = "Vlastnosti zboží";
			this.tpParams.UseVisualStyleBackColor = true;
			// 
			// tsProperties
			// 
			this.tsProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tsProperties.Dock = System.Windows.Forms.DockStyle.None;
			this.tsProperties.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsProperties.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.tsProperties.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsParamKindUp,
            this.tsParamKindDown});
			this.tsProperties.Location = new System.Drawing.Point(853, 30);
			this.tsProperties.Name = "tsProperties";
			this.tsProperties.Size = new System.Drawing.Size(59, 31);
			this.tsProperties.TabIndex = 11;
			this.tsProperties.Text = "toolStrip4";
			// 
			// tsParamKindUp
			// 
			this.tsParamKindUp.DataGrid = null;
			this.tsParamKindUp.Direction = Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip.EnumDirection.Up;
			this.tsParamKindUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsParamKindUp.DownImage = ((System.Drawing.Image)(resources.GetObject("tsParamKindUp.DownImage")));
			this.tsParamKindUp.DownText = null;
			this.tsParamKindUp.Image = ((System.Drawing.Image)(resources.GetObject("tsParamKindUp.Image")));
			this.tsParamKindUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsParamKindUp.ListBox = null;
			this.tsParamKindUp.Name = "tsParamKindUp";
			this.tsParamKindUp.Size = new System.Drawing.Size(28, 28);
			this.tsParamKindUp.Text = null;
			this.tsParamKindUp.UpImage = ((System.Drawing.Image)(resources.GetObject("tsParamKindUp.UpImage")));
			this.tsParamKindUp.UpText = null;
			this.tsParamKindUp.Click += new System.EventHandler(this.tsParamKindUp_Click);
			// 
			// tsParamKindDown
			// 
			this.tsParamKindDown.DataGrid = null;
			this.tsParamKindDown.Direction = Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip.EnumDirection.Down;
			this.tsParamKindDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsParamKindDown.DownImage = ((System.Drawing.Image)(resources.GetObject("tsParamKindDown.DownImage")));
			this.tsParamKindDown.DownText = null;
			this.tsParamKindDown.Image = ((System.Drawing.Image)(resources.GetObject("tsParamKindDown.Image")));
			this.tsParamKindDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsParamKindDown.ListBox = null;
			this.tsParamKindDown.Name = "tsParamKindDown";
			this.tsParamKindDown.Size = new System.Drawing.Size(28, 28);
			this.tsParamKindDown.Text = null;
			this.tsParamKindDown.UpImage = ((System.Drawing.Image)(resources.GetObject("tsParamKindDown.UpImage")));
			this.tsParamKindDown.UpText = null;
			this.tsParamKindDown.Click += new System.EventHandler(this.tsParamKindDown_Click);
			// 
			// lbSelectPropertyKinds
			// 
			this.lbSelectPropertyKinds.AutoSize = true;
			this.lbSelectPropertyKinds.Location = new System.Drawing.Point(29, 38);
			this.lbSelectPropertyKinds.Name = "lbSelectPropertyKinds";
			this.lbSelectPropertyKinds.Size = new System.Drawing.Size(359, 13);
			this.lbSelectPropertyKinds.TabIndex = 1;
			this.lbSelectPropertyKinds.Text = "Zvolte druhy vlastností, které se mají zobrazit u výrobků přímo v katalogu";
			// 
			// clPropertyKinds
			// 
			this.clPropertyKinds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.clPropertyKinds.CheckOnCheckBoxOnly = false;
			this.clPropertyKinds.CheckOnDoubleClick = true;
			this.clPropertyKinds.FormatString = "";
			this.clPropertyKinds.FormattingEnabled = true;
			this.clPropertyKinds.HighlightedItem = -1;
			this.clPropertyKinds.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("clPropertyKinds.HighlightedItems")));
			this.clPropertyKinds.HighlightType = Quaretix.InShop.Designer.GUI.Components.ColorElement.BackBrush;
			this.clPropertyKinds.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.clPropertyKinds.HightlightFontStyle = System.Drawing.FontStyle.Bold;
			this.clPropertyKinds.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.clPropertyKinds.Location = new System.Drawing.Point(25, 58);
			this.clPropertyKinds.MultiColumn = true;
			this.clPropertyKinds.Name = "clPropertyKinds";
			this.clPropertyKinds.SetCheckOnClickDisabled = false;
			this.clPropertyKinds.Size = new System.Drawing.Size(887, 564);
			this.clPropertyKinds.TabIndex = 0;
			this.clPropertyKinds.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clPropertyKinds_ItemCheck);
			this.clPropertyKinds.SelectedIndexChanged += new System.EventHandler(this.clPropertyKinds_SelectedIndexChanged);
			this.clPropertyKinds.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.clPropertyKinds_Format);
			this.clPropertyKinds.Enter += new System.EventHandler(this.clPropertyKinds_Enter);
			// 
			// tpProductSaveRules
			// 
			this.tpProductSaveRules.Controls.Add(this.productSaveRulesControl1);
			this.tpProductSaveRules.Location = new System.Drawing.Point(4, 22);
			this.tpProductSaveRules.Name = "tpProductSaveRules";
			this.tpProductSaveRules.Padding = new System.Windows.Forms.Padding(3);
			this.tpProductSaveRules.Size = new System.Drawing.Size(918, 677);
			this.tpProductSaveRules.TabIndex = 9;
			this.tpProductSaveRules.Text = "Příznaky zboží";
			this.tpProductSaveRules.UseVisualStyleBackColor = true;
			// 
			// productSaveRulesControl1
			// 
			this.productSaveRulesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.productSaveRulesControl1.Infrastructure = null;
			this.productSaveRulesControl1.Location = new System.Drawing.Point(3, 3);
			this.productSaveRulesControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.productSaveRulesControl1.Name = "productSaveRulesControl1";
			this.productSaveRulesControl1.ReadOnly = false;
			this.productSaveRulesControl1.Rules = null;
			this.productSaveRulesControl1.RulesOwner = null;
			this.productSaveRulesControl1.Size = new System.Drawing.Size(912, 671);
			this.productSaveRulesControl1.TabIndex = 0;
			this.productSaveRulesControl1.DataChanged += new System.EventHandler(this.productSaveRulesControl1_DataChanged);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.tbFiles);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 36);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(952, 712);
			this.panelMain.TabIndex = 6;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.FillWeight = 80F;
			this.dataGridViewTextBoxColumn3.HeaderText = "Column1";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn4.FillWeight = 20F;
			this.dataGridViewTextBoxColumn4.HeaderText = "Column2";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// warningPanel
			// 
			this.warningPanel.ArrowsLayout = Quaretix.InShop.Designer.GUI.Components.ArrowsLayout.Lr;
			this.warningPanel.AutoChange = false;
			this.warningPanel.AutoHide = true;
			this.warningPanel.BackgroundColorEnd = System.Drawing.Color.Wheat;
			this.warningPanel.BackgroundColorStart = System.Drawing.Color.WhiteSmoke;
			this.warningPanel.CanClose = true;
			this.warningPanel.CloseLastEnabled = true;
			this.warningPanel.CounterVisible = false;
			this.warningPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.warningPanel.FrameColor = System.Drawing.Color.Firebrick;
			this.warningPanel.H1Color = System.Drawing.Color.Black;
			this.warningPanel.H1Size = 14F;
			this.warningPanel.IconSize = Quaretix.InShop.Designer.GUI.Components.IconSize.IconSize16;
			this.warningPanel.Location = new System.Drawing.Point(0, 0);
			this.warningPanel.Margin = new System.Windows.Forms.Padding(5);
			this.warningPanel.Name = "warningPanel";
			this.warningPanel.Owner = this;
			this.warningPanel.Padding = new System.Windows.Forms.Padding(1);
			this.warningPanel.Period = 300;
			this.warningPanel.SelectedIndex = -1;
			this.warningPanel.Size = new System.Drawing.Size(952, 36);
			this.warningPanel.SoundForAnnouncementEnabled = false;
			this.warningPanel.SoundForInfoEnabled = false;
			this.warningPanel.SoundForLightWarningEnabled = false;
			this.warningPanel.SoundForOfferEnabled = false;
			this.warningPanel.SoundsEnabled = true;
			this.warningPanel.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Red;
			this.warningPanel.TabIndex = 5;
			this.warningPanel.TextColor = System.Drawing.Color.Firebrick;
			this.warningPanel.TextStyle = System.Drawing.FontStyle.Regular;
			this.warningPanel.TopMargin = 7;
			this.warningPanel.Visible = false;
			// 
			// CategoriesCodebookEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.warningPanel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "CategoriesCodebookEdit";
			this.Size = new System.Drawing.Size(952, 748);
			this.MouseEnter += new System.EventHandler(this.CategoriesCodebookEdit_MouseEnter);
			this.tpImages.ResumeLayout(false);
			this.pBanner.ResumeLayout(false);
			this.pBanner.PerformLayout();
			this.tsBanner.ResumeLayout(false);
			this.tsBanner.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbBanner)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tbParams.ResumeLayout(false);
			this.gbLangAttrs.ResumeLayout(false);
			this.gbLangAttrs.PerformLayout();
			this.tabControl2.ResumeLayout(false);
			this.tpDescription.ResumeLayout(false);
			this.tpEnhancedDescription.ResumeLayout(false);
			this.gbCheckboxes.ResumeLayout(false);
			this.gbCheckboxes.PerformLayout();
			this.tbFiles.ResumeLayout(false);
			this.tpDiscounts.ResumeLayout(false);
			this.tcDiscounts.ResumeLayout(false);
			this.tpGlobal.ResumeLayout(false);
			this.tpGlobal.PerformLayout();
			this.tpAccountGroupsDiscount.ResumeLayout(false);
			this.tpAccountGroupsDiscount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAccountGroupDiscount)).EndInit();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.tpAccountDiscount.ResumeLayout(false);
			this.tpAccountDiscount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAccountDiscount)).EndInit();
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.tabSEO.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel12.ResumeLayout(false);
			this.panel12.PerformLayout();
			this.panel17.ResumeLayout(false);
			this.panel17.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.tpExternalCategorizations.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tpParams.ResumeLayout(false);
			this.tpParams.PerformLayout();
			this.tsProperties.ResumeLayout(false);
			this.tsProperties.PerformLayout();
			this.tpProductSaveRules.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
