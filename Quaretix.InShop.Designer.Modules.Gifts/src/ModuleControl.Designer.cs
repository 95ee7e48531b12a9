namespace Quaretix.InShop.Designer.Modules.Gifts
{
    partial class ModuleControl
    {

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.chkModuleEnabled = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGifts = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgRanges = new System.Windows.Forms.DataGridView();
            this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colOrderPriceFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrderPriceTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsBtnAddRange = new System.Windows.Forms.ToolStripButton();
            this.tsBtnInsertRange = new System.Windows.Forms.ToolStripButton();
            this.tsBtnDeleteRange = new System.Windows.Forms.ToolStripButton();
            this.pnlLeftTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblRangesTitle = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlAutoSelection = new System.Windows.Forms.Panel();
            this.numAutoMinPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.numAutoMaxPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbAutoOrdering = new System.Windows.Forms.ComboBox();
            this.lblAutoOrdering = new System.Windows.Forms.Label();
            this.chkAutoRandom = new System.Windows.Forms.CheckBox();
            this.lblAutoDescription = new System.Windows.Forms.Label();
            this.chkAutoIncludeForbidden = new System.Windows.Forms.CheckBox();
            this.chkAutoIncludeHidden = new System.Windows.Forms.CheckBox();
            this.gpAutoIncludeSigns = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.gpAutoOtherOptions = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.gpPriceLimits = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblAutoMaxCount = new System.Windows.Forms.Label();
            this.lblAutoLevelMinPrice = new System.Windows.Forms.Label();
            this.lblAutoLevelMaxPrice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numAutoProductsCount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.leCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlManualSelection = new System.Windows.Forms.Panel();
            this.dgProducts = new System.Windows.Forms.DataGridView();
            this.colCatalogueNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProductPriceWithVat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tsBtnAddProduct = new System.Windows.Forms.ToolStripButton();
            this.tsBtnDeleteProduct = new System.Windows.Forms.ToolStripButton();
            this.pnlRightTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbSelectionType = new System.Windows.Forms.ComboBox();
            this.lblGiftsTitle = new System.Windows.Forms.Label();
            this.tpSetting = new System.Windows.Forms.TabPage();
            this.gbGeneral = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkUnionPrevAndCurrent = new System.Windows.Forms.CheckBox();
            this.gpGeneralTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpName = new System.Windows.Forms.PictureBox();
            this.lblShowGiftsFromRanges = new System.Windows.Forms.Label();
            this.rbShowAllPrevAndOnNext = new System.Windows.Forms.RadioButton();
            this.rbShowOnlyCurrentAndNext = new System.Windows.Forms.RadioButton();
            this.rbShowCurrentAndPreviousRanges = new System.Windows.Forms.RadioButton();
            this.rbShowAllRanges = new System.Windows.Forms.RadioButton();
            this.rbShowOnlyCurrentRange = new System.Windows.Forms.RadioButton();
            this.gbLimitations = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblOnlyForManufacturers = new System.Windows.Forms.Label();
            this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numMaxProductDiscountForLimit = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.numMaxProductDiscount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.chkProductsWithDiscountNotInLimit = new System.Windows.Forms.CheckBox();
            this.chkDisableForProductsWithDiscount = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numMaxPersonalDiscount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
            this.chkDisableForCustomersWithDiscount = new System.Windows.Forms.CheckBox();
            this.chklAccountGroups = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.btnDropDownDisablingSigns = new System.Windows.Forms.Button();
            this.btnDropDownManufacturersSelection = new System.Windows.Forms.Button();
            this.btnDropDownFlagsNotInLimit = new System.Windows.Forms.Button();
            this.btnDropDownGroups = new System.Windows.Forms.Button();
            this.lblDisablingSigns = new System.Windows.Forms.Label();
            this.lblManufacturersSelection = new System.Windows.Forms.Label();
            this.lblProductSignsNotInLimit = new System.Windows.Forms.Label();
            this.lblGroupNames = new System.Windows.Forms.Label();
            this.cbEnablingSign = new System.Windows.Forms.ComboBox();
            this.chkDisableForAccountGroups = new System.Windows.Forms.CheckBox();
            this.chkDisableForDealers = new System.Windows.Forms.CheckBox();
            this.chkProductsWithSignNotInLimit = new System.Windows.Forms.CheckBox();
            this.chkDisableForMarkedProducts = new System.Windows.Forms.CheckBox();
            this.chkOnlyForMarkedProducts = new System.Windows.Forms.CheckBox();
            this.lblCustomerConditionsSubtitle = new System.Windows.Forms.Label();
            this.lblExcludedGoodsSubtitle = new System.Windows.Forms.Label();
            this.lblCartConditionsSubtitle = new System.Windows.Forms.Label();
            this.gpLimitationsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.hlpRegParams = new System.Windows.Forms.PictureBox();
            this.chklManufacturersSelection = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.chklProductSignsNotInLimit = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.cbDisablingSign = new System.Windows.Forms.ComboBox();
            this.chklDisablingSigns = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.cbProductSignNotInLimit = new System.Windows.Forms.ComboBox();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.textGroupControl1 = new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl();
            this.tagGroupControl1 = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.avGradientPanel1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpGifts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgRanges)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.pnlLeftTitle.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlAutoSelection.SuspendLayout();
            this.gpAutoIncludeSigns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.gpAutoOtherOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.gpPriceLimits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoProductsCount)).BeginInit();
            this.pnlManualSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProducts)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.pnlRightTitle.SuspendLayout();
            this.tpSetting.SuspendLayout();
            this.gbGeneral.SuspendLayout();
            this.gpGeneralTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).BeginInit();
            this.gbLimitations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProductDiscountForLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProductDiscount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPersonalDiscount)).BeginInit();
            this.gpLimitationsTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).BeginInit();
            this.tpTexts.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.pnlMain);
            this.avGradientPanel1.Controls.Add(this.pnlDescription);
            this.avGradientPanel1.Controls.Add(this.infoPanel1);
            this.avGradientPanel1.Controls.Add(this.toolStrip1);
            this.avGradientPanel1.Controls.Add(this.tpText);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = true;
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
            this.avGradientPanel1.Size = new System.Drawing.Size(814, 706);
            this.avGradientPanel1.TabIndex = 0;
            this.avGradientPanel1.Text = "avGradientPanel1";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.AutoScrollMinSize = new System.Drawing.Size(650, 0);
            this.pnlMain.Controls.Add(this.chkModuleEnabled);
            this.pnlMain.Controls.Add(this.tabControl1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 171);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(814, 535);
            this.pnlMain.TabIndex = 9;
            // 
            // chkModuleEnabled
            // 
            this.chkModuleEnabled.AutoSize = true;
            this.chkModuleEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkModuleEnabled.Location = new System.Drawing.Point(26, 26);
            this.chkModuleEnabled.Name = "chkModuleEnabled";
            this.chkModuleEnabled.Size = new System.Drawing.Size(151, 17);
            this.chkModuleEnabled.TabIndex = 8;
            this.chkModuleEnabled.Text = "Povolit dárkový modul";
            this.chkModuleEnabled.UseVisualStyleBackColor = true;
            this.chkModuleEnabled.CheckedChanged += new System.EventHandler(this.chkModuleEnabled_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpGifts);
            this.tabControl1.Controls.Add(this.tpSetting);
            this.tabControl1.Controls.Add(this.tpTexts);
            this.tabControl1.Location = new System.Drawing.Point(24, 58);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.tabControl1.MinimumSize = new System.Drawing.Size(600, 450);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(772, 457);
            this.tabControl1.TabIndex = 7;
            // 
            // tpGifts
            // 
            this.tpGifts.Controls.Add(this.splitContainer1);
            this.tpGifts.Location = new System.Drawing.Point(4, 22);
            this.tpGifts.Name = "tpGifts";
            this.tpGifts.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tpGifts.Size = new System.Drawing.Size(764, 431);
            this.tpGifts.TabIndex = 0;
            this.tpGifts.Text = "Dárky";
            this.tpGifts.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.dgRanges);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            this.splitContainer1.Panel1.Controls.Add(this.pnlLeftTitle);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.pnlRightTitle);
            this.splitContainer1.Size = new System.Drawing.Size(758, 425);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 6;
            // 
            // dgRanges
            // 
            this.dgRanges.AllowUserToAddRows = false;
            this.dgRanges.AllowUserToDeleteRows = false;
            this.dgRanges.AllowUserToResizeRows = false;
            this.dgRanges.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgRanges.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgRanges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgRanges.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEnabled,
            this.colOrderPriceFrom,
            this.colOrderPriceTo});
            this.dgRanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgRanges.Location = new System.Drawing.Point(0, 84);
            this.dgRanges.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.dgRanges.MultiSelect = false;
            this.dgRanges.Name = "dgRanges";
            this.dgRanges.RowHeadersVisible = false;
            this.dgRanges.Size = new System.Drawing.Size(248, 341);
            this.dgRanges.TabIndex = 5;
            this.dgRanges.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRanges_CellValidated);
            this.dgRanges.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgRanges_CellValidating);
            this.dgRanges.SelectionChanged += new System.EventHandler(this.dgRanges_SelectionChanged);
            this.dgRanges.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgRanges_KeyPress);
            // 
            // colEnabled
            // 
            this.colEnabled.HeaderText = "Povoleno";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Width = 50;
            // 
            // colOrderPriceFrom
            // 
            this.colOrderPriceFrom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colOrderPriceFrom.DefaultCellStyle = dataGridViewCellStyle1;
            this.colOrderPriceFrom.FillWeight = 33F;
            this.colOrderPriceFrom.HeaderText = "Cena obj. >=";
            this.colOrderPriceFrom.Name = "colOrderPriceFrom";
            this.colOrderPriceFrom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOrderPriceTo
            // 
            this.colOrderPriceTo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colOrderPriceTo.DefaultCellStyle = dataGridViewCellStyle2;
            this.colOrderPriceTo.FillWeight = 33F;
            this.colOrderPriceTo.HeaderText = "Cena obj. <";
            this.colOrderPriceTo.Name = "colOrderPriceTo";
            this.colOrderPriceTo.ReadOnly = true;
            this.colOrderPriceTo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAddRange,
            this.tsBtnInsertRange,
            this.tsBtnDeleteRange});
            this.toolStrip2.Location = new System.Drawing.Point(0, 59);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(248, 25);
            this.toolStrip2.TabIndex = 8;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsBtnAddRange
            // 
            this.tsBtnAddRange.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnAddRange.Image")));
            this.tsBtnAddRange.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnAddRange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnAddRange.Name = "tsBtnAddRange";
            this.tsBtnAddRange.Size = new System.Drawing.Size(48, 22);
            this.tsBtnAddRange.Text = "Add";
            this.tsBtnAddRange.Click += new System.EventHandler(this.tsBtnAddRange_Click);
            // 
            // tsBtnInsertRange
            // 
            this.tsBtnInsertRange.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnInsertRange.Image")));
            this.tsBtnInsertRange.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnInsertRange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnInsertRange.Name = "tsBtnInsertRange";
            this.tsBtnInsertRange.Size = new System.Drawing.Size(55, 22);
            this.tsBtnInsertRange.Text = "Insert";
            this.tsBtnInsertRange.Visible = false;
            this.tsBtnInsertRange.Click += new System.EventHandler(this.tsBtnInsertRange_Click);
            // 
            // tsBtnDeleteRange
            // 
            this.tsBtnDeleteRange.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnDeleteRange.Image")));
            this.tsBtnDeleteRange.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnDeleteRange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnDeleteRange.Name = "tsBtnDeleteRange";
            this.tsBtnDeleteRange.Size = new System.Drawing.Size(59, 22);
            this.tsBtnDeleteRange.Text = "Delete";
            this.tsBtnDeleteRange.Click += new System.EventHandler(this.tsBtnDeleteRange_Click);
            // 
            // pnlLeftTitle
            // 
            this.pnlLeftTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlLeftTitle.BackgroundImageEnabled = false;
            this.pnlLeftTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlLeftTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlLeftTitle.Controls.Add(this.lblRangesTitle);
            this.pnlLeftTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeftTitle.DoubleBufferedEnabled = true;
            this.pnlLeftTitle.DrawBottomLine = true;
            this.pnlLeftTitle.DrawGradient = true;
            this.pnlLeftTitle.DrawLeftLine = true;
            this.pnlLeftTitle.DrawRightLine = true;
            this.pnlLeftTitle.DrawTopLine = true;
            this.pnlLeftTitle.FrameBottomColor = System.Drawing.Color.Gray;
            this.pnlLeftTitle.FrameLeftColor = System.Drawing.Color.Gray;
            this.pnlLeftTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlLeftTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlLeftTitle.GradientAngle = 90F;
            this.pnlLeftTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlLeftTitle.Image = null;
            this.pnlLeftTitle.ImageXPos = 4;
            this.pnlLeftTitle.ImageYPos = 3;
            this.pnlLeftTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlLeftTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftTitle.Name = "pnlLeftTitle";
            this.pnlLeftTitle.Resizable = false;
            this.pnlLeftTitle.Size = new System.Drawing.Size(248, 59);
            this.pnlLeftTitle.TabIndex = 7;
            this.pnlLeftTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlLeftTitle.ThemesEnabled = true;
            this.pnlLeftTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblRangesTitle
            // 
            this.lblRangesTitle.AutoSize = true;
            this.lblRangesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblRangesTitle.Location = new System.Drawing.Point(13, 28);
            this.lblRangesTitle.Name = "lblRangesTitle";
            this.lblRangesTitle.Size = new System.Drawing.Size(141, 17);
            this.lblRangesTitle.TabIndex = 0;
            this.lblRangesTitle.Text = "Pro ceny objednávek";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.pnlAutoSelection);
            this.panel2.Controls.Add(this.pnlManualSelection);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 59);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(504, 366);
            this.panel2.TabIndex = 1;
            // 
            // pnlAutoSelection
            // 
            this.pnlAutoSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAutoSelection.AutoScroll = true;
            this.pnlAutoSelection.Controls.Add(this.numAutoMinPrice);
            this.pnlAutoSelection.Controls.Add(this.numAutoMaxPrice);
            this.pnlAutoSelection.Controls.Add(this.cbAutoOrdering);
            this.pnlAutoSelection.Controls.Add(this.lblAutoOrdering);
            this.pnlAutoSelection.Controls.Add(this.chkAutoRandom);
            this.pnlAutoSelection.Controls.Add(this.lblAutoDescription);
            this.pnlAutoSelection.Controls.Add(this.chkAutoIncludeForbidden);
            this.pnlAutoSelection.Controls.Add(this.chkAutoIncludeHidden);
            this.pnlAutoSelection.Controls.Add(this.gpAutoIncludeSigns);
            this.pnlAutoSelection.Controls.Add(this.gpAutoOtherOptions);
            this.pnlAutoSelection.Controls.Add(this.gpPriceLimits);
            this.pnlAutoSelection.Controls.Add(this.lblAutoMaxCount);
            this.pnlAutoSelection.Controls.Add(this.lblAutoLevelMinPrice);
            this.pnlAutoSelection.Controls.Add(this.lblAutoLevelMaxPrice);
            this.pnlAutoSelection.Controls.Add(this.label1);
            this.pnlAutoSelection.Controls.Add(this.numAutoProductsCount);
            this.pnlAutoSelection.Controls.Add(this.btnSelectLevel);
            this.pnlAutoSelection.Controls.Add(this.leCategory);
            this.pnlAutoSelection.Location = new System.Drawing.Point(0, 0);
            this.pnlAutoSelection.Name = "pnlAutoSelection";
            this.pnlAutoSelection.Size = new System.Drawing.Size(487, 469);
            this.pnlAutoSelection.TabIndex = 10;
            // 
            // numAutoMinPrice
            // 
            this.numAutoMinPrice.AutoUpdateInterval = 1500;
            this.numAutoMinPrice.AutoUpdateValue = false;
            this.numAutoMinPrice.CurrencyFormat = "{0} Kč";
            this.numAutoMinPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numAutoMinPrice.IgnoreDecimalSeparator = false;
            this.numAutoMinPrice.Location = new System.Drawing.Point(216, 154);
            this.numAutoMinPrice.MaxLength = 20;
            this.numAutoMinPrice.MinusValueEnabled = false;
            this.numAutoMinPrice.Name = "numAutoMinPrice";
            this.numAutoMinPrice.NullString = "(nezadáno)";
            this.numAutoMinPrice.NumberFormat = "#,##0.00";
            this.numAutoMinPrice.Size = new System.Drawing.Size(100, 20);
            this.numAutoMinPrice.TabIndex = 45;
            this.numAutoMinPrice.Text = "(nezadáno)       ";
            this.numAutoMinPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numAutoMinPrice.TruncateNumberFormat = "#,##0.";
            this.numAutoMinPrice.Value = int.MinValue;
            this.numAutoMinPrice.OnValueChanged += new System.EventHandler(this.numAutoMinPrice_OnValueChanged);
            this.numAutoMinPrice.TextChanged += new System.EventHandler(this.numAutoMinPrice_TextChanged);
            // 
            // numAutoMaxPrice
            // 
            this.numAutoMaxPrice.AutoUpdateInterval = 1500;
            this.numAutoMaxPrice.AutoUpdateValue = false;
            this.numAutoMaxPrice.CurrencyFormat = "{0} Kč";
            this.numAutoMaxPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.numAutoMaxPrice.IgnoreDecimalSeparator = false;
            this.numAutoMaxPrice.Location = new System.Drawing.Point(216, 180);
            this.numAutoMaxPrice.MaxLength = 20;
            this.numAutoMaxPrice.MinusValueEnabled = false;
            this.numAutoMaxPrice.Name = "numAutoMaxPrice";
            this.numAutoMaxPrice.NullString = "(nezadáno)";
            this.numAutoMaxPrice.NumberFormat = "#,##0.00";
            this.numAutoMaxPrice.Size = new System.Drawing.Size(100, 20);
            this.numAutoMaxPrice.TabIndex = 45;
            this.numAutoMaxPrice.Text = "(nezadáno)       ";
            this.numAutoMaxPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numAutoMaxPrice.TruncateNumberFormat = "#,##0.";
            this.numAutoMaxPrice.Value = int.MinValue;
            this.numAutoMaxPrice.OnValueChanged += new System.EventHandler(this.numAutoMaxPrice_OnValueChanged);
            // 
            // cbAutoOrdering
            // 
            this.cbAutoOrdering.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAutoOrdering.FormattingEnabled = true;
            this.cbAutoOrdering.Items.AddRange(new object[] {
            "ByPriceDesc",
            "ByPriceAsc",
            "ByName"});
            this.cbAutoOrdering.Location = new System.Drawing.Point(176, 418);
            this.cbAutoOrdering.Name = "cbAutoOrdering";
            this.cbAutoOrdering.Size = new System.Drawing.Size(190, 21);
            this.cbAutoOrdering.TabIndex = 43;
            this.cbAutoOrdering.SelectedIndexChanged += new System.EventHandler(this.cbAutoOrdering_SelectedIndexChanged);
            // 
            // lblAutoOrdering
            // 
            this.lblAutoOrdering.AutoSize = true;
            this.lblAutoOrdering.Location = new System.Drawing.Point(70, 421);
            this.lblAutoOrdering.Name = "lblAutoOrdering";
            this.lblAutoOrdering.Size = new System.Drawing.Size(61, 13);
            this.lblAutoOrdering.TabIndex = 42;
            this.lblAutoOrdering.Text = "Řadit podle";
            // 
            // chkAutoRandom
            // 
            this.chkAutoRandom.AutoSize = true;
            this.chkAutoRandom.Location = new System.Drawing.Point(71, 388);
            this.chkAutoRandom.Name = "chkAutoRandom";
            this.chkAutoRandom.Size = new System.Drawing.Size(70, 17);
            this.chkAutoRandom.TabIndex = 41;
            this.chkAutoRandom.Text = "Náhodně";
            this.chkAutoRandom.UseVisualStyleBackColor = true;
            this.chkAutoRandom.CheckedChanged += new System.EventHandler(this.chkAutoRandom_CheckedChanged);
            // 
            // lblAutoDescription
            // 
            this.lblAutoDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAutoDescription.Location = new System.Drawing.Point(37, 13);
            this.lblAutoDescription.Name = "lblAutoDescription";
            this.lblAutoDescription.Size = new System.Drawing.Size(438, 31);
            this.lblAutoDescription.TabIndex = 40;
            this.lblAutoDescription.Text = "Automaticky nabízet výrobky z vybrané kategorie, není-li vybrána, z celého katalo" +
    "gu.\r\nNastavte omezení ceny a množství nabízených produktů.";
            // 
            // chkAutoIncludeForbidden
            // 
            this.chkAutoIncludeForbidden.AutoSize = true;
            this.chkAutoIncludeForbidden.Location = new System.Drawing.Point(69, 283);
            this.chkAutoIncludeForbidden.Name = "chkAutoIncludeForbidden";
            this.chkAutoIncludeForbidden.Size = new System.Drawing.Size(196, 17);
            this.chkAutoIncludeForbidden.TabIndex = 39;
            this.chkAutoIncludeForbidden.Text = "s příznakem \"Zakázáno zobrazení\"";
            this.chkAutoIncludeForbidden.UseVisualStyleBackColor = true;
            this.chkAutoIncludeForbidden.CheckedChanged += new System.EventHandler(this.chkAutoIncludeForbidden_CheckedChanged);
            // 
            // chkAutoIncludeHidden
            // 
            this.chkAutoIncludeHidden.AutoSize = true;
            this.chkAutoIncludeHidden.Location = new System.Drawing.Point(69, 260);
            this.chkAutoIncludeHidden.Name = "chkAutoIncludeHidden";
            this.chkAutoIncludeHidden.Size = new System.Drawing.Size(128, 17);
            this.chkAutoIncludeHidden.TabIndex = 39;
            this.chkAutoIncludeHidden.Text = "s příznakem \"Skryto\"";
            this.chkAutoIncludeHidden.UseVisualStyleBackColor = true;
            this.chkAutoIncludeHidden.CheckedChanged += new System.EventHandler(this.chkAutoIncludeHidden_CheckedChanged);
            // 
            // gpAutoIncludeSigns
            // 
            this.gpAutoIncludeSigns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpAutoIncludeSigns.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpAutoIncludeSigns.BackgroundImageEnabled = false;
            this.gpAutoIncludeSigns.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpAutoIncludeSigns.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpAutoIncludeSigns.Controls.Add(this.pictureBox2);
            this.gpAutoIncludeSigns.DoubleBufferedEnabled = true;
            this.gpAutoIncludeSigns.DrawBottomLine = true;
            this.gpAutoIncludeSigns.DrawGradient = true;
            this.gpAutoIncludeSigns.DrawLeftLine = false;
            this.gpAutoIncludeSigns.DrawRightLine = false;
            this.gpAutoIncludeSigns.DrawTopLine = false;
            this.gpAutoIncludeSigns.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpAutoIncludeSigns.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpAutoIncludeSigns.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpAutoIncludeSigns.FrameRightColor = System.Drawing.Color.Gray;
            this.gpAutoIncludeSigns.FrameTopColor = System.Drawing.Color.Gray;
            this.gpAutoIncludeSigns.GradientAngle = 0F;
            this.gpAutoIncludeSigns.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpAutoIncludeSigns.Image = null;
            this.gpAutoIncludeSigns.ImageXPos = 4;
            this.gpAutoIncludeSigns.ImageYPos = 3;
            this.gpAutoIncludeSigns.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpAutoIncludeSigns.Location = new System.Drawing.Point(37, 225);
            this.gpAutoIncludeSigns.Margin = new System.Windows.Forms.Padding(1);
            this.gpAutoIncludeSigns.Name = "gpAutoIncludeSigns";
            this.gpAutoIncludeSigns.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpAutoIncludeSigns.Resizable = false;
            this.gpAutoIncludeSigns.Size = new System.Drawing.Size(447, 16);
            this.gpAutoIncludeSigns.TabIndex = 38;
            this.gpAutoIncludeSigns.Text = "Zahrnout i zboží";
            this.gpAutoIncludeSigns.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpAutoIncludeSigns.ThemesEnabled = false;
            this.gpAutoIncludeSigns.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(432, 1);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(14, 14);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // gpAutoOtherOptions
            // 
            this.gpAutoOtherOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpAutoOtherOptions.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpAutoOtherOptions.BackgroundImageEnabled = false;
            this.gpAutoOtherOptions.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpAutoOtherOptions.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpAutoOtherOptions.Controls.Add(this.pictureBox3);
            this.gpAutoOtherOptions.DoubleBufferedEnabled = true;
            this.gpAutoOtherOptions.DrawBottomLine = true;
            this.gpAutoOtherOptions.DrawGradient = true;
            this.gpAutoOtherOptions.DrawLeftLine = false;
            this.gpAutoOtherOptions.DrawRightLine = false;
            this.gpAutoOtherOptions.DrawTopLine = false;
            this.gpAutoOtherOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpAutoOtherOptions.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpAutoOtherOptions.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpAutoOtherOptions.FrameRightColor = System.Drawing.Color.Gray;
            this.gpAutoOtherOptions.FrameTopColor = System.Drawing.Color.Gray;
            this.gpAutoOtherOptions.GradientAngle = 0F;
            this.gpAutoOtherOptions.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpAutoOtherOptions.Image = null;
            this.gpAutoOtherOptions.ImageXPos = 4;
            this.gpAutoOtherOptions.ImageYPos = 3;
            this.gpAutoOtherOptions.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpAutoOtherOptions.Location = new System.Drawing.Point(37, 326);
            this.gpAutoOtherOptions.Margin = new System.Windows.Forms.Padding(1);
            this.gpAutoOtherOptions.Name = "gpAutoOtherOptions";
            this.gpAutoOtherOptions.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpAutoOtherOptions.Resizable = false;
            this.gpAutoOtherOptions.Size = new System.Drawing.Size(447, 16);
            this.gpAutoOtherOptions.TabIndex = 37;
            this.gpAutoOtherOptions.Text = "Další možnosti";
            this.gpAutoOtherOptions.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpAutoOtherOptions.ThemesEnabled = false;
            this.gpAutoOtherOptions.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(432, 1);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(14, 14);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 13;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // gpPriceLimits
            // 
            this.gpPriceLimits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpPriceLimits.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpPriceLimits.BackgroundImageEnabled = false;
            this.gpPriceLimits.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPriceLimits.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPriceLimits.Controls.Add(this.pictureBox1);
            this.gpPriceLimits.DoubleBufferedEnabled = true;
            this.gpPriceLimits.DrawBottomLine = true;
            this.gpPriceLimits.DrawGradient = true;
            this.gpPriceLimits.DrawLeftLine = false;
            this.gpPriceLimits.DrawRightLine = false;
            this.gpPriceLimits.DrawTopLine = false;
            this.gpPriceLimits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPriceLimits.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpPriceLimits.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpPriceLimits.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPriceLimits.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPriceLimits.GradientAngle = 0F;
            this.gpPriceLimits.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPriceLimits.Image = null;
            this.gpPriceLimits.ImageXPos = 4;
            this.gpPriceLimits.ImageYPos = 3;
            this.gpPriceLimits.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPriceLimits.Location = new System.Drawing.Point(37, 119);
            this.gpPriceLimits.Margin = new System.Windows.Forms.Padding(1);
            this.gpPriceLimits.Name = "gpPriceLimits";
            this.gpPriceLimits.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpPriceLimits.Resizable = false;
            this.gpPriceLimits.Size = new System.Drawing.Size(447, 16);
            this.gpPriceLimits.TabIndex = 37;
            this.gpPriceLimits.Text = "Omezení ceny";
            this.gpPriceLimits.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPriceLimits.ThemesEnabled = false;
            this.gpPriceLimits.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(432, 1);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 14);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // lblAutoMaxCount
            // 
            this.lblAutoMaxCount.AutoSize = true;
            this.lblAutoMaxCount.Location = new System.Drawing.Point(66, 357);
            this.lblAutoMaxCount.Name = "lblAutoMaxCount";
            this.lblAutoMaxCount.Size = new System.Drawing.Size(111, 13);
            this.lblAutoMaxCount.TabIndex = 36;
            this.lblAutoMaxCount.Text = "Zobrazit max výrobků:";
            // 
            // lblAutoLevelMinPrice
            // 
            this.lblAutoLevelMinPrice.AutoSize = true;
            this.lblAutoLevelMinPrice.Location = new System.Drawing.Point(68, 155);
            this.lblAutoLevelMinPrice.Name = "lblAutoLevelMinPrice";
            this.lblAutoLevelMinPrice.Size = new System.Drawing.Size(122, 13);
            this.lblAutoLevelMinPrice.TabIndex = 36;
            this.lblAutoLevelMinPrice.Text = "Minimální cena (s DPH):";
            // 
            // lblAutoLevelMaxPrice
            // 
            this.lblAutoLevelMaxPrice.AutoSize = true;
            this.lblAutoLevelMaxPrice.Location = new System.Drawing.Point(68, 180);
            this.lblAutoLevelMaxPrice.Name = "lblAutoLevelMaxPrice";
            this.lblAutoLevelMaxPrice.Size = new System.Drawing.Size(125, 13);
            this.lblAutoLevelMaxPrice.TabIndex = 36;
            this.lblAutoLevelMaxPrice.Text = "Maximální cena (s DPH):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Výrobky s cenou ";
            // 
            // numAutoProductsCount
            // 
            this.numAutoProductsCount.Location = new System.Drawing.Point(252, 355);
            this.numAutoProductsCount.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numAutoProductsCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numAutoProductsCount.Name = "numAutoProductsCount";
            this.numAutoProductsCount.SelectAllOnFocus = false;
            this.numAutoProductsCount.Size = new System.Drawing.Size(64, 20);
            this.numAutoProductsCount.TabIndex = 35;
            this.numAutoProductsCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numAutoProductsCount.ValueChanged += new System.EventHandler(this.numAutoProductsCount_ValueChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.folder_flat;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(423, 68);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(40, 21);
            this.btnSelectLevel.TabIndex = 34;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // leCategory
            // 
            this.leCategory.AcceptsReturn = true;
            this.leCategory.AcceptsTab = true;
            this.leCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.leCategory.ClearButtonVisible = true;
            this.leCategory.ClearOnBack = true;
            this.leCategory.EmptyText = "(nezadáno)";
            this.leCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leCategory.LabelSpacing = 3;
            this.leCategory.LabelText = "Z kategorie";
            this.leCategory.Location = new System.Drawing.Point(37, 69);
            this.leCategory.Name = "leCategory";
            this.leCategory.ReadOnly = true;
            this.leCategory.Size = new System.Drawing.Size(380, 20);
            this.leCategory.TabIndex = 0;
            this.leCategory.Cleared += new System.EventHandler(this.leCategory_Cleared);
            // 
            // pnlManualSelection
            // 
            this.pnlManualSelection.Controls.Add(this.dgProducts);
            this.pnlManualSelection.Controls.Add(this.toolStrip3);
            this.pnlManualSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlManualSelection.Location = new System.Drawing.Point(0, 0);
            this.pnlManualSelection.Name = "pnlManualSelection";
            this.pnlManualSelection.Size = new System.Drawing.Size(487, 469);
            this.pnlManualSelection.TabIndex = 10;
            // 
            // dgProducts
            // 
            this.dgProducts.AllowUserToAddRows = false;
            this.dgProducts.AllowUserToOrderColumns = true;
            this.dgProducts.AllowUserToResizeRows = false;
            this.dgProducts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgProducts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCatalogueNumber,
            this.colProductName,
            this.colProductPriceWithVat});
            this.dgProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgProducts.Location = new System.Drawing.Point(0, 25);
            this.dgProducts.Name = "dgProducts";
            this.dgProducts.ReadOnly = true;
            this.dgProducts.Size = new System.Drawing.Size(487, 444);
            this.dgProducts.TabIndex = 0;
            this.dgProducts.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgProducts_RowsRemoved);
            this.dgProducts.SelectionChanged += new System.EventHandler(this.dgProducts_SelectionChanged);
            this.dgProducts.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgProducts_UserDeletedRow);
            this.dgProducts.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgProducts_UserDeletingRow);
            // 
            // colCatalogueNumber
            // 
            this.colCatalogueNumber.HeaderText = "Kat. číslo";
            this.colCatalogueNumber.Name = "colCatalogueNumber";
            this.colCatalogueNumber.ReadOnly = true;
            this.colCatalogueNumber.Width = 150;
            // 
            // colProductName
            // 
            this.colProductName.HeaderText = "Název";
            this.colProductName.Name = "colProductName";
            this.colProductName.ReadOnly = true;
            this.colProductName.Width = 250;
            // 
            // colProductPriceWithVat
            // 
            this.colProductPriceWithVat.HeaderText = "Cena";
            this.colProductPriceWithVat.Name = "colProductPriceWithVat";
            this.colProductPriceWithVat.ReadOnly = true;
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAddProduct,
            this.tsBtnDeleteProduct});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(487, 25);
            this.toolStrip3.TabIndex = 9;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // tsBtnAddProduct
            // 
            this.tsBtnAddProduct.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnAddProduct.Image")));
            this.tsBtnAddProduct.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnAddProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnAddProduct.Name = "tsBtnAddProduct";
            this.tsBtnAddProduct.Size = new System.Drawing.Size(48, 22);
            this.tsBtnAddProduct.Text = "Add";
            this.tsBtnAddProduct.Click += new System.EventHandler(this.tsBtnAddProduct_Click);
            // 
            // tsBtnDeleteProduct
            // 
            this.tsBtnDeleteProduct.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnDeleteProduct.Image")));
            this.tsBtnDeleteProduct.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnDeleteProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnDeleteProduct.Name = "tsBtnDeleteProduct";
            this.tsBtnDeleteProduct.Size = new System.Drawing.Size(59, 22);
            this.tsBtnDeleteProduct.Text = "Delete";
            this.tsBtnDeleteProduct.Click += new System.EventHandler(this.tsBtnDeleteProduct_Click);
            // 
            // pnlRightTitle
            // 
            this.pnlRightTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlRightTitle.BackgroundImageEnabled = false;
            this.pnlRightTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlRightTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlRightTitle.Controls.Add(this.cbSelectionType);
            this.pnlRightTitle.Controls.Add(this.lblGiftsTitle);
            this.pnlRightTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightTitle.DoubleBufferedEnabled = true;
            this.pnlRightTitle.DrawBottomLine = true;
            this.pnlRightTitle.DrawGradient = true;
            this.pnlRightTitle.DrawLeftLine = true;
            this.pnlRightTitle.DrawRightLine = true;
            this.pnlRightTitle.DrawTopLine = true;
            this.pnlRightTitle.FrameBottomColor = System.Drawing.Color.Gray;
            this.pnlRightTitle.FrameLeftColor = System.Drawing.Color.Gray;
            this.pnlRightTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlRightTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlRightTitle.GradientAngle = 90F;
            this.pnlRightTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlRightTitle.Image = null;
            this.pnlRightTitle.ImageXPos = 4;
            this.pnlRightTitle.ImageYPos = 3;
            this.pnlRightTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlRightTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlRightTitle.Name = "pnlRightTitle";
            this.pnlRightTitle.Resizable = false;
            this.pnlRightTitle.Size = new System.Drawing.Size(504, 59);
            this.pnlRightTitle.TabIndex = 8;
            this.pnlRightTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlRightTitle.ThemesEnabled = true;
            this.pnlRightTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbSelectionType
            // 
            this.cbSelectionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectionType.FormattingEnabled = true;
            this.cbSelectionType.Location = new System.Drawing.Point(180, 28);
            this.cbSelectionType.Name = "cbSelectionType";
            this.cbSelectionType.Size = new System.Drawing.Size(255, 21);
            this.cbSelectionType.TabIndex = 1;
            this.cbSelectionType.SelectedIndexChanged += new System.EventHandler(this.cbSelectionType_SelectedIndexChanged);
            this.cbSelectionType.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSelectionType_Format);
            // 
            // lblGiftsTitle
            // 
            this.lblGiftsTitle.AutoSize = true;
            this.lblGiftsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblGiftsTitle.Location = new System.Drawing.Point(13, 28);
            this.lblGiftsTitle.Name = "lblGiftsTitle";
            this.lblGiftsTitle.Size = new System.Drawing.Size(98, 17);
            this.lblGiftsTitle.TabIndex = 0;
            this.lblGiftsTitle.Text = "Dárkové zboží";
            // 
            // tpSetting
            // 
            this.tpSetting.AutoScroll = true;
            this.tpSetting.Controls.Add(this.gbGeneral);
            this.tpSetting.Controls.Add(this.gbLimitations);
            this.tpSetting.Location = new System.Drawing.Point(4, 22);
            this.tpSetting.Name = "tpSetting";
            this.tpSetting.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tpSetting.Size = new System.Drawing.Size(764, 440);
            this.tpSetting.TabIndex = 1;
            this.tpSetting.Text = "Nastavení";
            this.tpSetting.UseVisualStyleBackColor = true;
            // 
            // gbGeneral
            // 
            this.gbGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGeneral.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gbGeneral.BackgroundImageEnabled = false;
            this.gbGeneral.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbGeneral.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbGeneral.Controls.Add(this.chkUnionPrevAndCurrent);
            this.gbGeneral.Controls.Add(this.gpGeneralTitle);
            this.gbGeneral.Controls.Add(this.lblShowGiftsFromRanges);
            this.gbGeneral.Controls.Add(this.rbShowAllPrevAndOnNext);
            this.gbGeneral.Controls.Add(this.rbShowOnlyCurrentAndNext);
            this.gbGeneral.Controls.Add(this.rbShowCurrentAndPreviousRanges);
            this.gbGeneral.Controls.Add(this.rbShowAllRanges);
            this.gbGeneral.Controls.Add(this.rbShowOnlyCurrentRange);
            this.gbGeneral.DoubleBufferedEnabled = true;
            this.gbGeneral.DrawBottomLine = true;
            this.gbGeneral.DrawGradient = false;
            this.gbGeneral.DrawLeftLine = true;
            this.gbGeneral.DrawRightLine = true;
            this.gbGeneral.DrawTopLine = false;
            this.gbGeneral.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbGeneral.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbGeneral.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbGeneral.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbGeneral.GradientAngle = 90F;
            this.gbGeneral.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbGeneral.Image = null;
            this.gbGeneral.ImageXPos = 4;
            this.gbGeneral.ImageYPos = 3;
            this.gbGeneral.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbGeneral.Location = new System.Drawing.Point(28, 26);
            this.gbGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbGeneral.Resizable = false;
            this.gbGeneral.Size = new System.Drawing.Size(635, 201);
            this.gbGeneral.TabIndex = 8;
            this.gbGeneral.Text = " ";
            this.gbGeneral.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbGeneral.ThemesEnabled = false;
            this.gbGeneral.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chkUnionPrevAndCurrent
            // 
            this.chkUnionPrevAndCurrent.AutoSize = true;
            this.chkUnionPrevAndCurrent.Location = new System.Drawing.Point(426, 166);
            this.chkUnionPrevAndCurrent.Name = "chkUnionPrevAndCurrent";
            this.chkUnionPrevAndCurrent.Size = new System.Drawing.Size(173, 17);
            this.chkUnionPrevAndCurrent.TabIndex = 40;
            this.chkUnionPrevAndCurrent.Text = "Sloučit aktuální a nižší rozsahy";
            this.chkUnionPrevAndCurrent.UseVisualStyleBackColor = true;
            this.chkUnionPrevAndCurrent.CheckedChanged += new System.EventHandler(this.chkUnionPrevAndCurrent_CheckedChanged);
            // 
            // gpGeneralTitle
            // 
            this.gpGeneralTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpGeneralTitle.BackgroundImageEnabled = false;
            this.gpGeneralTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpGeneralTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpGeneralTitle.Controls.Add(this.hlpName);
            this.gpGeneralTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpGeneralTitle.DoubleBufferedEnabled = true;
            this.gpGeneralTitle.DrawBottomLine = true;
            this.gpGeneralTitle.DrawGradient = true;
            this.gpGeneralTitle.DrawLeftLine = true;
            this.gpGeneralTitle.DrawRightLine = false;
            this.gpGeneralTitle.DrawTopLine = false;
            this.gpGeneralTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpGeneralTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpGeneralTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpGeneralTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpGeneralTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpGeneralTitle.GradientAngle = 0F;
            this.gpGeneralTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpGeneralTitle.Image = null;
            this.gpGeneralTitle.ImageXPos = 4;
            this.gpGeneralTitle.ImageYPos = 3;
            this.gpGeneralTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpGeneralTitle.Location = new System.Drawing.Point(0, 1);
            this.gpGeneralTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpGeneralTitle.Name = "gpGeneralTitle";
            this.gpGeneralTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpGeneralTitle.Resizable = false;
            this.gpGeneralTitle.Size = new System.Drawing.Size(635, 16);
            this.gpGeneralTitle.TabIndex = 16;
            this.gpGeneralTitle.Text = "Obecné";
            this.gpGeneralTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpGeneralTitle.ThemesEnabled = false;
            this.gpGeneralTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpName
            // 
            this.hlpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpName.Image = ((System.Drawing.Image)(resources.GetObject("hlpName.Image")));
            this.hlpName.Location = new System.Drawing.Point(619, 1);
            this.hlpName.Margin = new System.Windows.Forms.Padding(0);
            this.hlpName.Name = "hlpName";
            this.hlpName.Size = new System.Drawing.Size(14, 14);
            this.hlpName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpName.TabIndex = 13;
            this.hlpName.TabStop = false;
            this.hlpName.Visible = false;
            // 
            // lblShowGiftsFromRanges
            // 
            this.lblShowGiftsFromRanges.AutoSize = true;
            this.lblShowGiftsFromRanges.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblShowGiftsFromRanges.Location = new System.Drawing.Point(15, 37);
            this.lblShowGiftsFromRanges.Name = "lblShowGiftsFromRanges";
            this.lblShowGiftsFromRanges.Size = new System.Drawing.Size(139, 13);
            this.lblShowGiftsFromRanges.TabIndex = 15;
            this.lblShowGiftsFromRanges.Text = "Zboží nabízet z rozsahů";
            // 
            // rbShowAllPrevAndOnNext
            // 
            this.rbShowAllPrevAndOnNext.AutoSize = true;
            this.rbShowAllPrevAndOnNext.Location = new System.Drawing.Point(28, 140);
            this.rbShowAllPrevAndOnNext.Name = "rbShowAllPrevAndOnNext";
            this.rbShowAllPrevAndOnNext.Size = new System.Drawing.Size(370, 17);
            this.rbShowAllPrevAndOnNext.TabIndex = 1;
            this.rbShowAllPrevAndOnNext.TabStop = true;
            this.rbShowAllPrevAndOnNext.Text = "Z aktuálního a všech nižších rozsahů, zobrazit ještě 1 následující rozsah";
            this.rbShowAllPrevAndOnNext.UseVisualStyleBackColor = true;
            this.rbShowAllPrevAndOnNext.CheckedChanged += new System.EventHandler(this.rbShowCurrentAndPreviousRanges_CheckedChanged);
            // 
            // rbShowOnlyCurrentAndNext
            // 
            this.rbShowOnlyCurrentAndNext.AutoSize = true;
            this.rbShowOnlyCurrentAndNext.Location = new System.Drawing.Point(28, 115);
            this.rbShowOnlyCurrentAndNext.Name = "rbShowOnlyCurrentAndNext";
            this.rbShowOnlyCurrentAndNext.Size = new System.Drawing.Size(310, 17);
            this.rbShowOnlyCurrentAndNext.TabIndex = 1;
            this.rbShowOnlyCurrentAndNext.TabStop = true;
            this.rbShowOnlyCurrentAndNext.Text = "Jen z aktuálního rozsahu, zobrazit ještě 1 následující rozsah";
            this.rbShowOnlyCurrentAndNext.UseVisualStyleBackColor = true;
            this.rbShowOnlyCurrentAndNext.CheckedChanged += new System.EventHandler(this.rbShowCurrentAndPreviousRanges_CheckedChanged);
            // 
            // rbShowCurrentAndPreviousRanges
            // 
            this.rbShowCurrentAndPreviousRanges.AutoSize = true;
            this.rbShowCurrentAndPreviousRanges.Location = new System.Drawing.Point(28, 89);
            this.rbShowCurrentAndPreviousRanges.Name = "rbShowCurrentAndPreviousRanges";
            this.rbShowCurrentAndPreviousRanges.Size = new System.Drawing.Size(172, 17);
            this.rbShowCurrentAndPreviousRanges.TabIndex = 1;
            this.rbShowCurrentAndPreviousRanges.TabStop = true;
            this.rbShowCurrentAndPreviousRanges.Text = "Z aktuálního a nižších rozsahů";
            this.rbShowCurrentAndPreviousRanges.UseVisualStyleBackColor = true;
            this.rbShowCurrentAndPreviousRanges.CheckedChanged += new System.EventHandler(this.rbShowCurrentAndPreviousRanges_CheckedChanged);
            // 
            // rbShowAllRanges
            // 
            this.rbShowAllRanges.AutoSize = true;
            this.rbShowAllRanges.Location = new System.Drawing.Point(28, 166);
            this.rbShowAllRanges.Name = "rbShowAllRanges";
            this.rbShowAllRanges.Size = new System.Drawing.Size(297, 17);
            this.rbShowAllRanges.TabIndex = 2;
            this.rbShowAllRanges.Text = "Zobrazit všechny rozsahy, povolit aktuální a nižší rozsahy";
            this.rbShowAllRanges.UseVisualStyleBackColor = true;
            this.rbShowAllRanges.CheckedChanged += new System.EventHandler(this.rbShowAllRanges_CheckedChanged);
            // 
            // rbShowOnlyCurrentRange
            // 
            this.rbShowOnlyCurrentRange.AutoSize = true;
            this.rbShowOnlyCurrentRange.Location = new System.Drawing.Point(28, 63);
            this.rbShowOnlyCurrentRange.Name = "rbShowOnlyCurrentRange";
            this.rbShowOnlyCurrentRange.Size = new System.Drawing.Size(306, 17);
            this.rbShowOnlyCurrentRange.TabIndex = 0;
            this.rbShowOnlyCurrentRange.TabStop = true;
            this.rbShowOnlyCurrentRange.Text = "Jen z aktuálního rozsahu odpovídajícího ceně objednávky";
            this.rbShowOnlyCurrentRange.UseVisualStyleBackColor = true;
            this.rbShowOnlyCurrentRange.CheckedChanged += new System.EventHandler(this.rbShowOnlyCurrentRange_CheckedChanged);
            // 
            // gbLimitations
            // 
            this.gbLimitations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLimitations.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gbLimitations.BackgroundImageEnabled = false;
            this.gbLimitations.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gbLimitations.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gbLimitations.Controls.Add(this.lblOnlyForManufacturers);
            this.gbLimitations.Controls.Add(this.underlineLabel1);
            this.gbLimitations.Controls.Add(this.label5);
            this.gbLimitations.Controls.Add(this.label3);
            this.gbLimitations.Controls.Add(this.numMaxProductDiscountForLimit);
            this.gbLimitations.Controls.Add(this.numMaxProductDiscount);
            this.gbLimitations.Controls.Add(this.chkProductsWithDiscountNotInLimit);
            this.gbLimitations.Controls.Add(this.chkDisableForProductsWithDiscount);
            this.gbLimitations.Controls.Add(this.label2);
            this.gbLimitations.Controls.Add(this.numMaxPersonalDiscount);
            this.gbLimitations.Controls.Add(this.chkDisableForCustomersWithDiscount);
            this.gbLimitations.Controls.Add(this.chklAccountGroups);
            this.gbLimitations.Controls.Add(this.btnDropDownDisablingSigns);
            this.gbLimitations.Controls.Add(this.btnDropDownManufacturersSelection);
            this.gbLimitations.Controls.Add(this.btnDropDownFlagsNotInLimit);
            this.gbLimitations.Controls.Add(this.btnDropDownGroups);
            this.gbLimitations.Controls.Add(this.lblDisablingSigns);
            this.gbLimitations.Controls.Add(this.lblManufacturersSelection);
            this.gbLimitations.Controls.Add(this.lblProductSignsNotInLimit);
            this.gbLimitations.Controls.Add(this.lblGroupNames);
            this.gbLimitations.Controls.Add(this.cbEnablingSign);
            this.gbLimitations.Controls.Add(this.chkDisableForAccountGroups);
            this.gbLimitations.Controls.Add(this.chkDisableForDealers);
            this.gbLimitations.Controls.Add(this.chkProductsWithSignNotInLimit);
            this.gbLimitations.Controls.Add(this.chkDisableForMarkedProducts);
            this.gbLimitations.Controls.Add(this.chkOnlyForMarkedProducts);
            this.gbLimitations.Controls.Add(this.lblCustomerConditionsSubtitle);
            this.gbLimitations.Controls.Add(this.lblExcludedGoodsSubtitle);
            this.gbLimitations.Controls.Add(this.lblCartConditionsSubtitle);
            this.gbLimitations.Controls.Add(this.gpLimitationsTitle);
            this.gbLimitations.Controls.Add(this.chklManufacturersSelection);
            this.gbLimitations.Controls.Add(this.chklProductSignsNotInLimit);
            this.gbLimitations.Controls.Add(this.cbDisablingSign);
            this.gbLimitations.Controls.Add(this.chklDisablingSigns);
            this.gbLimitations.Controls.Add(this.cbProductSignNotInLimit);
            this.gbLimitations.DoubleBufferedEnabled = true;
            this.gbLimitations.DrawBottomLine = true;
            this.gbLimitations.DrawGradient = false;
            this.gbLimitations.DrawLeftLine = true;
            this.gbLimitations.DrawRightLine = true;
            this.gbLimitations.DrawTopLine = false;
            this.gbLimitations.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gbLimitations.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gbLimitations.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gbLimitations.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gbLimitations.GradientAngle = 90F;
            this.gbLimitations.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gbLimitations.Image = null;
            this.gbLimitations.ImageXPos = 4;
            this.gbLimitations.ImageYPos = 3;
            this.gbLimitations.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gbLimitations.Location = new System.Drawing.Point(28, 249);
            this.gbLimitations.Margin = new System.Windows.Forms.Padding(0);
            this.gbLimitations.Name = "gbLimitations";
            this.gbLimitations.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gbLimitations.Resizable = false;
            this.gbLimitations.Size = new System.Drawing.Size(635, 383);
            this.gbLimitations.TabIndex = 7;
            this.gbLimitations.Text = " ";
            this.gbLimitations.TextMargin = new System.Windows.Forms.Padding(0);
            this.gbLimitations.ThemesEnabled = false;
            this.gbLimitations.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblOnlyForManufacturers
            // 
            this.lblOnlyForManufacturers.AutoSize = true;
            this.lblOnlyForManufacturers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOnlyForManufacturers.Location = new System.Drawing.Point(15, 250);
            this.lblOnlyForManufacturers.Name = "lblOnlyForManufacturers";
            this.lblOnlyForManufacturers.Size = new System.Drawing.Size(155, 13);
            this.lblOnlyForManufacturers.TabIndex = 54;
            this.lblOnlyForManufacturers.Text = "Jen pro zboží od výrobců:";
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.White;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 1;
            this.underlineLabel1.Location = new System.Drawing.Point(27, 81);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(506, 3);
            this.underlineLabel1.TabIndex = 53;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(423, 226);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 13);
            this.label5.TabIndex = 52;
            this.label5.Text = "%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(423, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "%";
            // 
            // numMaxProductDiscountForLimit
            // 
            this.numMaxProductDiscountForLimit.DecimalPlaces = 2;
            this.numMaxProductDiscountForLimit.Location = new System.Drawing.Point(360, 221);
            this.numMaxProductDiscountForLimit.Name = "numMaxProductDiscountForLimit";
            this.numMaxProductDiscountForLimit.SelectAllOnFocus = false;
            this.numMaxProductDiscountForLimit.Size = new System.Drawing.Size(57, 20);
            this.numMaxProductDiscountForLimit.TabIndex = 51;
            this.numMaxProductDiscountForLimit.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numMaxProductDiscountForLimit.ValueChanged += new System.EventHandler(this.numMaxProductDiscount_ValueChanged);
            // 
            // numMaxProductDiscount
            // 
            this.numMaxProductDiscount.DecimalPlaces = 2;
            this.numMaxProductDiscount.Location = new System.Drawing.Point(360, 121);
            this.numMaxProductDiscount.Name = "numMaxProductDiscount";
            this.numMaxProductDiscount.SelectAllOnFocus = false;
            this.numMaxProductDiscount.Size = new System.Drawing.Size(57, 20);
            this.numMaxProductDiscount.TabIndex = 51;
            this.numMaxProductDiscount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numMaxProductDiscount.ValueChanged += new System.EventHandler(this.numMaxProductDiscount_ValueChanged);
            // 
            // chkProductsWithDiscountNotInLimit
            // 
            this.chkProductsWithDiscountNotInLimit.AutoSize = true;
            this.chkProductsWithDiscountNotInLimit.Location = new System.Drawing.Point(28, 221);
            this.chkProductsWithDiscountNotInLimit.Name = "chkProductsWithDiscountNotInLimit";
            this.chkProductsWithDiscountNotInLimit.Size = new System.Drawing.Size(159, 17);
            this.chkProductsWithDiscountNotInLimit.TabIndex = 50;
            this.chkProductsWithDiscountNotInLimit.Text = "výrobky se slevou vyšší než";
            this.chkProductsWithDiscountNotInLimit.UseVisualStyleBackColor = true;
            this.chkProductsWithDiscountNotInLimit.CheckedChanged += new System.EventHandler(this.chkDisableForProductsWithDiscount_CheckedChanged);
            // 
            // chkDisableForProductsWithDiscount
            // 
            this.chkDisableForProductsWithDiscount.AutoSize = true;
            this.chkDisableForProductsWithDiscount.Location = new System.Drawing.Point(28, 122);
            this.chkDisableForProductsWithDiscount.Name = "chkDisableForProductsWithDiscount";
            this.chkDisableForProductsWithDiscount.Size = new System.Drawing.Size(276, 17);
            this.chkDisableForProductsWithDiscount.TabIndex = 50;
            this.chkDisableForProductsWithDiscount.Text = "Zakázat, obsahuje-li košík zboží se slevou vyšší než";
            this.chkDisableForProductsWithDiscount.UseVisualStyleBackColor = true;
            this.chkDisableForProductsWithDiscount.CheckedChanged += new System.EventHandler(this.chkDisableForProductsWithDiscount_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(423, 338);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 49;
            this.label2.Text = "%";
            // 
            // numMaxPersonalDiscount
            // 
            this.numMaxPersonalDiscount.DecimalPlaces = 2;
            this.numMaxPersonalDiscount.Location = new System.Drawing.Point(360, 335);
            this.numMaxPersonalDiscount.Name = "numMaxPersonalDiscount";
            this.numMaxPersonalDiscount.SelectAllOnFocus = false;
            this.numMaxPersonalDiscount.Size = new System.Drawing.Size(57, 20);
            this.numMaxPersonalDiscount.TabIndex = 48;
            this.numMaxPersonalDiscount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // chkDisableForCustomersWithDiscount
            // 
            this.chkDisableForCustomersWithDiscount.AutoSize = true;
            this.chkDisableForCustomersWithDiscount.Location = new System.Drawing.Point(28, 338);
            this.chkDisableForCustomersWithDiscount.Name = "chkDisableForCustomersWithDiscount";
            this.chkDisableForCustomersWithDiscount.Size = new System.Drawing.Size(236, 17);
            this.chkDisableForCustomersWithDiscount.TabIndex = 47;
            this.chkDisableForCustomersWithDiscount.Text = "Ne pro zákazníky s osobní slevou vyšší než";
            this.chkDisableForCustomersWithDiscount.UseVisualStyleBackColor = true;
            this.chkDisableForCustomersWithDiscount.CheckedChanged += new System.EventHandler(this.chkDisableForCustomersWithDiscount_CheckedChanged);
            // 
            // chklAccountGroups
            // 
            this.chklAccountGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklAccountGroups.CheckOnCheckBoxOnly = false;
            this.chklAccountGroups.CheckOnDoubleClick = true;
            this.chklAccountGroups.FormattingEnabled = true;
            this.chklAccountGroups.HighlightedItem = -1;
            this.chklAccountGroups.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("chklAccountGroups.HighlightedItems")));
            this.chklAccountGroups.HighlightType = new Quaretix.InShop.Designer.GUI.Components.ColorElement?(Quaretix.InShop.Designer.GUI.Components.ColorElement.Background);
            this.chklAccountGroups.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklAccountGroups.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.chklAccountGroups.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklAccountGroups.Location = new System.Drawing.Point(360, 379);
            this.chklAccountGroups.Name = "chklAccountGroups";
            this.chklAccountGroups.SetCheckOnClickDisabled = true;
            this.chklAccountGroups.Size = new System.Drawing.Size(249, 109);
            this.chklAccountGroups.TabIndex = 44;
            this.chklAccountGroups.Visible = false;
            this.chklAccountGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklAccountGroups_ItemCheck);
            this.chklAccountGroups.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklAccountGroups_Format);
            // 
            // btnDropDownDisablingSigns
            // 
            this.btnDropDownDisablingSigns.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDownDisablingSigns.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.arrow_down_8x8;
            this.btnDropDownDisablingSigns.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDownDisablingSigns.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnDropDownDisablingSigns.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDropDownDisablingSigns.Location = new System.Drawing.Point(610, 85);
            this.btnDropDownDisablingSigns.Name = "btnDropDownDisablingSigns";
            this.btnDropDownDisablingSigns.Size = new System.Drawing.Size(20, 20);
            this.btnDropDownDisablingSigns.TabIndex = 46;
            this.btnDropDownDisablingSigns.UseVisualStyleBackColor = true;
            this.btnDropDownDisablingSigns.Click += new System.EventHandler(this.btnDropDownDisablingSigns_Click);
            // 
            // btnDropDownManufacturersSelection
            // 
            this.btnDropDownManufacturersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDownManufacturersSelection.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.arrow_down_8x8;
            this.btnDropDownManufacturersSelection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDownManufacturersSelection.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnDropDownManufacturersSelection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDropDownManufacturersSelection.Location = new System.Drawing.Point(610, 248);
            this.btnDropDownManufacturersSelection.Name = "btnDropDownManufacturersSelection";
            this.btnDropDownManufacturersSelection.Size = new System.Drawing.Size(20, 20);
            this.btnDropDownManufacturersSelection.TabIndex = 46;
            this.btnDropDownManufacturersSelection.UseVisualStyleBackColor = true;
            this.btnDropDownManufacturersSelection.Click += new System.EventHandler(this.btnDropDownCustomersSelection_Click);
            // 
            // btnDropDownFlagsNotInLimit
            // 
            this.btnDropDownFlagsNotInLimit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDownFlagsNotInLimit.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.arrow_down_8x8;
            this.btnDropDownFlagsNotInLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDownFlagsNotInLimit.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnDropDownFlagsNotInLimit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDropDownFlagsNotInLimit.Location = new System.Drawing.Point(610, 183);
            this.btnDropDownFlagsNotInLimit.Name = "btnDropDownFlagsNotInLimit";
            this.btnDropDownFlagsNotInLimit.Size = new System.Drawing.Size(20, 20);
            this.btnDropDownFlagsNotInLimit.TabIndex = 46;
            this.btnDropDownFlagsNotInLimit.UseVisualStyleBackColor = true;
            this.btnDropDownFlagsNotInLimit.Click += new System.EventHandler(this.btnDropDownFlagsNotInLimit_Click);
            // 
            // btnDropDownGroups
            // 
            this.btnDropDownGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDropDownGroups.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.arrow_down_8x8;
            this.btnDropDownGroups.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDropDownGroups.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnDropDownGroups.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDropDownGroups.Location = new System.Drawing.Point(610, 355);
            this.btnDropDownGroups.Name = "btnDropDownGroups";
            this.btnDropDownGroups.Size = new System.Drawing.Size(20, 20);
            this.btnDropDownGroups.TabIndex = 46;
            this.btnDropDownGroups.UseVisualStyleBackColor = true;
            this.btnDropDownGroups.Click += new System.EventHandler(this.btnDropDownGroups_Click);
            // 
            // lblDisablingSigns
            // 
            this.lblDisablingSigns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisablingSigns.BackColor = System.Drawing.SystemColors.Control;
            this.lblDisablingSigns.Location = new System.Drawing.Point(360, 84);
            this.lblDisablingSigns.Name = "lblDisablingSigns";
            this.lblDisablingSigns.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblDisablingSigns.Size = new System.Drawing.Size(247, 36);
            this.lblDisablingSigns.TabIndex = 45;
            this.lblDisablingSigns.Text = "—";
            this.lblDisablingSigns.Click += new System.EventHandler(this.btnDropDownDisablingSigns_Click);
            // 
            // lblManufacturersSelection
            // 
            this.lblManufacturersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblManufacturersSelection.BackColor = System.Drawing.SystemColors.Control;
            this.lblManufacturersSelection.Location = new System.Drawing.Point(176, 248);
            this.lblManufacturersSelection.Name = "lblManufacturersSelection";
            this.lblManufacturersSelection.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblManufacturersSelection.Size = new System.Drawing.Size(431, 36);
            this.lblManufacturersSelection.TabIndex = 45;
            this.lblManufacturersSelection.Text = "—";
            this.lblManufacturersSelection.Click += new System.EventHandler(this.btnDropDownCustomersSelection_Click);
            // 
            // lblProductSignsNotInLimit
            // 
            this.lblProductSignsNotInLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProductSignsNotInLimit.BackColor = System.Drawing.SystemColors.Control;
            this.lblProductSignsNotInLimit.Location = new System.Drawing.Point(360, 183);
            this.lblProductSignsNotInLimit.Name = "lblProductSignsNotInLimit";
            this.lblProductSignsNotInLimit.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblProductSignsNotInLimit.Size = new System.Drawing.Size(247, 36);
            this.lblProductSignsNotInLimit.TabIndex = 45;
            this.lblProductSignsNotInLimit.Text = "—";
            this.lblProductSignsNotInLimit.Click += new System.EventHandler(this.btnDropDownFlagsNotInLimit_Click);
            // 
            // lblGroupNames
            // 
            this.lblGroupNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGroupNames.BackColor = System.Drawing.SystemColors.Control;
            this.lblGroupNames.Location = new System.Drawing.Point(360, 356);
            this.lblGroupNames.Name = "lblGroupNames";
            this.lblGroupNames.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblGroupNames.Size = new System.Drawing.Size(249, 33);
            this.lblGroupNames.TabIndex = 45;
            this.lblGroupNames.Text = "—";
            this.lblGroupNames.Click += new System.EventHandler(this.btnDropDownGroups_Click);
            // 
            // cbEnablingSign
            // 
            this.cbEnablingSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEnablingSign.FormattingEnabled = true;
            this.cbEnablingSign.Location = new System.Drawing.Point(360, 57);
            this.cbEnablingSign.Name = "cbEnablingSign";
            this.cbEnablingSign.Size = new System.Drawing.Size(150, 21);
            this.cbEnablingSign.TabIndex = 40;
            this.cbEnablingSign.SelectedIndexChanged += new System.EventHandler(this.cbEnablingSign_SelectedIndexChanged);
            this.cbEnablingSign.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbComboSign_Format);
            // 
            // chkDisableForAccountGroups
            // 
            this.chkDisableForAccountGroups.AutoSize = true;
            this.chkDisableForAccountGroups.Location = new System.Drawing.Point(28, 361);
            this.chkDisableForAccountGroups.Name = "chkDisableForAccountGroups";
            this.chkDisableForAccountGroups.Size = new System.Drawing.Size(227, 17);
            this.chkDisableForAccountGroups.TabIndex = 39;
            this.chkDisableForAccountGroups.Text = "Ne pro zákazníky zařazené ve skupinách:";
            this.chkDisableForAccountGroups.UseVisualStyleBackColor = true;
            // 
            // chkDisableForDealers
            // 
            this.chkDisableForDealers.AutoSize = true;
            this.chkDisableForDealers.Location = new System.Drawing.Point(28, 315);
            this.chkDisableForDealers.Name = "chkDisableForDealers";
            this.chkDisableForDealers.Size = new System.Drawing.Size(95, 17);
            this.chkDisableForDealers.TabIndex = 39;
            this.chkDisableForDealers.Text = "Ne pro dealery";
            this.chkDisableForDealers.UseVisualStyleBackColor = true;
            this.chkDisableForDealers.CheckedChanged += new System.EventHandler(this.chkDisableForDealers_CheckedChanged);
            // 
            // chkProductsWithSignNotInLimit
            // 
            this.chkProductsWithSignNotInLimit.AutoSize = true;
            this.chkProductsWithSignNotInLimit.Location = new System.Drawing.Point(28, 189);
            this.chkProductsWithSignNotInLimit.Name = "chkProductsWithSignNotInLimit";
            this.chkProductsWithSignNotInLimit.Size = new System.Drawing.Size(170, 17);
            this.chkProductsWithSignNotInLimit.TabIndex = 39;
            this.chkProductsWithSignNotInLimit.Text = "výrobky označené příznakem:";
            this.chkProductsWithSignNotInLimit.UseVisualStyleBackColor = true;
            this.chkProductsWithSignNotInLimit.CheckedChanged += new System.EventHandler(this.chkDisableForMarkedProducts_CheckedChanged);
            // 
            // chkDisableForMarkedProducts
            // 
            this.chkDisableForMarkedProducts.AutoSize = true;
            this.chkDisableForMarkedProducts.Location = new System.Drawing.Point(28, 91);
            this.chkDisableForMarkedProducts.Name = "chkDisableForMarkedProducts";
            this.chkDisableForMarkedProducts.Size = new System.Drawing.Size(287, 17);
            this.chkDisableForMarkedProducts.TabIndex = 39;
            this.chkDisableForMarkedProducts.Text = "Zakázat, obsahuje-li košík zboží označené příznakem:";
            this.chkDisableForMarkedProducts.UseVisualStyleBackColor = true;
            this.chkDisableForMarkedProducts.CheckedChanged += new System.EventHandler(this.chkDisableForMarkedProducts_CheckedChanged);
            // 
            // chkOnlyForMarkedProducts
            // 
            this.chkOnlyForMarkedProducts.AutoSize = true;
            this.chkOnlyForMarkedProducts.Location = new System.Drawing.Point(28, 61);
            this.chkOnlyForMarkedProducts.Name = "chkOnlyForMarkedProducts";
            this.chkOnlyForMarkedProducts.Size = new System.Drawing.Size(262, 17);
            this.chkOnlyForMarkedProducts.TabIndex = 39;
            this.chkOnlyForMarkedProducts.Text = "Jen obsahuje-li košík zboží označené příznakem:";
            this.chkOnlyForMarkedProducts.UseVisualStyleBackColor = true;
            this.chkOnlyForMarkedProducts.CheckedChanged += new System.EventHandler(this.chkOnlyForMarkedProducts_CheckedChanged);
            // 
            // lblCustomerConditionsSubtitle
            // 
            this.lblCustomerConditionsSubtitle.AutoSize = true;
            this.lblCustomerConditionsSubtitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCustomerConditionsSubtitle.Location = new System.Drawing.Point(15, 293);
            this.lblCustomerConditionsSubtitle.Name = "lblCustomerConditionsSubtitle";
            this.lblCustomerConditionsSubtitle.Size = new System.Drawing.Size(229, 13);
            this.lblCustomerConditionsSubtitle.TabIndex = 14;
            this.lblCustomerConditionsSubtitle.Text = "Omezení podle druhu zákazníka a slevy";
            // 
            // lblExcludedGoodsSubtitle
            // 
            this.lblExcludedGoodsSubtitle.AutoSize = true;
            this.lblExcludedGoodsSubtitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblExcludedGoodsSubtitle.Location = new System.Drawing.Point(15, 161);
            this.lblExcludedGoodsSubtitle.Name = "lblExcludedGoodsSubtitle";
            this.lblExcludedGoodsSubtitle.Size = new System.Drawing.Size(332, 13);
            this.lblExcludedGoodsSubtitle.TabIndex = 14;
            this.lblExcludedGoodsSubtitle.Text = "Zboží v košíku nezapočítávané do limitu ceny objednávky";
            // 
            // lblCartConditionsSubtitle
            // 
            this.lblCartConditionsSubtitle.AutoSize = true;
            this.lblCartConditionsSubtitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCartConditionsSubtitle.Location = new System.Drawing.Point(15, 34);
            this.lblCartConditionsSubtitle.Name = "lblCartConditionsSubtitle";
            this.lblCartConditionsSubtitle.Size = new System.Drawing.Size(225, 13);
            this.lblCartConditionsSubtitle.TabIndex = 14;
            this.lblCartConditionsSubtitle.Text = "Dárek podmíněně podle obsahu košíku";
            // 
            // gpLimitationsTitle
            // 
            this.gpLimitationsTitle.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.gpLimitationsTitle.BackgroundImageEnabled = false;
            this.gpLimitationsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpLimitationsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpLimitationsTitle.Controls.Add(this.hlpRegParams);
            this.gpLimitationsTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpLimitationsTitle.DoubleBufferedEnabled = true;
            this.gpLimitationsTitle.DrawBottomLine = true;
            this.gpLimitationsTitle.DrawGradient = true;
            this.gpLimitationsTitle.DrawLeftLine = true;
            this.gpLimitationsTitle.DrawRightLine = false;
            this.gpLimitationsTitle.DrawTopLine = false;
            this.gpLimitationsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpLimitationsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpLimitationsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpLimitationsTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpLimitationsTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpLimitationsTitle.GradientAngle = 0F;
            this.gpLimitationsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpLimitationsTitle.Image = null;
            this.gpLimitationsTitle.ImageXPos = 1;
            this.gpLimitationsTitle.ImageYPos = 0;
            this.gpLimitationsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpLimitationsTitle.Location = new System.Drawing.Point(0, 1);
            this.gpLimitationsTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpLimitationsTitle.Name = "gpLimitationsTitle";
            this.gpLimitationsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpLimitationsTitle.Resizable = false;
            this.gpLimitationsTitle.Size = new System.Drawing.Size(635, 16);
            this.gpLimitationsTitle.TabIndex = 15;
            this.gpLimitationsTitle.Text = "Podmínky použití";
            this.gpLimitationsTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpLimitationsTitle.ThemesEnabled = false;
            this.gpLimitationsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // hlpRegParams
            // 
            this.hlpRegParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpRegParams.Image = ((System.Drawing.Image)(resources.GetObject("hlpRegParams.Image")));
            this.hlpRegParams.Location = new System.Drawing.Point(621, 1);
            this.hlpRegParams.Margin = new System.Windows.Forms.Padding(0);
            this.hlpRegParams.Name = "hlpRegParams";
            this.hlpRegParams.Size = new System.Drawing.Size(14, 14);
            this.hlpRegParams.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.hlpRegParams.TabIndex = 13;
            this.hlpRegParams.TabStop = false;
            this.hlpRegParams.Visible = false;
            // 
            // chklManufacturersSelection
            // 
            this.chklManufacturersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklManufacturersSelection.CheckOnCheckBoxOnly = false;
            this.chklManufacturersSelection.CheckOnDoubleClick = true;
            this.chklManufacturersSelection.ColumnWidth = 200;
            this.chklManufacturersSelection.FormattingEnabled = true;
            this.chklManufacturersSelection.HighlightedItem = -1;
            this.chklManufacturersSelection.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("chklManufacturersSelection.HighlightedItems")));
            this.chklManufacturersSelection.HighlightType = new Quaretix.InShop.Designer.GUI.Components.ColorElement?(Quaretix.InShop.Designer.GUI.Components.ColorElement.Background);
            this.chklManufacturersSelection.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklManufacturersSelection.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.chklManufacturersSelection.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklManufacturersSelection.Location = new System.Drawing.Point(173, 284);
            this.chklManufacturersSelection.MultiColumn = true;
            this.chklManufacturersSelection.Name = "chklManufacturersSelection";
            this.chklManufacturersSelection.SetCheckOnClickDisabled = true;
            this.chklManufacturersSelection.Size = new System.Drawing.Size(435, 199);
            this.chklManufacturersSelection.TabIndex = 44;
            this.chklManufacturersSelection.Visible = false;
            this.chklManufacturersSelection.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklManufacturersSelection_ItemCheck);
            this.chklManufacturersSelection.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklManufacturersSelection_Format);
            // 
            // chklProductSignsNotInLimit
            // 
            this.chklProductSignsNotInLimit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklProductSignsNotInLimit.CheckOnCheckBoxOnly = false;
            this.chklProductSignsNotInLimit.CheckOnDoubleClick = true;
            this.chklProductSignsNotInLimit.ColumnWidth = 200;
            this.chklProductSignsNotInLimit.FormattingEnabled = true;
            this.chklProductSignsNotInLimit.HighlightedItem = -1;
            this.chklProductSignsNotInLimit.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("chklProductSignsNotInLimit.HighlightedItems")));
            this.chklProductSignsNotInLimit.HighlightType = new Quaretix.InShop.Designer.GUI.Components.ColorElement?(Quaretix.InShop.Designer.GUI.Components.ColorElement.Background);
            this.chklProductSignsNotInLimit.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklProductSignsNotInLimit.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.chklProductSignsNotInLimit.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklProductSignsNotInLimit.Location = new System.Drawing.Point(360, 205);
            this.chklProductSignsNotInLimit.MultiColumn = true;
            this.chklProductSignsNotInLimit.Name = "chklProductSignsNotInLimit";
            this.chklProductSignsNotInLimit.SetCheckOnClickDisabled = true;
            this.chklProductSignsNotInLimit.Size = new System.Drawing.Size(247, 154);
            this.chklProductSignsNotInLimit.TabIndex = 44;
            this.chklProductSignsNotInLimit.Visible = false;
            this.chklProductSignsNotInLimit.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklProductSignsNotInLimit_ItemCheck);
            this.chklProductSignsNotInLimit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklProductSignsNotInLimit_Format);
            // 
            // cbDisablingSign
            // 
            this.cbDisablingSign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDisablingSign.FormattingEnabled = true;
            this.cbDisablingSign.Location = new System.Drawing.Point(188, 89);
            this.cbDisablingSign.Name = "cbDisablingSign";
            this.cbDisablingSign.Size = new System.Drawing.Size(150, 21);
            this.cbDisablingSign.TabIndex = 40;
            this.cbDisablingSign.Visible = false;
            this.cbDisablingSign.SelectedIndexChanged += new System.EventHandler(this.dbDisablingSign_SelectedIndexChanged);
            this.cbDisablingSign.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbComboSign_Format);
            // 
            // chklDisablingSigns
            // 
            this.chklDisablingSigns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chklDisablingSigns.CheckOnCheckBoxOnly = false;
            this.chklDisablingSigns.CheckOnDoubleClick = true;
            this.chklDisablingSigns.ColumnWidth = 200;
            this.chklDisablingSigns.FormattingEnabled = true;
            this.chklDisablingSigns.HighlightedItem = -1;
            this.chklDisablingSigns.HighlightedItems = ((System.Collections.Generic.List<int>)(resources.GetObject("chklDisablingSigns.HighlightedItems")));
            this.chklDisablingSigns.HighlightType = new Quaretix.InShop.Designer.GUI.Components.ColorElement?(Quaretix.InShop.Designer.GUI.Components.ColorElement.Background);
            this.chklDisablingSigns.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklDisablingSigns.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.chklDisablingSigns.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.chklDisablingSigns.Location = new System.Drawing.Point(360, 106);
            this.chklDisablingSigns.MultiColumn = true;
            this.chklDisablingSigns.Name = "chklDisablingSigns";
            this.chklDisablingSigns.SetCheckOnClickDisabled = true;
            this.chklDisablingSigns.Size = new System.Drawing.Size(247, 154);
            this.chklDisablingSigns.TabIndex = 44;
            this.chklDisablingSigns.Visible = false;
            this.chklDisablingSigns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklDisablingSigns_ItemCheck);
            this.chklDisablingSigns.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklProductSignsNotInLimit_Format);
            // 
            // cbProductSignNotInLimit
            // 
            this.cbProductSignNotInLimit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProductSignNotInLimit.FormattingEnabled = true;
            this.cbProductSignNotInLimit.Location = new System.Drawing.Point(184, 189);
            this.cbProductSignNotInLimit.Name = "cbProductSignNotInLimit";
            this.cbProductSignNotInLimit.Size = new System.Drawing.Size(150, 21);
            this.cbProductSignNotInLimit.TabIndex = 40;
            this.cbProductSignNotInLimit.Visible = false;
            this.cbProductSignNotInLimit.SelectedIndexChanged += new System.EventHandler(this.dbDisablingSign_SelectedIndexChanged);
            this.cbProductSignNotInLimit.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbComboSign_Format);
            // 
            // tpTexts
            // 
            this.tpTexts.Controls.Add(this.textGroupControl1);
            this.tpTexts.Controls.Add(this.tagGroupControl1);
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tpTexts.Size = new System.Drawing.Size(764, 440);
            this.tpTexts.TabIndex = 2;
            this.tpTexts.Text = "Texty";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // textGroupControl1
            // 
            this.textGroupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textGroupControl1.AutoUpdate = true;
            this.textGroupControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textGroupControl1.Location = new System.Drawing.Point(26, 166);
            this.textGroupControl1.Name = "textGroupControl1";
            this.textGroupControl1.ReadOnly = false;
            this.textGroupControl1.SaveImmediatelly = false;
            this.textGroupControl1.Size = new System.Drawing.Size(732, 241);
            this.textGroupControl1.TabIndex = 1;
            this.textGroupControl1.TextGroupID = null;
            this.textGroupControl1.DataChangedEvent += new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl.DataChangedEventHandler(this.textGroupControl1_DataChangedEvent);
            // 
            // tagGroupControl1
            // 
            this.tagGroupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tagGroupControl1.AutoSave = true;
            this.tagGroupControl1.FixedInfoText = null;
            this.tagGroupControl1.InfoPanel = null;
            this.tagGroupControl1.Infrastructure = null;
            this.tagGroupControl1.Location = new System.Drawing.Point(26, 34);
            this.tagGroupControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tagGroupControl1.Name = "tagGroupControl1";
            this.tagGroupControl1.ReadOnly = false;
            this.tagGroupControl1.Size = new System.Drawing.Size(732, 114);
            this.tagGroupControl1.TabIndex = 0;
            this.tagGroupControl1.TagGroupID = null;
            this.tagGroupControl1.TagGroups = null;
            this.tagGroupControl1.OnValueChanged += new System.EventHandler(this.tagGroupControl1_OnValueChanged);
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 122);
            this.pnlDescription.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(5);
            this.pnlDescription.Size = new System.Drawing.Size(814, 49);
            this.pnlDescription.TabIndex = 20;
            // 
            // lblDesc
            // 
            this.lblDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDesc.Location = new System.Drawing.Point(33, 5);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblDesc.Size = new System.Drawing.Size(776, 39);
            this.lblDesc.TabIndex = 3;
            this.lblDesc.Text = "Dárky k objednávce";
            this.lblDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Gifts.Properties.Resources.gift;
            this.pbImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Location = new System.Drawing.Point(5, 5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pbImage.Size = new System.Drawing.Size(28, 39);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 49);
            this.infoPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.tpText;
            this.infoPanel1.Size = new System.Drawing.Size(814, 73);
            this.infoPanel1.TabIndex = 7;
            // 
            // tpText
            // 
            this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpText.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpText.BackgroundImageEnabled = false;
            this.tpText.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpText.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpText.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpText.DoubleBufferedEnabled = true;
            this.tpText.DrawBottomLine = false;
            this.tpText.DrawGradient = false;
            this.tpText.DrawLeftLine = true;
            this.tpText.DrawRightLine = true;
            this.tpText.DrawTopLine = true;
            this.tpText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpText.ForeColor = System.Drawing.Color.White;
            this.tpText.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpText.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpText.FrameRightColor = System.Drawing.Color.Gray;
            this.tpText.FrameTopColor = System.Drawing.Color.Gray;
            this.tpText.GradientAngle = 90F;
            this.tpText.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpText.Image = null;
            this.tpText.ImageXPos = 4;
            this.tpText.ImageYPos = 3;
            this.tpText.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpText.Location = new System.Drawing.Point(0, 0);
            this.tpText.Name = "tpText";
            this.tpText.Resizable = false;
            this.tpText.Size = new System.Drawing.Size(814, 24);
            this.tpText.TabIndex = 3;
            this.tpText.Text = "Dárky k objednávce";
            this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpText.ThemesEnabled = true;
            this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.toolStripSeparator1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(814, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.avGradientPanel1);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(814, 706);
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpGifts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgRanges)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.pnlLeftTitle.ResumeLayout(false);
            this.pnlLeftTitle.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlAutoSelection.ResumeLayout(false);
            this.pnlAutoSelection.PerformLayout();
            this.gpAutoIncludeSigns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.gpAutoOtherOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.gpPriceLimits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAutoProductsCount)).EndInit();
            this.pnlManualSelection.ResumeLayout(false);
            this.pnlManualSelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProducts)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.pnlRightTitle.ResumeLayout(false);
            this.pnlRightTitle.PerformLayout();
            this.tpSetting.ResumeLayout(false);
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.gpGeneralTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpName)).EndInit();
            this.gbLimitations.ResumeLayout(false);
            this.gbLimitations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProductDiscountForLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxProductDiscount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxPersonalDiscount)).EndInit();
            this.gpLimitationsTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).EndInit();
            this.tpTexts.ResumeLayout(false);
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
