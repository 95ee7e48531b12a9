namespace Quaretix.InShop.Designer.Modules.Heureka
{
	partial class ModuleControl
	{
		private System.ComponentModel.IContainer components = null;

		private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSaveChanges;
		private System.Windows.Forms.Panel pnlDescription;
		private System.Windows.Forms.Label lblTabDesc;
		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.Panel pnSelectLangProfile;
		private System.Windows.Forms.Panel pHeurekaProfile;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.TabControl tcHeureka;
		private System.Windows.Forms.TabPage tbCerificat;
		private System.Windows.Forms.Panel pnlHeureka;
		private System.Windows.Forms.Panel pnlHeurekaSettings;
		private System.Windows.Forms.TextBox txWidgetCode;
		private System.Windows.Forms.CheckBox chbWidgetEnabled;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblQuestionForCustomer;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txHeurekaId;
		private System.Windows.Forms.TextBox txQuestionForCustomer;
		private System.Windows.Forms.CheckBox chbHeurekaOrderInfo;
		private System.Windows.Forms.CheckBox chbHeurekaAskCustomer;
		private System.Windows.Forms.CheckBox chbHeurekaEnabled;
		private System.Windows.Forms.TabPage tpConversion;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txConversionKey;
		private System.Windows.Forms.CheckBox chbConversionEnabled;
		private System.Windows.Forms.TabPage tpHeurekaCart;
		private System.Windows.Forms.Panel pHeurekaCartSetting;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txHeurekaCartKey;
		private System.Windows.Forms.Panel panelHeurekaCart1;
		private System.Windows.Forms.CheckBox chbHeurekaCartEnabled;
		private System.Windows.Forms.Panel pGeneralSetting;
		private System.Windows.Forms.Label lblMainHeurekaServer;
		private System.Windows.Forms.ComboBox cbHeurekaServer;
		private System.Windows.Forms.TabControl tpCartBinding;
		private System.Windows.Forms.TabPage tpDeliveryBinding;
		private System.Windows.Forms.TabPage pnlHeurekaStateBinding;
		private System.Windows.Forms.DataGridView dgwOrderStates;
		private System.Windows.Forms.DataGridView dgwDeliveries;
		private System.Windows.Forms.TabPage tpPayments;
		private System.Windows.Forms.DataGridView dgwPayments;
		private System.Windows.Forms.ComboBox cbLanguageSelect;
		private System.Windows.Forms.Label lLanguageSelect;
		private System.Windows.Forms.Panel pHeurekaLanguage;
		private System.Windows.Forms.Panel pHeurekaLangGeneral;
		private System.Windows.Forms.RadioButton rbUseDefaultProfile;
		private System.Windows.Forms.CheckBox chbEnabledLang;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn dataGridViewSuggestColumn1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblMapping;
		private System.Windows.Forms.Label lblGetFromHeureka3;
		private System.Windows.Forms.Label lblGetFromHeureka1;
		private System.Windows.Forms.Label lblGetFromHeureka2;
		private System.Windows.Forms.Label lblMappingError;
		private System.Windows.Forms.TabControl mainProfileTab;
		private System.Windows.Forms.TabPage tpMainProfile;
		private System.Windows.Forms.TabPage tpLanguageProfiles;
		private System.Windows.Forms.RadioButton rbUseLangProfile;
		private System.Windows.Forms.Panel pnLangProfile;
		private System.Windows.Forms.Panel pnTopSeparator;
		private System.Windows.Forms.Panel pnlConversionsSetting;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanelMainProfile;
		private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanelLanguages;
		private System.Windows.Forms.Label lblSettingsByMainProfile;
		private Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn dataGridViewSuggestColumn2;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colOrderStateEnabled;
		private System.Windows.Forms.DataGridViewTextBoxColumn colHeureka;
		private System.Windows.Forms.DataGridViewComboBoxColumn colInshopState;
		private System.Windows.Forms.DataGridViewComboBoxColumn colOrderState_Delivery;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.ComboBox comboQuestionLang;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colPayEnabled;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPayment;
		private System.Windows.Forms.DataGridViewComboBoxColumn colPaymentType;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colEnabled;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDeliveries;
		private System.Windows.Forms.DataGridViewComboBoxColumn colDeliveryType;
		private Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn colHeurekaDepot;
		private System.Windows.Forms.DataGridViewComboBoxColumn colHeurekaDepotType;
		private System.Windows.Forms.Button btnResetQuestion;
		private System.Windows.Forms.Label lblPaymentForPayU;
		private System.Windows.Forms.ComboBox comboPaymentForPayU;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
			this.pnlDescription = new System.Windows.Forms.Panel();
			this.lblTabDesc = new System.Windows.Forms.Label();
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.pnSelectLangProfile = new System.Windows.Forms.Panel();
			this.cbLanguageSelect = new System.Windows.Forms.ComboBox();
			this.chbEnabledLang = new System.Windows.Forms.CheckBox();
			this.lLanguageSelect = new System.Windows.Forms.Label();
			this.pHeurekaProfile = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.tcHeureka = new System.Windows.Forms.TabControl();
			this.tbCerificat = new System.Windows.Forms.TabPage();
			this.pnlHeureka = new System.Windows.Forms.Panel();
			this.pnlHeurekaSettings = new System.Windows.Forms.Panel();
			this.txQuestionForCustomer = new System.Windows.Forms.TextBox();
			this.btnResetQuestion = new System.Windows.Forms.Button();
			this.comboQuestionLang = new System.Windows.Forms.ComboBox();
			this.lblGetFromHeureka1 = new System.Windows.Forms.Label();
			this.txWidgetCode = new System.Windows.Forms.TextBox();
			this.chbWidgetEnabled = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblQuestionForCustomer = new System.Windows.Forms.Label();
			this.txHeurekaId = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbHeurekaOrderInfo = new System.Windows.Forms.CheckBox();
			this.chbHeurekaAskCustomer = new System.Windows.Forms.CheckBox();
			this.chbHeurekaEnabled = new System.Windows.Forms.CheckBox();
			this.tpConversion = new System.Windows.Forms.TabPage();
			this.pnlConversionsSetting = new System.Windows.Forms.Panel();
			this.txConversionKey = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lblGetFromHeureka2 = new System.Windows.Forms.Label();
			this.chbConversionEnabled = new System.Windows.Forms.CheckBox();
			this.tpHeurekaCart = new System.Windows.Forms.TabPage();
			this.pHeurekaCartSetting = new System.Windows.Forms.Panel();
			this.comboPaymentForPayU = new System.Windows.Forms.ComboBox();
			this.txHeurekaCartKey = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.lblPaymentForPayU = new System.Windows.Forms.Label();
			this.lblMappingError = new System.Windows.Forms.Label();
			this.lblGetFromHeureka3 = new System.Windows.Forms.Label();
			this.lblMapping = new System.Windows.Forms.Label();
			this.tpCartBinding = new System.Windows.Forms.TabControl();
			this.tpDeliveryBinding = new System.Windows.Forms.TabPage();
			this.dgwDeliveries = new System.Windows.Forms.DataGridView();
			this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colDeliveries = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDeliveryType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colHeurekaDepot = new Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn();
			this.colHeurekaDepotType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tpPayments = new System.Windows.Forms.TabPage();
			this.dgwPayments = new System.Windows.Forms.DataGridView();
			this.colPayEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colPayment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPaymentType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.pnlHeurekaStateBinding = new System.Windows.Forms.TabPage();
			this.dgwOrderStates = new System.Windows.Forms.DataGridView();
			this.colOrderStateEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colHeureka = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colInshopState = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colOrderState_Delivery = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.panelHeurekaCart1 = new System.Windows.Forms.Panel();
			this.chbHeurekaCartEnabled = new System.Windows.Forms.CheckBox();
			this.pGeneralSetting = new System.Windows.Forms.Panel();
			this.lblMainHeurekaServer = new System.Windows.Forms.Label();
			this.cbHeurekaServer = new System.Windows.Forms.ComboBox();
			this.pHeurekaLanguage = new System.Windows.Forms.Panel();
			this.pHeurekaLangGeneral = new System.Windows.Forms.Panel();
			this.lblLine = new System.Windows.Forms.Label();
			this.rbUseLangProfile = new System.Windows.Forms.RadioButton();
			this.rbUseDefaultProfile = new System.Windows.Forms.RadioButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.mainProfileTab = new System.Windows.Forms.TabControl();
			this.tpMainProfile = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.infoPanelMainProfile = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
			this.tpLanguageProfiles = new System.Windows.Forms.TabPage();
			this.pnLangProfile = new System.Windows.Forms.Panel();
			this.lblSettingsByMainProfile = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.infoPanelLanguages = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
			this.pnTopSeparator = new System.Windows.Forms.Panel();
			this.dataGridViewSuggestColumn1 = new Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewSuggestColumn2 = new Quaretix.InShop.Designer.GUI.Components.DataGridViewSuggestColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
			this.toolStrip1.SuspendLayout();
			this.pnlDescription.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
			this.pnSelectLangProfile.SuspendLayout();
			this.pHeurekaProfile.SuspendLayout();
			this.panel5.SuspendLayout();
			this.tcHeureka.SuspendLayout();
			this.tbCerificat.SuspendLayout();
			this.pnlHeureka.SuspendLayout();
			this.pnlHeurekaSettings.SuspendLayout();
			this.tpConversion.SuspendLayout();
			this.pnlConversionsSetting.SuspendLayout();
			this.tpHeurekaCart.SuspendLayout();
			this.pHeurekaCartSetting.SuspendLayout();
			this.tpCartBinding.SuspendLayout();
			this.tpDeliveryBinding.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgwDeliveries)).BeginInit();
			this.tpPayments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgwPayments)).BeginInit();
			this.pnlHeurekaStateBinding.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgwOrderStates)).BeginInit();
			this.panelHeurekaCart1.SuspendLayout();
			this.pGeneralSetting.SuspendLayout();
			this.pHeurekaLanguage.SuspendLayout();
			this.pHeurekaLangGeneral.SuspendLayout();
			this.mainProfileTab.SuspendLayout();
			this.tpMainProfile.SuspendLayout();
			this.tpLanguageProfiles.SuspendLayout();
			this.pnLangProfile.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnSaveChanges});
			this.toolStrip1.Location = new System.Drawing.Point(0, 25);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1128, 25);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnSaveChanges
			// 
			this.btnSaveChanges.Enabled = false;
			this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
			this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSaveChanges.Name = "btnSaveChanges";
			this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
			this.btnSaveChanges.Text = "&Save";
			this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
			// 
			// pnlDescription
			// 
			this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
			this.pnlDescription.Controls.Add(this.lblTabDesc);
			this.pnlDescription.Controls.Add(this.pbImage);
			this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDescription.Location = new System.Drawing.Point(0, 50);
			this.pnlDescription.Name = "pnlDescription";
			this.pnlDescription.Padding = new System.Windows.Forms.Padding(7);
			this.pnlDescription.Size = new System.Drawing.Size(1128, 42);
			this.pnlDescription.TabIndex = 3;
			// 
			// lblTabDesc
			// 
			this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
			this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblTabDesc.Location = new System.Drawing.Point(39, 7);
			this.lblTabDesc.Name = "lblTabDesc";
			this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.lblTabDesc.Size = new System.Drawing.Size(1082, 28);
			this.lblTabDesc.TabIndex = 3;
			this.lblTabDesc.Text = "lblTabDesc";
			this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbImage
			// 
			this.pbImage.BackColor = System.Drawing.Color.Transparent;
			this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
			this.pbImage.Location = new System.Drawing.Point(7, 7);
			this.pbImage.Margin = new System.Windows.Forms.Padding(5);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(32, 28);
			this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbImage.TabIndex = 2;
			this.pbImage.TabStop = false;
			// 
			// pnSelectLangProfile
			// 
			this.pnSelectLangProfile.BackColor = System.Drawing.SystemColors.Control;
			this.pnSelectLangProfile.Controls.Add(this.cbLanguageSelect);
			this.pnSelectLangProfile.Controls.Add(this.chbEnabledLang);
			this.pnSelectLangProfile.Controls.Add(this.lLanguageSelect);
			this.pnSelectLangProfile.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnSelectLangProfile.Location = new System.Drawing.Point(0, 0);
			this.pnSelectLangProfile.Margin = new System.Windows.Forms.Padding(0);
			this.pnSelectLangProfile.Name = "pnSelectLangProfile";
			this.pnSelectLangProfile.Size = new System.Drawing.Size(890, 44);
			this.pnSelectLangProfile.TabIndex = 4;
			// 
			// cbLanguageSelect
			// 
			this.cbLanguageSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLanguageSelect.FormattingEnabled = true;
			this.cbLanguageSelect.Location = new System.Drawing.Point(83, 18);
			this.cbLanguageSelect.Name = "cbLanguageSelect";
			this.cbLanguageSelect.Size = new System.Drawing.Size(277, 21);
			this.cbLanguageSelect.TabIndex = 1;
			this.cbLanguageSelect.SelectedIndexChanged += new System.EventHandler(this.cbLanguageSelect_SelectedIndexChanged);
			this.cbLanguageSelect.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbLanguageSelect_Format);
			// 
			// chbEnabledLang
			// 
			this.chbEnabledLang.Location = new System.Drawing.Point(380, 21);
			this.chbEnabledLang.Name = "chbEnabledLang";
			this.chbEnabledLang.Size = new System.Drawing.Size(242, 17);
			this.chbEnabledLang.TabIndex = 1;
			this.chbEnabledLang.Text = "Povolit služby Heureky v této jazykové mutaci";
			this.chbEnabledLang.UseVisualStyleBackColor = true;
			this.chbEnabledLang.CheckedChanged += new System.EventHandler(this.chbDisabledLang_CheckedChanged);
			// 
			// lLanguageSelect
			// 
			this.lLanguageSelect.AutoSize = true;
			this.lLanguageSelect.Location = new System.Drawing.Point(15, 21);
			this.lLanguageSelect.Name = "lLanguageSelect";
			this.lLanguageSelect.Size = new System.Drawing.Size(53, 13);
			this.lLanguageSelect.TabIndex = 0;
			this.lLanguageSelect.Text = "Pro jazyk:";
			// 
			// pHeurekaProfile
			// 
			this.pHeurekaProfile.Controls.Add(this.panel5);
			this.pHeurekaProfile.Controls.Add(this.pGeneralSetting);
			this.pHeurekaProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pHeurekaProfile.Location = new System.Drawing.Point(0, 0);
			this.pHeurekaProfile.Name = "pHeurekaProfile";
			this.pHeurekaProfile.Size = new System.Drawing.Size(890, 468);
			this.pHeurekaProfile.TabIndex = 6;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.tcHeureka);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 45);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(890, 423);
			this.panel5.TabIndex = 20;
			// 
			// tcHeureka
			// 
			this.tcHeureka.Controls.Add(this.tbCerificat);
			this.tcHeureka.Controls.Add(this.tpConversion);
			this.tcHeureka.Controls.Add(this.tpHeurekaCart);
			this.tcHeureka.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcHeureka.Location = new System.Drawing.Point(0, 0);
			this.tcHeureka.Name = "tcHeureka";
			this.tcHeureka.Padding = new System.Drawing.Point(20, 3);
			this.tcHeureka.SelectedIndex = 0;
			this.tcHeureka.Size = new System.Drawing.Size(890, 423);
			this.tcHeureka.TabIndex = 14;
			this.tcHeureka.SelectedIndexChanged += new System.EventHandler(this.tcHeureka_SelectedIndexChanged);
			// 
			// tbCerificat
			// 
			this.tbCerificat.Controls.Add(this.pnlHeureka);
			this.tbCerificat.Location = new System.Drawing.Point(4, 22);
			this.tbCerificat.Name = "tbCerificat";
			this.tbCerificat.Padding = new System.Windows.Forms.Padding(3);
			this.tbCerificat.Size = new System.Drawing.Size(882, 397);
			this.tbCerificat.TabIndex = 0;
			this.tbCerificat.Text = "Ověření spokojenosti zákazníka";
			this.tbCerificat.UseVisualStyleBackColor = true;
			// 
			// pnlHeureka
			// 
			this.pnlHeureka.Controls.Add(this.pnlHeurekaSettings);
			this.pnlHeureka.Controls.Add(this.chbHeurekaEnabled);
			this.pnlHeureka.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHeureka.Location = new System.Drawing.Point(3, 3);
			this.pnlHeureka.Name = "pnlHeureka";
			this.pnlHeureka.Size = new System.Drawing.Size(876, 391);
			this.pnlHeureka.TabIndex = 13;
			// 
			// pnlHeurekaSettings
			// 
			this.pnlHeurekaSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlHeurekaSettings.AutoScroll = true;
			this.pnlHeurekaSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlHeurekaSettings.Controls.Add(this.txQuestionForCustomer);
			this.pnlHeurekaSettings.Controls.Add(this.btnResetQuestion);
			this.pnlHeurekaSettings.Controls.Add(this.comboQuestionLang);
			this.pnlHeurekaSettings.Controls.Add(this.lblGetFromHeureka1);
			this.pnlHeurekaSettings.Controls.Add(this.txWidgetCode);
			this.pnlHeurekaSettings.Controls.Add(this.chbWidgetEnabled);
			this.pnlHeurekaSettings.Controls.Add(this.label2);
			this.pnlHeurekaSettings.Controls.Add(this.lblQuestionForCustomer);
			this.pnlHeurekaSettings.Controls.Add(this.txHeurekaId);
			this.pnlHeurekaSettings.Controls.Add(this.chbHeurekaOrderInfo);
			this.pnlHeurekaSettings.Controls.Add(this.chbHeurekaAskCustomer);
			this.pnlHeurekaSettings.Location = new System.Drawing.Point(18, 42);
			this.pnlHeurekaSettings.Name = "pnlHeurekaSettings";
			this.pnlHeurekaSettings.Size = new System.Drawing.Size(842, 346);
			this.pnlHeurekaSettings.TabIndex = 11;
			// 
			// txQuestionForCustomer
			// 
			this.txQuestionForCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txQuestionForCustomer.Location = new System.Drawing.Point(34, 137);
			this.txQuestionForCustomer.Multiline = true;
			this.txQuestionForCustomer.Name = "txQuestionForCustomer";
			this.txQuestionForCustomer.Size = new System.Drawing.Size(783, 53);
			this.txQuestionForCustomer.TabIndex = 12;
			this.txQuestionForCustomer.TextChanged += new System.EventHandler(this.txQuestionForCustomer_TextChanged);
			// 
			// btnResetQuestion
			// 
			this.btnResetQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetQuestion.Image = global::Heureka.Properties.Resources.btnUndo_Image;
			this.btnResetQuestion.Location = new System.Drawing.Point(634, 115);
			this.btnResetQuestion.Name = "btnResetQuestion";
			this.btnResetQuestion.Size = new System.Drawing.Size(24, 23);
			this.btnResetQuestion.TabIndex = 37;
			this.btnResetQuestion.UseVisualStyleBackColor = true;
			this.btnResetQuestion.Click += new System.EventHandler(this.btnResetQuestion_Click);
			// 
			// comboQuestionLang
			// 
			this.comboQuestionLang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboQuestionLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboQuestionLang.FormattingEnabled = true;
			this.comboQuestionLang.Location = new System.Drawing.Point(661, 116);
			this.comboQuestionLang.Name = "comboQuestionLang";
			this.comboQuestionLang.Size = new System.Drawing.Size(156, 21);
			this.comboQuestionLang.TabIndex = 35;
			this.comboQuestionLang.SelectedIndexChanged += new System.EventHandler(this.comboQuestionLang_SelectedIndexChanged);
			this.comboQuestionLang.VisibleChanged += new System.EventHandler(this.comboQuestionLang_VisibleChanged);
			// 
			// lblGetFromHeureka1
			// 
			this.lblGetFromHeureka1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblGetFromHeureka1.AutoSize = true;
			this.lblGetFromHeureka1.Location = new System.Drawing.Point(667, 36);
			this.lblGetFromHeureka1.Name = "lblGetFromHeureka1";
			this.lblGetFromHeureka1.Size = new System.Drawing.Size(100, 13);
			this.lblGetFromHeureka1.TabIndex = 33;
			this.lblGetFromHeureka1.Text = "(získáte u Heureky)";
			// 
			// txWidgetCode
			// 
			this.txWidgetCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txWidgetCode.Location = new System.Drawing.Point(34, 253);
			this.txWidgetCode.Multiline = true;
			this.txWidgetCode.Name = "txWidgetCode";
			this.txWidgetCode.Size = new System.Drawing.Size(783, 85);
			this.txWidgetCode.TabIndex = 31;
			this.txWidgetCode.TextChanged += new System.EventHandler(this.txWidgetCode_TextChanged);
			// 
			// chbWidgetEnabled
			// 
			this.chbWidgetEnabled.AutoSize = true;
			this.chbWidgetEnabled.Checked = true;
			this.chbWidgetEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbWidgetEnabled.Location = new System.Drawing.Point(16, 212);
			this.chbWidgetEnabled.Name = "chbWidgetEnabled";
			this.chbWidgetEnabled.Size = new System.Drawing.Size(262, 17);
			this.chbWidgetEnabled.TabIndex = 30;
			this.chbWidgetEnabled.Text = " Zobrazovat ikonu Ověřeno zákazníky na eshopu";
			this.chbWidgetEnabled.UseVisualStyleBackColor = true;
			this.chbWidgetEnabled.CheckedChanged += new System.EventHandler(this.chbWidgetEnabled_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(31, 237);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(122, 13);
			this.label2.TabIndex = 29;
			this.label2.Text = "Kód pro zobrazení ikony";
			// 
			// lblQuestionForCustomer
			// 
			this.lblQuestionForCustomer.AutoSize = true;
			this.lblQuestionForCustomer.Location = new System.Drawing.Point(31, 120);
			this.lblQuestionForCustomer.Name = "lblQuestionForCustomer";
			this.lblQuestionForCustomer.Size = new System.Drawing.Size(62, 13);
			this.lblQuestionForCustomer.TabIndex = 28;
			this.lblQuestionForCustomer.Text = "Text otázky";
			// 
			// txHeurekaId
			// 
			this.txHeurekaId.AcceptsReturn = true;
			this.txHeurekaId.AcceptsTab = true;
			this.txHeurekaId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txHeurekaId.EmptyText = "";
			this.txHeurekaId.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txHeurekaId.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.txHeurekaId.LabelSpacing = 3;
			this.txHeurekaId.LabelText = "Hlavni ID heureky:";
			this.txHeurekaId.Location = new System.Drawing.Point(16, 33);
			this.txHeurekaId.Name = "txHeurekaId";
			this.txHeurekaId.Size = new System.Drawing.Size(645, 20);
			this.txHeurekaId.TabIndex = 17;
			this.txHeurekaId.TextChanged += new System.EventHandler(this.txHeurekaId_TextChanged);
			// 
			// chbHeurekaOrderInfo
			// 
			this.chbHeurekaOrderInfo.AutoSize = true;
			this.chbHeurekaOrderInfo.Location = new System.Drawing.Point(16, 75);
			this.chbHeurekaOrderInfo.Name = "chbHeurekaOrderInfo";
			this.chbHeurekaOrderInfo.Size = new System.Drawing.Size(302, 17);
			this.chbHeurekaOrderInfo.TabIndex = 10;
			this.chbHeurekaOrderInfo.Text = "Kromě mailu zákazníka odesílat i informace o objednávce.";
			this.chbHeurekaOrderInfo.UseVisualStyleBackColor = true;
			this.chbHeurekaOrderInfo.CheckedChanged += new System.EventHandler(this.chbHeurekaOrderInfo_CheckedChanged_1);
			// 
			// chbHeurekaAskCustomer
			// 
			this.chbHeurekaAskCustomer.AutoSize = true;
			this.chbHeurekaAskCustomer.Checked = true;
			this.chbHeurekaAskCustomer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbHeurekaAskCustomer.Location = new System.Drawing.Point(16, 98);
			this.chbHeurekaAskCustomer.Name = "chbHeurekaAskCustomer";
			this.chbHeurekaAskCustomer.Size = new System.Drawing.Size(297, 17);
			this.chbHeurekaAskCustomer.TabIndex = 9;
			this.chbHeurekaAskCustomer.Text = "Vyzadovat souhlas zakaznika se zařazením do průzkumu";
			this.chbHeurekaAskCustomer.UseVisualStyleBackColor = true;
			this.chbHeurekaAskCustomer.CheckedChanged += new System.EventHandler(this.chbHeurekaAskCustomer_CheckedChanged_1);
			// 
			// chbHeurekaEnabled
			// 
			this.chbHeurekaEnabled.AutoSize = true;
			this.chbHeurekaEnabled.Checked = true;
			this.chbHeurekaEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbHeurekaEnabled.Location = new System.Drawing.Point(21, 23);
			this.chbHeurekaEnabled.Name = "chbHeurekaEnabled";
			this.chbHeurekaEnabled.Size = new System.Drawing.Size(254, 17);
			this.chbHeurekaEnabled.TabIndex = 6;
			this.chbHeurekaEnabled.Text = "Povolit odesílání dotazníku Ověřeno zákazníky";
			this.chbHeurekaEnabled.UseVisualStyleBackColor = true;
			this.chbHeurekaEnabled.CheckedChanged += new System.EventHandler(this.chbHeurekaEnabled_CheckedChanged_1);
			// 
			// tpConversion
			// 
			this.tpConversion.Controls.Add(this.pnlConversionsSetting);
			this.tpConversion.Location = new System.Drawing.Point(4, 22);
			this.tpConversion.Name = "tpConversion";
			this.tpConversion.Padding = new System.Windows.Forms.Padding(3);
			this.tpConversion.Size = new System.Drawing.Size(882, 397);
			this.tpConversion.TabIndex = 1;
			this.tpConversion.Text = "Měření konverze";
			this.tpConversion.UseVisualStyleBackColor = true;
			// 
			// pnlConversionsSetting
			// 
			this.pnlConversionsSetting.Controls.Add(this.txConversionKey);
			this.pnlConversionsSetting.Controls.Add(this.lblGetFromHeureka2);
			this.pnlConversionsSetting.Controls.Add(this.chbConversionEnabled);
			this.pnlConversionsSetting.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlConversionsSetting.Location = new System.Drawing.Point(3, 3);
			this.pnlConversionsSetting.Name = "pnlConversionsSetting";
			this.pnlConversionsSetting.Size = new System.Drawing.Size(876, 391);
			this.pnlConversionsSetting.TabIndex = 39;
			// 
			// txConversionKey
			// 
			this.txConversionKey.AcceptsReturn = true;
			this.txConversionKey.AcceptsTab = true;
			this.txConversionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txConversionKey.EmptyText = "";
			this.txConversionKey.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txConversionKey.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.txConversionKey.LabelSpacing = 3;
			this.txConversionKey.LabelText = "Veřejný klíč:";
			this.txConversionKey.Location = new System.Drawing.Point(38, 75);
			this.txConversionKey.Name = "txConversionKey";
			this.txConversionKey.Size = new System.Drawing.Size(668, 20);
			this.txConversionKey.TabIndex = 19;
			this.txConversionKey.TextChanged += new System.EventHandler(this.txConversionKey_TextChanged);
			// 
			// lblGetFromHeureka2
			// 
			this.lblGetFromHeureka2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblGetFromHeureka2.AutoSize = true;
			this.lblGetFromHeureka2.Location = new System.Drawing.Point(723, 78);
			this.lblGetFromHeureka2.Name = "lblGetFromHeureka2";
			this.lblGetFromHeureka2.Size = new System.Drawing.Size(100, 13);
			this.lblGetFromHeureka2.TabIndex = 36;
			this.lblGetFromHeureka2.Text = "(získáte u Heureky)";
			// 
			// chbConversionEnabled
			// 
			this.chbConversionEnabled.AutoSize = true;
			this.chbConversionEnabled.Checked = true;
			this.chbConversionEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbConversionEnabled.Location = new System.Drawing.Point(21, 23);
			this.chbConversionEnabled.Name = "chbConversionEnabled";
			this.chbConversionEnabled.Size = new System.Drawing.Size(140, 17);
			this.chbConversionEnabled.TabIndex = 7;
			this.chbConversionEnabled.Text = "Povolit měření konverzí";
			this.chbConversionEnabled.UseVisualStyleBackColor = true;
			this.chbConversionEnabled.CheckedChanged += new System.EventHandler(this.chbConversionEnabled_CheckedChanged);
			// 
			// tpHeurekaCart
			// 
			this.tpHeurekaCart.Controls.Add(this.pHeurekaCartSetting);
			this.tpHeurekaCart.Controls.Add(this.panelHeurekaCart1);
			this.tpHeurekaCart.Location = new System.Drawing.Point(4, 22);
			this.tpHeurekaCart.Name = "tpHeurekaCart";
			this.tpHeurekaCart.Padding = new System.Windows.Forms.Padding(3);
			this.tpHeurekaCart.Size = new System.Drawing.Size(882, 397);
			this.tpHeurekaCart.TabIndex = 3;
			this.tpHeurekaCart.Text = "Heureka košík";
			this.tpHeurekaCart.UseVisualStyleBackColor = true;
			// 
			// pHeurekaCartSetting
			// 
			this.pHeurekaCartSetting.Controls.Add(this.comboPaymentForPayU);
			this.pHeurekaCartSetting.Controls.Add(this.txHeurekaCartKey);
			this.pHeurekaCartSetting.Controls.Add(this.lblPaymentForPayU);
			this.pHeurekaCartSetting.Controls.Add(this.lblMappingError);
			this.pHeurekaCartSetting.Controls.Add(this.lblGetFromHeureka3);
			this.pHeurekaCartSetting.Controls.Add(this.lblMapping);
			this.pHeurekaCartSetting.Controls.Add(this.tpCartBinding);
			this.pHeurekaCartSetting.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pHeurekaCartSetting.Location = new System.Drawing.Point(3, 67);
			this.pHeurekaCartSetting.Name = "pHeurekaCartSetting";
			this.pHeurekaCartSetting.Size = new System.Drawing.Size(876, 327);
			this.pHeurekaCartSetting.TabIndex = 5;
			this.pHeurekaCartSetting.Resize += new System.EventHandler(this.pHeurekaCartSetting_Resize);
			// 
			// comboPaymentForPayU
			// 
			this.comboPaymentForPayU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboPaymentForPayU.DisplayMember = "Name";
			this.comboPaymentForPayU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboPaymentForPayU.FormattingEnabled = true;
			this.comboPaymentForPayU.Location = new System.Drawing.Point(591, 28);
			this.comboPaymentForPayU.Name = "comboPaymentForPayU";
			this.comboPaymentForPayU.Size = new System.Drawing.Size(254, 21);
			this.comboPaymentForPayU.TabIndex = 13;
			this.comboPaymentForPayU.SelectedIndexChanged += new System.EventHandler(this.comboPaymentForPayU_SelectedIndexChanged);
			// 
			// txHeurekaCartKey
			// 
			this.txHeurekaCartKey.AcceptsReturn = true;
			this.txHeurekaCartKey.AcceptsTab = true;
			this.txHeurekaCartKey.EmptyText = "";
			this.txHeurekaCartKey.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txHeurekaCartKey.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.txHeurekaCartKey.LabelSpacing = 3;
			this.txHeurekaCartKey.LabelText = "Identifikátor eshopu";
			this.txHeurekaCartKey.Location = new System.Drawing.Point(35, 28);
			this.txHeurekaCartKey.Name = "txHeurekaCartKey";
			this.txHeurekaCartKey.Size = new System.Drawing.Size(301, 20);
			this.txHeurekaCartKey.TabIndex = 2;
			this.txHeurekaCartKey.TextChanged += new System.EventHandler(this.txHeurekaCartKey_TextChanged);
			// 
			// lblPaymentForPayU
			// 
			this.lblPaymentForPayU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPaymentForPayU.AutoSize = true;
			this.lblPaymentForPayU.Location = new System.Drawing.Point(588, 11);
			this.lblPaymentForPayU.Name = "lblPaymentForPayU";
			this.lblPaymentForPayU.Size = new System.Drawing.Size(164, 13);
			this.lblPaymentForPayU.TabIndex = 14;
			this.lblPaymentForPayU.Text = "Platbu přes PayU zapisovat jako:";
			// 
			// lblMappingError
			// 
			this.lblMappingError.AutoSize = true;
			this.lblMappingError.ForeColor = System.Drawing.Color.Red;
			this.lblMappingError.Location = new System.Drawing.Point(33, 90);
			this.lblMappingError.Name = "lblMappingError";
			this.lblMappingError.Size = new System.Drawing.Size(249, 13);
			this.lblMappingError.TabIndex = 11;
			this.lblMappingError.Text = "Alespoň jedna doprava a platba musí být povoleny.";
			this.lblMappingError.Visible = false;
			// 
			// lblGetFromHeureka3
			// 
			this.lblGetFromHeureka3.AutoSize = true;
			this.lblGetFromHeureka3.Location = new System.Drawing.Point(200, 11);
			this.lblGetFromHeureka3.Name = "lblGetFromHeureka3";
			this.lblGetFromHeureka3.Size = new System.Drawing.Size(100, 13);
			this.lblGetFromHeureka3.TabIndex = 9;
			this.lblGetFromHeureka3.Text = "(získáte u Heureky)";
			// 
			// lblMapping
			// 
			this.lblMapping.AutoSize = true;
			this.lblMapping.Location = new System.Drawing.Point(33, 75);
			this.lblMapping.Name = "lblMapping";
			this.lblMapping.Size = new System.Drawing.Size(391, 13);
			this.lblMapping.TabIndex = 7;
			this.lblMapping.Text = "Zvolte používané dopravy a platby a namapujte je na jim odpovídající u Heuréky";
			// 
			// tpCartBinding
			// 
			this.tpCartBinding.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tpCartBinding.Controls.Add(this.tpDeliveryBinding);
			this.tpCartBinding.Controls.Add(this.tpPayments);
			this.tpCartBinding.Controls.Add(this.pnlHeurekaStateBinding);
			this.tpCartBinding.Location = new System.Drawing.Point(22, 108);
			this.tpCartBinding.Name = "tpCartBinding";
			this.tpCartBinding.SelectedIndex = 0;
			this.tpCartBinding.Size = new System.Drawing.Size(830, 216);
			this.tpCartBinding.TabIndex = 4;
			// 
			// tpDeliveryBinding
			// 
			this.tpDeliveryBinding.Controls.Add(this.dgwDeliveries);
			this.tpDeliveryBinding.Location = new System.Drawing.Point(4, 22);
			this.tpDeliveryBinding.Name = "tpDeliveryBinding";
			this.tpDeliveryBinding.Padding = new System.Windows.Forms.Padding(3);
			this.tpDeliveryBinding.Size = new System.Drawing.Size(822, 190);
			this.tpDeliveryBinding.TabIndex = 0;
			this.tpDeliveryBinding.Text = "Dopravy";
			this.tpDeliveryBinding.UseVisualStyleBackColor = true;
			// 
			// dgwDeliveries
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwDeliveries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgwDeliveries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgwDeliveries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colEnabled,
			this.colDeliveries,
			this.colDeliveryType,
			this.colHeurekaDepot,
			this.colHeurekaDepotType});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgwDeliveries.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgwDeliveries.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgwDeliveries.Location = new System.Drawing.Point(3, 3);
			this.dgwDeliveries.Name = "dgwDeliveries";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwDeliveries.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgwDeliveries.Size = new System.Drawing.Size(816, 184);
			this.dgwDeliveries.TabIndex = 0;
			this.dgwDeliveries.VirtualMode = true;
			this.dgwDeliveries.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgwDeliveries_CellBeginEdit);
			this.dgwDeliveries.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwDeliveries_CellEndEdit);
			this.dgwDeliveries.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgwDeliveries_CellFormatting);
			this.dgwDeliveries.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgwDeliveries_CellPainting);
			this.dgwDeliveries.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwDeliveries_CellValueChanged);
			this.dgwDeliveries.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgwDeliveries_CellValuePushed);
			this.dgwDeliveries.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgwDeliveries_CurrentCellDirtyStateChanged);
			this.dgwDeliveries.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgwDeliveries_DataError);
			this.dgwDeliveries.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgwDeliveries_KeyDown);
			// 
			// colEnabled
			// 
			this.colEnabled.HeaderText = "";
			this.colEnabled.Name = "colEnabled";
			this.colEnabled.Width = 20;
			// 
			// colDeliveries
			// 
			this.colDeliveries.HeaderText = "Doprava v inShopu";
			this.colDeliveries.Name = "colDeliveries";
			this.colDeliveries.ReadOnly = true;
			this.colDeliveries.Width = 200;
			// 
			// colDeliveryType
			// 
			this.colDeliveryType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colDeliveryType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colDeliveryType.HeaderText = "Typ  dopravy na Heurece";
			this.colDeliveryType.Name = "colDeliveryType";
			this.colDeliveryType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colDeliveryType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// colHeurekaDepot
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.colHeurekaDepot.DefaultCellStyle = dataGridViewCellStyle4;
			this.colHeurekaDepot.HeaderText = "ID pobočky";
			this.colHeurekaDepot.Name = "colHeurekaDepot";
			this.colHeurekaDepot.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colHeurekaDepot.ShowProperty = "FormatedName";
			this.colHeurekaDepot.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.colHeurekaDepot.SuggestMinLen = 0;
			this.colHeurekaDepot.TextInputEnabled = true;
			// 
			// colHeurekaDepotType
			// 
			this.colHeurekaDepotType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colHeurekaDepotType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colHeurekaDepotType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colHeurekaDepotType.HeaderText = "Typ pobočky";
			this.colHeurekaDepotType.Name = "colHeurekaDepotType";
			this.colHeurekaDepotType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colHeurekaDepotType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// tpPayments
			// 
			this.tpPayments.Controls.Add(this.dgwPayments);
			this.tpPayments.Location = new System.Drawing.Point(4, 22);
			this.tpPayments.Name = "tpPayments";
			this.tpPayments.Padding = new System.Windows.Forms.Padding(3);
			this.tpPayments.Size = new System.Drawing.Size(822, 190);
			this.tpPayments.TabIndex = 3;
			this.tpPayments.Text = "Platby";
			this.tpPayments.UseVisualStyleBackColor = true;
			// 
			// dgwPayments
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwPayments.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
			this.dgwPayments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgwPayments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colPayEnabled,
			this.colPayment,
			this.colPaymentType});
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgwPayments.DefaultCellStyle = dataGridViewCellStyle6;
			this.dgwPayments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgwPayments.Location = new System.Drawing.Point(3, 3);
			this.dgwPayments.Name = "dgwPayments";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwPayments.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
			this.dgwPayments.Size = new System.Drawing.Size(816, 184);
			this.dgwPayments.TabIndex = 0;
			this.dgwPayments.VirtualMode = true;
			this.dgwPayments.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwPayments_CellEndEdit);
			this.dgwPayments.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwPayments_CellValueChanged);
			this.dgwPayments.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgwPayments_CellValuePushed);
			this.dgwPayments.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgwDeliveries_CurrentCellDirtyStateChanged);
			this.dgwPayments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgwDeliveries_KeyDown);
			// 
			// colPayEnabled
			// 
			this.colPayEnabled.HeaderText = "";
			this.colPayEnabled.Name = "colPayEnabled";
			this.colPayEnabled.Width = 20;
			// 
			// colPayment
			// 
			this.colPayment.HeaderText = "Platba v inShopu";
			this.colPayment.Name = "colPayment";
			this.colPayment.ReadOnly = true;
			this.colPayment.Width = 250;
			// 
			// colPaymentType
			// 
			this.colPaymentType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colPaymentType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colPaymentType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colPaymentType.HeaderText = "Typ platby na Heureka";
			this.colPaymentType.Name = "colPaymentType";
			// 
			// pnlHeurekaStateBinding
			// 
			this.pnlHeurekaStateBinding.Controls.Add(this.dgwOrderStates);
			this.pnlHeurekaStateBinding.Location = new System.Drawing.Point(4, 22);
			this.pnlHeurekaStateBinding.Name = "pnlHeurekaStateBinding";
			this.pnlHeurekaStateBinding.Padding = new System.Windows.Forms.Padding(3);
			this.pnlHeurekaStateBinding.Size = new System.Drawing.Size(822, 190);
			this.pnlHeurekaStateBinding.TabIndex = 2;
			this.pnlHeurekaStateBinding.Text = "Stavy objednávek";
			this.pnlHeurekaStateBinding.UseVisualStyleBackColor = true;
			// 
			// dgwOrderStates
			// 
			this.dgwOrderStates.AllowUserToAddRows = false;
			this.dgwOrderStates.AllowUserToDeleteRows = false;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwOrderStates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
			this.dgwOrderStates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgwOrderStates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colOrderStateEnabled,
			this.colHeureka,
			this.colInshopState,
			this.colOrderState_Delivery});
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgwOrderStates.DefaultCellStyle = dataGridViewCellStyle9;
			this.dgwOrderStates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgwOrderStates.Location = new System.Drawing.Point(3, 3);
			this.dgwOrderStates.Name = "dgwOrderStates";
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgwOrderStates.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
			this.dgwOrderStates.Size = new System.Drawing.Size(816, 184);
			this.dgwOrderStates.TabIndex = 0;
			this.dgwOrderStates.VirtualMode = true;
			this.dgwOrderStates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgwOrderStates_CellEndEdit);
			this.dgwOrderStates.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgwOrderStates_CellFormatting);
			this.dgwOrderStates.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgwOrderStates_CellValueNeeded);
			this.dgwOrderStates.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dgwOrderStates_CellValuePushed);
			this.dgwOrderStates.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgwDeliveries_CurrentCellDirtyStateChanged);
			this.dgwOrderStates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgwDeliveries_KeyDown);
			// 
			// colOrderStateEnabled
			// 
			this.colOrderStateEnabled.HeaderText = "";
			this.colOrderStateEnabled.Name = "colOrderStateEnabled";
			this.colOrderStateEnabled.Width = 20;
			// 
			// colHeureka
			// 
			this.colHeureka.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colHeureka.HeaderText = "Stav na Heurece.cz";
			this.colHeureka.Name = "colHeureka";
			this.colHeureka.ReadOnly = true;
			this.colHeureka.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colHeureka.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// colInshopState
			// 
			this.colInshopState.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colInshopState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colInshopState.HeaderText = "Stav v inshopu";
			this.colInshopState.Name = "colInshopState";
			this.colInshopState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colInshopState.Width = 200;
			// 
			// colOrderState_Delivery
			// 
			this.colOrderState_Delivery.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colOrderState_Delivery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colOrderState_Delivery.HeaderText = "Druh dopravy";
			this.colOrderState_Delivery.Name = "colOrderState_Delivery";
			this.colOrderState_Delivery.Width = 250;
			// 
			// panelHeurekaCart1
			// 
			this.panelHeurekaCart1.Controls.Add(this.chbHeurekaCartEnabled);
			this.panelHeurekaCart1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeurekaCart1.Location = new System.Drawing.Point(3, 3);
			this.panelHeurekaCart1.Name = "panelHeurekaCart1";
			this.panelHeurekaCart1.Size = new System.Drawing.Size(876, 64);
			this.panelHeurekaCart1.TabIndex = 4;
			// 
			// chbHeurekaCartEnabled
			// 
			this.chbHeurekaCartEnabled.AutoSize = true;
			this.chbHeurekaCartEnabled.Location = new System.Drawing.Point(22, 41);
			this.chbHeurekaCartEnabled.Name = "chbHeurekaCartEnabled";
			this.chbHeurekaCartEnabled.Size = new System.Drawing.Size(133, 17);
			this.chbHeurekaCartEnabled.TabIndex = 2;
			this.chbHeurekaCartEnabled.Text = "Povolit Heureka Košík";
			this.chbHeurekaCartEnabled.UseVisualStyleBackColor = true;
			this.chbHeurekaCartEnabled.CheckedChanged += new System.EventHandler(this.chbHeurekaCartEnabled_CheckedChanged);
			// 
			// pGeneralSetting
			// 
			this.pGeneralSetting.BackColor = System.Drawing.SystemColors.Window;
			this.pGeneralSetting.Controls.Add(this.lblMainHeurekaServer);
			this.pGeneralSetting.Controls.Add(this.cbHeurekaServer);
			this.pGeneralSetting.Dock = System.Windows.Forms.DockStyle.Top;
			this.pGeneralSetting.Location = new System.Drawing.Point(0, 0);
			this.pGeneralSetting.Name = "pGeneralSetting";
			this.pGeneralSetting.Size = new System.Drawing.Size(890, 45);
			this.pGeneralSetting.TabIndex = 19;
			// 
			// lblMainHeurekaServer
			// 
			this.lblMainHeurekaServer.AutoSize = true;
			this.lblMainHeurekaServer.Location = new System.Drawing.Point(22, 10);
			this.lblMainHeurekaServer.Name = "lblMainHeurekaServer";
			this.lblMainHeurekaServer.Size = new System.Drawing.Size(146, 13);
			this.lblMainHeurekaServer.TabIndex = 24;
			this.lblMainHeurekaServer.Text = "Požadavky posílat na službu:";
			// 
			// cbHeurekaServer
			// 
			this.cbHeurekaServer.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbHeurekaServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHeurekaServer.FormattingEnabled = true;
			this.cbHeurekaServer.Location = new System.Drawing.Point(174, 8);
			this.cbHeurekaServer.Name = "cbHeurekaServer";
			this.cbHeurekaServer.Size = new System.Drawing.Size(335, 21);
			this.cbHeurekaServer.TabIndex = 23;
			this.cbHeurekaServer.SelectedIndexChanged += new System.EventHandler(this.cbHeurekaServer_SelectedIndexChanged);
			// 
			// pHeurekaLanguage
			// 
			this.pHeurekaLanguage.Controls.Add(this.pHeurekaProfile);
			this.pHeurekaLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pHeurekaLanguage.Location = new System.Drawing.Point(0, 20);
			this.pHeurekaLanguage.Name = "pHeurekaLanguage";
			this.pHeurekaLanguage.Size = new System.Drawing.Size(890, 468);
			this.pHeurekaLanguage.TabIndex = 7;
			// 
			// pHeurekaLangGeneral
			// 
			this.pHeurekaLangGeneral.BackColor = System.Drawing.SystemColors.Control;
			this.pHeurekaLangGeneral.Controls.Add(this.lblLine);
			this.pHeurekaLangGeneral.Controls.Add(this.rbUseLangProfile);
			this.pHeurekaLangGeneral.Controls.Add(this.rbUseDefaultProfile);
			this.pHeurekaLangGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.pHeurekaLangGeneral.Location = new System.Drawing.Point(0, 44);
			this.pHeurekaLangGeneral.Margin = new System.Windows.Forms.Padding(0);
			this.pHeurekaLangGeneral.Name = "pHeurekaLangGeneral";
			this.pHeurekaLangGeneral.Size = new System.Drawing.Size(890, 59);
			this.pHeurekaLangGeneral.TabIndex = 0;
			// 
			// lblLine
			// 
			this.lblLine.BackColor = System.Drawing.Color.Silver;
			this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblLine.Location = new System.Drawing.Point(0, 57);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new System.Drawing.Size(890, 2);
			this.lblLine.TabIndex = 3;
			this.lblLine.Text = " ";
			// 
			// rbUseLangProfile
			// 
			this.rbUseLangProfile.AutoSize = true;
			this.rbUseLangProfile.Location = new System.Drawing.Point(52, 35);
			this.rbUseLangProfile.Name = "rbUseLangProfile";
			this.rbUseLangProfile.Size = new System.Drawing.Size(129, 17);
			this.rbUseLangProfile.TabIndex = 2;
			this.rbUseLangProfile.TabStop = true;
			this.rbUseLangProfile.Text = "Použít jiné nastavení:";
			this.rbUseLangProfile.UseVisualStyleBackColor = true;
			this.rbUseLangProfile.CheckedChanged += new System.EventHandler(this.chbCustomProfile_CheckedChanged);
			// 
			// rbUseDefaultProfile
			// 
			this.rbUseDefaultProfile.AutoSize = true;
			this.rbUseDefaultProfile.Location = new System.Drawing.Point(52, 12);
			this.rbUseDefaultProfile.Name = "rbUseDefaultProfile";
			this.rbUseDefaultProfile.Size = new System.Drawing.Size(195, 17);
			this.rbUseDefaultProfile.TabIndex = 0;
			this.rbUseDefaultProfile.Text = "Používat nastavení hlavního profilu";
			this.rbUseDefaultProfile.UseVisualStyleBackColor = true;
			this.rbUseDefaultProfile.CheckedChanged += new System.EventHandler(this.chbCustomProfile_CheckedChanged);
			// 
			// mainProfileTab
			// 
			this.mainProfileTab.Controls.Add(this.tpMainProfile);
			this.mainProfileTab.Controls.Add(this.tpLanguageProfiles);
			this.mainProfileTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainProfileTab.Location = new System.Drawing.Point(0, 115);
			this.mainProfileTab.Name = "mainProfileTab";
			this.mainProfileTab.SelectedIndex = 0;
			this.mainProfileTab.Size = new System.Drawing.Size(1128, 514);
			this.mainProfileTab.TabIndex = 17;
			this.mainProfileTab.SelectedIndexChanged += new System.EventHandler(this.mainProfileTab_SelectedIndexChanged);
			// 
			// tpMainProfile
			// 
			this.tpMainProfile.Controls.Add(this.pHeurekaLanguage);
			this.tpMainProfile.Controls.Add(this.panel3);
			this.tpMainProfile.Controls.Add(this.infoPanelMainProfile);
			this.tpMainProfile.Location = new System.Drawing.Point(4, 22);
			this.tpMainProfile.Margin = new System.Windows.Forms.Padding(0);
			this.tpMainProfile.Name = "tpMainProfile";
			this.tpMainProfile.Size = new System.Drawing.Size(1120, 488);
			this.tpMainProfile.TabIndex = 0;
			this.tpMainProfile.Text = "Hlavní profil";
			this.tpMainProfile.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(890, 20);
			this.panel3.TabIndex = 25;
			// 
			// infoPanelMainProfile
			// 
			this.infoPanelMainProfile.AutoHide = false;
			this.infoPanelMainProfile.BackgroundImageEnabled = false;
			this.infoPanelMainProfile.DefaultParagraphBottomMargin = 10F;
			this.infoPanelMainProfile.Dock = System.Windows.Forms.DockStyle.Right;
			this.infoPanelMainProfile.HelpTopic = null;
			this.infoPanelMainProfile.LanguageManager = null;
			this.infoPanelMainProfile.Location = new System.Drawing.Point(890, 0);
			this.infoPanelMainProfile.Name = "infoPanelMainProfile";
			this.infoPanelMainProfile.Owner = null;
			this.infoPanelMainProfile.ResourceManager = null;
			this.infoPanelMainProfile.ShowButtonContainer = this.panel3;
			this.infoPanelMainProfile.Size = new System.Drawing.Size(230, 488);
			this.infoPanelMainProfile.TabIndex = 0;
			// 
			// tpLanguageProfiles
			// 
			this.tpLanguageProfiles.Controls.Add(this.pnLangProfile);
			this.tpLanguageProfiles.Controls.Add(this.pHeurekaLangGeneral);
			this.tpLanguageProfiles.Controls.Add(this.pnSelectLangProfile);
			this.tpLanguageProfiles.Controls.Add(this.infoPanelLanguages);
			this.tpLanguageProfiles.Location = new System.Drawing.Point(4, 22);
			this.tpLanguageProfiles.Margin = new System.Windows.Forms.Padding(0);
			this.tpLanguageProfiles.Name = "tpLanguageProfiles";
			this.tpLanguageProfiles.Size = new System.Drawing.Size(1120, 488);
			this.tpLanguageProfiles.TabIndex = 1;
			this.tpLanguageProfiles.Text = "Nastavení pro jazyky";
			this.tpLanguageProfiles.UseVisualStyleBackColor = true;
			// 
			// pnLangProfile
			// 
			this.pnLangProfile.BackColor = System.Drawing.SystemColors.Control;
			this.pnLangProfile.Controls.Add(this.lblSettingsByMainProfile);
			this.pnLangProfile.Controls.Add(this.panel2);
			this.pnLangProfile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnLangProfile.Location = new System.Drawing.Point(0, 103);
			this.pnLangProfile.Name = "pnLangProfile";
			this.pnLangProfile.Size = new System.Drawing.Size(890, 385);
			this.pnLangProfile.TabIndex = 5;
			// 
			// lblSettingsByMainProfile
			// 
			this.lblSettingsByMainProfile.AutoSize = true;
			this.lblSettingsByMainProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblSettingsByMainProfile.Location = new System.Drawing.Point(64, 38);
			this.lblSettingsByMainProfile.Name = "lblSettingsByMainProfile";
			this.lblSettingsByMainProfile.Size = new System.Drawing.Size(251, 13);
			this.lblSettingsByMainProfile.TabIndex = 1;
			this.lblSettingsByMainProfile.Text = "Všechna nastavení jsou shodná s hlavním profilem.";
			this.lblSettingsByMainProfile.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(28, 385);
			this.panel2.TabIndex = 0;
			this.panel2.Visible = false;
			// 
			// infoPanelLanguages
			// 
			this.infoPanelLanguages.AutoHide = false;
			this.infoPanelLanguages.BackgroundImageEnabled = false;
			this.infoPanelLanguages.DefaultParagraphBottomMargin = 10F;
			this.infoPanelLanguages.Dock = System.Windows.Forms.DockStyle.Right;
			this.infoPanelLanguages.HelpTopic = null;
			this.infoPanelLanguages.LanguageManager = null;
			this.infoPanelLanguages.Location = new System.Drawing.Point(890, 0);
			this.infoPanelLanguages.Name = "infoPanelLanguages";
			this.infoPanelLanguages.Owner = null;
			this.infoPanelLanguages.ResourceManager = null;
			this.infoPanelLanguages.ShowButtonContainer = this.pnSelectLangProfile;
			this.infoPanelLanguages.Size = new System.Drawing.Size(230, 488);
			this.infoPanelLanguages.TabIndex = 2;
			// 
			// pnTopSeparator
			// 
			this.pnTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnTopSeparator.Location = new System.Drawing.Point(0, 92);
			this.pnTopSeparator.Name = "pnTopSeparator";
			this.pnTopSeparator.Size = new System.Drawing.Size(1128, 23);
			this.pnTopSeparator.TabIndex = 18;
			this.pnTopSeparator.Paint += new System.Windows.Forms.PaintEventHandler(this.pnTopSeparator_Paint);
			// 
			// dataGridViewSuggestColumn1
			// 
			this.dataGridViewSuggestColumn1.HeaderText = "ID pobočky";
			this.dataGridViewSuggestColumn1.Name = "dataGridViewSuggestColumn1";
			this.dataGridViewSuggestColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewSuggestColumn1.ShowProperty = "FormatedName";
			this.dataGridViewSuggestColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewSuggestColumn1.SuggestMinLen = 0;
			this.dataGridViewSuggestColumn1.TextInputEnabled = false;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Doprava v inShopu";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 200;
			// 
			// dataGridViewSuggestColumn2
			// 
			this.dataGridViewSuggestColumn2.HeaderText = "ID pobočky";
			this.dataGridViewSuggestColumn2.Name = "dataGridViewSuggestColumn2";
			this.dataGridViewSuggestColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewSuggestColumn2.ShowProperty = "FormatedName";
			this.dataGridViewSuggestColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewSuggestColumn2.SuggestMinLen = 0;
			this.dataGridViewSuggestColumn2.TextInputEnabled = false;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "ID pobočky";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Width = 250;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.HeaderText = "Platba v inShopu";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn4.HeaderText = "Stav na Heurece.cz";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// tpMain
			// 
			this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tpMain.BackgroundImageEnabled = false;
			this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
			this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
			this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.tpMain.DoubleBufferedEnabled = true;
			this.tpMain.DrawBottomLine = true;
			this.tpMain.DrawGradient = false;
			this.tpMain.DrawLeftLine = false;
			this.tpMain.DrawRightLine = false;
			this.tpMain.DrawTopLine = false;
			this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.tpMain.ForeColor = System.Drawing.Color.White;
			this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
			this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
			this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
			this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
			this.tpMain.GradientAngle = 90F;
			this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
			this.tpMain.Image = null;
			this.tpMain.ImageXPos = 4;
			this.tpMain.ImageYPos = 3;
			this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
			this.tpMain.Location = new System.Drawing.Point(0, 0);
			this.tpMain.Name = "tpMain";
			this.tpMain.Size = new System.Drawing.Size(1128, 25);
			this.tpMain.TabIndex = 1;
			this.tpMain.Text = "avThickPanel1";
			this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
			this.tpMain.ThemesEnabled = true;
			this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
			// 
			// ModuleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.mainProfileTab);
			this.Controls.Add(this.pnTopSeparator);
			this.Controls.Add(this.pnlDescription);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.tpMain);
			this.Name = "ModuleControl";
			this.Size = new System.Drawing.Size(1128, 629);
			this.VisibleChanged += new System.EventHandler(this.ModuleControl_VisibleChanged);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.pnlDescription.ResumeLayout(false);
			this.pnlDescription.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
			this.pnSelectLangProfile.ResumeLayout(false);
			this.pnSelectLangProfile.PerformLayout();
			this.pHeurekaProfile.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.tcHeureka.ResumeLayout(false);
			this.tbCerificat.ResumeLayout(false);
			this.pnlHeureka.ResumeLayout(false);
			this.pnlHeureka.PerformLayout();
			this.pnlHeurekaSettings.ResumeLayout(false);
			this.pnlHeurekaSettings.PerformLayout();
			this.tpConversion.ResumeLayout(false);
			this.pnlConversionsSetting.ResumeLayout(false);
			this.pnlConversionsSetting.PerformLayout();
			this.tpHeurekaCart.ResumeLayout(false);
			this.pHeurekaCartSetting.ResumeLayout(false);
			this.pHeurekaCartSetting.PerformLayout();
			this.tpCartBinding.ResumeLayout(false);
			this.tpDeliveryBinding.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgwDeliveries)).EndInit();
			this.tpPayments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgwPayments)).EndInit();
			this.pnlHeurekaStateBinding.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgwOrderStates)).EndInit();
			this.panelHeurekaCart1.ResumeLayout(false);
			this.panelHeurekaCart1.PerformLayout();
			this.pGeneralSetting.ResumeLayout(false);
			this.pGeneralSetting.PerformLayout();
			this.pHeurekaLanguage.ResumeLayout(false);
			this.pHeurekaLangGeneral.ResumeLayout(false);
			this.pHeurekaLangGeneral.PerformLayout();
			this.mainProfileTab.ResumeLayout(false);
			this.tpMainProfile.ResumeLayout(false);
			this.tpLanguageProfiles.ResumeLayout(false);
			this.pnLangProfile.ResumeLayout(false);
			this.pnLangProfile.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
