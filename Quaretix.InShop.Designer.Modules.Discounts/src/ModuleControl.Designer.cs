namespace Quaretix.InShop.Designer.Modules.Discounts
{
	partial class ModuleControl
	{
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.ilImages = new System.Windows.Forms.ImageList(this.components);
			this.pnlClientArea = new System.Windows.Forms.Panel();
			this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.doubleBufferedPanel1 = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
			this.gbRegParams = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.chklAccountGroups = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.lblGroupNames = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numMaxDiscount = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
			this.chkInGroup = new System.Windows.Forms.CheckBox();
			this.chkWithPersonalDiscount = new System.Windows.Forms.CheckBox();
			this.chkMaxDiscountInCart = new System.Windows.Forms.CheckBox();
			this.chkAnyDiscountInCart = new System.Windows.Forms.CheckBox();
			this.chkAmountPriceInCart = new System.Windows.Forms.CheckBox();
			this.chkPersonalPriceInCart = new System.Windows.Forms.CheckBox();
			this.chkActionInCart = new System.Windows.Forms.CheckBox();
			this.chkIsDealer = new System.Windows.Forms.CheckBox();
			this.lblNotForCustomers = new System.Windows.Forms.Label();
			this.lblRegParamsSubtitle = new System.Windows.Forms.Label();
			this.gpRegParamsTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
			this.hlpRegParams = new System.Windows.Forms.PictureBox();
			this.dgDiscounts = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.tpText = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.chkActionSignInCart = new System.Windows.Forms.CheckBox();
			this.pnlClientArea.SuspendLayout();
			this.avGradientPanel2.SuspendLayout();
			this.doubleBufferedPanel1.SuspendLayout();
			this.gbRegParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxDiscount)).BeginInit();
			this.gpRegParamsTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgDiscounts)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ilImages
			// 
			this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
			this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
			this.ilImages.Images.SetKeyName(0, "kostka_small_bw.png");
			this.ilImages.Images.SetKeyName(1, "kostka_small.png");
			this.ilImages.Images.SetKeyName(2, "kostka_small_orange.png");
			this.ilImages.Images.SetKeyName(3, "outlook_slozka.png");
			// 
			// pnlClientArea
			// 
			this.pnlClientArea.Controls.Add(this.avGradientPanel2);
			this.pnlClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlClientArea.Location = new System.Drawing.Point(0, 0);
			this.pnlClientArea.Name = "pnlClientArea";
			this.pnlClientArea.Size = new System.Drawing.Size(934, 482);
			this.pnlClientArea.TabIndex = 6;
			// 
			// avGradientPanel2
			// 
			this.avGradientPanel2.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.avGradientPanel2.BackgroundImageEnabled = false;
			this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.avGradientPanel2.Controls.Add(this.doubleBufferedPanel1);
			this.avGradientPanel2.Controls.Add(this.tpText);
			this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.avGradientPanel2.DoubleBufferedEnabled = true;
			this.avGradientPanel2.DrawBottomLine = true;
			this.avGradientPanel2.DrawGradient = true;
			this.avGradientPanel2.DrawLeftLine = true;
			this.avGradientPanel2.DrawRightLine = true;
			this.avGradientPanel2.DrawTopLine = true;
			this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
			this.avGradientPanel2.GradientAngle = 90F;
			this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.avGradientPanel2.Image = null;
			this.avGradientPanel2.ImageXPos = 4;
			this.avGradientPanel2.ImageYPos = 3;
			this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
			this.avGradientPanel2.Name = "avGradientPanel2";
			this.avGradientPanel2.Resizable = false;
			this.avGradientPanel2.Size = new System.Drawing.Size(934, 482);
			this.avGradientPanel2.TabIndex = 0;
			this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
			this.avGradientPanel2.ThemesEnabled = true;
			this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// doubleBufferedPanel1
			// 
			this.doubleBufferedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.doubleBufferedPanel1.Controls.Add(this.gbRegParams);
			this.doubleBufferedPanel1.Controls.Add(this.dgDiscounts);
			this.doubleBufferedPanel1.Controls.Add(this.toolStrip1);
			this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 24);
			this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
			this.doubleBufferedPanel1.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.doubleBufferedPanel1.Size = new System.Drawing.Size(934, 458);
			this.doubleBufferedPanel1.TabIndex = 4;
			// 
			// gbRegParams
			// 
			this.gbRegParams.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.gbRegParams.BackgroundImageEnabled = false;
			this.gbRegParams.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.gbRegParams.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.gbRegParams.Controls.Add(this.chklAccountGroups);
			this.gbRegParams.Controls.Add(this.button1);
			this.gbRegParams.Controls.Add(this.lblGroupNames);
			this.gbRegParams.Controls.Add(this.label2);
			this.gbRegParams.Controls.Add(this.numMaxDiscount);
			this.gbRegParams.Controls.Add(this.chkInGroup);
			this.gbRegParams.Controls.Add(this.chkWithPersonalDiscount);
			this.gbRegParams.Controls.Add(this.chkMaxDiscountInCart);
			this.gbRegParams.Controls.Add(this.chkAnyDiscountInCart);
			this.gbRegParams.Controls.Add(this.chkAmountPriceInCart);
			this.gbRegParams.Controls.Add(this.chkPersonalPriceInCart);
			this.gbRegParams.Controls.Add(this.chkActionSignInCart);
			this.gbRegParams.Controls.Add(this.chkActionInCart);
			this.gbRegParams.Controls.Add(this.chkIsDealer);
			this.gbRegParams.Controls.Add(this.lblNotForCustomers);
			this.gbRegParams.Controls.Add(this.lblRegParamsSubtitle);
			this.gbRegParams.Controls.Add(this.gpRegParamsTitle);
			this.gbRegParams.DoubleBufferedEnabled = true;
			this.gbRegParams.DrawBottomLine = true;
			this.gbRegParams.DrawGradient = false;
			this.gbRegParams.DrawLeftLine = true;
			this.gbRegParams.DrawRightLine = true;
			this.gbRegParams.DrawTopLine = false;
			this.gbRegParams.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
			this.gbRegParams.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
			this.gbRegParams.FrameRightColor = System.Drawing.SystemColors.ControlLight;
			this.gbRegParams.FrameTopColor = System.Drawing.SystemColors.ControlLight;
			this.gbRegParams.GradientAngle = 90F;
			this.gbRegParams.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
			this.gbRegParams.Image = null;
			this.gbRegParams.ImageXPos = 4;
			this.gbRegParams.ImageYPos = 3;
			this.gbRegParams.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gbRegParams.Location = new System.Drawing.Point(367, 36);
			this.gbRegParams.Margin = new System.Windows.Forms.Padding(0);
			this.gbRegParams.Name = "gbRegParams";
			this.gbRegParams.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.gbRegParams.Resizable = false;
			this.gbRegParams.Size = new System.Drawing.Size(539, 404);
			this.gbRegParams.TabIndex = 7;
			this.gbRegParams.Text = " ";
			this.gbRegParams.TextMargin = new System.Windows.Forms.Padding(0);
			this.gbRegParams.ThemesEnabled = false;
			this.gbRegParams.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// chklAccountGroups
			// 
			this.chklAccountGroups.CheckOnCheckBoxOnly = false;
			this.chklAccountGroups.CheckOnDoubleClick = true;
			this.chklAccountGroups.FormattingEnabled = true;
			this.chklAccountGroups.HighlightedItem = -1;
			this.chklAccountGroups.HighlightType = Quaretix.InShop.Designer.GUI.Components.ColorElement.CheckedListHighlight;
			this.chklAccountGroups.HightlightEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.chklAccountGroups.HightlightFontStyle = System.Drawing.FontStyle.Bold;
			this.chklAccountGroups.HightlightStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.chklAccountGroups.Location = new System.Drawing.Point(193, 147);
			this.chklAccountGroups.Name = "chklAccountGroups";
			this.chklAccountGroups.SetCheckOnClickDisabled = true;
			this.chklAccountGroups.Size = new System.Drawing.Size(344, 132);
			this.chklAccountGroups.TabIndex = 41;
			this.chklAccountGroups.Visible = false;
			this.chklAccountGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklAccountGroups_ItemCheck);
			this.chklAccountGroups.SelectedIndexChanged += new System.EventHandler(this.chklAccountGroups_SelectedIndexChanged);
			this.chklAccountGroups.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.chklAccountGroups_Format);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Discounts.Properties.Resources.arrow_down_8x8;
			this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.button1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(516, 123);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(20, 20);
			this.button1.TabIndex = 43;
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// lblGroupNames
			// 
			this.lblGroupNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblGroupNames.Location = new System.Drawing.Point(193, 124);
			this.lblGroupNames.Name = "lblGroupNames";
			this.lblGroupNames.Size = new System.Drawing.Size(317, 33);
			this.lblGroupNames.TabIndex = 42;
			this.lblGroupNames.Text = "—";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(256, 312);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 13);
			this.label2.TabIndex = 40;
			this.label2.Text = "%";
			// 
			// numMaxDiscount
			// 
			this.numMaxDiscount.Location = new System.Drawing.Point(193, 307);
			this.numMaxDiscount.Name = "numMaxDiscount";
			this.numMaxDiscount.SelectAllOnFocus = false;
			this.numMaxDiscount.Size = new System.Drawing.Size(57, 21);
			this.numMaxDiscount.TabIndex = 39;
			this.numMaxDiscount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numMaxDiscount.ValueChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkInGroup
			// 
			this.chkInGroup.AutoSize = true;
			this.chkInGroup.Location = new System.Drawing.Point(43, 126);
			this.chkInGroup.Name = "chkInGroup";
			this.chkInGroup.Size = new System.Drawing.Size(129, 17);
			this.chkInGroup.TabIndex = 38;
			this.chkInGroup.Text = "Zařazené ve skupině:";
			this.chkInGroup.UseVisualStyleBackColor = true;
			this.chkInGroup.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkWithPersonalDiscount
			// 
			this.chkWithPersonalDiscount.AutoSize = true;
			this.chkWithPersonalDiscount.Location = new System.Drawing.Point(43, 103);
			this.chkWithPersonalDiscount.Name = "chkWithPersonalDiscount";
			this.chkWithPersonalDiscount.Size = new System.Drawing.Size(100, 17);
			this.chkWithPersonalDiscount.TabIndex = 38;
			this.chkWithPersonalDiscount.Text = "S osobní slevou";
			this.chkWithPersonalDiscount.UseVisualStyleBackColor = true;
			this.chkWithPersonalDiscount.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkMaxDiscountInCart
			// 
			this.chkMaxDiscountInCart.AutoSize = true;
			this.chkMaxDiscountInCart.Location = new System.Drawing.Point(43, 308);
			this.chkMaxDiscountInCart.Name = "chkMaxDiscountInCart";
			this.chkMaxDiscountInCart.Size = new System.Drawing.Size(119, 17);
			this.chkMaxDiscountInCart.TabIndex = 38;
			this.chkMaxDiscountInCart.Text = "Se slevou vyšší než";
			this.chkMaxDiscountInCart.UseVisualStyleBackColor = true;
			this.chkMaxDiscountInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkAnyDiscountInCart
			// 
			this.chkAnyDiscountInCart.AutoSize = true;
			this.chkAnyDiscountInCart.Location = new System.Drawing.Point(43, 285);
			this.chkAnyDiscountInCart.Name = "chkAnyDiscountInCart";
			this.chkAnyDiscountInCart.Size = new System.Drawing.Size(116, 17);
			this.chkAnyDiscountInCart.TabIndex = 38;
			this.chkAnyDiscountInCart.Text = "S jakoukoliv slevou";
			this.chkAnyDiscountInCart.UseVisualStyleBackColor = true;
			this.chkAnyDiscountInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkAmountPriceInCart
			// 
			this.chkAmountPriceInCart.AutoSize = true;
			this.chkAmountPriceInCart.Location = new System.Drawing.Point(43, 262);
			this.chkAmountPriceInCart.Name = "chkAmountPriceInCart";
			this.chkAmountPriceInCart.Size = new System.Drawing.Size(121, 17);
			this.chkAmountPriceInCart.TabIndex = 38;
			this.chkAmountPriceInCart.Text = "S množstevní cenou";
			this.chkAmountPriceInCart.UseVisualStyleBackColor = true;
			this.chkAmountPriceInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkPersonalPriceInCart
			// 
			this.chkPersonalPriceInCart.AutoSize = true;
			this.chkPersonalPriceInCart.Location = new System.Drawing.Point(43, 239);
			this.chkPersonalPriceInCart.Name = "chkPersonalPriceInCart";
			this.chkPersonalPriceInCart.Size = new System.Drawing.Size(98, 17);
			this.chkPersonalPriceInCart.TabIndex = 38;
			this.chkPersonalPriceInCart.Text = "S osobní cenou";
			this.chkPersonalPriceInCart.UseVisualStyleBackColor = true;
			this.chkPersonalPriceInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkActionInCart
			// 
			this.chkActionInCart.AutoSize = true;
			this.chkActionInCart.Location = new System.Drawing.Point(43, 216);
			this.chkActionInCart.Name = "chkActionInCart";
			this.chkActionInCart.Size = new System.Drawing.Size(93, 17);
			this.chkActionInCart.TabIndex = 38;
			this.chkActionInCart.Text = "S akční slevou";
			this.chkActionInCart.UseVisualStyleBackColor = true;
			this.chkActionInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// chkIsDealer
			// 
			this.chkIsDealer.AutoSize = true;
			this.chkIsDealer.Location = new System.Drawing.Point(43, 80);
			this.chkIsDealer.Name = "chkIsDealer";
			this.chkIsDealer.Size = new System.Drawing.Size(125, 17);
			this.chkIsDealer.TabIndex = 38;
			this.chkIsDealer.Text = "S příznakem \"Dealer\"";
			this.chkIsDealer.UseVisualStyleBackColor = true;
			this.chkIsDealer.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// lblNotForCustomers
			// 
			this.lblNotForCustomers.AutoSize = true;
			this.lblNotForCustomers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblNotForCustomers.Location = new System.Drawing.Point(23, 49);
			this.lblNotForCustomers.Name = "lblNotForCustomers";
			this.lblNotForCustomers.Size = new System.Drawing.Size(242, 13);
			this.lblNotForCustomers.TabIndex = 14;
			this.lblNotForCustomers.Text = "Objemovou slevu nepoužít pro zákazníky:";
			// 
			// lblRegParamsSubtitle
			// 
			this.lblRegParamsSubtitle.AutoSize = true;
			this.lblRegParamsSubtitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblRegParamsSubtitle.Location = new System.Drawing.Point(27, 183);
			this.lblRegParamsSubtitle.Name = "lblRegParamsSubtitle";
			this.lblRegParamsSubtitle.Size = new System.Drawing.Size(270, 13);
			this.lblRegParamsSubtitle.TabIndex = 14;
			this.lblRegParamsSubtitle.Text = "Objemovou slevu nepoužít, je-li v košíku zboží:";
			// 
			// gpRegParamsTitle
			// 
			this.gpRegParamsTitle.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
			this.gpRegParamsTitle.BackgroundImageEnabled = false;
			this.gpRegParamsTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
			this.gpRegParamsTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
			this.gpRegParamsTitle.Controls.Add(this.hlpRegParams);
			this.gpRegParamsTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.gpRegParamsTitle.DoubleBufferedEnabled = true;
			this.gpRegParamsTitle.DrawBottomLine = true;
			this.gpRegParamsTitle.DrawGradient = true;
			this.gpRegParamsTitle.DrawLeftLine = true;
			this.gpRegParamsTitle.DrawRightLine = false;
			this.gpRegParamsTitle.DrawTopLine = false;
			this.gpRegParamsTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gpRegParamsTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
			this.gpRegParamsTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
			this.gpRegParamsTitle.FrameRightColor = System.Drawing.Color.Gray;
			this.gpRegParamsTitle.FrameTopColor = System.Drawing.Color.Gray;
			this.gpRegParamsTitle.GradientAngle = 0F;
			this.gpRegParamsTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.gpRegParamsTitle.Image = null;
			this.gpRegParamsTitle.ImageXPos = 1;
			this.gpRegParamsTitle.ImageYPos = 0;
			this.gpRegParamsTitle.InnerMargin = new System.Windows.Forms.Padding(0);
			this.gpRegParamsTitle.Location = new System.Drawing.Point(0, 1);
			this.gpRegParamsTitle.Margin = new System.Windows.Forms.Padding(1);
			this.gpRegParamsTitle.Name = "gpRegParamsTitle";
			this.gpRegParamsTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.gpRegParamsTitle.Resizable = false;
			this.gpRegParamsTitle.Size = new System.Drawing.Size(539, 16);
			this.gpRegParamsTitle.TabIndex = 15;
			this.gpRegParamsTitle.Text = "Omezení použití objemové slevy";
			this.gpRegParamsTitle.TextMargin = new System.Windows.Forms.Padding(0);
			this.gpRegParamsTitle.ThemesEnabled = false;
			this.gpRegParamsTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// hlpRegParams
			// 
			this.hlpRegParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.hlpRegParams.Image = ((System.Drawing.Image)(resources.GetObject("hlpRegParams.Image")));
			this.hlpRegParams.Location = new System.Drawing.Point(524, 1);
			this.hlpRegParams.Margin = new System.Windows.Forms.Padding(0);
			this.hlpRegParams.Name = "hlpRegParams";
			this.hlpRegParams.Size = new System.Drawing.Size(14, 14);
			this.hlpRegParams.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.hlpRegParams.TabIndex = 13;
			this.hlpRegParams.TabStop = false;
			this.hlpRegParams.Visible = false;
			// 
			// dgDiscounts
			// 
			this.dgDiscounts.AllowUserToAddRows = false;
			this.dgDiscounts.AllowUserToDeleteRows = false;
			this.dgDiscounts.AllowUserToResizeRows = false;
			this.dgDiscounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.dgDiscounts.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgDiscounts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgDiscounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgDiscounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
			this.dgDiscounts.Location = new System.Drawing.Point(12, 36);
			this.dgDiscounts.Name = "dgDiscounts";
			this.dgDiscounts.RowHeadersVisible = false;
			this.dgDiscounts.Size = new System.Drawing.Size(336, 405);
			this.dgDiscounts.TabIndex = 4;
			this.dgDiscounts.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgDiscounts_CellBeginEdit);
			this.dgDiscounts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDiscounts_CellEndEdit);
			this.dgDiscounts.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgDiscounts_CellParsing);
			this.dgDiscounts.SelectionChanged += new System.EventHandler(this.dgDiscounts_SelectionChanged);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
			this.Column1.FillWeight = 33F;
			this.Column1.HeaderText = "Column1";
			this.Column1.Name = "Column1";
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
			this.Column2.FillWeight = 33F;
			this.Column2.HeaderText = "Column2";
			this.Column2.Name = "Column2";
			// 
			// Column3
			// 
			this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
			this.Column3.FillWeight = 34F;
			this.Column3.HeaderText = "Column3";
			this.Column3.Name = "Column3";
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.toolStripSeparator1,
            this.btnAdd,
            this.btnDelete});
			this.toolStrip1.Location = new System.Drawing.Point(1, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(932, 25);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnSaveChanges
			// 
			this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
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
			// btnAdd
			// 
			this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
			this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(49, 22);
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
			this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(60, 22);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// tpText
			// 
			this.tpText.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tpText.BackgroundImageAlign = default(Quaretix.InShop.Designer.GUI.Components.ImageAlign);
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
			this.tpText.Size = new System.Drawing.Size(934, 24);
			this.tpText.TabIndex = 2;
			this.tpText.Text = "Struktura";
			this.tpText.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpText.ThemesEnabled = true;
			this.tpText.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// chkActionSignInCart
			// 
			this.chkActionSignInCart.AutoSize = true;
			this.chkActionSignInCart.Location = new System.Drawing.Point(43, 331);
			this.chkActionSignInCart.Name = "chkActionSignInCart";
			this.chkActionSignInCart.Size = new System.Drawing.Size(117, 17);
			this.chkActionSignInCart.TabIndex = 38;
			this.chkActionSignInCart.Text = "S příznakem \"Akce\"";
			this.chkActionSignInCart.UseVisualStyleBackColor = true;
			this.chkActionSignInCart.CheckedChanged += new System.EventHandler(this.chkIsDealer_CheckedChanged);
			// 
			// ModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlClientArea);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ModuleControl";
			this.Size = new System.Drawing.Size(934, 482);
			this.pnlClientArea.ResumeLayout(false);
			this.avGradientPanel2.ResumeLayout(false);
			this.doubleBufferedPanel1.ResumeLayout(false);
			this.doubleBufferedPanel1.PerformLayout();
			this.gbRegParams.ResumeLayout(false);
			this.gbRegParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxDiscount)).EndInit();
			this.gpRegParamsTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.hlpRegParams)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgDiscounts)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ImageList ilImages;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpText;
		private System.Windows.Forms.Panel pnlClientArea;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSaveChanges;
		private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel doubleBufferedPanel1;
		private System.Windows.Forms.DataGridView dgDiscounts;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbRegParams;
		private System.Windows.Forms.CheckBox chkInGroup;
		private System.Windows.Forms.CheckBox chkWithPersonalDiscount;
		private System.Windows.Forms.CheckBox chkIsDealer;
		private System.Windows.Forms.Label lblRegParamsSubtitle;
		private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpRegParamsTitle;
		private System.Windows.Forms.PictureBox hlpRegParams;
		private System.Windows.Forms.CheckBox chkPersonalPriceInCart;
		private System.Windows.Forms.CheckBox chkActionInCart;
		private System.Windows.Forms.Label lblNotForCustomers;
		private System.Windows.Forms.CheckBox chkAnyDiscountInCart;
		private System.Windows.Forms.CheckBox chkAmountPriceInCart;
		private System.Windows.Forms.Label label2;
		private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numMaxDiscount;
		private System.Windows.Forms.CheckBox chkMaxDiscountInCart;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label lblGroupNames;
		private Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox chklAccountGroups;
		private System.Windows.Forms.CheckBox chkActionSignInCart;
	}
}
