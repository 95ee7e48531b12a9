namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
	partial class OpenSearch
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.chbOpenSearchEnabled = new System.Windows.Forms.CheckBox();
			this.pOpenSearch = new System.Windows.Forms.Panel();
			this.gbSuggestions = new System.Windows.Forms.GroupBox();
			this.lProductCount = new System.Windows.Forms.Label();
			this.chbOpenSearchThumbHeight = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.ceOpenSearchCount = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.chbOpenSearchThumbWidth = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lProductImageHeight = new System.Windows.Forms.Label();
			this.chbOpenSearchDescrEnabled = new System.Windows.Forms.CheckBox();
			this.lProductImageWidth = new System.Windows.Forms.Label();
			this.chbOpenSearchThumbEnabled = new System.Windows.Forms.CheckBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.pbOpenSearchIcon = new System.Windows.Forms.PictureBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.lShopNameOpenSearch = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lDomainOpenSearch = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lOpenSearchDescr = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lShopImage = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.txDescription = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.pOpenSearch.SuspendLayout();
			this.gbSuggestions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbOpenSearchIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.chbOpenSearchEnabled);
			this.panel1.Controls.Add(this.pOpenSearch);
			this.panel1.Location = new System.Drawing.Point(3, 51);
			this.panel1.MinimumSize = new System.Drawing.Size(400, 375);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(734, 375);
			this.panel1.TabIndex = 27;
			// 
			// chbOpenSearchEnabled
			// 
			this.chbOpenSearchEnabled.AutoSize = true;
			this.chbOpenSearchEnabled.Location = new System.Drawing.Point(7, 3);
			this.chbOpenSearchEnabled.Name = "chbOpenSearchEnabled";
			this.chbOpenSearchEnabled.Size = new System.Drawing.Size(349, 17);
			this.chbOpenSearchEnabled.TabIndex = 0;
			this.chbOpenSearchEnabled.Text = "Umožnit zákazníkovi přidat prodejnu do vyhledávací lišty prohlížeče";
			this.chbOpenSearchEnabled.UseVisualStyleBackColor = true;
			this.chbOpenSearchEnabled.CheckedChanged += new System.EventHandler(this.chbOpenSearchEnabled_CheckedChanged);
			// 
			// pOpenSearch
			// 
			this.pOpenSearch.Controls.Add(this.gbSuggestions);
			this.pOpenSearch.Controls.Add(this.btnDelete);
			this.pOpenSearch.Controls.Add(this.pbOpenSearchIcon);
			this.pOpenSearch.Controls.Add(this.btnOpen);
			this.pOpenSearch.Controls.Add(this.lShopNameOpenSearch);
			this.pOpenSearch.Controls.Add(this.lDomainOpenSearch);
			this.pOpenSearch.Controls.Add(this.lOpenSearchDescr);
			this.pOpenSearch.Controls.Add(this.lShopImage);
			this.pOpenSearch.Enabled = false;
			this.pOpenSearch.Location = new System.Drawing.Point(18, 26);
			this.pOpenSearch.Name = "pOpenSearch";
			this.pOpenSearch.Size = new System.Drawing.Size(704, 339);
			this.pOpenSearch.TabIndex = 1;
			// 
			// gbSuggestions
			// 
			this.gbSuggestions.Controls.Add(this.lProductCount);
			this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbHeight);
			this.gbSuggestions.Controls.Add(this.ceOpenSearchCount);
			this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbWidth);
			this.gbSuggestions.Controls.Add(this.lProductImageHeight);
			this.gbSuggestions.Controls.Add(this.chbOpenSearchDescrEnabled);
			this.gbSuggestions.Controls.Add(this.lProductImageWidth);
			this.gbSuggestions.Controls.Add(this.chbOpenSearchThumbEnabled);
			this.gbSuggestions.Location = new System.Drawing.Point(350, 10);
			this.gbSuggestions.Name = "gbSuggestions";
			this.gbSuggestions.Size = new System.Drawing.Size(338, 158);
			this.gbSuggestions.TabIndex = 27;
			this.gbSuggestions.TabStop = false;
			this.gbSuggestions.Text = "Našeptávač";
			// 
			// lProductCount
			// 
			this.lProductCount.AutoSize = true;
			this.lProductCount.Location = new System.Drawing.Point(18, 29);
			this.lProductCount.Name = "lProductCount";
			this.lProductCount.Size = new System.Drawing.Size(221, 13);
			this.lProductCount.TabIndex = 6;
			this.lProductCount.Text = "Počet zobrazovaných výrobků v našeptávači";
			// 
			// chbOpenSearchThumbHeight
			// 
			this.chbOpenSearchThumbHeight.AcceptsReturn = true;
			this.chbOpenSearchThumbHeight.CurrencyFormat = "{0} px";
			this.chbOpenSearchThumbHeight.ForeColor = System.Drawing.SystemColors.GrayText;
			this.chbOpenSearchThumbHeight.IgnoreDecimalSeparator = false;
			this.chbOpenSearchThumbHeight.Location = new System.Drawing.Point(168, 131);
			this.chbOpenSearchThumbHeight.MaxLength = 20;
			this.chbOpenSearchThumbHeight.MinusValueEnabled = false;
			this.chbOpenSearchThumbHeight.Name = "chbOpenSearchThumbHeight";
			this.chbOpenSearchThumbHeight.NullString = "(nezadáno)";
			this.chbOpenSearchThumbHeight.NumberFormat = "#,##0";
			this.chbOpenSearchThumbHeight.Size = new System.Drawing.Size(100, 20);
			this.chbOpenSearchThumbHeight.TabIndex = 10;
			this.chbOpenSearchThumbHeight.Text = "(nezadáno)       ";
			this.chbOpenSearchThumbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chbOpenSearchThumbHeight.TruncateNumberFormat = "#,##0.";
			this.chbOpenSearchThumbHeight.Value = -2147483648D;
			this.chbOpenSearchThumbHeight.Leave += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
			this.chbOpenSearchThumbHeight.TextChanged += new System.EventHandler(this.chbOpenSearchThumbHeight_TextChanged);
			// 
			// ceOpenSearchCount
			// 
			this.ceOpenSearchCount.CurrencyFormat = "{0}";
			this.ceOpenSearchCount.ForeColor = System.Drawing.SystemColors.GrayText;
			this.ceOpenSearchCount.IgnoreDecimalSeparator = false;
			this.ceOpenSearchCount.Location = new System.Drawing.Point(245, 26);
			this.ceOpenSearchCount.MaxLength = 20;
			this.ceOpenSearchCount.MinusValueEnabled = false;
			this.ceOpenSearchCount.Name = "ceOpenSearchCount";
			this.ceOpenSearchCount.NullString = "(nezadáno)";
			this.ceOpenSearchCount.NumberFormat = "#,##0";
			this.ceOpenSearchCount.Size = new System.Drawing.Size(76, 20);
			this.ceOpenSearchCount.TabIndex = 7;
			this.ceOpenSearchCount.Text = "(nezadáno)   ";
			this.ceOpenSearchCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ceOpenSearchCount.TruncateNumberFormat = "#,##0.";
			this.ceOpenSearchCount.Value = -2147483648D;
			this.ceOpenSearchCount.Leave += new System.EventHandler(this.currencyEdit3_TextChanged);
			this.ceOpenSearchCount.TextChanged += new System.EventHandler(this.currencyEdit3_TextChanged);
			// 
			// chbOpenSearchThumbWidth
			// 
			this.chbOpenSearchThumbWidth.CurrencyFormat = "{0} px";
			this.chbOpenSearchThumbWidth.ForeColor = System.Drawing.SystemColors.GrayText;
			this.chbOpenSearchThumbWidth.IgnoreDecimalSeparator = false;
			this.chbOpenSearchThumbWidth.Location = new System.Drawing.Point(168, 105);
			this.chbOpenSearchThumbWidth.MaxLength = 20;
			this.chbOpenSearchThumbWidth.MinusValueEnabled = false;
			this.chbOpenSearchThumbWidth.Name = "chbOpenSearchThumbWidth";
			this.chbOpenSearchThumbWidth.NullString = "(nezadáno)";
			this.chbOpenSearchThumbWidth.NumberFormat = "#,##0";
			this.chbOpenSearchThumbWidth.Size = new System.Drawing.Size(100, 20);
			this.chbOpenSearchThumbWidth.TabIndex = 9;
			this.chbOpenSearchThumbWidth.Text = "(nezadáno)       ";
			this.chbOpenSearchThumbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chbOpenSearchThumbWidth.TruncateNumberFormat = "#,##0.";
			this.chbOpenSearchThumbWidth.Value = -2147483648D;
			this.chbOpenSearchThumbWidth.Leave += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
			this.chbOpenSearchThumbWidth.TextChanged += new System.EventHandler(this.chbOpenSearchThumbWidth_TextChanged);
			// 
			// lProductImageHeight
			// 
			this.lProductImageHeight.AutoSize = true;
			this.lProductImageHeight.Location = new System.Drawing.Point(36, 134);
			this.lProductImageHeight.Name = "lProductImageHeight";
			this.lProductImageHeight.Size = new System.Drawing.Size(118, 13);
			this.lProductImageHeight.TabIndex = 20;
			this.lProductImageHeight.Text = "Výška náhledu výrobku";
			// 
			// chbOpenSearchDescrEnabled
			// 
			this.chbOpenSearchDescrEnabled.AutoSize = true;
			this.chbOpenSearchDescrEnabled.Location = new System.Drawing.Point(21, 51);
			this.chbOpenSearchDescrEnabled.Name = "chbOpenSearchDescrEnabled";
			this.chbOpenSearchDescrEnabled.Size = new System.Drawing.Size(159, 17);
			this.chbOpenSearchDescrEnabled.TabIndex = 7;
			this.chbOpenSearchDescrEnabled.Text = "Zobrazovat i zkrácený popis";
			this.chbOpenSearchDescrEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chbOpenSearchDescrEnabled.UseVisualStyleBackColor = true;
			this.chbOpenSearchDescrEnabled.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// lProductImageWidth
			// 
			this.lProductImageWidth.AutoSize = true;
			this.lProductImageWidth.Location = new System.Drawing.Point(36, 109);
			this.lProductImageWidth.Name = "lProductImageWidth";
			this.lProductImageWidth.Size = new System.Drawing.Size(116, 13);
			this.lProductImageWidth.TabIndex = 21;
			this.lProductImageWidth.Text = "Šířka náhledu výrobku";
			// 
			// chbOpenSearchThumbEnabled
			// 
			this.chbOpenSearchThumbEnabled.AutoSize = true;
			this.chbOpenSearchThumbEnabled.Location = new System.Drawing.Point(21, 85);
			this.chbOpenSearchThumbEnabled.Name = "chbOpenSearchThumbEnabled";
			this.chbOpenSearchThumbEnabled.Size = new System.Drawing.Size(161, 17);
			this.chbOpenSearchThumbEnabled.TabIndex = 8;
			this.chbOpenSearchThumbEnabled.TabStop = false;
			this.chbOpenSearchThumbEnabled.Text = "Zobrazovat i náhled výrobku";
			this.chbOpenSearchThumbEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chbOpenSearchThumbEnabled.UseVisualStyleBackColor = true;
			this.chbOpenSearchThumbEnabled.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = Properties.Resources.delete;
			this.btnDelete.Location = new System.Drawing.Point(94, 313);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(25, 23);
			this.btnDelete.TabIndex = 5;
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// pbOpenSearchIcon
			// 
			this.pbOpenSearchIcon.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pbOpenSearchIcon.BackColor = System.Drawing.SystemColors.Window;
			this.pbOpenSearchIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbOpenSearchIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbOpenSearchIcon.Location = new System.Drawing.Point(5, 222);
			this.pbOpenSearchIcon.Name = "pbOpenSearchIcon";
			this.pbOpenSearchIcon.Size = new System.Drawing.Size(114, 84);
			this.pbOpenSearchIcon.TabIndex = 6;
			this.pbOpenSearchIcon.TabStop = false;
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(5, 312);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(87, 24);
			this.btnOpen.TabIndex = 4;
			this.btnOpen.Text = "Načíst ikonu...";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new System.EventHandler(this.button1_Click);
			// 
			// lShopNameOpenSearch
			// 
			this.lShopNameOpenSearch.AcceptsReturn = true;
			this.lShopNameOpenSearch.AcceptsTab = true;
			this.lShopNameOpenSearch.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lShopNameOpenSearch.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lShopNameOpenSearch.LabelSpacing = 8;
			this.lShopNameOpenSearch.LabelText = "Název prodejny v liště";
			this.lShopNameOpenSearch.Location = new System.Drawing.Point(3, 36);
			this.lShopNameOpenSearch.Name = "lShopNameOpenSearch";
			this.lShopNameOpenSearch.Size = new System.Drawing.Size(217, 20);
			this.lShopNameOpenSearch.TabIndex = 1;
			this.lShopNameOpenSearch.TextChanged += new System.EventHandler(this.lShopNameOpenSearch_TextChanged);
			// 
			// lDomainOpenSearch
			// 
			this.lDomainOpenSearch.AcceptsReturn = true;
			this.lDomainOpenSearch.AcceptsTab = true;
			this.lDomainOpenSearch.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lDomainOpenSearch.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lDomainOpenSearch.LabelSpacing = 8;
			this.lDomainOpenSearch.LabelText = "Doména";
			this.lDomainOpenSearch.Location = new System.Drawing.Point(3, 90);
			this.lDomainOpenSearch.Name = "lDomainOpenSearch";
			this.lDomainOpenSearch.Size = new System.Drawing.Size(335, 20);
			this.lDomainOpenSearch.TabIndex = 2;
			this.lDomainOpenSearch.TextChanged += new System.EventHandler(this.lDomainOpenSearch_TextChanged);
			// 
			// lOpenSearchDescr
			// 
			this.lOpenSearchDescr.AcceptsReturn = true;
			this.lOpenSearchDescr.AcceptsTab = true;
			this.lOpenSearchDescr.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lOpenSearchDescr.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
			this.lOpenSearchDescr.LabelSpacing = 8;
			this.lOpenSearchDescr.LabelText = "Popis prodejny v liště";
			this.lOpenSearchDescr.Location = new System.Drawing.Point(3, 136);
			this.lOpenSearchDescr.Multiline = true;
			this.lOpenSearchDescr.Name = "lOpenSearchDescr";
			this.lOpenSearchDescr.Size = new System.Drawing.Size(335, 52);
			this.lOpenSearchDescr.TabIndex = 3;
			this.lOpenSearchDescr.TextChanged += new System.EventHandler(this.lOpenSearchDescr_TextChanged);
			// 
			// lShopImage
			// 
			this.lShopImage.AutoSize = true;
			this.lShopImage.Location = new System.Drawing.Point(2, 206);
			this.lShopImage.Name = "lShopImage";
			this.lShopImage.Size = new System.Drawing.Size(144, 13);
			this.lShopImage.TabIndex = 5;
			this.lShopImage.Text = "Zobrazi v liště ikonu prodejny";
			// 
			// txDescription
			// 
			this.txDescription.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txDescription.Location = new System.Drawing.Point(3, 0);
			this.txDescription.Name = "txDescription";
			this.txDescription.ReadOnly = true;
			this.txDescription.Size = new System.Drawing.Size(734, 42);
			this.txDescription.TabIndex = 28;
			this.txDescription.TabStop = false;
			this.txDescription.Text = "";
			// 
			// OpenSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.txDescription);
			this.Controls.Add(this.panel1);
			this.Name = "OpenSearch";
			this.Size = new System.Drawing.Size(754, 438);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pOpenSearch.ResumeLayout(false);
			this.pOpenSearch.PerformLayout();
			this.gbSuggestions.ResumeLayout(false);
			this.gbSuggestions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbOpenSearchIcon)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chbOpenSearchEnabled;
		private System.Windows.Forms.Panel pOpenSearch;
		private System.Windows.Forms.Button btnOpen;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lShopNameOpenSearch;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lDomainOpenSearch;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lOpenSearchDescr;
		private System.Windows.Forms.Label lShopImage;
		private System.Windows.Forms.CheckBox chbOpenSearchThumbEnabled;
		private System.Windows.Forms.Label lProductImageWidth;
		private System.Windows.Forms.CheckBox chbOpenSearchDescrEnabled;
		private System.Windows.Forms.Label lProductImageHeight;
		private System.Windows.Forms.Label lProductCount;
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbOpenSearchThumbWidth;
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceOpenSearchCount;
		private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit chbOpenSearchThumbHeight;
		private System.Windows.Forms.PictureBox pbOpenSearchIcon;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.RichTextBox txDescription;
		private System.Windows.Forms.GroupBox gbSuggestions;
	}
}
