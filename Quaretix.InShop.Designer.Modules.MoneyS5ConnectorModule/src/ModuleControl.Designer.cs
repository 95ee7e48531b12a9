using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public partial class ModuleControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer layout; all handlers wired here must exist in the other partial part.
        /// </summary>
        private void InitializeComponent()
        {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.tcMoneySettings = new System.Windows.Forms.TabControl();
            this.tpPreferenceSettings = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbOrderDateTimeIgnoreTo = new System.Windows.Forms.Label();
            this.dtpOrderDateTimeIgnoreTo = new System.Windows.Forms.DateTimePicker();
            this.grbObjednavky = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbPriceWithVat = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chbAttachmentDBProduct = new System.Windows.Forms.CheckBox();
            this.lbFileDirectoryDB = new System.Windows.Forms.Label();
            this.lbFileDirectory2 = new System.Windows.Forms.Label();
            this.lbFileDirectory = new System.Windows.Forms.Label();
            this.ulFiles = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.chbPrioritizeImageFromDB = new System.Windows.Forms.CheckBox();
            this.chbImageDBProduct = new System.Windows.Forms.CheckBox();
            this.btnDBProductFolder = new System.Windows.Forms.Button();
            this.txtDBProductFolder = new System.Windows.Forms.TextBox();
            this.chbImageProduct = new System.Windows.Forms.CheckBox();
            this.btnImageProductFolder = new System.Windows.Forms.Button();
            this.txtImageProductFolder = new System.Windows.Forms.TextBox();
            this.chbImageCategory = new System.Windows.Forms.CheckBox();
            this.btnImageCategoryFolder = new System.Windows.Forms.Button();
            this.txtImageCategoryFolder = new System.Windows.Forms.TextBox();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.grbZbozi = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.pnlCommunication = new System.Windows.Forms.Panel();
            this.cmbEshopName = new System.Windows.Forms.ComboBox();
            this.lbEShop = new System.Windows.Forms.Label();
            this.lbZpristupneni = new System.Windows.Forms.Label();
            this.btnTestJetsoftMoney = new System.Windows.Forms.Button();
            this.tbDatabase = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.tbInstanceName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbServerName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulStore = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.ulLogin = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbWA = new System.Windows.Forms.RadioButton();
            this.rbSQL = new System.Windows.Forms.RadioButton();
            this.tbUID = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.tbPassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulServer = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.btnFindJetsoftMoney = new System.Windows.Forms.Button();
            this.grCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grbZakaznici = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grbPokrocileVolby = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbLogService = new System.Windows.Forms.CheckBox();
            this.tpMappingVatRates = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvVatRates = new System.Windows.Forms.DataGridView();
            this.columnVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMapVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel9 = new System.Windows.Forms.Panel();
            this.lblVatRateMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpMappingPriceLists = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgvPriceLists = new System.Windows.Forms.DataGridView();
            this.columnPriceListName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPriceListMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblPricelistMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpLanguages = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.dgvLanguages = new System.Windows.Forms.DataGridView();
            this.columnInshopLanguageMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5LanguageMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel12 = new System.Windows.Forms.Panel();
            this.lblLanguagesMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpMappingCurrencies = new System.Windows.Forms.TabPage();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.dgvCurrencies = new System.Windows.Forms.DataGridView();
            this.columnCurrencyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCurrencyMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lblCurrencyMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpMappingCountries = new System.Windows.Forms.TabPage();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.dgvCountries = new System.Windows.Forms.DataGridView();
            this.columnCountryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCountryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblCountryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpMappingDeliveries = new System.Windows.Forms.TabPage();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.dgvDeliveryMethods = new System.Windows.Forms.DataGridView();
            this.columnInshopDeliveryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5DeliveryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lblDeliveryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpMapPayments = new System.Windows.Forms.TabPage();
            this.splitContainer7 = new System.Windows.Forms.SplitContainer();
            this.dgvPaymentMethods = new System.Windows.Forms.DataGridView();
            this.columnInshopPaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMoneyS5PaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel11 = new System.Windows.Forms.Panel();
            this.lblPaymentMappingInfo = new System.Windows.Forms.RichTextBox();
            this.tpImportSettings = new System.Windows.Forms.TabPage();
            this.tbcImportSettings = new System.Windows.Forms.TabControl();
            this.tbpImportSettingsCatalogue = new System.Windows.Forms.TabPage();
            this.btnCatalogueSchemaReset = new System.Windows.Forms.Button();
            this.stwCatalogue = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tbpImportSettingsCustomer = new System.Windows.Forms.TabPage();
            this.btnCustomerSchemaReset = new System.Windows.Forms.Button();
            this.stwCustomer = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tbpImportSettingsOrders = new System.Windows.Forms.TabPage();
            this.btnOrderSchemaReset = new System.Windows.Forms.Button();
            this.stwOrders = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.stwStoreStates_name = new System.Windows.Forms.TabPage();
            this.stwStoreStates = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tpExportSettings = new System.Windows.Forms.TabPage();
            this.tbcExportSettings = new System.Windows.Forms.TabControl();
            this.tbpExportSettingsOrders = new System.Windows.Forms.TabPage();
            this.btnOrderExportSchemaReset = new System.Windows.Forms.Button();
            this.stwOrdersExport = new Quaretix.InShop.Designer.GUI.Components.DropDownTreeView();
            this.tpHistory = new System.Windows.Forms.TabPage();
            this.logProtocolExplorer2 = new Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer();
            this.ofdMoneyFile = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbConvert = new System.Windows.Forms.ToolStripButton();
            this.tsbSetupWizard = new System.Windows.Forms.ToolStripButton();
            this.tpHeadLine = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.fbdStylesheetLocation = new System.Windows.Forms.FolderBrowserDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.warningControl = new Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning();
            this.tcMoneySettings.SuspendLayout();
            this.tpPreferenceSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlCommunication.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpMappingVatRates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).BeginInit();
            this.panel9.SuspendLayout();
            this.tpMappingPriceLists.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).BeginInit();
            this.panel6.SuspendLayout();
            this.tpLanguages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLanguages)).BeginInit();
            this.panel12.SuspendLayout();
            this.tpMappingCurrencies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).BeginInit();
            this.panel7.SuspendLayout();
            this.tpMappingCountries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).BeginInit();
            this.panel8.SuspendLayout();
            this.tpMappingDeliveries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeliveryMethods)).BeginInit();
            this.panel10.SuspendLayout();
            this.tpMapPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer7)).BeginInit();
            this.splitContainer7.Panel1.SuspendLayout();
            this.splitContainer7.Panel2.SuspendLayout();
            this.splitContainer7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaymentMethods)).BeginInit();
            this.panel11.SuspendLayout();
            this.tpImportSettings.SuspendLayout();
            this.tbcImportSettings.SuspendLayout();
            this.tbpImportSettingsCatalogue.SuspendLayout();
            this.tbpImportSettingsCustomer.SuspendLayout();
            this.tbpImportSettingsOrders.SuspendLayout();
            this.stwStoreStates_name.SuspendLayout();
            this.tpExportSettings.SuspendLayout();
            this.tbcExportSettings.SuspendLayout();
            this.tbpExportSettingsOrders.SuspendLayout();
            this.tpHistory.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(52, 63);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(211, 34);
            this.lblTabDesc.TabIndex = 5;
            this.lblTabDesc.Text = "Money S5 (via JetSoft)";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcMoneySettings
            // 
            this.tcMoneySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMoneySettings.Controls.Add(this.tpPreferenceSettings);
            this.tcMoneySettings.Controls.Add(this.tpMappingVatRates);
            this.tcMoneySettings.Controls.Add(this.tpMappingPriceLists);
            this.tcMoneySettings.Controls.Add(this.tpLanguages);
            this.tcMoneySettings.Controls.Add(this.tpMappingCurrencies);
            this.tcMoneySettings.Controls.Add(this.tpMappingCountries);
            this.tcMoneySettings.Controls.Add(this.tpMappingDeliveries);
            this.tcMoneySettings.Controls.Add(this.tpMapPayments);
            this.tcMoneySettings.Controls.Add(this.tpImportSettings);
            this.tcMoneySettings.Controls.Add(this.tpExportSettings);
            this.tcMoneySettings.Controls.Add(this.tpHistory);
            this.helpProvider1.SetHelpKeyword(this.tcMoneySettings, "");
            this.tcMoneySettings.Location = new System.Drawing.Point(14, 112);
            this.tcMoneySettings.Name = "tcMoneySettings";
            this.tcMoneySettings.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.tcMoneySettings, true);
            this.tcMoneySettings.Size = new System.Drawing.Size(762, 668);
            this.tcMoneySettings.TabIndex = 3;
            this.tcMoneySettings.SelectedIndexChanged += new System.EventHandler(this.tcMoneySettings_SelectedIndexChanged);
            this.tcMoneySettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
            // 
            // tpPreferenceSettings
            // 
            this.tpPreferenceSettings.AutoScroll = true;
            this.tpPreferenceSettings.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.tpPreferenceSettings.AutoScrollMinSize = new System.Drawing.Size(623, 242);
            this.tpPreferenceSettings.Controls.Add(this.panel1);
            this.tpPreferenceSettings.Controls.Add(this.panel5);
            this.tpPreferenceSettings.Controls.Add(this.pnlCommunication);
            this.tpPreferenceSettings.Controls.Add(this.panel4);
            this.tpPreferenceSettings.Controls.Add(this.panel3);
            this.helpProvider1.SetHelpKeyword(this.tpPreferenceSettings, "money konektor nastavení preferencí");
            this.helpProvider1.SetHelpNavigator(this.tpPreferenceSettings, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpPreferenceSettings.Location = new System.Drawing.Point(4, 22);
            this.tpPreferenceSettings.Name = "tpPreferenceSettings";
            this.tpPreferenceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpPreferenceSettings, true);
            this.tpPreferenceSettings.Size = new System.Drawing.Size(754, 642);
            this.tpPreferenceSettings.TabIndex = 1;
            this.tpPreferenceSettings.Text = "nastaveni prefernci";
            this.tpPreferenceSettings.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.lbOrderDateTimeIgnoreTo);
            this.panel1.Controls.Add(this.dtpOrderDateTimeIgnoreTo);
            this.panel1.Controls.Add(this.grbObjednavky);
            this.panel1.Controls.Add(this.cbPriceWithVat);
            this.helpProvider1.SetHelpKeyword(this.panel1, "money konektor volby objednávky");
            this.helpProvider1.SetHelpNavigator(this.panel1, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel1.Location = new System.Drawing.Point(12, 371);
            this.panel1.Name = "panel1";
            this.helpProvider1.SetShowHelp(this.panel1, true);
            this.panel1.Size = new System.Drawing.Size(722, 151);
            this.panel1.TabIndex = 53;
            // 
            // lbOrderDateTimeIgnoreTo
            // 
            this.lbOrderDateTimeIgnoreTo.AutoSize = true;
            this.lbOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(40, 57);
            this.lbOrderDateTimeIgnoreTo.Name = "lbOrderDateTimeIgnoreTo";
            this.lbOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(193, 13);
            this.lbOrderDateTimeIgnoreTo.TabIndex = 64;
            this.lbOrderDateTimeIgnoreTo.Text = "Přenášet pouze novější objednávky od";
            // 
            // dtpOrderDateTimeIgnoreTo
            // 
            this.dtpOrderDateTimeIgnoreTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(248, 53);
            this.dtpOrderDateTimeIgnoreTo.Name = "dtpOrderDateTimeIgnoreTo";
            this.dtpOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(96, 20);
            this.dtpOrderDateTimeIgnoreTo.TabIndex = 63;
            this.dtpOrderDateTimeIgnoreTo.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpOrderDateTimeIgnoreTo.ValueChanged += new System.EventHandler(this.dtpOrderDateTimeIgnoreTo_ValueChanged);
            // 
            // grbObjednavky
            // 
            this.grbObjednavky.BackColor = System.Drawing.Color.Transparent;
            this.grbObjednavky.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grbObjednavky.BackgroundImageEnabled = false;
            this.grbObjednavky.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbObjednavky.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbObjednavky.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbObjednavky.DoubleBufferedEnabled = true;
            this.grbObjednavky.DrawBottomLine = false;
            this.grbObjednavky.DrawGradient = true;
            this.grbObjednavky.DrawLeftLine = false;
            this.grbObjednavky.DrawRightLine = false;
            this.grbObjednavky.DrawTopLine = false;
            this.grbObjednavky.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbObjednavky.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameRightColor = System.Drawing.Color.Gray;
            this.grbObjednavky.FrameTopColor = System.Drawing.Color.Gray;
            this.grbObjednavky.GradientAngle = 0F;
            this.grbObjednavky.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbObjednavky.Image = null;
            this.grbObjednavky.ImageXPos = 1;
            this.grbObjednavky.ImageYPos = 0;
            this.grbObjednavky.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbObjednavky.Location = new System.Drawing.Point(0, 0);
            this.grbObjednavky.Name = "grbObjednavky";
            this.grbObjednavky.Resizable = false;
            this.grbObjednavky.Size = new System.Drawing.Size(722, 18);
            this.grbObjednavky.TabIndex = 0;
            this.grbObjednavky.Text = "Objednávky";
            this.grbObjednavky.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbObjednavky.ThemesEnabled = true;
            this.grbObjednavky.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbPriceWithVat
            // 
            this.cbPriceWithVat.AutoSize = true;
            this.cbPriceWithVat.Location = new System.Drawing.Point(43, 98);
            this.cbPriceWithVat.Name = "cbPriceWithVat";
            this.cbPriceWithVat.Size = new System.Drawing.Size(207, 17);
            this.cbPriceWithVat.TabIndex = 39;
            this.cbPriceWithVat.Text = "cena zbozi v objednavce vcetne DPH";
            this.cbPriceWithVat.UseVisualStyleBackColor = true;
            this.cbPriceWithVat.CheckedChanged += new System.EventHandler(this.cbPriceWithVat_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.chbAttachmentDBProduct);
            this.panel5.Controls.Add(this.lbFileDirectoryDB);
            this.panel5.Controls.Add(this.lbFileDirectory2);
            this.panel5.Controls.Add(this.lbFileDirectory);
            this.panel5.Controls.Add(this.ulFiles);
            this.panel5.Controls.Add(this.chbPrioritizeImageFromDB);
            this.panel5.Controls.Add(this.chbImageDBProduct);
            this.panel5.Controls.Add(this.btnDBProductFolder);
            this.panel5.Controls.Add(this.txtDBProductFolder);
            this.panel5.Controls.Add(this.chbImageProduct);
            this.panel5.Controls.Add(this.btnImageProductFolder);
            this.panel5.Controls.Add(this.txtImageProductFolder);
            this.panel5.Controls.Add(this.chbImageCategory);
            this.panel5.Controls.Add(this.btnImageCategoryFolder);
            this.panel5.Controls.Add(this.txtImageCategoryFolder);
            this.panel5.Controls.Add(this.btnUnselectLevel);
            this.panel5.Controls.Add(this.grbZbozi);
            this.panel5.Controls.Add(this.avleNewLevelParentLevel);
            this.panel5.Controls.Add(this.btnSelectLevel);
            this.helpProvider1.SetHelpKeyword(this.panel5, "money konektor volby zboží");
            this.helpProvider1.SetHelpNavigator(this.panel5, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel5.Location = new System.Drawing.Point(12, 528);
            this.panel5.Name = "panel5";
            this.helpProvider1.SetShowHelp(this.panel5, true);
            this.panel5.Size = new System.Drawing.Size(722, 341);
            this.panel5.TabIndex = 55;
            // 
            // chbAttachmentDBProduct
            // 
            this.chbAttachmentDBProduct.AutoSize = true;
            this.chbAttachmentDBProduct.Location = new System.Drawing.Point(40, 307);
            this.chbAttachmentDBProduct.Name = "chbAttachmentDBProduct";
            this.chbAttachmentDBProduct.Size = new System.Drawing.Size(114, 17);
            this.chbAttachmentDBProduct.TabIndex = 75;
            this.chbAttachmentDBProduct.Text = "přílohy zboží z DB";
            this.chbAttachmentDBProduct.UseVisualStyleBackColor = true;
            this.chbAttachmentDBProduct.CheckedChanged += new System.EventHandler(this.chbAttachmentDBProduct_CheckedChanged);
            // 
            // lbFileDirectoryDB
            // 
            this.lbFileDirectoryDB.AutoSize = true;
            this.lbFileDirectoryDB.Location = new System.Drawing.Point(39, 223);
            this.lbFileDirectoryDB.Name = "lbFileDirectoryDB";
            this.lbFileDirectoryDB.Size = new System.Drawing.Size(256, 13);
            this.lbFileDirectoryDB.TabIndex = 74;
            this.lbFileDirectoryDB.Text = "Adresář kam se budou ukládat soubory z DB Money:";
            this.lbFileDirectoryDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbFileDirectory2
            // 
            this.lbFileDirectory2.AutoSize = true;
            this.lbFileDirectory2.Location = new System.Drawing.Point(216, 158);
            this.lbFileDirectory2.Name = "lbFileDirectory2";
            this.lbFileDirectory2.Size = new System.Drawing.Size(219, 13);
            this.lbFileDirectory2.TabIndex = 73;
            this.lbFileDirectory2.Text = "Adresář odkud se budou obrázky importovat:";
            this.lbFileDirectory2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbFileDirectory
            // 
            this.lbFileDirectory.AutoSize = true;
            this.lbFileDirectory.Location = new System.Drawing.Point(216, 107);
            this.lbFileDirectory.Name = "lbFileDirectory";
            this.lbFileDirectory.Size = new System.Drawing.Size(219, 13);
            this.lbFileDirectory.TabIndex = 72;
            this.lbFileDirectory.Text = "Adresář odkud se budou obrázky importovat:";
            this.lbFileDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ulFiles
            // 
            this.ulFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulFiles.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulFiles.GradientHeight = 1;
            this.ulFiles.GradientLength = 80;
            this.ulFiles.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulFiles.LineStartLeft = 0;
            this.ulFiles.LineStartTop = 14;
            this.ulFiles.Location = new System.Drawing.Point(23, 79);
            this.ulFiles.Name = "ulFiles";
            this.ulFiles.Size = new System.Drawing.Size(367, 16);
            this.ulFiles.TabIndex = 66;
            this.ulFiles.Text = "Import souborů";
            // 
            // chbPrioritizeImageFromDB
            // 
            this.chbPrioritizeImageFromDB.AutoSize = true;
            this.chbPrioritizeImageFromDB.Location = new System.Drawing.Point(217, 277);
            this.chbPrioritizeImageFromDB.Name = "chbPrioritizeImageFromDB";
            this.chbPrioritizeImageFromDB.Size = new System.Drawing.Size(268, 17);
            this.chbPrioritizeImageFromDB.TabIndex = 64;
            this.chbPrioritizeImageFromDB.Text = "upřednostňovat obrázky z DB před danými názvem";
            this.chbPrioritizeImageFromDB.UseVisualStyleBackColor = true;
            this.chbPrioritizeImageFromDB.CheckedChanged += new System.EventHandler(this.chbPrioritizeImageFromDB_CheckedChanged);
            // 
            // chbImageDBProduct
            // 
            this.chbImageDBProduct.AutoSize = true;
            this.chbImageDBProduct.Location = new System.Drawing.Point(40, 277);
            this.chbImageDBProduct.Name = "chbImageDBProduct";
            this.chbImageDBProduct.Size = new System.Drawing.Size(118, 17);
            this.chbImageDBProduct.TabIndex = 63;
            this.chbImageDBProduct.Text = "obrázky zboží z DB";
            this.chbImageDBProduct.UseVisualStyleBackColor = true;
            this.chbImageDBProduct.CheckedChanged += new System.EventHandler(this.chbImageDBProduct_CheckedChanged);
            // 
            // btnDBProductFolder
            // 
            this.btnDBProductFolder.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.folder_gray;
            this.btnDBProductFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDBProductFolder.Location = new System.Drawing.Point(669, 240);
            this.btnDBProductFolder.Name = "btnDBProductFolder";
            this.btnDBProductFolder.Size = new System.Drawing.Size(42, 21);
            this.btnDBProductFolder.TabIndex = 62;
            this.btnDBProductFolder.Text = "...";
            this.btnDBProductFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDBProductFolder.UseVisualStyleBackColor = true;
            this.btnDBProductFolder.Click += new System.EventHandler(this.btnDBProductFolder_Click);
            // 
            // txtDBProductFolder
            // 
            this.txtDBProductFolder.Location = new System.Drawing.Point(40, 241);
            this.txtDBProductFolder.Name = "txtDBProductFolder";
            this.txtDBProductFolder.Size = new System.Drawing.Size(623, 20);
            this.txtDBProductFolder.TabIndex = 61;
            this.txtDBProductFolder.TextChanged += new System.EventHandler(this.txtDBProductFolder_TextChanged);
            // 
            // chbImageProduct
            // 
            this.chbImageProduct.AutoSize = true;
            this.chbImageProduct.Location = new System.Drawing.Point(40, 180);
            this.chbImageProduct.Name = "chbImageProduct";
            this.chbImageProduct.Size = new System.Drawing.Size(159, 17);
            this.chbImageProduct.TabIndex = 60;
            this.chbImageProduct.Text = "obrázky zboží dané názvem";
            this.chbImageProduct.UseVisualStyleBackColor = true;
            this.chbImageProduct.CheckedChanged += new System.EventHandler(this.chbImageProduct_CheckedChanged);
            // 
            // btnImageProductFolder
            // 
            this.btnImageProductFolder.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.folder_gray;
            this.btnImageProductFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImageProductFolder.Location = new System.Drawing.Point(669, 176);
            this.btnImageProductFolder.Name = "btnImageProductFolder";
            this.btnImageProductFolder.Size = new System.Drawing.Size(42, 21);
            this.btnImageProductFolder.TabIndex = 59;
            this.btnImageProductFolder.Text = "...";
            this.btnImageProductFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImageProductFolder.UseVisualStyleBackColor = true;
            this.btnImageProductFolder.Click += new System.EventHandler(this.btnImageProductFolder_Click);
            // 
            // txtImageProductFolder
            // 
            this.txtImageProductFolder.Location = new System.Drawing.Point(217, 176);
            this.txtImageProductFolder.Name = "txtImageProductFolder";
            this.txtImageProductFolder.Size = new System.Drawing.Size(446, 20);
            this.txtImageProductFolder.TabIndex = 58;
            this.txtImageProductFolder.TextChanged += new System.EventHandler(this.txtImageProductFolder_TextChanged);
            // 
            // chbImageCategory
            // 
            this.chbImageCategory.AutoSize = true;
            this.chbImageCategory.Location = new System.Drawing.Point(40, 128);
            this.chbImageCategory.Name = "chbImageCategory";
            this.chbImageCategory.Size = new System.Drawing.Size(108, 17);
            this.chbImageCategory.TabIndex = 57;
            this.chbImageCategory.Text = "obrázky kategorií";
            this.chbImageCategory.UseVisualStyleBackColor = true;
            this.chbImageCategory.CheckedChanged += new System.EventHandler(this.chbImageCategory_CheckedChanged);
            // 
            // btnImageCategoryFolder
            // 
            this.btnImageCategoryFolder.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.folder_gray;
            this.btnImageCategoryFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImageCategoryFolder.Location = new System.Drawing.Point(669, 124);
            this.btnImageCategoryFolder.Name = "btnImageCategoryFolder";
            this.btnImageCategoryFolder.Size = new System.Drawing.Size(42, 21);
            this.btnImageCategoryFolder.TabIndex = 56;
            this.btnImageCategoryFolder.Text = "...";
            this.btnImageCategoryFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImageCategoryFolder.UseVisualStyleBackColor = true;
            this.btnImageCategoryFolder.Click += new System.EventHandler(this.btnImageCategoryFolder_Click);
            // 
            // txtImageCategoryFolder
            // 
            this.txtImageCategoryFolder.Location = new System.Drawing.Point(217, 125);
            this.txtImageCategoryFolder.Name = "txtImageCategoryFolder";
            this.txtImageCategoryFolder.Size = new System.Drawing.Size(446, 20);
            this.txtImageCategoryFolder.TabIndex = 55;
            this.txtImageCategoryFolder.TextChanged += new System.EventHandler(this.txtImageCategoryFolder_TextChanged);
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Location = new System.Drawing.Point(300, 40);
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Size = new System.Drawing.Size(20, 21);
            this.btnUnselectLevel.TabIndex = 53;
            this.btnUnselectLevel.Text = "x";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // grbZbozi
            // 
            this.grbZbozi.BackColor = System.Drawing.Color.Transparent;
            this.grbZbozi.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grbZbozi.BackgroundImageEnabled = false;
            this.grbZbozi.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZbozi.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZbozi.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbZbozi.DoubleBufferedEnabled = true;
            this.grbZbozi.DrawBottomLine = false;
            this.grbZbozi.DrawGradient = true;
            this.grbZbozi.DrawLeftLine = false;
            this.grbZbozi.DrawRightLine = false;
            this.grbZbozi.DrawTopLine = false;
            this.grbZbozi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbZbozi.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameRightColor = System.Drawing.Color.Gray;
            this.grbZbozi.FrameTopColor = System.Drawing.Color.Gray;
            this.grbZbozi.GradientAngle = 0F;
            this.grbZbozi.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbZbozi.Image = null;
            this.grbZbozi.ImageXPos = 1;
            this.grbZbozi.ImageYPos = 0;
            this.grbZbozi.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbZbozi.Location = new System.Drawing.Point(0, 0);
            this.grbZbozi.Name = "grbZbozi";
            this.grbZbozi.Resizable = false;
            this.grbZbozi.Size = new System.Drawing.Size(722, 18);
            this.grbZbozi.TabIndex = 0;
            this.grbZbozi.Text = "Zboží";
            this.grbZbozi.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbZbozi.ThemesEnabled = true;
            this.grbZbozi.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.AcceptsReturn = true;
            this.avleNewLevelParentLevel.AcceptsTab = true;
            this.avleNewLevelParentLevel.ClearButtonVisible = false;
            this.avleNewLevelParentLevel.ClearOnBack = false;
            this.avleNewLevelParentLevel.EmptyText = "";
            this.avleNewLevelParentLevel.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(84, 40);
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(210, 20);
            this.avleNewLevelParentLevel.TabIndex = 34;
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.folder;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(326, 40);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(42, 21);
            this.btnSelectLevel.TabIndex = 33;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // pnlCommunication
            // 
            this.pnlCommunication.BackColor = System.Drawing.Color.Transparent;
            this.pnlCommunication.Controls.Add(this.cmbEshopName);
            this.pnlCommunication.Controls.Add(this.lbEShop);
            this.pnlCommunication.Controls.Add(this.lbZpristupneni);
            this.pnlCommunication.Controls.Add(this.btnTestJetsoftMoney);
            this.pnlCommunication.Controls.Add(this.tbDatabase);
            this.pnlCommunication.Controls.Add(this.label1);
            this.pnlCommunication.Controls.Add(this.tbInstanceName);
            this.pnlCommunication.Controls.Add(this.tbServerName);
            this.pnlCommunication.Controls.Add(this.ulStore);
            this.pnlCommunication.Controls.Add(this.ulLogin);
            this.pnlCommunication.Controls.Add(this.panel2);
            this.pnlCommunication.Controls.Add(this.tbUID);
            this.pnlCommunication.Controls.Add(this.tbPassword);
            this.pnlCommunication.Controls.Add(this.ulServer);
            this.pnlCommunication.Controls.Add(this.btnFindJetsoftMoney);
            this.pnlCommunication.Controls.Add(this.grCommunication);
            this.helpProvider1.SetHelpKeyword(this.pnlCommunication, "money konektor volby komunikace");
            this.helpProvider1.SetHelpNavigator(this.pnlCommunication, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.pnlCommunication.Location = new System.Drawing.Point(12, 19);
            this.pnlCommunication.Name = "pnlCommunication";
            this.helpProvider1.SetShowHelp(this.pnlCommunication, true);
            this.pnlCommunication.Size = new System.Drawing.Size(722, 346);
            this.pnlCommunication.TabIndex = 52;
            // 
            // cmbEshopName
            // 
            this.cmbEshopName.BackColor = System.Drawing.Color.LightSalmon;
            this.cmbEshopName.DisplayMember = "Name";
            this.cmbEshopName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEshopName.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cmbEshopName, "");
            this.helpProvider1.SetHelpString(this.cmbEshopName, "");
            this.cmbEshopName.Location = new System.Drawing.Point(149, 293);
            this.cmbEshopName.Name = "cmbEshopName";
            this.helpProvider1.SetShowHelp(this.cmbEshopName, false);
            this.cmbEshopName.Size = new System.Drawing.Size(258, 21);
            this.cmbEshopName.TabIndex = 70;
            this.cmbEshopName.ValueMember = "Code";
            this.cmbEshopName.SelectedIndexChanged += new System.EventHandler(this.cmbEshopName_SelectedIndexChanged);
            this.cmbEshopName.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cmbEshopName_Format);
            // 
            // lbEShop
            // 
            this.lbEShop.AutoSize = true;
            this.lbEShop.Location = new System.Drawing.Point(97, 296);
            this.lbEShop.Name = "lbEShop";
            this.lbEShop.Size = new System.Drawing.Size(38, 13);
            this.lbEShop.TabIndex = 71;
            this.lbEShop.Text = "eShop";
            this.lbEShop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbZpristupneni
            // 
            this.lbZpristupneni.AutoSize = true;
            this.lbZpristupneni.Location = new System.Drawing.Point(504, 103);
            this.lbZpristupneni.Name = "lbZpristupneni";
            this.lbZpristupneni.Size = new System.Drawing.Size(133, 13);
            this.lbZpristupneni.TabIndex = 69;
            this.lbZpristupneni.Text = "(Zpřístupní výběr eShopu)";
            // 
            // btnTestJetsoftMoney
            // 
            this.helpProvider1.SetHelpKeyword(this.btnTestJetsoftMoney, "umístění money");
            this.helpProvider1.SetHelpNavigator(this.btnTestJetsoftMoney, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.btnTestJetsoftMoney.Location = new System.Drawing.Point(469, 81);
            this.btnTestJetsoftMoney.Name = "btnTestJetsoftMoney";
            this.helpProvider1.SetShowHelp(this.btnTestJetsoftMoney, false);
            this.btnTestJetsoftMoney.Size = new System.Drawing.Size(194, 22);
            this.btnTestJetsoftMoney.TabIndex = 63;
            this.btnTestJetsoftMoney.Text = "Test a oveření JetSoft Money S5";
            this.btnTestJetsoftMoney.UseVisualStyleBackColor = true;
            this.btnTestJetsoftMoney.Click += new System.EventHandler(this.btnTestJetsoftMoney_Click);
            // 
            // tbDatabase
            // 
            this.tbDatabase.AcceptsReturn = true;
            this.tbDatabase.AcceptsTab = true;
            this.tbDatabase.ClearButtonVisible = false;
            this.tbDatabase.ClearOnBack = false;
            this.tbDatabase.EmptyText = "";
            this.tbDatabase.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbDatabase.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbDatabase.LabelSpacing = 8;
            this.tbDatabase.LabelText = "Databáze";
            this.tbDatabase.Location = new System.Drawing.Point(149, 267);
            this.tbDatabase.Name = "tbDatabase";
            this.tbDatabase.Size = new System.Drawing.Size(258, 20);
            this.tbDatabase.TabIndex = 62;
            this.tbDatabase.TextChanged += new System.EventHandler(this.SQL_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(222, 86);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "\\";
            // 
            // tbInstanceName
            // 
            this.tbInstanceName.AcceptsReturn = true;
            this.tbInstanceName.AcceptsTab = true;
            this.tbInstanceName.ClearButtonVisible = false;
            this.tbInstanceName.ClearOnBack = false;
            this.tbInstanceName.EmptyText = "";
            this.tbInstanceName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbInstanceName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.tbInstanceName.LabelSpacing = 8;
            this.tbInstanceName.LabelText = "Server (SQL)";
            this.tbInstanceName.Location = new System.Drawing.Point(257, 83);
            this.tbInstanceName.Name = "tbInstanceName";
            this.tbInstanceName.Size = new System.Drawing.Size(150, 20);
            this.tbInstanceName.TabIndex = 59;
            this.tbInstanceName.TextChanged += new System.EventHandler(this.SQL_TextChanged);
            // 
            // tbServerName
            // 
            this.tbServerName.AcceptsReturn = true;
            this.tbServerName.AcceptsTab = true;
            this.tbServerName.ClearButtonVisible = false;
            this.tbServerName.ClearOnBack = false;
            this.tbServerName.EmptyText = "";
            this.tbServerName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbServerName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.tbServerName.LabelSpacing = 8;
            this.tbServerName.LabelText = "Server (počítač)";
            this.tbServerName.Location = new System.Drawing.Point(54, 83);
            this.tbServerName.Name = "tbServerName";
            this.tbServerName.Size = new System.Drawing.Size(150, 20);
            this.tbServerName.TabIndex = 57;
            this.tbServerName.TextChanged += new System.EventHandler(this.SQL_TextChanged);
            // 
            // ulStore
            // 
            this.ulStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulStore.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulStore.GradientHeight = 1;
            this.ulStore.GradientLength = 80;
            this.ulStore.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulStore.LineStartLeft = 0;
            this.ulStore.LineStartTop = 14;
            this.ulStore.Location = new System.Drawing.Point(43, 241);
            this.ulStore.Name = "ulStore";
            this.ulStore.Size = new System.Drawing.Size(364, 15);
            this.ulStore.TabIndex = 54;
            this.ulStore.Text = "Databáze JetSoft";
            // 
            // ulLogin
            // 
            this.ulLogin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLogin.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLogin.GradientHeight = 1;
            this.ulLogin.GradientLength = 80;
            this.ulLogin.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLogin.LineStartLeft = 0;
            this.ulLogin.LineStartTop = 14;
            this.ulLogin.Location = new System.Drawing.Point(40, 119);
            this.ulLogin.Name = "ulLogin";
            this.ulLogin.Size = new System.Drawing.Size(367, 15);
            this.ulLogin.TabIndex = 53;
            this.ulLogin.Text = "Přihlašovací údaje";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbWA);
            this.panel2.Controls.Add(this.rbSQL);
            this.panel2.Location = new System.Drawing.Point(43, 137);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(364, 36);
            this.panel2.TabIndex = 52;
            // 
            // rbWA
            // 
            this.rbWA.AutoSize = true;
            this.rbWA.Location = new System.Drawing.Point(16, 10);
            this.rbWA.Name = "rbWA";
            this.rbWA.Size = new System.Drawing.Size(152, 17);
            this.rbWA.TabIndex = 6;
            this.rbWA.TabStop = true;
            this.rbWA.Text = "Použít Windows Autorizaci";
            this.rbWA.UseVisualStyleBackColor = true;
            this.rbWA.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // rbSQL
            // 
            this.rbSQL.AutoSize = true;
            this.rbSQL.Location = new System.Drawing.Point(195, 10);
            this.rbSQL.Name = "rbSQL";
            this.rbSQL.Size = new System.Drawing.Size(128, 17);
            this.rbSQL.TabIndex = 7;
            this.rbSQL.TabStop = true;
            this.rbSQL.Text = "Použít SQL autorizaci";
            this.rbSQL.UseVisualStyleBackColor = true;
            this.rbSQL.CheckedChanged += new System.EventHandler(this.rbWA_CheckedChanged);
            // 
            // tbUID
            // 
            this.tbUID.AcceptsReturn = true;
            this.tbUID.AcceptsTab = true;
            this.tbUID.ClearButtonVisible = false;
            this.tbUID.ClearOnBack = false;
            this.tbUID.EmptyText = "";
            this.tbUID.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbUID.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbUID.LabelSpacing = 8;
            this.tbUID.LabelText = "Přihlašovací jméno";
            this.tbUID.Location = new System.Drawing.Point(149, 179);
            this.tbUID.Name = "tbUID";
            this.tbUID.Size = new System.Drawing.Size(258, 20);
            this.tbUID.TabIndex = 49;
            this.tbUID.TextChanged += new System.EventHandler(this.SQL_TextChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.AcceptsReturn = true;
            this.tbPassword.AcceptsTab = true;
            this.tbPassword.ClearButtonVisible = false;
            this.tbPassword.ClearOnBack = false;
            this.tbPassword.EmptyText = "";
            this.tbPassword.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbPassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbPassword.LabelSpacing = 8;
            this.tbPassword.LabelText = "Heslo";
            this.tbPassword.Location = new System.Drawing.Point(149, 205);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(258, 20);
            this.tbPassword.TabIndex = 50;
            this.tbPassword.TextChanged += new System.EventHandler(this.SQL_TextChanged);
            // 
            // ulServer
            // 
            this.ulServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulServer.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulServer.GradientHeight = 1;
            this.ulServer.GradientLength = 80;
            this.ulServer.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulServer.LineStartLeft = 0;
            this.ulServer.LineStartTop = 14;
            this.ulServer.Location = new System.Drawing.Point(40, 40);
            this.ulServer.Name = "ulServer";
            this.ulServer.Size = new System.Drawing.Size(367, 16);
            this.ulServer.TabIndex = 48;
            this.ulServer.Text = "Umístění";
            // 
            // btnFindJetsoftMoney
            // 
            this.helpProvider1.SetHelpKeyword(this.btnFindJetsoftMoney, "umístění money");
            this.helpProvider1.SetHelpNavigator(this.btnFindJetsoftMoney, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.btnFindJetsoftMoney.Location = new System.Drawing.Point(469, 41);
            this.btnFindJetsoftMoney.Name = "btnFindJetsoftMoney";
            this.helpProvider1.SetShowHelp(this.btnFindJetsoftMoney, false);
            this.btnFindJetsoftMoney.Size = new System.Drawing.Size(194, 22);
            this.btnFindJetsoftMoney.TabIndex = 39;
            this.btnFindJetsoftMoney.Text = "Najít JetSoft Money S5";
            this.btnFindJetsoftMoney.UseVisualStyleBackColor = true;
            this.btnFindJetsoftMoney.Click += new System.EventHandler(this.btnFindJetSoftMoney_Click);
            // 
            // grCommunication
            // 
            this.grCommunication.BackColor = System.Drawing.Color.Transparent;
            this.grCommunication.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grCommunication.BackgroundImageEnabled = false;
            this.grCommunication.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grCommunication.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grCommunication.Dock = System.Windows.Forms.DockStyle.Top;
            this.grCommunication.DoubleBufferedEnabled = true;
            this.grCommunication.DrawBottomLine = false;
            this.grCommunication.DrawGradient = true;
            this.grCommunication.DrawLeftLine = false;
            this.grCommunication.DrawRightLine = false;
            this.grCommunication.DrawTopLine = false;
            this.grCommunication.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grCommunication.FrameBottomColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameLeftColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameRightColor = System.Drawing.Color.Gray;
            this.grCommunication.FrameTopColor = System.Drawing.Color.Gray;
            this.grCommunication.GradientAngle = 0F;
            this.helpProvider1.SetHelpKeyword(this.grCommunication, "nastaveni komunikace");
            this.helpProvider1.SetHelpNavigator(this.grCommunication, System.Windows.Forms.HelpNavigator.Find);
            this.grCommunication.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grCommunication.Image = null;
            this.grCommunication.ImageXPos = 1;
            this.grCommunication.ImageYPos = 0;
            this.grCommunication.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grCommunication.Location = new System.Drawing.Point(0, 0);
            this.grCommunication.Name = "grCommunication";
            this.grCommunication.Resizable = false;
            this.helpProvider1.SetShowHelp(this.grCommunication, true);
            this.grCommunication.Size = new System.Drawing.Size(722, 18);
            this.grCommunication.TabIndex = 0;
            this.grCommunication.Text = "Nastavení komunikace";
            this.grCommunication.TextMargin = new System.Windows.Forms.Padding(0);
            this.grCommunication.ThemesEnabled = true;
            this.grCommunication.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.grbZakaznici);
            this.helpProvider1.SetHelpKeyword(this.panel4, "money konektor volby zákazníci");
            this.helpProvider1.SetHelpNavigator(this.panel4, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel4.Location = new System.Drawing.Point(12, 875);
            this.panel4.Name = "panel4";
            this.helpProvider1.SetShowHelp(this.panel4, true);
            this.panel4.Size = new System.Drawing.Size(722, 54);
            this.panel4.TabIndex = 55;
            // 
            // grbZakaznici
            // 
            this.grbZakaznici.BackColor = System.Drawing.Color.Transparent;
            this.grbZakaznici.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grbZakaznici.BackgroundImageEnabled = false;
            this.grbZakaznici.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbZakaznici.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbZakaznici.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbZakaznici.DoubleBufferedEnabled = true;
            this.grbZakaznici.DrawBottomLine = false;
            this.grbZakaznici.DrawGradient = true;
            this.grbZakaznici.DrawLeftLine = false;
            this.grbZakaznici.DrawRightLine = false;
            this.grbZakaznici.DrawTopLine = false;
            this.grbZakaznici.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbZakaznici.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameRightColor = System.Drawing.Color.Gray;
            this.grbZakaznici.FrameTopColor = System.Drawing.Color.Gray;
            this.grbZakaznici.GradientAngle = 0F;
            this.grbZakaznici.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbZakaznici.Image = null;
            this.grbZakaznici.ImageXPos = 1;
            this.grbZakaznici.ImageYPos = 0;
            this.grbZakaznici.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbZakaznici.Location = new System.Drawing.Point(0, 0);
            this.grbZakaznici.Name = "grbZakaznici";
            this.grbZakaznici.Resizable = false;
            this.grbZakaznici.Size = new System.Drawing.Size(722, 18);
            this.grbZakaznici.TabIndex = 0;
            this.grbZakaznici.Text = "Zákazníci";
            this.grbZakaznici.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbZakaznici.ThemesEnabled = true;
            this.grbZakaznici.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.grbPokrocileVolby);
            this.panel3.Controls.Add(this.cbLogService);
            this.helpProvider1.SetHelpKeyword(this.panel3, "money konektor pokročilé volby");
            this.helpProvider1.SetHelpNavigator(this.panel3, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.panel3.Location = new System.Drawing.Point(12, 935);
            this.panel3.Name = "panel3";
            this.helpProvider1.SetShowHelp(this.panel3, true);
            this.panel3.Size = new System.Drawing.Size(722, 79);
            this.panel3.TabIndex = 54;
            // 
            // grbPokrocileVolby
            // 
            this.grbPokrocileVolby.BackColor = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.grbPokrocileVolby.BackgroundImageEnabled = false;
            this.grbPokrocileVolby.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.grbPokrocileVolby.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.grbPokrocileVolby.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbPokrocileVolby.DoubleBufferedEnabled = true;
            this.grbPokrocileVolby.DrawBottomLine = false;
            this.grbPokrocileVolby.DrawGradient = true;
            this.grbPokrocileVolby.DrawLeftLine = false;
            this.grbPokrocileVolby.DrawRightLine = false;
            this.grbPokrocileVolby.DrawTopLine = false;
            this.grbPokrocileVolby.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.grbPokrocileVolby.FrameBottomColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameLeftColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameRightColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.FrameTopColor = System.Drawing.Color.Gray;
            this.grbPokrocileVolby.GradientAngle = 0F;
            this.grbPokrocileVolby.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.grbPokrocileVolby.Image = null;
            this.grbPokrocileVolby.ImageXPos = 1;
            this.grbPokrocileVolby.ImageYPos = 0;
            this.grbPokrocileVolby.InnerMargin = new System.Windows.Forms.Padding(0);
            this.grbPokrocileVolby.Location = new System.Drawing.Point(0, 0);
            this.grbPokrocileVolby.Name = "grbPokrocileVolby";
            this.grbPokrocileVolby.Resizable = false;
            this.grbPokrocileVolby.Size = new System.Drawing.Size(722, 18);
            this.grbPokrocileVolby.TabIndex = 0;
            this.grbPokrocileVolby.Text = "pokročilé volby";
            this.grbPokrocileVolby.TextMargin = new System.Windows.Forms.Padding(0);
            this.grbPokrocileVolby.ThemesEnabled = true;
            this.grbPokrocileVolby.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbLogService
            // 
            this.cbLogService.AutoSize = true;
            this.cbLogService.Checked = true;
            this.cbLogService.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLogService.Location = new System.Drawing.Point(43, 39);
            this.cbLogService.Name = "cbLogService";
            this.cbLogService.Size = new System.Drawing.Size(140, 17);
            this.cbLogService.TabIndex = 14;
            this.cbLogService.Text = "zapnout logovaci sluzbu";
            this.cbLogService.UseVisualStyleBackColor = true;
            this.cbLogService.CheckedChanged += new System.EventHandler(this.cbLogService_CheckedChanged);
            // 
            // tpMappingVatRates
            // 
            this.tpMappingVatRates.Controls.Add(this.splitContainer1);
            this.helpProvider1.SetHelpKeyword(this.tpMappingVatRates, "money konektor mapování dph");
            this.tpMappingVatRates.Location = new System.Drawing.Point(4, 22);
            this.tpMappingVatRates.Name = "tpMappingVatRates";
            this.helpProvider1.SetShowHelp(this.tpMappingVatRates, true);
            this.tpMappingVatRates.Size = new System.Drawing.Size(754, 642);
            this.tpMappingVatRates.TabIndex = 2;
            this.tpMappingVatRates.Text = "mapovani danovych sazeb";
            this.tpMappingVatRates.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.Color.DarkGray;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvVatRates);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel9);
            this.splitContainer1.Size = new System.Drawing.Size(748, 447);
            this.splitContainer1.SplitterDistance = 309;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 20;
            // 
            // dgvVatRates
            // 
            this.dgvVatRates.AllowUserToAddRows = false;
            this.dgvVatRates.AllowUserToDeleteRows = false;
            this.dgvVatRates.AllowUserToOrderColumns = true;
            this.dgvVatRates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvVatRates.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvVatRates.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvVatRates.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVatRates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVatRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVatRates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnVatRate,
            this.columnMapVatRate});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvVatRates.DefaultCellStyle = dataGridViewCellStyle2;
            this.helpProvider1.SetHelpKeyword(this.dgvVatRates, "money konektor mapování dph");
            this.helpProvider1.SetHelpNavigator(this.dgvVatRates, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvVatRates.Location = new System.Drawing.Point(0, 0);
            this.dgvVatRates.Margin = new System.Windows.Forms.Padding(0);
            this.dgvVatRates.MultiSelect = false;
            this.dgvVatRates.Name = "dgvVatRates";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvVatRates.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvVatRates.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvVatRates, true);
            this.dgvVatRates.Size = new System.Drawing.Size(748, 309);
            this.dgvVatRates.TabIndex = 1;
            this.dgvVatRates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvVatRates.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvVatRates_CellPainting);
            this.dgvVatRates.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnVatRate
            // 
            this.columnVatRate.HeaderText = "vat rate ";
            this.columnVatRate.MinimumWidth = 50;
            this.columnVatRate.Name = "columnVatRate";
            this.columnVatRate.ReadOnly = true;
            this.columnVatRate.Width = 80;
            // 
            // columnMapVatRate
            // 
            this.columnMapVatRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMapVatRate.HeaderText = "map vat rate";
            this.columnMapVatRate.Name = "columnMapVatRate";
            // 
            // panel9
            // 
            this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel9.BackColor = System.Drawing.SystemColors.Info;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.lblVatRateMappingInfo);
            this.panel9.Location = new System.Drawing.Point(0, 0);
            this.panel9.Margin = new System.Windows.Forms.Padding(0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(748, 136);
            this.panel9.TabIndex = 20;
            // 
            // lblVatRateMappingInfo
            // 
            this.lblVatRateMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVatRateMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblVatRateMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVatRateMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblVatRateMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblVatRateMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblVatRateMappingInfo.Name = "lblVatRateMappingInfo";
            this.lblVatRateMappingInfo.ReadOnly = true;
            this.lblVatRateMappingInfo.Size = new System.Drawing.Size(726, 116);
            this.lblVatRateMappingInfo.TabIndex = 3;
            this.lblVatRateMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpMappingPriceLists
            // 
            this.tpMappingPriceLists.Controls.Add(this.splitContainer2);
            this.helpProvider1.SetHelpKeyword(this.tpMappingPriceLists, "money konektor mapování ceníků");
            this.helpProvider1.SetHelpNavigator(this.tpMappingPriceLists, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingPriceLists.Location = new System.Drawing.Point(4, 22);
            this.tpMappingPriceLists.Name = "tpMappingPriceLists";
            this.helpProvider1.SetShowHelp(this.tpMappingPriceLists, true);
            this.tpMappingPriceLists.Size = new System.Drawing.Size(754, 642);
            this.tpMappingPriceLists.TabIndex = 4;
            this.tpMappingPriceLists.Text = "mapovani ceniku";
            this.tpMappingPriceLists.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.BackColor = System.Drawing.Color.Gray;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgvPriceLists);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel6);
            this.splitContainer2.Size = new System.Drawing.Size(748, 447);
            this.splitContainer2.SplitterDistance = 330;
            this.splitContainer2.SplitterWidth = 2;
            this.splitContainer2.TabIndex = 19;
            // 
            // dgvPriceLists
            // 
            this.dgvPriceLists.AllowUserToAddRows = false;
            this.dgvPriceLists.AllowUserToOrderColumns = true;
            this.dgvPriceLists.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPriceLists.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvPriceLists.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvPriceLists.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPriceLists.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPriceLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPriceListName,
            this.columnPriceListMap});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPriceLists.DefaultCellStyle = dataGridViewCellStyle5;
            this.helpProvider1.SetHelpKeyword(this.dgvPriceLists, "money konektor mapování ceníků");
            this.helpProvider1.SetHelpNavigator(this.dgvPriceLists, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvPriceLists.Location = new System.Drawing.Point(0, 0);
            this.dgvPriceLists.Margin = new System.Windows.Forms.Padding(0);
            this.dgvPriceLists.MultiSelect = false;
            this.dgvPriceLists.Name = "dgvPriceLists";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPriceLists.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvPriceLists.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvPriceLists, true);
            this.dgvPriceLists.Size = new System.Drawing.Size(748, 330);
            this.dgvPriceLists.TabIndex = 2;
            this.dgvPriceLists.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvPriceLists.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvPriceLists_CellPainting);
            this.dgvPriceLists.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnPriceListName
            // 
            this.columnPriceListName.HeaderText = "price list name";
            this.columnPriceListName.Name = "columnPriceListName";
            this.columnPriceListName.ReadOnly = true;
            this.columnPriceListName.Width = 114;
            // 
            // columnPriceListMap
            // 
            this.columnPriceListMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnPriceListMap.HeaderText = "price list map";
            this.columnPriceListMap.Name = "columnPriceListMap";
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackColor = System.Drawing.SystemColors.Info;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.lblPricelistMappingInfo);
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(748, 115);
            this.panel6.TabIndex = 19;
            // 
            // lblPricelistMappingInfo
            // 
            this.lblPricelistMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPricelistMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblPricelistMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPricelistMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPricelistMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblPricelistMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPricelistMappingInfo.Name = "lblPricelistMappingInfo";
            this.lblPricelistMappingInfo.ReadOnly = true;
            this.lblPricelistMappingInfo.Size = new System.Drawing.Size(726, 95);
            this.lblPricelistMappingInfo.TabIndex = 2;
            this.lblPricelistMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpLanguages
            // 
            this.tpLanguages.Controls.Add(this.splitContainer3);
            this.tpLanguages.Location = new System.Drawing.Point(4, 22);
            this.tpLanguages.Name = "tpLanguages";
            this.tpLanguages.Padding = new System.Windows.Forms.Padding(3);
            this.tpLanguages.Size = new System.Drawing.Size(754, 642);
            this.tpLanguages.TabIndex = 11;
            this.tpLanguages.Text = "mapovani jazyku";
            this.tpLanguages.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer3.BackColor = System.Drawing.Color.Gray;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.dgvLanguages);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel12);
            this.splitContainer3.Size = new System.Drawing.Size(751, 447);
            this.splitContainer3.SplitterDistance = 329;
            this.splitContainer3.SplitterWidth = 2;
            this.splitContainer3.TabIndex = 28;
            // 
            // dgvLanguages
            // 
            this.dgvLanguages.AllowUserToAddRows = false;
            this.dgvLanguages.AllowUserToOrderColumns = true;
            this.dgvLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLanguages.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvLanguages.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvLanguages.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvLanguages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvLanguages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLanguages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnInshopLanguageMap,
            this.columnMoneyS5LanguageMap});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvLanguages.DefaultCellStyle = dataGridViewCellStyle8;
            this.helpProvider1.SetHelpKeyword(this.dgvLanguages, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.dgvLanguages, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvLanguages.Location = new System.Drawing.Point(0, 0);
            this.dgvLanguages.MultiSelect = false;
            this.dgvLanguages.Name = "dgvLanguages";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvLanguages.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvLanguages.RowHeadersVisible = false;
            this.dgvLanguages.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.helpProvider1.SetShowHelp(this.dgvLanguages, true);
            this.dgvLanguages.Size = new System.Drawing.Size(751, 328);
            this.dgvLanguages.TabIndex = 27;
            this.dgvLanguages.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvLanguages.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnInshopLanguageMap
            // 
            this.columnInshopLanguageMap.HeaderText = "Inshop Languages";
            this.columnInshopLanguageMap.Name = "columnInshopLanguageMap";
            this.columnInshopLanguageMap.ReadOnly = true;
            this.columnInshopLanguageMap.Width = 136;
            // 
            // columnMoneyS5LanguageMap
            // 
            this.columnMoneyS5LanguageMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5LanguageMap.HeaderText = "map Money languages";
            this.columnMoneyS5LanguageMap.Name = "columnMoneyS5LanguageMap";
            // 
            // panel12
            // 
            this.panel12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel12.BackColor = System.Drawing.SystemColors.Info;
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Controls.Add(this.lblLanguagesMappingInfo);
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(751, 119);
            this.panel12.TabIndex = 28;
            // 
            // lblLanguagesMappingInfo
            // 
            this.lblLanguagesMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLanguagesMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblLanguagesMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLanguagesMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLanguagesMappingInfo.Location = new System.Drawing.Point(12, 12);
            this.lblLanguagesMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblLanguagesMappingInfo.Name = "lblLanguagesMappingInfo";
            this.lblLanguagesMappingInfo.ReadOnly = true;
            this.lblLanguagesMappingInfo.Size = new System.Drawing.Size(724, 99);
            this.lblLanguagesMappingInfo.TabIndex = 5;
            this.lblLanguagesMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpMappingCurrencies
            // 
            this.tpMappingCurrencies.Controls.Add(this.splitContainer4);
            this.helpProvider1.SetHelpKeyword(this.tpMappingCurrencies, "money konektor mapování měn");
            this.helpProvider1.SetHelpNavigator(this.tpMappingCurrencies, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingCurrencies.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCurrencies.Name = "tpMappingCurrencies";
            this.helpProvider1.SetShowHelp(this.tpMappingCurrencies, true);
            this.tpMappingCurrencies.Size = new System.Drawing.Size(754, 642);
            this.tpMappingCurrencies.TabIndex = 5;
            this.tpMappingCurrencies.Text = "mapovani men";
            this.tpMappingCurrencies.UseVisualStyleBackColor = true;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer4.BackColor = System.Drawing.Color.Gray;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer4.Location = new System.Drawing.Point(3, 3);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.dgvCurrencies);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.panel7);
            this.splitContainer4.Size = new System.Drawing.Size(751, 447);
            this.splitContainer4.SplitterDistance = 327;
            this.splitContainer4.SplitterWidth = 2;
            this.splitContainer4.TabIndex = 29;
            // 
            // dgvCurrencies
            // 
            this.dgvCurrencies.AllowUserToAddRows = false;
            this.dgvCurrencies.AllowUserToOrderColumns = true;
            this.dgvCurrencies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCurrencies.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCurrencies.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCurrencies.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCurrencies.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgvCurrencies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCurrencies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCurrencyCode,
            this.columnCurrencyMap});
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCurrencies.DefaultCellStyle = dataGridViewCellStyle11;
            this.helpProvider1.SetHelpKeyword(this.dgvCurrencies, "money konektor mapování měn");
            this.helpProvider1.SetHelpNavigator(this.dgvCurrencies, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvCurrencies.Location = new System.Drawing.Point(0, 0);
            this.dgvCurrencies.MultiSelect = false;
            this.dgvCurrencies.Name = "dgvCurrencies";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCurrencies.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvCurrencies.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvCurrencies, true);
            this.dgvCurrencies.Size = new System.Drawing.Size(751, 328);
            this.dgvCurrencies.TabIndex = 2;
            this.dgvCurrencies.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCurrencies.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnCurrencyCode
            // 
            this.columnCurrencyCode.HeaderText = "price code";
            this.columnCurrencyCode.Name = "columnCurrencyCode";
            this.columnCurrencyCode.ReadOnly = true;
            this.columnCurrencyCode.Width = 92;
            // 
            // columnCurrencyMap
            // 
            this.columnCurrencyMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCurrencyMap.HeaderText = "map";
            this.columnCurrencyMap.Name = "columnCurrencyMap";
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.BackColor = System.Drawing.SystemColors.Info;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.lblCurrencyMappingInfo);
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(751, 118);
            this.panel7.TabIndex = 21;
            // 
            // lblCurrencyMappingInfo
            // 
            this.lblCurrencyMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrencyMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblCurrencyMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCurrencyMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCurrencyMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblCurrencyMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblCurrencyMappingInfo.Name = "lblCurrencyMappingInfo";
            this.lblCurrencyMappingInfo.ReadOnly = true;
            this.lblCurrencyMappingInfo.Size = new System.Drawing.Size(726, 98);
            this.lblCurrencyMappingInfo.TabIndex = 4;
            this.lblCurrencyMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpMappingCountries
            // 
            this.tpMappingCountries.Controls.Add(this.splitContainer5);
            this.helpProvider1.SetHelpKeyword(this.tpMappingCountries, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.tpMappingCountries, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpMappingCountries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCountries.Name = "tpMappingCountries";
            this.helpProvider1.SetShowHelp(this.tpMappingCountries, true);
            this.tpMappingCountries.Size = new System.Drawing.Size(754, 642);
            this.tpMappingCountries.TabIndex = 6;
            this.tpMappingCountries.Text = "mapovani zemi";
            this.tpMappingCountries.UseVisualStyleBackColor = true;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer5.BackColor = System.Drawing.Color.Gray;
            this.splitContainer5.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer5.Location = new System.Drawing.Point(3, 3);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.dgvCountries);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.panel8);
            this.splitContainer5.Size = new System.Drawing.Size(751, 447);
            this.splitContainer5.SplitterDistance = 327;
            this.splitContainer5.SplitterWidth = 2;
            this.splitContainer5.TabIndex = 29;
            // 
            // dgvCountries
            // 
            this.dgvCountries.AllowUserToAddRows = false;
            this.dgvCountries.AllowUserToOrderColumns = true;
            this.dgvCountries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCountries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCountries.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCountries.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCountries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvCountries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCountryName,
            this.columnCountryMap});
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCountries.DefaultCellStyle = dataGridViewCellStyle14;
            this.helpProvider1.SetHelpKeyword(this.dgvCountries, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.dgvCountries, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvCountries.Location = new System.Drawing.Point(0, 0);
            this.dgvCountries.MultiSelect = false;
            this.dgvCountries.Name = "dgvCountries";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCountries.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dgvCountries.RowHeadersVisible = false;
            this.dgvCountries.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.helpProvider1.SetShowHelp(this.dgvCountries, true);
            this.dgvCountries.Size = new System.Drawing.Size(751, 327);
            this.dgvCountries.TabIndex = 2;
            this.dgvCountries.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvCountries.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnCountryName
            // 
            this.columnCountryName.HeaderText = "country name";
            this.columnCountryName.Name = "columnCountryName";
            this.columnCountryName.ReadOnly = true;
            this.columnCountryName.Width = 108;
            // 
            // columnCountryMap
            // 
            this.columnCountryMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCountryMap.HeaderText = "map vat rate";
            this.columnCountryMap.Name = "columnCountryMap";
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.BackColor = System.Drawing.SystemColors.Info;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.lblCountryMappingInfo);
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(751, 118);
            this.panel8.TabIndex = 22;
            // 
            // lblCountryMappingInfo
            // 
            this.lblCountryMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountryMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCountryMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCountryMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblCountryMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblCountryMappingInfo.Name = "lblCountryMappingInfo";
            this.lblCountryMappingInfo.ReadOnly = true;
            this.lblCountryMappingInfo.Size = new System.Drawing.Size(724, 98);
            this.lblCountryMappingInfo.TabIndex = 5;
            this.lblCountryMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpMappingDeliveries
            // 
            this.tpMappingDeliveries.Controls.Add(this.splitContainer6);
            this.tpMappingDeliveries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingDeliveries.Name = "tpMappingDeliveries";
            this.tpMappingDeliveries.Padding = new System.Windows.Forms.Padding(3);
            this.tpMappingDeliveries.Size = new System.Drawing.Size(754, 642);
            this.tpMappingDeliveries.TabIndex = 9;
            this.tpMappingDeliveries.Text = "mapovani doprav";
            this.tpMappingDeliveries.UseVisualStyleBackColor = true;
            // 
            // splitContainer6
            // 
            this.splitContainer6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer6.BackColor = System.Drawing.Color.Gray;
            this.splitContainer6.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer6.Location = new System.Drawing.Point(3, 3);
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.dgvDeliveryMethods);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.panel10);
            this.splitContainer6.Size = new System.Drawing.Size(751, 444);
            this.splitContainer6.SplitterDistance = 326;
            this.splitContainer6.SplitterWidth = 2;
            this.splitContainer6.TabIndex = 29;
            // 
            // dgvDeliveryMethods
            // 
            this.dgvDeliveryMethods.AllowUserToAddRows = false;
            this.dgvDeliveryMethods.AllowUserToOrderColumns = true;
            this.dgvDeliveryMethods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDeliveryMethods.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDeliveryMethods.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvDeliveryMethods.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDeliveryMethods.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
            this.dgvDeliveryMethods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeliveryMethods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnInshopDeliveryMap,
            this.columnMoneyS5DeliveryMap});
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDeliveryMethods.DefaultCellStyle = dataGridViewCellStyle17;
            this.helpProvider1.SetHelpKeyword(this.dgvDeliveryMethods, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.dgvDeliveryMethods, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvDeliveryMethods.Location = new System.Drawing.Point(0, 0);
            this.dgvDeliveryMethods.MultiSelect = false;
            this.dgvDeliveryMethods.Name = "dgvDeliveryMethods";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDeliveryMethods.RowHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvDeliveryMethods.RowHeadersVisible = false;
            this.dgvDeliveryMethods.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.helpProvider1.SetShowHelp(this.dgvDeliveryMethods, true);
            this.dgvDeliveryMethods.Size = new System.Drawing.Size(751, 326);
            this.dgvDeliveryMethods.TabIndex = 23;
            this.dgvDeliveryMethods.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvDeliveryMethods.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnInshopDeliveryMap
            // 
            this.columnInshopDeliveryMap.HeaderText = "Inshop Deliveries";
            this.columnInshopDeliveryMap.Name = "columnInshopDeliveryMap";
            this.columnInshopDeliveryMap.ReadOnly = true;
            this.columnInshopDeliveryMap.Width = 130;
            // 
            // columnMoneyS5DeliveryMap
            // 
            this.columnMoneyS5DeliveryMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5DeliveryMap.HeaderText = "map Money delivery";
            this.columnMoneyS5DeliveryMap.Name = "columnMoneyS5DeliveryMap";
            // 
            // panel10
            // 
            this.panel10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel10.BackColor = System.Drawing.SystemColors.Info;
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.lblDeliveryMappingInfo);
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(751, 116);
            this.panel10.TabIndex = 24;
            // 
            // lblDeliveryMappingInfo
            // 
            this.lblDeliveryMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDeliveryMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblDeliveryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblDeliveryMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDeliveryMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblDeliveryMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblDeliveryMappingInfo.Name = "lblDeliveryMappingInfo";
            this.lblDeliveryMappingInfo.ReadOnly = true;
            this.lblDeliveryMappingInfo.Size = new System.Drawing.Size(724, 96);
            this.lblDeliveryMappingInfo.TabIndex = 5;
            this.lblDeliveryMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpMapPayments
            // 
            this.tpMapPayments.Controls.Add(this.splitContainer7);
            this.tpMapPayments.Location = new System.Drawing.Point(4, 22);
            this.tpMapPayments.Name = "tpMapPayments";
            this.tpMapPayments.Padding = new System.Windows.Forms.Padding(3);
            this.tpMapPayments.Size = new System.Drawing.Size(754, 642);
            this.tpMapPayments.TabIndex = 10;
            this.tpMapPayments.Text = "mapovani plateb";
            this.tpMapPayments.UseVisualStyleBackColor = true;
            // 
            // splitContainer7
            // 
            this.splitContainer7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer7.BackColor = System.Drawing.Color.Gray;
            this.splitContainer7.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer7.Location = new System.Drawing.Point(3, 3);
            this.splitContainer7.Name = "splitContainer7";
            this.splitContainer7.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer7.Panel1
            // 
            this.splitContainer7.Panel1.Controls.Add(this.dgvPaymentMethods);
            // 
            // splitContainer7.Panel2
            // 
            this.splitContainer7.Panel2.Controls.Add(this.panel11);
            this.splitContainer7.Size = new System.Drawing.Size(751, 447);
            this.splitContainer7.SplitterDistance = 327;
            this.splitContainer7.SplitterWidth = 2;
            this.splitContainer7.TabIndex = 29;
            // 
            // dgvPaymentMethods
            // 
            this.dgvPaymentMethods.AllowUserToAddRows = false;
            this.dgvPaymentMethods.AllowUserToOrderColumns = true;
            this.dgvPaymentMethods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPaymentMethods.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvPaymentMethods.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvPaymentMethods.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaymentMethods.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.dgvPaymentMethods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPaymentMethods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnInshopPaymentMap,
            this.columnMoneyS5PaymentMap});
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaymentMethods.DefaultCellStyle = dataGridViewCellStyle20;
            this.helpProvider1.SetHelpKeyword(this.dgvPaymentMethods, "money konektor mapování zemí");
            this.helpProvider1.SetHelpNavigator(this.dgvPaymentMethods, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvPaymentMethods.Location = new System.Drawing.Point(0, 0);
            this.dgvPaymentMethods.Margin = new System.Windows.Forms.Padding(0);
            this.dgvPaymentMethods.MultiSelect = false;
            this.dgvPaymentMethods.Name = "dgvPaymentMethods";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPaymentMethods.RowHeadersDefaultCellStyle = dataGridViewCellStyle21;
            this.dgvPaymentMethods.RowHeadersVisible = false;
            this.dgvPaymentMethods.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.helpProvider1.SetShowHelp(this.dgvPaymentMethods, true);
            this.dgvPaymentMethods.Size = new System.Drawing.Size(751, 327);
            this.dgvPaymentMethods.TabIndex = 25;
            this.dgvPaymentMethods.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellEndEdit);
            this.dgvPaymentMethods.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnInshopPaymentMap
            // 
            this.columnInshopPaymentMap.HeaderText = "Inshop Payments";
            this.columnInshopPaymentMap.Name = "columnInshopPaymentMap";
            this.columnInshopPaymentMap.ReadOnly = true;
            this.columnInshopPaymentMap.Width = 128;
            // 
            // columnMoneyS5PaymentMap
            // 
            this.columnMoneyS5PaymentMap.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnMoneyS5PaymentMap.HeaderText = "map Money payment";
            this.columnMoneyS5PaymentMap.Name = "columnMoneyS5PaymentMap";
            // 
            // panel11
            // 
            this.panel11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel11.BackColor = System.Drawing.SystemColors.Info;
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.lblPaymentMappingInfo);
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(751, 121);
            this.panel11.TabIndex = 26;
            // 
            // lblPaymentMappingInfo
            // 
            this.lblPaymentMappingInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPaymentMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblPaymentMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPaymentMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPaymentMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblPaymentMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPaymentMappingInfo.Name = "lblPaymentMappingInfo";
            this.lblPaymentMappingInfo.ReadOnly = true;
            this.lblPaymentMappingInfo.Size = new System.Drawing.Size(724, 108);
            this.lblPaymentMappingInfo.TabIndex = 5;
            this.lblPaymentMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // tpImportSettings
            // 
            this.tpImportSettings.Controls.Add(this.tbcImportSettings);
            this.tpImportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpImportSettings.Name = "tpImportSettings";
            this.tpImportSettings.Size = new System.Drawing.Size(754, 642);
            this.tpImportSettings.TabIndex = 3;
            this.tpImportSettings.Text = "Import setting";
            this.tpImportSettings.UseVisualStyleBackColor = true;
            // 
            // tbcImportSettings
            // 
            this.tbcImportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCatalogue);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCustomer);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsOrders);
            this.tbcImportSettings.Controls.Add(this.stwStoreStates_name);
            this.tbcImportSettings.Location = new System.Drawing.Point(12, 28);
            this.tbcImportSettings.Name = "tbcImportSettings";
            this.tbcImportSettings.SelectedIndex = 0;
            this.tbcImportSettings.Size = new System.Drawing.Size(728, 422);
            this.tbcImportSettings.TabIndex = 0;
            // 
            // tbpImportSettingsCatalogue
            // 
            this.tbpImportSettingsCatalogue.Controls.Add(this.btnCatalogueSchemaReset);
            this.tbpImportSettingsCatalogue.Controls.Add(this.stwCatalogue);
            this.tbpImportSettingsCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCatalogue.Name = "tbpImportSettingsCatalogue";
            this.tbpImportSettingsCatalogue.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCatalogue.Size = new System.Drawing.Size(720, 396);
            this.tbpImportSettingsCatalogue.TabIndex = 0;
            this.tbpImportSettingsCatalogue.Text = "katalog";
            this.tbpImportSettingsCatalogue.UseVisualStyleBackColor = true;
            // 
            // btnCatalogueSchemaReset
            // 
            this.btnCatalogueSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCatalogueSchemaReset.Location = new System.Drawing.Point(614, 354);
            this.btnCatalogueSchemaReset.Name = "btnCatalogueSchemaReset";
            this.btnCatalogueSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCatalogueSchemaReset.TabIndex = 1;
            this.btnCatalogueSchemaReset.Text = "button1";
            this.btnCatalogueSchemaReset.UseVisualStyleBackColor = true;
            this.btnCatalogueSchemaReset.Click += new System.EventHandler(this.btnCatalogueSchemaReset_Click);
            // 
            // stwCatalogue
            // 
            this.stwCatalogue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCatalogue.Location = new System.Drawing.Point(6, 3);
            this.stwCatalogue.Name = "stwCatalogue";
            this.stwCatalogue.Size = new System.Drawing.Size(708, 345);
            this.stwCatalogue.SupportConditions = false;
            this.stwCatalogue.TabIndex = 0;
            this.stwCatalogue.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsCustomer
            // 
            this.tbpImportSettingsCustomer.Controls.Add(this.btnCustomerSchemaReset);
            this.tbpImportSettingsCustomer.Controls.Add(this.stwCustomer);
            this.tbpImportSettingsCustomer.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCustomer.Name = "tbpImportSettingsCustomer";
            this.tbpImportSettingsCustomer.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCustomer.Size = new System.Drawing.Size(720, 396);
            this.tbpImportSettingsCustomer.TabIndex = 1;
            this.tbpImportSettingsCustomer.Text = "zakaznici";
            this.tbpImportSettingsCustomer.UseVisualStyleBackColor = true;
            // 
            // btnCustomerSchemaReset
            // 
            this.btnCustomerSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomerSchemaReset.Location = new System.Drawing.Point(614, 354);
            this.btnCustomerSchemaReset.Name = "btnCustomerSchemaReset";
            this.btnCustomerSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCustomerSchemaReset.TabIndex = 1;
            this.btnCustomerSchemaReset.Text = "button1";
            this.btnCustomerSchemaReset.UseVisualStyleBackColor = true;
            this.btnCustomerSchemaReset.Click += new System.EventHandler(this.btnCustomerSchemaReset_Click);
            // 
            // stwCustomer
            // 
            this.stwCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stwCustomer.Location = new System.Drawing.Point(3, 3);
            this.stwCustomer.Name = "stwCustomer";
            this.stwCustomer.Size = new System.Drawing.Size(711, 345);
            this.stwCustomer.SupportConditions = false;
            this.stwCustomer.TabIndex = 0;
            this.stwCustomer.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsOrders
            // 
            this.tbpImportSettingsOrders.Controls.Add(this.btnOrderSchemaReset);
            this.tbpImportSettingsOrders.Controls.Add(this.stwOrders);
            this.tbpImportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsOrders.Name = "tbpImportSettingsOrders";
            this.tbpImportSettingsOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsOrders.Size = new System.Drawing.Size(720, 396);
            this.tbpImportSettingsOrders.TabIndex = 2;
            this.tbpImportSettingsOrders.Text = "objednavky";
            this.tbpImportSettingsOrders.UseVisualStyleBackColor = true;
            // 
            // btnOrderSchemaReset
            // 
            this.btnOrderSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrderSchemaReset.Location = new System.Drawing.Point(614, 354);
            this.btnOrderSchemaReset.Name = "btnOrderSchemaReset";
            this.btnOrderSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnOrderSchemaReset.TabIndex = 1;
            this.btnOrderSchemaReset.Text = "button2";
            this.btnOrderSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderSchemaReset.Click += new System.EventHandler(this.btnOrderSchemaReset_Click);
            // 
            // stwOrders
            // 
            this.stwOrders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrders.Location = new System.Drawing.Point(3, 3);
            this.stwOrders.Name = "stwOrders";
            this.stwOrders.Size = new System.Drawing.Size(711, 345);
            this.stwOrders.SupportConditions = false;
            this.stwOrders.TabIndex = 0;
            this.stwOrders.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // stwStoreStates_name
            // 
            this.stwStoreStates_name.Controls.Add(this.stwStoreStates);
            this.stwStoreStates_name.Location = new System.Drawing.Point(4, 22);
            this.stwStoreStates_name.Name = "stwStoreStates_name";
            this.stwStoreStates_name.Padding = new System.Windows.Forms.Padding(3);
            this.stwStoreStates_name.Size = new System.Drawing.Size(720, 396);
            this.stwStoreStates_name.TabIndex = 3;
            this.stwStoreStates_name.Text = "Stav Skladu";
            this.stwStoreStates_name.UseVisualStyleBackColor = true;
            // 
            // stwStoreStates
            // 
            this.stwStoreStates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stwStoreStates.Location = new System.Drawing.Point(6, 6);
            this.stwStoreStates.Name = "stwStoreStates";
            this.stwStoreStates.Size = new System.Drawing.Size(708, 365);
            this.stwStoreStates.SupportConditions = false;
            this.stwStoreStates.TabIndex = 1;
            // 
            // tpExportSettings
            // 
            this.tpExportSettings.Controls.Add(this.tbcExportSettings);
            this.tpExportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpExportSettings.Name = "tpExportSettings";
            this.tpExportSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpExportSettings.Size = new System.Drawing.Size(754, 642);
            this.tpExportSettings.TabIndex = 8;
            this.tpExportSettings.Text = "Export setting";
            this.tpExportSettings.UseVisualStyleBackColor = true;
            // 
            // tbcExportSettings
            // 
            this.tbcExportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbcExportSettings.Controls.Add(this.tbpExportSettingsOrders);
            this.tbcExportSettings.Location = new System.Drawing.Point(13, 22);
            this.tbcExportSettings.Name = "tbcExportSettings";
            this.tbcExportSettings.SelectedIndex = 0;
            this.tbcExportSettings.Size = new System.Drawing.Size(700, 425);
            this.tbcExportSettings.TabIndex = 1;
            // 
            // tbpExportSettingsOrders
            // 
            this.tbpExportSettingsOrders.Controls.Add(this.btnOrderExportSchemaReset);
            this.tbpExportSettingsOrders.Controls.Add(this.stwOrdersExport);
            this.tbpExportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpExportSettingsOrders.Name = "tbpExportSettingsOrders";
            this.tbpExportSettingsOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tbpExportSettingsOrders.Size = new System.Drawing.Size(692, 399);
            this.tbpExportSettingsOrders.TabIndex = 2;
            this.tbpExportSettingsOrders.Text = "objednavky";
            this.tbpExportSettingsOrders.UseVisualStyleBackColor = true;
            // 
            // btnOrderExportSchemaReset
            // 
            this.btnOrderExportSchemaReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOrderExportSchemaReset.Location = new System.Drawing.Point(586, 357);
            this.btnOrderExportSchemaReset.Name = "btnOrderExportSchemaReset";
            this.btnOrderExportSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnOrderExportSchemaReset.TabIndex = 1;
            this.btnOrderExportSchemaReset.Text = "button2";
            this.btnOrderExportSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderExportSchemaReset.Click += new System.EventHandler(this.btnOrderExportSchemaReset_Click);
            // 
            // stwOrdersExport
            // 
            this.stwOrdersExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stwOrdersExport.Location = new System.Drawing.Point(3, 3);
            this.stwOrdersExport.Name = "stwOrdersExport";
            this.stwOrdersExport.Size = new System.Drawing.Size(683, 348);
            this.stwOrdersExport.SupportConditions = false;
            this.stwOrdersExport.TabIndex = 0;
            this.stwOrdersExport.ValueChanged += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tpHistory
            // 
            this.tpHistory.Controls.Add(this.logProtocolExplorer2);
            this.helpProvider1.SetHelpKeyword(this.tpHistory, "money konektor historie");
            this.helpProvider1.SetHelpNavigator(this.tpHistory, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.tpHistory.Location = new System.Drawing.Point(4, 22);
            this.tpHistory.Name = "tpHistory";
            this.tpHistory.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpHistory, true);
            this.tpHistory.Size = new System.Drawing.Size(754, 642);
            this.tpHistory.TabIndex = 7;
            this.tpHistory.Text = "historie";
            this.tpHistory.UseVisualStyleBackColor = true;
            // 
            // logProtocolExplorer2
            // 
            this.logProtocolExplorer2.DBName = null;
            this.logProtocolExplorer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.logProtocolExplorer2, "money konektor historie");
            this.helpProvider1.SetHelpNavigator(this.logProtocolExplorer2, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.logProtocolExplorer2.LanguageManager = null;
            this.logProtocolExplorer2.Location = new System.Drawing.Point(3, 3);
            this.logProtocolExplorer2.Name = "logProtocolExplorer2";
            this.logProtocolExplorer2.OpenCurrentDay = true;
            this.helpProvider1.SetShowHelp(this.logProtocolExplorer2, true);
            this.logProtocolExplorer2.ShowLast = true;
            this.logProtocolExplorer2.Size = new System.Drawing.Size(748, 636);
            this.logProtocolExplorer2.SqlServer = null;
            this.logProtocolExplorer2.TabIndex = 1;
            this.logProtocolExplorer2.ViewerTitle = null;
            this.logProtocolExplorer2.YearLabel = "Rok {0}";
            // 
            // ofdMoneyFile
            // 
            this.ofdMoneyFile.DefaultExt = "MonS3.exe";
            this.ofdMoneyFile.FileName = "MonS3.exe";
            this.ofdMoneyFile.Filter = "MonS3.exe|MonS3.exe";
            this.ofdMoneyFile.Title = "Money S3";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.tsbImport,
            this.tsbExport,
            this.tsbConvert,
            this.tsbSetupWizard});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(788, 25);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AnyKeyDown);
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
            // tsbImport
            // 
            this.tsbImport.Image = ((System.Drawing.Image)(resources.GetObject("tsbImport.Image")));
            this.tsbImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbImport.Name = "tsbImport";
            this.tsbImport.Size = new System.Drawing.Size(63, 22);
            this.tsbImport.Text = "Import";
            this.tsbImport.Click += new System.EventHandler(this.tsbImport_Click);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = ((System.Drawing.Image)(resources.GetObject("tsbExport.Image")));
            this.tsbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new System.Drawing.Size(61, 22);
            this.tsbExport.Text = "Export";
            this.tsbExport.Click += new System.EventHandler(this.tsbExport_Click);
            // 
            // tsbConvert
            // 
            this.tsbConvert.Enabled = false;
            this.tsbConvert.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.Convert;
            this.tsbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConvert.Name = "tsbConvert";
            this.tsbConvert.Size = new System.Drawing.Size(181, 22);
            this.tsbConvert.Text = "Přechod ze starého propojení";
            this.tsbConvert.Click += new System.EventHandler(this.tsbConvert_Click);
            // 
            // tsbSetupWizard
            // 
            this.tsbSetupWizard.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.MoneyConnector;
            this.tsbSetupWizard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetupWizard.Name = "tsbSetupWizard";
            this.tsbSetupWizard.Size = new System.Drawing.Size(141, 22);
            this.tsbSetupWizard.Text = "Pruvodce nastavenim";
            this.tsbSetupWizard.Visible = false;
            this.tsbSetupWizard.Click += new System.EventHandler(this.tsbSetupWizard_Click);
            // 
            // tpHeadLine
            // 
            this.tpHeadLine.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeadLine.BackgroundImageAlign = Quaretix.InShop.Designer.GUI.Components.ImageAlign.TopLeft;
            this.tpHeadLine.BackgroundImageEnabled = false;
            this.tpHeadLine.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeadLine.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeadLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeadLine.DoubleBufferedEnabled = true;
            this.tpHeadLine.DrawBottomLine = true;
            this.tpHeadLine.DrawGradient = false;
            this.tpHeadLine.DrawLeftLine = false;
            this.tpHeadLine.DrawRightLine = false;
            this.tpHeadLine.DrawTopLine = false;
            this.tpHeadLine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpHeadLine.ForeColor = System.Drawing.Color.White;
            this.tpHeadLine.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeadLine.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeadLine.GradientAngle = 90F;
            this.tpHeadLine.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeadLine.Image = null;
            this.tpHeadLine.ImageXPos = 4;
            this.tpHeadLine.ImageYPos = 3;
            this.tpHeadLine.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpHeadLine.Location = new System.Drawing.Point(0, 0);
            this.tpHeadLine.Name = "tpHeadLine";
            this.tpHeadLine.Resizable = false;
            this.tpHeadLine.Size = new System.Drawing.Size(788, 25);
            this.tpHeadLine.TabIndex = 7;
            this.tpHeadLine.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpHeadLine.ThemesEnabled = true;
            this.tpHeadLine.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "..\\help\\cs-CZ\\i4help.chm";
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties.Resources.money_32;
            this.pbImage.Location = new System.Drawing.Point(14, 63);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 32);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // warningControl
            // 
            this.warningControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.warningControl.Caption = null;
            this.warningControl.Location = new System.Drawing.Point(269, 53);
            this.warningControl.Message = null;
            this.warningControl.Name = "warningControl";
            this.warningControl.Size = new System.Drawing.Size(507, 53);
            this.warningControl.TabIndex = 13;
            this.warningControl.Visible = false;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.warningControl);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tpHeadLine);
            this.Controls.Add(this.lblTabDesc);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.tcMoneySettings);
            this.helpProvider1.SetHelpKeyword(this, "money konektor začínáme");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.Name = "ModuleControl";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(788, 792);
            this.Load += new System.EventHandler(this.ModuleControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);
            this.tcMoneySettings.ResumeLayout(false);
            this.tpPreferenceSettings.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlCommunication.ResumeLayout(false);
            this.pnlCommunication.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tpMappingVatRates.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).EndInit();
            this.panel9.ResumeLayout(false);
            this.tpMappingPriceLists.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).EndInit();
            this.panel6.ResumeLayout(false);
            this.tpLanguages.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLanguages)).EndInit();
            this.panel12.ResumeLayout(false);
            this.tpMappingCurrencies.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).EndInit();
            this.panel7.ResumeLayout(false);
            this.tpMappingCountries.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).EndInit();
            this.panel8.ResumeLayout(false);
            this.tpMappingDeliveries.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
            this.splitContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeliveryMethods)).EndInit();
            this.panel10.ResumeLayout(false);
            this.tpMapPayments.ResumeLayout(false);
            this.splitContainer7.Panel1.ResumeLayout(false);
            this.splitContainer7.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer7)).EndInit();
            this.splitContainer7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaymentMethods)).EndInit();
            this.panel11.ResumeLayout(false);
            this.tpImportSettings.ResumeLayout(false);
            this.tbcImportSettings.ResumeLayout(false);
            this.tbpImportSettingsCatalogue.ResumeLayout(false);
            this.tbpImportSettingsCustomer.ResumeLayout(false);
            this.tbpImportSettingsOrders.ResumeLayout(false);
            this.stwStoreStates_name.ResumeLayout(false);
            this.tpExportSettings.ResumeLayout(false);
            this.tbcExportSettings.ResumeLayout(false);
            this.tbpExportSettingsOrders.ResumeLayout(false);
            this.tpHistory.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
