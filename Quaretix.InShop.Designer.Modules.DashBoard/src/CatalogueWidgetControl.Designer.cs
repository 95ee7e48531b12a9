namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    partial class CatalogueWidgetControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblAllProducts = new System.Windows.Forms.Label();
            this.lblProductsCount = new System.Windows.Forms.Label();
            this.lblAllDepartments = new System.Windows.Forms.Label();
            this.lblDepartmentsCount = new System.Windows.Forms.Label();
            this.lblAllCategories = new System.Windows.Forms.Label();
            this.lblCategoriesCount = new System.Windows.Forms.Label();
            this.lblChangedAndUnsent = new System.Windows.Forms.Label();
            this.lblUnsentCount = new System.Windows.Forms.Label();
            this.linkLblUpload = new System.Windows.Forms.LinkLabel();
            this.lblLastUpload = new System.Windows.Forms.Label();
            this.lblDateLastUpload = new System.Windows.Forms.Label();
            this.lblLastAddedProduct = new System.Windows.Forms.Label();
            this.linkLblLastAddedProduct = new System.Windows.Forms.LinkLabel();
            this.lblLastEditedProduct = new System.Windows.Forms.Label();
            this.linkLblLastEditedProduct = new System.Windows.Forms.LinkLabel();
            this.lblLastOpenedCategory = new System.Windows.Forms.Label();
            this.linkLblLastOpenedCategory = new System.Windows.Forms.LinkLabel();
            this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.btnAddProduct = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.lblOtherChangesOnServer = new System.Windows.Forms.Label();
            this.lblOtherChangesOnServerDetail = new System.Windows.Forms.Label();
            this.linkLblDownload = new System.Windows.Forms.LinkLabel();
            this.lblServerCategoriesCount = new System.Windows.Forms.Label();
            this.lblServerDepartmentsCount = new System.Windows.Forms.Label();
            this.lblServerProductsCount = new System.Windows.Forms.Label();
            this.lblManager = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.linkLblShowUnprepared = new System.Windows.Forms.LinkLabel();
            this.lblUnprepared = new System.Windows.Forms.Label();
            this.lblUnpreparedCount = new System.Windows.Forms.Label();
            this.lblUncategorizedCount = new System.Windows.Forms.Label();
            this.lblUncategorized = new System.Windows.Forms.Label();
            this.linkLblShowUncategorized = new System.Windows.Forms.LinkLabel();
            this.lblMissing = new System.Windows.Forms.Label();
            this.lblMissingNameCount = new System.Windows.Forms.LinkLabel();
            this.lblMissingDesc = new System.Windows.Forms.Label();
            this.lblMissingDescCount = new System.Windows.Forms.LinkLabel();
            this.lblMissingPrice = new System.Windows.Forms.Label();
            this.lblMissingPriceCount = new System.Windows.Forms.LinkLabel();
            this.lblMissingPicture = new System.Windows.Forms.Label();
            this.lblMissingPictureCount = new System.Windows.Forms.LinkLabel();
            this.linkLblActions = new System.Windows.Forms.LinkLabel();
            this.linkLblTip = new System.Windows.Forms.LinkLabel();
            this.linkLblIsNew = new System.Windows.Forms.LinkLabel();
            this.linkLblSale = new System.Windows.Forms.LinkLabel();
            this.linkLblDiscount = new System.Windows.Forms.LinkLabel();
            this.lblSectionLastChanges = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblUnfinished = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblOverview = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblMissingName = new System.Windows.Forms.Label();
            this.pnlMissingDetails = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlFlags = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbFilter = new System.Windows.Forms.PictureBox();
            this.pbUnprepared = new System.Windows.Forms.PictureBox();
            this.pbUnsorted = new System.Windows.Forms.PictureBox();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pbSearch = new System.Windows.Forms.PictureBox();
            this.eSearch = new Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox();
            this.btnScheduleCatalogue = new Quaretix.InShop.Designer.GUI.Components.PKHoverButton();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
            this.pnlMissingDetails.SuspendLayout();
            this.pnlFlags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnprepared)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnsorted)).BeginInit();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.pnlMissingDetails);
            this.mainPanel.Controls.Add(this.btnScheduleCatalogue);
            this.mainPanel.Controls.Add(this.lblUnfinished);
            this.mainPanel.Controls.Add(this.lblSectionLastChanges);
            this.mainPanel.Controls.Add(this.linkLblShowUncategorized);
            this.mainPanel.Controls.Add(this.linkLblShowUnprepared);
            this.mainPanel.Controls.Add(this.lblUncategorized);
            this.mainPanel.Controls.Add(this.lblUncategorizedCount);
            this.mainPanel.Controls.Add(this.lblUnprepared);
            this.mainPanel.Controls.Add(this.lblUnpreparedCount);
            this.mainPanel.Controls.Add(this.lblServer);
            this.mainPanel.Controls.Add(this.lblManager);
            this.mainPanel.Controls.Add(this.lblServerCategoriesCount);
            this.mainPanel.Controls.Add(this.lblServerDepartmentsCount);
            this.mainPanel.Controls.Add(this.lblServerProductsCount);
            this.mainPanel.Controls.Add(this.linkLblDownload);
            this.mainPanel.Controls.Add(this.lblOtherChangesOnServer);
            this.mainPanel.Controls.Add(this.lblOtherChangesOnServerDetail);
            this.mainPanel.Controls.Add(this.linkLblLastOpenedCategory);
            this.mainPanel.Controls.Add(this.linkLblLastEditedProduct);
            this.mainPanel.Controls.Add(this.linkLblLastAddedProduct);
            this.mainPanel.Controls.Add(this.lblLastOpenedCategory);
            this.mainPanel.Controls.Add(this.lblLastEditedProduct);
            this.mainPanel.Controls.Add(this.lblLastAddedProduct);
            this.mainPanel.Controls.Add(this.lblLastUpload);
            this.mainPanel.Controls.Add(this.linkLblUpload);
            this.mainPanel.Controls.Add(this.lblChangedAndUnsent);
            this.mainPanel.Controls.Add(this.lblDateLastUpload);
            this.mainPanel.Controls.Add(this.lblUnsentCount);
            this.mainPanel.Controls.Add(this.lblCategoriesCount);
            this.mainPanel.Controls.Add(this.lblDepartmentsCount);
            this.mainPanel.Controls.Add(this.lblAllCategories);
            this.mainPanel.Controls.Add(this.lblAllDepartments);
            this.mainPanel.Controls.Add(this.lblProductsCount);
            this.mainPanel.Controls.Add(this.lblAllProducts);
            this.mainPanel.Controls.Add(this.lblOverview);
            this.mainPanel.Controls.Add(this.pnlFlags);
            this.mainPanel.Controls.Add(this.pbUnprepared);
            this.mainPanel.Controls.Add(this.pbUnsorted);
            this.mainPanel.Controls.Add(this.avGradientPanel1);
            this.mainPanel.FrameLeftColor = System.Drawing.Color.LightGray;
            this.mainPanel.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.mainPanel.Size = new System.Drawing.Size(434, 595);
            this.mainPanel.Text = " ";
            // 
            // pbLoading
            // 
            this.pbLoading.Location = new System.Drawing.Point(189, 103);
            this.pbLoading.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            // 
            // pnlError
            // 
            this.pnlError.BackColor = System.Drawing.Color.White;
            this.pnlError.Location = new System.Drawing.Point(375, 209);
            this.pnlError.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.pnlError.Size = new System.Drawing.Size(428, 100);
            // 
            // lblAllProducts
            // 
            this.lblAllProducts.AutoSize = true;
            this.lblAllProducts.BackColor = System.Drawing.Color.Transparent;
            this.lblAllProducts.Location = new System.Drawing.Point(21, 94);
            this.lblAllProducts.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllProducts.Name = "lblAllProducts";
            this.lblAllProducts.Size = new System.Drawing.Size(124, 20);
            this.lblAllProducts.TabIndex = 0;
            this.lblAllProducts.Text = "Celkem výrobků:";
            // 
            // lblProductsCount
            // 
            this.lblProductsCount.AutoSize = true;
            this.lblProductsCount.BackColor = System.Drawing.Color.Transparent;
            this.lblProductsCount.Location = new System.Drawing.Point(261, 94);
            this.lblProductsCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProductsCount.Name = "lblProductsCount";
            this.lblProductsCount.Size = new System.Drawing.Size(15, 20);
            this.lblProductsCount.TabIndex = 1;
            this.lblProductsCount.Text = "–";
            // 
            // lblAllDepartments
            // 
            this.lblAllDepartments.AutoSize = true;
            this.lblAllDepartments.BackColor = System.Drawing.Color.Transparent;
            this.lblAllDepartments.Location = new System.Drawing.Point(21, 123);
            this.lblAllDepartments.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllDepartments.Name = "lblAllDepartments";
            this.lblAllDepartments.Size = new System.Drawing.Size(76, 20);
            this.lblAllDepartments.TabIndex = 2;
            this.lblAllDepartments.Text = "Oddělení:";
            // 
            // lblDepartmentsCount
            // 
            this.lblDepartmentsCount.AutoSize = true;
            this.lblDepartmentsCount.BackColor = System.Drawing.Color.Transparent;
            this.lblDepartmentsCount.Location = new System.Drawing.Point(261, 123);
            this.lblDepartmentsCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDepartmentsCount.Name = "lblDepartmentsCount";
            this.lblDepartmentsCount.Size = new System.Drawing.Size(15, 20);
            this.lblDepartmentsCount.TabIndex = 3;
            this.lblDepartmentsCount.Text = "–";
            // 
            // lblAllCategories
            // 
            this.lblAllCategories.AutoSize = true;
            this.lblAllCategories.BackColor = System.Drawing.Color.Transparent;
            this.lblAllCategories.Location = new System.Drawing.Point(21, 152);
            this.lblAllCategories.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAllCategories.Name = "lblAllCategories";
            this.lblAllCategories.Size = new System.Drawing.Size(75, 20);
            this.lblAllCategories.TabIndex = 2;
            this.lblAllCategories.Text = "Kategorií:";
            // 
            // lblCategoriesCount
            // 
            this.lblCategoriesCount.AutoSize = true;
            this.lblCategoriesCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCategoriesCount.Location = new System.Drawing.Point(261, 152);
            this.lblCategoriesCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCategoriesCount.Name = "lblCategoriesCount";
            this.lblCategoriesCount.Size = new System.Drawing.Size(15, 20);
            this.lblCategoriesCount.TabIndex = 3;
            this.lblCategoriesCount.Text = "–";
            // 
            // lblChangedAndUnsent
            // 
            this.lblChangedAndUnsent.AutoSize = true;
            this.lblChangedAndUnsent.BackColor = System.Drawing.Color.Transparent;
            this.lblChangedAndUnsent.Location = new System.Drawing.Point(21, 183);
            this.lblChangedAndUnsent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblChangedAndUnsent.Name = "lblChangedAndUnsent";
            this.lblChangedAndUnsent.Size = new System.Drawing.Size(181, 20);
            this.lblChangedAndUnsent.TabIndex = 4;
            this.lblChangedAndUnsent.Text = "Změněno a neodesláno:";
            // 
            // lblUnsentCount
            // 
            this.lblUnsentCount.AutoSize = true;
            this.lblUnsentCount.BackColor = System.Drawing.Color.Transparent;
            this.lblUnsentCount.Location = new System.Drawing.Point(261, 183);
            this.lblUnsentCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnsentCount.Name = "lblUnsentCount";
            this.lblUnsentCount.Size = new System.Drawing.Size(18, 20);
            this.lblUnsentCount.TabIndex = 3;
            this.lblUnsentCount.Text = "0";
            // 
            // linkLblUpload
            // 
            this.linkLblUpload.AutoSize = true;
            this.linkLblUpload.BackColor = System.Drawing.Color.Transparent;
            this.linkLblUpload.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblUpload.Location = new System.Drawing.Point(310, 183);
            this.linkLblUpload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblUpload.Name = "linkLblUpload";
            this.linkLblUpload.Size = new System.Drawing.Size(114, 20);
            this.linkLblUpload.TabIndex = 5;
            this.linkLblUpload.TabStop = true;
            this.linkLblUpload.Text = "Odeslat změny";
            this.linkLblUpload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblLastUpload
            // 
            this.lblLastUpload.AutoSize = true;
            this.lblLastUpload.BackColor = System.Drawing.Color.Transparent;
            this.lblLastUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblLastUpload.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblLastUpload.Location = new System.Drawing.Point(22, 212);
            this.lblLastUpload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastUpload.Name = "lblLastUpload";
            this.lblLastUpload.Size = new System.Drawing.Size(167, 20);
            this.lblLastUpload.TabIndex = 6;
            this.lblLastUpload.Text = "Poslední aktualizace:";
            // 
            // lblDateLastUpload
            // 
            this.lblDateLastUpload.AutoSize = true;
            this.lblDateLastUpload.BackColor = System.Drawing.Color.Transparent;
            this.lblDateLastUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDateLastUpload.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblDateLastUpload.Location = new System.Drawing.Point(202, 212);
            this.lblDateLastUpload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDateLastUpload.Name = "lblDateLastUpload";
            this.lblDateLastUpload.Size = new System.Drawing.Size(14, 20);
            this.lblDateLastUpload.TabIndex = 3;
            this.lblDateLastUpload.Text = "–";
            // 
            // lblLastAddedProduct
            // 
            this.lblLastAddedProduct.AutoSize = true;
            this.lblLastAddedProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblLastAddedProduct.Location = new System.Drawing.Point(21, 514);
            this.lblLastAddedProduct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastAddedProduct.Name = "lblLastAddedProduct";
            this.lblLastAddedProduct.Size = new System.Drawing.Size(123, 20);
            this.lblLastAddedProduct.TabIndex = 7;
            this.lblLastAddedProduct.Text = "Přidaný výrobek:";
            // 
            // linkLblLastAddedProduct
            // 
            this.linkLblLastAddedProduct.AutoSize = true;
            this.linkLblLastAddedProduct.BackColor = System.Drawing.Color.Transparent;
            this.linkLblLastAddedProduct.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblLastAddedProduct.Location = new System.Drawing.Point(182, 514);
            this.linkLblLastAddedProduct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblLastAddedProduct.Name = "linkLblLastAddedProduct";
            this.linkLblLastAddedProduct.Size = new System.Drawing.Size(14, 20);
            this.linkLblLastAddedProduct.TabIndex = 8;
            this.linkLblLastAddedProduct.TabStop = true;
            this.linkLblLastAddedProduct.Text = "-";
            // 
            // lblLastEditedProduct
            // 
            this.lblLastEditedProduct.AutoSize = true;
            this.lblLastEditedProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblLastEditedProduct.Location = new System.Drawing.Point(21, 538);
            this.lblLastEditedProduct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastEditedProduct.Name = "lblLastEditedProduct";
            this.lblLastEditedProduct.Size = new System.Drawing.Size(137, 20);
            this.lblLastEditedProduct.TabIndex = 7;
            this.lblLastEditedProduct.Text = "Změněný výrobek:";
            // 
            // linkLblLastEditedProduct
            // 
            this.linkLblLastEditedProduct.AutoSize = true;
            this.linkLblLastEditedProduct.BackColor = System.Drawing.Color.Transparent;
            this.linkLblLastEditedProduct.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblLastEditedProduct.Location = new System.Drawing.Point(182, 538);
            this.linkLblLastEditedProduct.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblLastEditedProduct.Name = "linkLblLastEditedProduct";
            this.linkLblLastEditedProduct.Size = new System.Drawing.Size(14, 20);
            this.linkLblLastEditedProduct.TabIndex = 8;
            this.linkLblLastEditedProduct.TabStop = true;
            this.linkLblLastEditedProduct.Text = "-";
            // 
            // lblLastOpenedCategory
            // 
            this.lblLastOpenedCategory.AutoSize = true;
            this.lblLastOpenedCategory.BackColor = System.Drawing.Color.Transparent;
            this.lblLastOpenedCategory.Location = new System.Drawing.Point(21, 563);
            this.lblLastOpenedCategory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastOpenedCategory.Name = "lblLastOpenedCategory";
            this.lblLastOpenedCategory.Size = new System.Drawing.Size(148, 20);
            this.lblLastOpenedCategory.TabIndex = 7;
            this.lblLastOpenedCategory.Text = "Otevřená kategorie:";
            // 
            // linkLblLastOpenedCategory
            // 
            this.linkLblLastOpenedCategory.AutoSize = true;
            this.linkLblLastOpenedCategory.BackColor = System.Drawing.Color.Transparent;
            this.linkLblLastOpenedCategory.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblLastOpenedCategory.Location = new System.Drawing.Point(182, 563);
            this.linkLblLastOpenedCategory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblLastOpenedCategory.Name = "linkLblLastOpenedCategory";
            this.linkLblLastOpenedCategory.Size = new System.Drawing.Size(14, 20);
            this.linkLblLastOpenedCategory.TabIndex = 8;
            this.linkLblLastOpenedCategory.TabStop = true;
            this.linkLblLastOpenedCategory.Text = "-";
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.AdjustSize = false;
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            this.mkToolTip1.TitleColor = System.Drawing.Color.Empty;
            this.mkToolTip1.TitleFontSize = 0F;
            // 
            // btnAddProduct
            // 
            this.btnAddProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddProduct.BackColor = System.Drawing.Color.Transparent;
            this.btnAddProduct.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddProduct.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnAddProduct.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddProduct.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources._add;
            this.btnAddProduct.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddProduct.Location = new System.Drawing.Point(3, 8);
            this.btnAddProduct.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnAddProduct.Name = "btnAddProduct";
            this.btnAddProduct.Size = new System.Drawing.Size(160, 43);
            this.btnAddProduct.TabIndex = 41;
            this.btnAddProduct.Text = " Přidat výrobek";
            this.btnAddProduct.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mkToolTip1.SetToolTip(this.btnAddProduct, "Přidat nový výrobek");
            this.btnAddProduct.UseVisualStyleBackColor = false;
            this.btnAddProduct.Click += new System.EventHandler(this.btnAddProduct_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // lblOtherChangesOnServer
            // 
            this.lblOtherChangesOnServer.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherChangesOnServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOtherChangesOnServer.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblOtherChangesOnServer.Location = new System.Drawing.Point(28, 242);
            this.lblOtherChangesOnServer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOtherChangesOnServer.Name = "lblOtherChangesOnServer";
            this.lblOtherChangesOnServer.Size = new System.Drawing.Size(285, 46);
            this.lblOtherChangesOnServer.TabIndex = 10;
            this.lblOtherChangesOnServer.Text = "Od poslední aktualizace byly na serveru provedeny změny katalogu";
            // 
            // lblOtherChangesOnServerDetail
            // 
            this.lblOtherChangesOnServerDetail.AutoSize = true;
            this.lblOtherChangesOnServerDetail.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherChangesOnServerDetail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblOtherChangesOnServerDetail.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblOtherChangesOnServerDetail.Location = new System.Drawing.Point(58, 288);
            this.lblOtherChangesOnServerDetail.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOtherChangesOnServerDetail.Name = "lblOtherChangesOnServerDetail";
            this.lblOtherChangesOnServerDetail.Size = new System.Drawing.Size(14, 20);
            this.lblOtherChangesOnServerDetail.TabIndex = 9;
            this.lblOtherChangesOnServerDetail.Text = "–";
            // 
            // linkLblDownload
            // 
            this.linkLblDownload.AutoSize = true;
            this.linkLblDownload.BackColor = System.Drawing.Color.Transparent;
            this.linkLblDownload.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblDownload.Location = new System.Drawing.Point(310, 242);
            this.linkLblDownload.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblDownload.Name = "linkLblDownload";
            this.linkLblDownload.Size = new System.Drawing.Size(125, 20);
            this.linkLblDownload.TabIndex = 11;
            this.linkLblDownload.TabStop = true;
            this.linkLblDownload.Text = "Stáhnout změny";
            this.linkLblDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblDownload_LinkClicked);
            // 
            // lblServerCategoriesCount
            // 
            this.lblServerCategoriesCount.AutoSize = true;
            this.lblServerCategoriesCount.BackColor = System.Drawing.Color.Transparent;
            this.lblServerCategoriesCount.Location = new System.Drawing.Point(328, 152);
            this.lblServerCategoriesCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServerCategoriesCount.Name = "lblServerCategoriesCount";
            this.lblServerCategoriesCount.Size = new System.Drawing.Size(15, 20);
            this.lblServerCategoriesCount.TabIndex = 13;
            this.lblServerCategoriesCount.Text = "–";
            // 
            // lblServerDepartmentsCount
            // 
            this.lblServerDepartmentsCount.AutoSize = true;
            this.lblServerDepartmentsCount.BackColor = System.Drawing.Color.Transparent;
            this.lblServerDepartmentsCount.Location = new System.Drawing.Point(328, 123);
            this.lblServerDepartmentsCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServerDepartmentsCount.Name = "lblServerDepartmentsCount";
            this.lblServerDepartmentsCount.Size = new System.Drawing.Size(15, 20);
            this.lblServerDepartmentsCount.TabIndex = 14;
            this.lblServerDepartmentsCount.Text = "–";
            // 
            // lblServerProductsCount
            // 
            this.lblServerProductsCount.AutoSize = true;
            this.lblServerProductsCount.BackColor = System.Drawing.Color.Transparent;
            this.lblServerProductsCount.Location = new System.Drawing.Point(328, 94);
            this.lblServerProductsCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServerProductsCount.Name = "lblServerProductsCount";
            this.lblServerProductsCount.Size = new System.Drawing.Size(15, 20);
            this.lblServerProductsCount.TabIndex = 12;
            this.lblServerProductsCount.Text = "–";
            // 
            // lblManager
            // 
            this.lblManager.AutoSize = true;
            this.lblManager.BackColor = System.Drawing.Color.Transparent;
            this.lblManager.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblManager.Location = new System.Drawing.Point(238, 60);
            this.lblManager.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblManager.Name = "lblManager";
            this.lblManager.Size = new System.Drawing.Size(72, 20);
            this.lblManager.TabIndex = 15;
            this.lblManager.Text = "Manager";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.BackColor = System.Drawing.Color.Transparent;
            this.lblServer.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblServer.Location = new System.Drawing.Point(316, 60);
            this.lblServer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(55, 20);
            this.lblServer.TabIndex = 16;
            this.lblServer.Text = "Server";
            // 
            // linkLblShowUnprepared
            // 
            this.linkLblShowUnprepared.AutoSize = true;
            this.linkLblShowUnprepared.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowUnprepared.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowUnprepared.Location = new System.Drawing.Point(315, 345);
            this.linkLblShowUnprepared.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowUnprepared.Name = "linkLblShowUnprepared";
            this.linkLblShowUnprepared.Size = new System.Drawing.Size(67, 20);
            this.linkLblShowUnprepared.TabIndex = 19;
            this.linkLblShowUnprepared.TabStop = true;
            this.linkLblShowUnprepared.Text = "Zobrazit";
            this.linkLblShowUnprepared.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowUnprepared_LinkClicked);
            // 
            // lblUnprepared
            // 
            this.lblUnprepared.AutoSize = true;
            this.lblUnprepared.BackColor = System.Drawing.Color.Transparent;
            this.lblUnprepared.Location = new System.Drawing.Point(39, 345);
            this.lblUnprepared.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnprepared.Name = "lblUnprepared";
            this.lblUnprepared.Size = new System.Drawing.Size(163, 20);
            this.lblUnprepared.TabIndex = 18;
            this.lblUnprepared.Text = "Nepřipravené výrobky:";
            // 
            // lblUnpreparedCount
            // 
            this.lblUnpreparedCount.AutoSize = true;
            this.lblUnpreparedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblUnpreparedCount.Location = new System.Drawing.Point(261, 345);
            this.lblUnpreparedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnpreparedCount.Name = "lblUnpreparedCount";
            this.lblUnpreparedCount.Size = new System.Drawing.Size(18, 20);
            this.lblUnpreparedCount.TabIndex = 17;
            this.lblUnpreparedCount.Text = "0";
            this.lblUnpreparedCount.MouseHover += new System.EventHandler(this.lblUnpreparedCount_MouseHover);
            // 
            // lblUncategorizedCount
            // 
            this.lblUncategorizedCount.AutoSize = true;
            this.lblUncategorizedCount.BackColor = System.Drawing.Color.Transparent;
            this.lblUncategorizedCount.Location = new System.Drawing.Point(261, 377);
            this.lblUncategorizedCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUncategorizedCount.Name = "lblUncategorizedCount";
            this.lblUncategorizedCount.Size = new System.Drawing.Size(18, 20);
            this.lblUncategorizedCount.TabIndex = 17;
            this.lblUncategorizedCount.Text = "0";
            // 
            // lblUncategorized
            // 
            this.lblUncategorized.AutoSize = true;
            this.lblUncategorized.BackColor = System.Drawing.Color.Transparent;
            this.lblUncategorized.Location = new System.Drawing.Point(39, 377);
            this.lblUncategorized.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUncategorized.Name = "lblUncategorized";
            this.lblUncategorized.Size = new System.Drawing.Size(155, 20);
            this.lblUncategorized.TabIndex = 18;
            this.lblUncategorized.Text = "Nezařazené výrobky:";
            // 
            // linkLblShowUncategorized
            // 
            this.linkLblShowUncategorized.AutoSize = true;
            this.linkLblShowUncategorized.BackColor = System.Drawing.Color.Transparent;
            this.linkLblShowUncategorized.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblShowUncategorized.Location = new System.Drawing.Point(315, 377);
            this.linkLblShowUncategorized.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblShowUncategorized.Name = "linkLblShowUncategorized";
            this.linkLblShowUncategorized.Size = new System.Drawing.Size(67, 20);
            this.linkLblShowUncategorized.TabIndex = 19;
            this.linkLblShowUncategorized.TabStop = true;
            this.linkLblShowUncategorized.Text = "Zobrazit";
            this.linkLblShowUncategorized.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblShowUncategorized_LinkClicked);
            // 
            // lblMissing
            // 
            this.lblMissing.AutoSize = true;
            this.lblMissing.BackColor = System.Drawing.Color.Transparent;
            this.lblMissing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblMissing.ForeColor = System.Drawing.Color.DimGray;
            this.lblMissing.Location = new System.Drawing.Point(30, 5);
            this.lblMissing.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissing.Name = "lblMissing";
            this.lblMissing.Size = new System.Drawing.Size(62, 20);
            this.lblMissing.TabIndex = 21;
            this.lblMissing.Text = "Chybí:";
            // 
            // lblMissingNameCount
            // 
            this.lblMissingNameCount.AutoSize = true;
            this.lblMissingNameCount.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingNameCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMissingNameCount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblMissingNameCount.Location = new System.Drawing.Point(162, 3);
            this.lblMissingNameCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingNameCount.Name = "lblMissingNameCount";
            this.lblMissingNameCount.Size = new System.Drawing.Size(18, 20);
            this.lblMissingNameCount.TabIndex = 20;
            this.lblMissingNameCount.TabStop = true;
            this.lblMissingNameCount.Text = "0";
            this.lblMissingNameCount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMissingNameCount_LinkClicked);
            // 
            // lblMissingDesc
            // 
            this.lblMissingDesc.AutoSize = true;
            this.lblMissingDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingDesc.ForeColor = System.Drawing.Color.DimGray;
            this.lblMissingDesc.Location = new System.Drawing.Point(93, 28);
            this.lblMissingDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingDesc.Name = "lblMissingDesc";
            this.lblMissingDesc.Size = new System.Drawing.Size(52, 20);
            this.lblMissingDesc.TabIndex = 23;
            this.lblMissingDesc.Text = "Popis:";
            // 
            // lblMissingDescCount
            // 
            this.lblMissingDescCount.AutoSize = true;
            this.lblMissingDescCount.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingDescCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMissingDescCount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblMissingDescCount.Location = new System.Drawing.Point(162, 28);
            this.lblMissingDescCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingDescCount.Name = "lblMissingDescCount";
            this.lblMissingDescCount.Size = new System.Drawing.Size(18, 20);
            this.lblMissingDescCount.TabIndex = 22;
            this.lblMissingDescCount.TabStop = true;
            this.lblMissingDescCount.Text = "0";
            this.lblMissingDescCount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMissingDescCount_LinkClicked);
            // 
            // lblMissingPrice
            // 
            this.lblMissingPrice.AutoSize = true;
            this.lblMissingPrice.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingPrice.ForeColor = System.Drawing.Color.DimGray;
            this.lblMissingPrice.Location = new System.Drawing.Point(236, 3);
            this.lblMissingPrice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingPrice.Name = "lblMissingPrice";
            this.lblMissingPrice.Size = new System.Drawing.Size(51, 20);
            this.lblMissingPrice.TabIndex = 25;
            this.lblMissingPrice.Text = "Cena:";
            // 
            // lblMissingPriceCount
            // 
            this.lblMissingPriceCount.AutoSize = true;
            this.lblMissingPriceCount.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingPriceCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMissingPriceCount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblMissingPriceCount.Location = new System.Drawing.Point(314, 3);
            this.lblMissingPriceCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingPriceCount.Name = "lblMissingPriceCount";
            this.lblMissingPriceCount.Size = new System.Drawing.Size(18, 20);
            this.lblMissingPriceCount.TabIndex = 24;
            this.lblMissingPriceCount.TabStop = true;
            this.lblMissingPriceCount.Text = "0";
            this.lblMissingPriceCount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMissingPriceCount_LinkClicked);
            // 
            // lblMissingPicture
            // 
            this.lblMissingPicture.AutoSize = true;
            this.lblMissingPicture.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingPicture.ForeColor = System.Drawing.Color.DimGray;
            this.lblMissingPicture.Location = new System.Drawing.Point(236, 28);
            this.lblMissingPicture.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingPicture.Name = "lblMissingPicture";
            this.lblMissingPicture.Size = new System.Drawing.Size(73, 20);
            this.lblMissingPicture.TabIndex = 27;
            this.lblMissingPicture.Text = "Obrázek:";
            // 
            // lblMissingPictureCount
            // 
            this.lblMissingPictureCount.AutoSize = true;
            this.lblMissingPictureCount.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingPictureCount.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMissingPictureCount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.lblMissingPictureCount.Location = new System.Drawing.Point(314, 28);
            this.lblMissingPictureCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingPictureCount.Name = "lblMissingPictureCount";
            this.lblMissingPictureCount.Size = new System.Drawing.Size(18, 20);
            this.lblMissingPictureCount.TabIndex = 26;
            this.lblMissingPictureCount.TabStop = true;
            this.lblMissingPictureCount.Text = "0";
            this.lblMissingPictureCount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMissingPictureCount_LinkClicked);
            // 
            // linkLblActions
            // 
            this.linkLblActions.AutoSize = true;
            this.linkLblActions.BackColor = System.Drawing.Color.Transparent;
            this.linkLblActions.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblActions.Location = new System.Drawing.Point(39, 14);
            this.linkLblActions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblActions.Name = "linkLblActions";
            this.linkLblActions.Size = new System.Drawing.Size(45, 20);
            this.linkLblActions.TabIndex = 28;
            this.linkLblActions.TabStop = true;
            this.linkLblActions.Text = "Akce";
            this.linkLblActions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblActions_LinkClicked);
            // 
            // linkLblTip
            // 
            this.linkLblTip.AutoSize = true;
            this.linkLblTip.BackColor = System.Drawing.Color.Transparent;
            this.linkLblTip.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblTip.Location = new System.Drawing.Point(106, 14);
            this.linkLblTip.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblTip.Name = "linkLblTip";
            this.linkLblTip.Size = new System.Drawing.Size(37, 20);
            this.linkLblTip.TabIndex = 29;
            this.linkLblTip.TabStop = true;
            this.linkLblTip.Text = "Tipy";
            this.linkLblTip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblTip_LinkClicked);
            // 
            // linkLblIsNew
            // 
            this.linkLblIsNew.AutoSize = true;
            this.linkLblIsNew.BackColor = System.Drawing.Color.Transparent;
            this.linkLblIsNew.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblIsNew.Location = new System.Drawing.Point(165, 14);
            this.linkLblIsNew.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblIsNew.Name = "linkLblIsNew";
            this.linkLblIsNew.Size = new System.Drawing.Size(63, 20);
            this.linkLblIsNew.TabIndex = 30;
            this.linkLblIsNew.TabStop = true;
            this.linkLblIsNew.Text = "Novinky";
            this.linkLblIsNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblIsNew_LinkClicked);
            // 
            // linkLblSale
            // 
            this.linkLblSale.AutoSize = true;
            this.linkLblSale.BackColor = System.Drawing.Color.Transparent;
            this.linkLblSale.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblSale.Location = new System.Drawing.Point(246, 14);
            this.linkLblSale.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblSale.Name = "linkLblSale";
            this.linkLblSale.Size = new System.Drawing.Size(71, 20);
            this.linkLblSale.TabIndex = 31;
            this.linkLblSale.TabStop = true;
            this.linkLblSale.Text = "Výprodej";
            this.linkLblSale.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblSale_LinkClicked);
            // 
            // linkLblDiscount
            // 
            this.linkLblDiscount.AutoSize = true;
            this.linkLblDiscount.BackColor = System.Drawing.Color.Transparent;
            this.linkLblDiscount.LinkColor = System.Drawing.Color.RoyalBlue;
            this.linkLblDiscount.Location = new System.Drawing.Point(340, 14);
            this.linkLblDiscount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.linkLblDiscount.Name = "linkLblDiscount";
            this.linkLblDiscount.Size = new System.Drawing.Size(64, 20);
            this.linkLblDiscount.TabIndex = 32;
            this.linkLblDiscount.TabStop = true;
            this.linkLblDiscount.Text = "Slevy %";
            this.linkLblDiscount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblDiscount_LinkClicked);
            // 
            // lblSectionLastChanges
            // 
            this.lblSectionLastChanges.BackColor = System.Drawing.Color.Transparent;
            this.lblSectionLastChanges.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblSectionLastChanges.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblSectionLastChanges.GradientEndColor = System.Drawing.Color.White;
            this.lblSectionLastChanges.GradientHeight = 1;
            this.lblSectionLastChanges.GradientLength = 80;
            this.lblSectionLastChanges.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblSectionLastChanges.LineStartLeft = 0;
            this.lblSectionLastChanges.LineStartTop = 16;
            this.lblSectionLastChanges.Location = new System.Drawing.Point(6, 477);
            this.lblSectionLastChanges.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSectionLastChanges.Name = "lblSectionLastChanges";
            this.lblSectionLastChanges.Size = new System.Drawing.Size(368, 31);
            this.lblSectionLastChanges.TabIndex = 33;
            this.lblSectionLastChanges.Text = "Poslední změny";
            // 
            // lblUnfinished
            // 
            this.lblUnfinished.BackColor = System.Drawing.Color.Transparent;
            this.lblUnfinished.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblUnfinished.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblUnfinished.GradientEndColor = System.Drawing.Color.White;
            this.lblUnfinished.GradientHeight = 1;
            this.lblUnfinished.GradientLength = 80;
            this.lblUnfinished.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblUnfinished.LineStartLeft = 0;
            this.lblUnfinished.LineStartTop = 16;
            this.lblUnfinished.Location = new System.Drawing.Point(8, 308);
            this.lblUnfinished.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnfinished.Name = "lblUnfinished";
            this.lblUnfinished.Size = new System.Drawing.Size(366, 28);
            this.lblUnfinished.TabIndex = 34;
            this.lblUnfinished.Text = "K dokončení";
            // 
            // lblOverview
            // 
            this.lblOverview.BackColor = System.Drawing.Color.Transparent;
            this.lblOverview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOverview.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblOverview.GradientEndColor = System.Drawing.Color.White;
            this.lblOverview.GradientHeight = 1;
            this.lblOverview.GradientLength = 80;
            this.lblOverview.GradientStartColor = System.Drawing.Color.CornflowerBlue;
            this.lblOverview.LineStartLeft = 0;
            this.lblOverview.LineStartTop = 16;
            this.lblOverview.Location = new System.Drawing.Point(6, 63);
            this.lblOverview.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOverview.Name = "lblOverview";
            this.lblOverview.Size = new System.Drawing.Size(368, 28);
            this.lblOverview.TabIndex = 35;
            this.lblOverview.Text = "Přehled";
            // 
            // lblMissingName
            // 
            this.lblMissingName.AutoSize = true;
            this.lblMissingName.BackColor = System.Drawing.Color.Transparent;
            this.lblMissingName.ForeColor = System.Drawing.Color.DimGray;
            this.lblMissingName.Location = new System.Drawing.Point(93, 5);
            this.lblMissingName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMissingName.Name = "lblMissingName";
            this.lblMissingName.Size = new System.Drawing.Size(57, 20);
            this.lblMissingName.TabIndex = 36;
            this.lblMissingName.Text = "Název:";
            // 
            // pnlMissingDetails
            // 
            this.pnlMissingDetails.BackColor = System.Drawing.Color.White;
            this.pnlMissingDetails.Controls.Add(this.lblMissingName);
            this.pnlMissingDetails.Controls.Add(this.lblMissingPicture);
            this.pnlMissingDetails.Controls.Add(this.lblMissingPictureCount);
            this.pnlMissingDetails.Controls.Add(this.lblMissingPrice);
            this.pnlMissingDetails.Controls.Add(this.lblMissingPriceCount);
            this.pnlMissingDetails.Controls.Add(this.lblMissing);
            this.pnlMissingDetails.Controls.Add(this.lblMissingNameCount);
            this.pnlMissingDetails.Controls.Add(this.lblMissingDesc);
            this.pnlMissingDetails.Controls.Add(this.lblMissingDescCount);
            this.pnlMissingDetails.Location = new System.Drawing.Point(12, 371);
            this.pnlMissingDetails.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlMissingDetails.Name = "pnlMissingDetails";
            this.pnlMissingDetails.Size = new System.Drawing.Size(404, 54);
            this.pnlMissingDetails.TabIndex = 37;
            this.pnlMissingDetails.Visible = false;
            this.pnlMissingDetails.MouseLeave += new System.EventHandler(this.pnlMissingDetails_MouseLeave);
            this.pnlMissingDetails.MouseHover += new System.EventHandler(this.pnlMissingDetails_MouseHover);
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlFlags
            // 
            this.pnlFlags.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.pnlFlags.BackgroundImageEnabled = false;
            this.pnlFlags.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.pnlFlags.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.pnlFlags.Controls.Add(this.pbFilter);
            this.pnlFlags.Controls.Add(this.linkLblDiscount);
            this.pnlFlags.Controls.Add(this.linkLblSale);
            this.pnlFlags.Controls.Add(this.linkLblIsNew);
            this.pnlFlags.Controls.Add(this.linkLblTip);
            this.pnlFlags.Controls.Add(this.linkLblActions);
            this.pnlFlags.DoubleBufferedEnabled = true;
            this.pnlFlags.DrawBottomLine = true;
            this.pnlFlags.DrawGradient = true;
            this.pnlFlags.DrawLeftLine = true;
            this.pnlFlags.DrawRightLine = true;
            this.pnlFlags.DrawTopLine = true;
            this.pnlFlags.FrameBottomColor = System.Drawing.SystemColors.ControlDark;
            this.pnlFlags.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlFlags.FrameRightColor = System.Drawing.SystemColors.ControlDark;
            this.pnlFlags.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.pnlFlags.GradientAngle = 90F;
            this.pnlFlags.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.pnlFlags.Image = null;
            this.pnlFlags.ImageXPos = 4;
            this.pnlFlags.ImageYPos = 3;
            this.pnlFlags.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlFlags.Location = new System.Drawing.Point(9, 426);
            this.pnlFlags.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlFlags.Name = "pnlFlags";
            this.pnlFlags.Resizable = false;
            this.pnlFlags.Size = new System.Drawing.Size(418, 46);
            this.pnlFlags.TabIndex = 38;
            this.pnlFlags.Text = " ";
            this.pnlFlags.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlFlags.ThemesEnabled = true;
            this.pnlFlags.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbFilter
            // 
            this.pbFilter.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Filter2HS;
            this.pbFilter.Location = new System.Drawing.Point(8, 14);
            this.pbFilter.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbFilter.Name = "pbFilter";
            this.pbFilter.Size = new System.Drawing.Size(27, 28);
            this.pbFilter.TabIndex = 43;
            this.pbFilter.TabStop = false;
            // 
            // pbUnprepared
            // 
            this.pbUnprepared.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.kostka_half_gray;
            this.pbUnprepared.Location = new System.Drawing.Point(12, 343);
            this.pbUnprepared.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbUnprepared.Name = "pbUnprepared";
            this.pbUnprepared.Size = new System.Drawing.Size(27, 28);
            this.pbUnprepared.TabIndex = 42;
            this.pbUnprepared.TabStop = false;
            // 
            // pbUnsorted
            // 
            this.pbUnsorted.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.nezarazeny_vyrobek01;
            this.pbUnsorted.Location = new System.Drawing.Point(12, 372);
            this.pbUnsorted.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbUnsorted.Name = "pbUnsorted";
            this.pbUnsorted.Size = new System.Drawing.Size(27, 28);
            this.pbUnsorted.TabIndex = 43;
            this.pbUnsorted.TabStop = false;
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avGradientPanel1.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlDark;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.btnAddProduct);
            this.avGradientPanel1.Controls.Add(this.pbSearch);
            this.avGradientPanel1.Controls.Add(this.eSearch);
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.White;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDark;
            this.avGradientPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDark;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Silver;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel1.Margin = new System.Windows.Forms.Padding(4, 15, 4, 5);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Resizable = false;
            this.avGradientPanel1.Size = new System.Drawing.Size(434, 54);
            this.avGradientPanel1.TabIndex = 44;
            this.avGradientPanel1.Text = " ";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pbSearch
            // 
            this.pbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbSearch.BackColor = System.Drawing.Color.Transparent;
            this.pbSearch.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.Search;
            this.pbSearch.Location = new System.Drawing.Point(183, 17);
            this.pbSearch.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new System.Drawing.Size(36, 28);
            this.pbSearch.TabIndex = 44;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new System.EventHandler(this.pbSearch_Click);
            // 
            // eSearch
            // 
            this.eSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.eSearch.BackColor = System.Drawing.Color.Transparent;
            this.eSearch.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eSearch.Location = new System.Drawing.Point(222, 15);
            this.eSearch.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.eSearch.Name = "eSearch";
            this.eSearch.Size = new System.Drawing.Size(202, 26);
            this.eSearch.TabIndex = 46;
            this.eSearch.Text = "Hledat kat.číslo";
            this.eSearch.TextChanged += new System.EventHandler(this.eSearch_TextChanged_1);
            this.eSearch.Enter += new System.EventHandler(this.eSearch_Enter);
            this.eSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eSearch_KeyPress);
            this.eSearch.Leave += new System.EventHandler(this.eSearch_Leave);
            // 
            // btnScheduleCatalogue
            // 
            this.btnScheduleCatalogue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScheduleCatalogue.BackColor = System.Drawing.Color.Transparent;
            this.btnScheduleCatalogue.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnScheduleCatalogue.FlatAppearance.BorderSize = 0;
            this.btnScheduleCatalogue.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnScheduleCatalogue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleCatalogue.Image = global::Quaretix.InShop.Designer.Modules.DashBoard.Properties.Resources.time;
            this.btnScheduleCatalogue.Location = new System.Drawing.Point(395, 55);
            this.btnScheduleCatalogue.Margin = new System.Windows.Forms.Padding(0);
            this.btnScheduleCatalogue.Name = "btnScheduleCatalogue";
            this.btnScheduleCatalogue.Size = new System.Drawing.Size(34, 35);
            this.btnScheduleCatalogue.TabIndex = 103;
            this.btnScheduleCatalogue.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnScheduleCatalogue.UseVisualStyleBackColor = false;
            this.btnScheduleCatalogue.Click += new System.EventHandler(this.btnScheduleCatalogue_Click);
            // 
            // CatalogueWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.MinimumSize = new System.Drawing.Size(434, 566);
            this.Name = "CatalogueWidgetControl";
            this.Size = new System.Drawing.Size(434, 595);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
            this.pnlMissingDetails.ResumeLayout(false);
            this.pnlMissingDetails.PerformLayout();
            this.pnlFlags.ResumeLayout(false);
            this.pnlFlags.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnprepared)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnsorted)).EndInit();
            this.avGradientPanel1.ResumeLayout(false);
            this.avGradientPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblLastUpload;
        private System.Windows.Forms.LinkLabel linkLblUpload;
        private System.Windows.Forms.Label lblChangedAndUnsent;
        private System.Windows.Forms.Label lblDateLastUpload;
        private System.Windows.Forms.Label lblUnsentCount;
        private System.Windows.Forms.Label lblCategoriesCount;
        private System.Windows.Forms.Label lblDepartmentsCount;
        private System.Windows.Forms.Label lblAllCategories;
        private System.Windows.Forms.Label lblAllDepartments;
        private System.Windows.Forms.Label lblProductsCount;
        private System.Windows.Forms.Label lblAllProducts;
        private System.Windows.Forms.LinkLabel linkLblLastOpenedCategory;
        private System.Windows.Forms.LinkLabel linkLblLastEditedProduct;
        private System.Windows.Forms.LinkLabel linkLblLastAddedProduct;
        private System.Windows.Forms.Label lblLastOpenedCategory;
        private System.Windows.Forms.Label lblLastEditedProduct;
        private System.Windows.Forms.Label lblLastAddedProduct;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip mkToolTip1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblOtherChangesOnServer;
        private System.Windows.Forms.Label lblOtherChangesOnServerDetail;
        private System.Windows.Forms.LinkLabel linkLblDownload;
        private System.Windows.Forms.Label lblServerCategoriesCount;
        private System.Windows.Forms.Label lblServerDepartmentsCount;
        private System.Windows.Forms.Label lblServerProductsCount;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Label lblManager;
        private System.Windows.Forms.LinkLabel linkLblShowUncategorized;
        private System.Windows.Forms.LinkLabel linkLblShowUnprepared;
        private System.Windows.Forms.Label lblUncategorized;
        private System.Windows.Forms.Label lblUncategorizedCount;
        private System.Windows.Forms.Label lblUnprepared;
        private System.Windows.Forms.Label lblUnpreparedCount;
        private System.Windows.Forms.Label lblMissingPicture;
        private System.Windows.Forms.LinkLabel lblMissingPictureCount;
        private System.Windows.Forms.Label lblMissingPrice;
        private System.Windows.Forms.LinkLabel lblMissingPriceCount;
        private System.Windows.Forms.Label lblMissingDesc;
        private System.Windows.Forms.LinkLabel lblMissingDescCount;
        private System.Windows.Forms.Label lblMissing;
        private System.Windows.Forms.LinkLabel lblMissingNameCount;
        private System.Windows.Forms.LinkLabel linkLblDiscount;
        private System.Windows.Forms.LinkLabel linkLblSale;
        private System.Windows.Forms.LinkLabel linkLblIsNew;
        private System.Windows.Forms.LinkLabel linkLblTip;
        private System.Windows.Forms.LinkLabel linkLblActions;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblUnfinished;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblSectionLastChanges;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblOverview;
        private System.Windows.Forms.Label lblMissingName;
        private System.Windows.Forms.Panel pnlMissingDetails;
        private System.Windows.Forms.Timer timer1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pnlFlags;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnAddProduct;
        private System.Windows.Forms.PictureBox pbUnprepared;
        private System.Windows.Forms.PictureBox pbUnsorted;
        private System.Windows.Forms.PictureBox pbFilter;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.PictureBox pbSearch;
        private Quaretix.InShop.Designer.GUI.Components.MKTransparentTextBox eSearch;
        private Quaretix.InShop.Designer.GUI.Components.PKHoverButton btnScheduleCatalogue;
    }
}
