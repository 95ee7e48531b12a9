using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.MainApplication.Codebooks;
using Quaretix.InShop.Designer.DataTransfer.Client;
using Quaretix.InShop.Utils.General.Files;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region Components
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbConvert = new System.Windows.Forms.ToolStripButton();
            this.tssSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tbsBackUpSetting = new System.Windows.Forms.ToolStripButton();
            this.tbsRestoreSetting = new System.Windows.Forms.ToolStripButton();
            this.tcPohodaSettings = new System.Windows.Forms.TabControl();
            this.tpPreferenceSettings = new System.Windows.Forms.TabPage();
            this.pnlCustomers = new System.Windows.Forms.Panel();
            this.gbxImportCustomerFilter = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWarningCustomerText2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblWarningCustomer = new System.Windows.Forms.Label();
            this.lblWarningCustomerText = new System.Windows.Forms.Label();
            this.tbxUserCustomerFilterName = new System.Windows.Forms.TextBox();
            this.rbtnCustomersByFilter = new System.Windows.Forms.RadioButton();
            this.rbtnAllCustomersFromPohoda = new System.Windows.Forms.RadioButton();
            this.rbParseNameTitlesAsPartName = new System.Windows.Forms.RadioButton();
            this.rbParseNameTitlesIndependently = new System.Windows.Forms.RadioButton();
            this.chbParseNameTitles = new System.Windows.Forms.CheckBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.cmbAddress = new System.Windows.Forms.ComboBox();
            this.chbUnregisteredToAddressbook = new System.Windows.Forms.CheckBox();
            this.chbSurnameToCompaneyName = new System.Windows.Forms.CheckBox();
            this.grbZakaznici = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlOrders = new System.Windows.Forms.Panel();
            this.cbxExportBonusDiscount = new System.Windows.Forms.CheckBox();
            this.cbxExportVolumeDiscount = new System.Windows.Forms.CheckBox();
            this.cbxExportCarrierPohoda = new System.Windows.Forms.CheckBox();
            this.chbCurrencyToDefaultCurrency = new System.Windows.Forms.CheckBox();
            this.avOrderEetFormatString = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblOmitOrdersWithoutItems = new System.Windows.Forms.Label();
            this.checkOmitOrdersWithoutItems = new System.Windows.Forms.CheckBox();
            this.avOrderCommentFormator = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avOrderTextFormator = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.bInsertText = new System.Windows.Forms.Button();
            this.bInsertComment = new System.Windows.Forms.Button();
            this.checkOmitOrdersWithoutAddress = new System.Windows.Forms.CheckBox();
            this.lbOrderDateTimeIgnoreTo = new System.Windows.Forms.Label();
            this.dtpOrderDateTimeIgnoreTo = new System.Windows.Forms.DateTimePicker();
            this.txbPaymentAsOrderItemVatRate = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txbPackingAsOrderItemVatRate = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.txbPostageAsOrderItemVatRate = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lblPaymentAsOrderItem = new System.Windows.Forms.Label();
            this.lblPackingAsOrderItem = new System.Windows.Forms.Label();
            this.lblPostageAsOrderItem = new System.Windows.Forms.Label();
            this.lblLike3 = new System.Windows.Forms.Label();
            this.lblLike2 = new System.Windows.Forms.Label();
            this.lblLike1 = new System.Windows.Forms.Label();
            this.txbPaymentAsOrderItemText = new System.Windows.Forms.TextBox();
            this.cmbPaymentAsOrderItem = new System.Windows.Forms.ComboBox();
            this.txbPackingAsOrderItemText = new System.Windows.Forms.TextBox();
            this.cmbPackingAsOrderItem = new System.Windows.Forms.ComboBox();
            this.txbPostageAsOrderItemText = new System.Windows.Forms.TextBox();
            this.cmbPostageAsOrderItem = new System.Windows.Forms.ComboBox();
            this.grbObjednavky = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbChargesWithVat = new System.Windows.Forms.CheckBox();
            this.cbPriceWithVat = new System.Windows.Forms.CheckBox();
            this.bInsertEET = new System.Windows.Forms.Button();
            this.pnlAdvancedOptions = new System.Windows.Forms.Panel();
            this.txtStylesheetTemplatesLocation = new System.Windows.Forms.TextBox();
            this.lblStylesheetTemplatesLocation = new System.Windows.Forms.Label();
            this.grbPokrocileVolby = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.btnStylesheetBrowse = new System.Windows.Forms.Button();
            this.cbLogService = new System.Windows.Forms.CheckBox();
            this.pnlCommodity = new System.Windows.Forms.Panel();
            this.cbxImportSettlingExtraPay = new System.Windows.Forms.CheckBox();
            this.lblWarningDuplicityKatNo = new System.Windows.Forms.Label();
            this.cbxImportProductInNotMapStoreroom = new System.Windows.Forms.CheckBox();
            this.cbxJoinDifferentStorerooms = new System.Windows.Forms.CheckBox();
            this.chbImportIndividualPrice = new System.Windows.Forms.CheckBox();
            this.chbUseTreeAsDepartment = new System.Windows.Forms.CheckBox();
            this.chbUseNotNegativeCount = new System.Windows.Forms.CheckBox();
            this.gbSale = new System.Windows.Forms.GroupBox();
            this.gbActionPrices = new System.Windows.Forms.Panel();
            this.rbSale = new System.Windows.Forms.RadioButton();
            this.rbActionPricesList = new System.Windows.Forms.RadioButton();
            this.lblActionPricesList = new System.Windows.Forms.Label();
            this.lblPreferSale = new System.Windows.Forms.Label();
            this.lblSale = new System.Windows.Forms.Label();
            this.rbPreferSalePrice = new System.Windows.Forms.RadioButton();
            this.avleMeasureUnitNameForSalePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avleMeasureUnitNameForSale = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.rbPreferSale = new System.Windows.Forms.RadioButton();
            this.chbUseCountMinusReservation = new System.Windows.Forms.CheckBox();
            this.chbUseCountMinusReceivedOrders = new System.Windows.Forms.CheckBox();
            this.lblEnhancedDescriptionFrom = new System.Windows.Forms.Label();
            this.cmbEnhancedDescriptionFrom = new System.Windows.Forms.ComboBox();
            this.lblDescriptionFrom = new System.Windows.Forms.Label();
            this.cmbDescriptionFrom = new System.Windows.Forms.ComboBox();
            this.lblNameFrom = new System.Windows.Forms.Label();
            this.cmbNameFrom = new System.Windows.Forms.ComboBox();
            this.lblCatalogueNumber = new System.Windows.Forms.Label();
            this.cmbCatalogueNumber = new System.Windows.Forms.ComboBox();
            this.cmbBatchProductType = new System.Windows.Forms.ComboBox();
            this.chbUseBatchAsProduct = new System.Windows.Forms.CheckBox();
            this.chbIsExtraPayWithVat = new System.Windows.Forms.CheckBox();
            this.avleAuthorExtraPayCodes = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avleSettlingExtraPayCodes = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.lblProductImportRequestType = new System.Windows.Forms.Label();
            this.txbProductImportRequestValue = new System.Windows.Forms.TextBox();
            this.cmbProductImportRequestType = new System.Windows.Forms.ComboBox();
            this.chbUseStorageTreeAsLevels = new System.Windows.Forms.CheckBox();
            this.chbProductParameterAsSelectable = new System.Windows.Forms.CheckBox();
            this.grbZbozi = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.pnlCommunication = new System.Windows.Forms.Panel();
            this.btnShowPassword = new System.Windows.Forms.Button();
            this.cmbListIstalledLanguageVersion = new System.Windows.Forms.ComboBox();
            this.lblListIstalledLanguageVersion = new System.Windows.Forms.Label();
            this.cmbImportWithSelectedLanguague = new System.Windows.Forms.ComboBox();
            this.chbImportWithSelectedLanguague = new System.Windows.Forms.CheckBox();
            this.lblConnectorAppFolder = new System.Windows.Forms.Label();
            this.btnConnectorAppFolder = new System.Windows.Forms.Button();
            this.txtConnectorAppFolder = new System.Windows.Forms.TextBox();
            this.btnImportSourceFileLocation = new System.Windows.Forms.Button();
            this.lblListAccountingUnit = new System.Windows.Forms.Label();
            this.cmbListAccountingUnit = new System.Windows.Forms.ComboBox();
            this.btnLoadListAccountingUnit = new System.Windows.Forms.Button();
            this.lblImportSourceFileLocation = new System.Windows.Forms.Label();
            this.txbImportSourceFileLocation = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txbUserName = new System.Windows.Forms.TextBox();
            this.lblExternalHomeCurrency = new System.Windows.Forms.Label();
            this.txbExternalHomeCurrency = new System.Windows.Forms.TextBox();
            this.btnChangeAppPath = new System.Windows.Forms.Button();
            this.grCommunication = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.tpMappingVatRates = new System.Windows.Forms.TabPage();
            this.pnlVatRadetsMappingInfo = new System.Windows.Forms.Panel();
            this.lblVatRateMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvVatRates = new System.Windows.Forms.DataGridView();
            this.columnVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMapVatRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingCurrencies = new System.Windows.Forms.TabPage();
            this.dgvCurrencies = new System.Windows.Forms.DataGridView();
            this.columnCurrencyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCurrencyMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingPriceLists = new System.Windows.Forms.TabPage();
            this.pnlPricesListMappingInfo = new System.Windows.Forms.Panel();
            this.lblPricelistMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvPriceLists = new System.Windows.Forms.DataGridView();
            this.columnPriceListName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPriceListMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPriceWithVat = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tpMappingCountries = new System.Windows.Forms.TabPage();
            this.pnlCountryMappingInfo = new System.Windows.Forms.Panel();
            this.lblCountryMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvCountries = new System.Windows.Forms.DataGridView();
            this.columnCountryName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCountryMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingPayments = new System.Windows.Forms.TabPage();
            this.pnlPaymentMappingInfo = new System.Windows.Forms.Panel();
            this.lblPaymentMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvPayments = new System.Windows.Forms.DataGridView();
            this.columnPaymentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPaymentMap = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingStorages = new System.Windows.Forms.TabPage();
            this.pnlStoreMappingInfo = new System.Windows.Forms.Panel();
            this.lblStoreMappingInfo = new System.Windows.Forms.RichTextBox();
            this.dgvMappingStorages = new System.Windows.Forms.DataGridView();
            this.dgcStorageName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcMapStorage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMappingCarriers = new System.Windows.Forms.TabPage();
            this.pnlCarriersMappingInfo = new System.Windows.Forms.Panel();
            this.rtxMappingCarriers = new System.Windows.Forms.RichTextBox();
            this.dgvMappingCarriers = new System.Windows.Forms.DataGridView();
            this.dgcCarrierInshop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcCarrierPohoda = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpImportExportSettings = new System.Windows.Forms.TabPage();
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
            this.tpHistory = new System.Windows.Forms.TabPage();
            this.logProtocolExplorer1 = new Quaretix.InShop.Designer.GUI.Components.LogProtocolExplorer();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpHeadLine = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.mkToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.warningControl = new Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary.SetupWarning();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.wpWarning = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
            this.toolStrip1.SuspendLayout();
            this.tcPohodaSettings.SuspendLayout();
            this.tpPreferenceSettings.SuspendLayout();
            this.pnlCustomers.SuspendLayout();
            this.gbxImportCustomerFilter.SuspendLayout();
            this.pnlOrders.SuspendLayout();
            this.pnlAdvancedOptions.SuspendLayout();
            this.pnlCommodity.SuspendLayout();
            this.gbSale.SuspendLayout();
            this.gbActionPrices.SuspendLayout();
            this.pnlCommunication.SuspendLayout();
            this.tpMappingVatRates.SuspendLayout();
            this.pnlVatRadetsMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).BeginInit();
            this.tpMappingCurrencies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).BeginInit();
            this.tpMappingPriceLists.SuspendLayout();
            this.pnlPricesListMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).BeginInit();
            this.tpMappingCountries.SuspendLayout();
            this.pnlCountryMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).BeginInit();
            this.tpMappingPayments.SuspendLayout();
            this.pnlPaymentMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPayments)).BeginInit();
            this.tpMappingStorages.SuspendLayout();
            this.pnlStoreMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingStorages)).BeginInit();
            this.tpMappingCarriers.SuspendLayout();
            this.pnlCarriersMappingInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingCarriers)).BeginInit();
            this.tpImportExportSettings.SuspendLayout();
            this.tbcImportSettings.SuspendLayout();
            this.tbpImportSettingsCatalogue.SuspendLayout();
            this.tbpImportSettingsCustomer.SuspendLayout();
            this.tbpImportSettingsOrders.SuspendLayout();
            this.tpHistory.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges,
            this.tsbImport,
            this.tsbExport,
            this.tsbConvert,
            this.tssSeparator,
            this.tbsBackUpSetting,
            this.tbsRestoreSetting});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(825, 25);
            this.toolStrip1.TabIndex = 10;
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
            this.tsbConvert.Image = global::PohodaConnectorModule.Properties.Resources.Convert;
            this.tsbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConvert.Name = "tsbConvert";
            this.tsbConvert.Size = new System.Drawing.Size(149, 22);
            this.tsbConvert.Text = "Prevod ucetni jednotky";
            this.tsbConvert.Click += new System.EventHandler(this.tsbConvert_Click);
            //
            //tssSeparator
            this.tssSeparator.Name = "tssSeparator";
            this.tssSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// tbsBackUpSetting
			// 
			this.tbsBackUpSetting.ImageAlign = ContentAlignment.MiddleLeft;
			this.tbsBackUpSetting.ImageTransparentColor = Color.Magenta;
			this.tbsBackUpSetting.Name = "tbsBackUpSetting";
			this.tbsBackUpSetting.Size = new System.Drawing.Size(100, 22);
			this.tbsBackUpSetting.Text = "Záloha nastavení";
			this.tbsBackUpSetting.TextAlign = ContentAlignment.MiddleLeft;
			this.tbsBackUpSetting.Click += new System.EventHandler(this.tbsBackUpSetting_Click);
			// 
			// tbsRestoreSetting
			// 
			this.tbsRestoreSetting.ImageAlign = ContentAlignment.MiddleLeft;
			this.tbsRestoreSetting.ImageTransparentColor = Color.Magenta;
			this.tbsRestoreSetting.Name = "tbsRestoreSetting";
			this.tbsRestoreSetting.Size = new System.Drawing.Size(116, 22);
			this.tbsRestoreSetting.Text = "Obnovení nastavení";
			this.tbsRestoreSetting.Click += new System.EventHandler(this.tbsRestoreSetting_Click);
            // 
            // tcPohodaSettings
            // 
            this.tcPohodaSettings.Controls.Add(this.tpPreferenceSettings);
            this.tcPohodaSettings.Controls.Add(this.tpMappingVatRates);
            this.tcPohodaSettings.Controls.Add(this.tpMappingCurrencies);    
            this.tcPohodaSettings.Controls.Add(this.tpMappingPriceLists);
            this.tcPohodaSettings.Controls.Add(this.tpMappingCountries);
            this.tcPohodaSettings.Controls.Add(this.tpMappingPayments);
            this.tcPohodaSettings.Controls.Add(this.tpMappingStorages);
            this.tcPohodaSettings.Controls.Add(this.tpMappingCarriers);
            this.tcPohodaSettings.Controls.Add(this.tpImportExportSettings);
            this.tcPohodaSettings.Controls.Add(this.tpHistory);
            this.tcPohodaSettings.Dock = DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.tcPohodaSettings, "pohodaKonektor\\GetStarted.html");
            this.helpProvider1.SetHelpNavigator(this.tcPohodaSettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tcPohodaSettings.Location = new System.Drawing.Point(0, 155);
            this.tcPohodaSettings.Name = "tcPohodaSettings";
            this.tcPohodaSettings.SelectedIndex = 0;
            this.helpProvider1.SetShowHelp(this.tcPohodaSettings, true);
            this.tcPohodaSettings.Size = new System.Drawing.Size(825, 818);
            this.tcPohodaSettings.TabIndex = 11;
            this.tcPohodaSettings.SelectedIndexChanged += new System.EventHandler(this.tcPohodaSettings_SelectedIndexChanged);
            // 
            // tpPreferenceSettings
            // 
            this.tpPreferenceSettings.AutoScroll = true;
            this.tpPreferenceSettings.AutoScrollMargin = new Size(5, 5);
            this.tpPreferenceSettings.Controls.Add(this.pnlCustomers);
            this.tpPreferenceSettings.Controls.Add(this.pnlOrders);
            this.tpPreferenceSettings.Controls.Add(this.pnlAdvancedOptions);
            this.tpPreferenceSettings.Controls.Add(this.pnlCommodity);
            this.tpPreferenceSettings.Controls.Add(this.pnlCommunication);
            this.helpProvider1.SetHelpKeyword(this.tpPreferenceSettings, "pohodaKonektor\\PreferenceSettings.html");
            this.helpProvider1.SetHelpNavigator(this.tpPreferenceSettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tpPreferenceSettings.Location = new System.Drawing.Point(4, 22);
            this.tpPreferenceSettings.Name = "tpPreferenceSettings";
            this.tpPreferenceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpPreferenceSettings, true);
            this.tpPreferenceSettings.Size = new System.Drawing.Size(817, 792);
            this.tpPreferenceSettings.TabIndex = 0;
            this.tpPreferenceSettings.Text = "nastevni preferenci";
            this.tpPreferenceSettings.UseVisualStyleBackColor = true;
            // 
            // pnlCustomers
            // 
            this.pnlCustomers.BackColor = Color.Transparent;
            this.pnlCustomers.Controls.Add(this.gbxImportCustomerFilter);
            this.pnlCustomers.Controls.Add(this.rbParseNameTitlesAsPartName);
            this.pnlCustomers.Controls.Add(this.rbParseNameTitlesIndependently);
            this.pnlCustomers.Controls.Add(this.chbParseNameTitles);
            this.pnlCustomers.Controls.Add(this.lblAddress);
            this.pnlCustomers.Controls.Add(this.cmbAddress);
            this.pnlCustomers.Controls.Add(this.chbUnregisteredToAddressbook);
            this.pnlCustomers.Controls.Add(this.chbSurnameToCompaneyName);
            this.pnlCustomers.Controls.Add(this.grbZakaznici);
            this.pnlCustomers.Location = new System.Drawing.Point(7, 1290);
            this.pnlCustomers.Name = "pnlCustomers";
            this.pnlCustomers.Size = new System.Drawing.Size(787, 268);
            this.pnlCustomers.TabIndex = 59;
            // 
            // gbxImportCustomerFilter
            // 
            this.gbxImportCustomerFilter.Controls.Add(this.label1);
            this.gbxImportCustomerFilter.Controls.Add(this.lblWarningCustomerText2);
            this.gbxImportCustomerFilter.Controls.Add(this.label2);
            this.gbxImportCustomerFilter.Controls.Add(this.lblWarningCustomer);
            this.gbxImportCustomerFilter.Controls.Add(this.lblWarningCustomerText);
            this.gbxImportCustomerFilter.Controls.Add(this.tbxUserCustomerFilterName);
            this.gbxImportCustomerFilter.Controls.Add(this.rbtnCustomersByFilter);
            this.gbxImportCustomerFilter.Controls.Add(this.rbtnAllCustomersFromPohoda);
            this.gbxImportCustomerFilter.Location = new System.Drawing.Point(132, 154);
            this.gbxImportCustomerFilter.Name = "gbxImportCustomerFilter";
            this.gbxImportCustomerFilter.Size = new System.Drawing.Size(652, 111);
            this.gbxImportCustomerFilter.TabIndex = 116;
            this.gbxImportCustomerFilter.TabStop = false;
            this.gbxImportCustomerFilter.Text = "Import zákazníků";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label1.ImageAlign = ContentAlignment.MiddleRight;
            this.label1.Location = new System.Drawing.Point(26, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 117;
            this.label1.Text = "       ";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // lblWarningCustomerText2
            // 
            this.lblWarningCustomerText2.AutoSize = true;
            this.lblWarningCustomerText2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblWarningCustomerText2.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblWarningCustomerText2.Location = new System.Drawing.Point(52, 87);
            this.lblWarningCustomerText2.Name = "lblWarningCustomerText2";
            this.lblWarningCustomerText2.Size = new System.Drawing.Size(542, 13);
            this.lblWarningCustomerText2.TabIndex = 116;
            this.lblWarningCustomerText2.Text = "( Vyžaduje nastaveni uživatelského filtru v agendě Adresář v POHODĚ (viz dokumenta" +
    "ce k programu POHODA) )";
            this.lblWarningCustomerText2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label2.ImageAlign = ContentAlignment.MiddleRight;
            this.label2.Location = new System.Drawing.Point(26, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "       ";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.label2.Visible = false;
            // 
            // lblWarningCustomer
            // 
            this.lblWarningCustomer.AutoSize = true;
            this.lblWarningCustomer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblWarningCustomer.Location = new System.Drawing.Point(90, 40);
            this.lblWarningCustomer.Name = "lblWarningCustomer";
            this.lblWarningCustomer.Size = new System.Drawing.Size(0, 13);
            this.lblWarningCustomer.TabIndex = 4;
            this.lblWarningCustomer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblWarningCustomerText
            // 
            this.lblWarningCustomerText.AutoSize = true;
            this.lblWarningCustomerText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblWarningCustomerText.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblWarningCustomerText.Location = new System.Drawing.Point(52, 40);
            this.lblWarningCustomerText.Name = "lblWarningCustomerText";
            this.lblWarningCustomerText.Size = new System.Drawing.Size(478, 13);
            this.lblWarningCustomerText.TabIndex = 3;
            this.lblWarningCustomerText.Text = "( Přenese všechny položky z agendy Adresář programu POHODA, i ty, které nepochází" +
    " z e-shopu! )";
            this.lblWarningCustomerText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbxUserCustomerFilterName
            // 
            this.tbxUserCustomerFilterName.Location = new System.Drawing.Point(222, 64);
            this.tbxUserCustomerFilterName.Name = "tbxUserCustomerFilterName";
            this.tbxUserCustomerFilterName.Size = new System.Drawing.Size(156, 20);
            this.tbxUserCustomerFilterName.TabIndex = 2;
            this.tbxUserCustomerFilterName.TextChanged += new System.EventHandler(this.tbxUserCustomerFilterName_TextChanged);
            // 
            // rbtnCustomersByFilter
            // 
            this.rbtnCustomersByFilter.AutoSize = true;
            this.rbtnCustomersByFilter.Location = new System.Drawing.Point(10, 65);
            this.rbtnCustomersByFilter.Name = "rbtnCustomersByFilter";
            this.rbtnCustomersByFilter.Size = new System.Drawing.Size(206, 17);
            this.rbtnCustomersByFilter.TabIndex = 1;
            this.rbtnCustomersByFilter.TabStop = true;
            this.rbtnCustomersByFilter.Text = "Pouze zákazníky dle filtru (název filtru)";
            this.rbtnCustomersByFilter.UseVisualStyleBackColor = true;
            this.rbtnCustomersByFilter.CheckedChanged += new System.EventHandler(this.rbtnCustomersByFilter_CheckedChanged);
            // 
            // rbtnAllCustomersFromPohoda
            // 
            this.rbtnAllCustomersFromPohoda.AutoSize = true;
            this.rbtnAllCustomersFromPohoda.Checked = true;
            this.rbtnAllCustomersFromPohoda.Location = new System.Drawing.Point(10, 19);
            this.rbtnAllCustomersFromPohoda.Name = "rbtnAllCustomersFromPohoda";
            this.rbtnAllCustomersFromPohoda.Size = new System.Drawing.Size(175, 17);
            this.rbtnAllCustomersFromPohoda.TabIndex = 0;
            this.rbtnAllCustomersFromPohoda.TabStop = true;
            this.rbtnAllCustomersFromPohoda.Text = "Všechny zákazníky z POHODY";
            this.rbtnAllCustomersFromPohoda.UseVisualStyleBackColor = true;
            // 
            // rbParseNameTitlesAsPartName
            // 
            this.rbParseNameTitlesAsPartName.AutoSize = true;
            this.rbParseNameTitlesAsPartName.Location = new System.Drawing.Point(281, 131);
            this.rbParseNameTitlesAsPartName.Name = "rbParseNameTitlesAsPartName";
            this.rbParseNameTitlesAsPartName.Size = new System.Drawing.Size(168, 17);
            this.rbParseNameTitlesAsPartName.TabIndex = 114;
            this.rbParseNameTitlesAsPartName.TabStop = true;
            this.rbParseNameTitlesAsPartName.Text = "jako součást jména a příjmění";
            this.rbParseNameTitlesAsPartName.UseVisualStyleBackColor = true;
            this.rbParseNameTitlesAsPartName.CheckedChanged += new System.EventHandler(this.rbParseNameTitlesAsPartName_CheckedChanged);
            // 
            // rbParseNameTitlesIndependently
            // 
            this.rbParseNameTitlesIndependently.AutoSize = true;
            this.rbParseNameTitlesIndependently.Location = new System.Drawing.Point(173, 131);
            this.rbParseNameTitlesIndependently.Name = "rbParseNameTitlesIndependently";
            this.rbParseNameTitlesIndependently.Size = new System.Drawing.Size(79, 17);
            this.rbParseNameTitlesIndependently.TabIndex = 113;
            this.rbParseNameTitlesIndependently.TabStop = true;
            this.rbParseNameTitlesIndependently.Text = "samostatně";
            this.rbParseNameTitlesIndependently.UseVisualStyleBackColor = true;
            this.rbParseNameTitlesIndependently.CheckedChanged += new System.EventHandler(this.rbParseNameTitlesIndependently_CheckedChanged);
            // 
            // chbParseNameTitles
            // 
            this.chbParseNameTitles.AutoSize = true;
            this.chbParseNameTitles.Location = new System.Drawing.Point(142, 113);
            this.chbParseNameTitles.Name = "chbParseNameTitles";
            this.chbParseNameTitles.Size = new System.Drawing.Size(227, 17);
            this.chbParseNameTitles.TabIndex = 96;
            this.chbParseNameTitles.Text = "Ve jméně rozpoznávat tituly a importovat je";
            this.chbParseNameTitles.UseVisualStyleBackColor = true;
            this.chbParseNameTitles.CheckedChanged += new System.EventHandler(this.chbParseNameTitles_CheckedChanged);
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(50, 38);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(105, 13);
            this.lblAddress.TabIndex = 95;
            this.lblAddress.Text = "Pole adresa svázat s";
            // 
            // cmbAddress
            // 
            this.cmbAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddress.FormattingEnabled = true;
            this.cmbAddress.Location = new System.Drawing.Point(161, 35);
            this.cmbAddress.Name = "cmbAddress";
            this.cmbAddress.Size = new System.Drawing.Size(126, 21);
            this.cmbAddress.TabIndex = 94;
            this.cmbAddress.SelectedIndexChanged += new System.EventHandler(this.cmbAddress_SelectedIndexChanged);
            // 
            // chbUnregisteredToAddressbook
            // 
            this.chbUnregisteredToAddressbook.AutoSize = true;
            this.chbUnregisteredToAddressbook.Location = new System.Drawing.Point(142, 90);
            this.chbUnregisteredToAddressbook.Name = "chbUnregisteredToAddressbook";
            this.chbUnregisteredToAddressbook.Size = new System.Drawing.Size(251, 17);
            this.chbUnregisteredToAddressbook.TabIndex = 2;
            this.chbUnregisteredToAddressbook.Text = "Neregistrované zákazníky odesílat do adresáře";
            this.chbUnregisteredToAddressbook.UseVisualStyleBackColor = true;
            this.chbUnregisteredToAddressbook.CheckedChanged += new System.EventHandler(this.chbUnregisteredToAddressbook_CheckedChanged);
            // 
            // chbSurnameToCompaneyName
            // 
            this.chbSurnameToCompaneyName.AutoSize = true;
            this.chbSurnameToCompaneyName.Location = new System.Drawing.Point(142, 67);
            this.chbSurnameToCompaneyName.Name = "chbSurnameToCompaneyName";
            this.chbSurnameToCompaneyName.Size = new System.Drawing.Size(237, 17);
            this.chbSurnameToCompaneyName.TabIndex = 1;
            this.chbSurnameToCompaneyName.Text = "Exportovat prijmeni zakaznika do nazvu firmy";
            this.chbSurnameToCompaneyName.UseVisualStyleBackColor = true;
            this.chbSurnameToCompaneyName.CheckedChanged += new System.EventHandler(this.chbSurnameToCompaneyName_CheckedChanged);
            // 
            // grbZakaznici
            // 
				this.grbZakaznici.BackColor = Color.Transparent;
				this.grbZakaznici.BackgroundImageAlign = ImageAlign.TopLeft;
				this.grbZakaznici.BackgroundImageEnabled = false;
				this.grbZakaznici.ColorGradientEnd = Color.Transparent;
				this.grbZakaznici.ColorGradientStart = SystemColors.ControlLight;
				this.grbZakaznici.Dock = DockStyle.Top;
				this.grbZakaznici.DoubleBufferedEnabled = true;
				this.grbZakaznici.DrawBottomLine = false;
				this.grbZakaznici.DrawGradient = true;
				this.grbZakaznici.DrawLeftLine = false;
				this.grbZakaznici.DrawRightLine = false;
				this.grbZakaznici.DrawTopLine = false;
				this.grbZakaznici.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
				this.grbZakaznici.FrameBottomColor = Color.Gray;
				this.grbZakaznici.FrameLeftColor = Color.Gray;
				this.grbZakaznici.FrameRightColor = Color.Gray;
				this.grbZakaznici.FrameTopColor = Color.Gray;
				this.grbZakaznici.GradientAngle = 00;
            this.helpProvider1.SetHelpKeyword(this.grbZakaznici, "pohodaKonektor\\CustomerSettings.html");
            this.helpProvider1.SetHelpNavigator(this.grbZakaznici, System.Windows.Forms.HelpNavigator.Topic);
				this.grbZakaznici.HorizontalStringAlignment = StringAlignment.Near;
				this.grbZakaznici.Image = null;
				this.grbZakaznici.ImageXPos = 1;
				this.grbZakaznici.ImageYPos = 0;
				this.grbZakaznici.InnerMargin = new Padding(00);
            this.grbZakaznici.Location = new System.Drawing.Point(0, 0);
            this.grbZakaznici.Name = "grbZakaznici";
				this.grbZakaznici.Resizable = false;
            this.helpProvider1.SetShowHelp(this.grbZakaznici, true);
            this.grbZakaznici.Size = new System.Drawing.Size(787, 18);
				this.grbZakaznici.TabIndex = 00;
            this.grbZakaznici.Text = "Zákazníci" ;
				this.grbZakaznici.TextMargin = new Padding(00);
				this.grbZakaznici.ThemesEnabled = true;
				this.grbZakaznici.VerticalStringAlignment = StringAlignment.Center;
            // 
            // pnlOrders
            // 
            this.pnlOrders.BackColor = Color.Transparent;
            this.pnlOrders.Controls.Add(this.cbxExportBonusDiscount);
            this.pnlOrders.Controls.Add(this.cbxExportVolumeDiscount);
            this.pnlOrders.Controls.Add(this.cbxExportCarrierPohoda);
            this.pnlOrders.Controls.Add(this.chbCurrencyToDefaultCurrency);
            this.pnlOrders.Controls.Add(this.avOrderEetFormatString);
            this.pnlOrders.Controls.Add(this.lblOmitOrdersWithoutItems);
            this.pnlOrders.Controls.Add(this.checkOmitOrdersWithoutItems);
            this.pnlOrders.Controls.Add(this.avOrderCommentFormator);
            this.pnlOrders.Controls.Add(this.avOrderTextFormator);
            this.pnlOrders.Controls.Add(this.bInsertText);
            this.pnlOrders.Controls.Add(this.bInsertComment);
            this.pnlOrders.Controls.Add(this.checkOmitOrdersWithoutAddress);
            this.pnlOrders.Controls.Add(this.lbOrderDateTimeIgnoreTo);
            this.pnlOrders.Controls.Add(this.dtpOrderDateTimeIgnoreTo);
            this.pnlOrders.Controls.Add(this.txbPaymentAsOrderItemVatRate);
            this.pnlOrders.Controls.Add(this.txbPackingAsOrderItemVatRate);
            this.pnlOrders.Controls.Add(this.txbPostageAsOrderItemVatRate);
            this.pnlOrders.Controls.Add(this.lblPaymentAsOrderItem);
            this.pnlOrders.Controls.Add(this.lblPackingAsOrderItem);
            this.pnlOrders.Controls.Add(this.lblPostageAsOrderItem);
            this.pnlOrders.Controls.Add(this.lblLike3);
            this.pnlOrders.Controls.Add(this.lblLike2);
            this.pnlOrders.Controls.Add(this.lblLike1);
            this.pnlOrders.Controls.Add(this.txbPaymentAsOrderItemText);
            this.pnlOrders.Controls.Add(this.cmbPaymentAsOrderItem);
            this.pnlOrders.Controls.Add(this.txbPackingAsOrderItemText);
            this.pnlOrders.Controls.Add(this.cmbPackingAsOrderItem);
            this.pnlOrders.Controls.Add(this.txbPostageAsOrderItemText);
            this.pnlOrders.Controls.Add(this.cmbPostageAsOrderItem);
            this.pnlOrders.Controls.Add(this.grbObjednavky);
            this.pnlOrders.Controls.Add(this.cbChargesWithVat);
            this.pnlOrders.Controls.Add(this.cbPriceWithVat);
            this.pnlOrders.Controls.Add(this.bInsertEET);
            this.helpProvider1.SetHelpKeyword(this.pnlOrders, "pohodaKonektor\\OrderSettings.html");
            this.helpProvider1.SetHelpNavigator(this.pnlOrders, System.Windows.Forms.HelpNavigator.Topic);
            this.pnlOrders.Location = new System.Drawing.Point(7, 226);
            this.pnlOrders.Name = "pnlOrders";
            this.helpProvider1.SetShowHelp(this.pnlOrders, true);
            this.pnlOrders.Size = new System.Drawing.Size(787, 492);
            this.pnlOrders.TabIndex = 58;
            // 
            // cbxExportBonusDiscount
            // 
            this.cbxExportBonusDiscount.AutoSize = true;
            this.cbxExportBonusDiscount.Location = new System.Drawing.Point(395, 447);
            this.cbxExportBonusDiscount.Name = "cbxExportBonusDiscount";
            this.cbxExportBonusDiscount.Size = new System.Drawing.Size(321, 17);
            this.cbxExportBonusDiscount.TabIndex = 126;
            this.cbxExportBonusDiscount.Text = "Export bonusového kódu (Vyžaduje aktivní Bonusový systém!)";
            this.cbxExportBonusDiscount.UseVisualStyleBackColor = true;
            this.cbxExportBonusDiscount.CheckedChanged += new System.EventHandler(this.cbxExportBonusDiscount_CheckedChanged);
            // 
            // cbxExportVolumeDiscount
            // 
            this.cbxExportVolumeDiscount.AutoSize = true;
            this.cbxExportVolumeDiscount.Location = new System.Drawing.Point(395, 424);
            this.cbxExportVolumeDiscount.Name = "cbxExportVolumeDiscount";
            this.cbxExportVolumeDiscount.Size = new System.Drawing.Size(132, 17);
            this.cbxExportVolumeDiscount.TabIndex = 119;
            this.cbxExportVolumeDiscount.Text = "Export objemové slevy";
            this.cbxExportVolumeDiscount.UseVisualStyleBackColor = true;
            this.cbxExportVolumeDiscount.CheckedChanged += new System.EventHandler(this.cbxExportVolumeDiscount_CheckedChanged);
            // 
            // cbxExportCarrierPohoda
            // 
            this.cbxExportCarrierPohoda.AutoSize = true;
            this.cbxExportCarrierPohoda.Location = new System.Drawing.Point(25, 424);
            this.cbxExportCarrierPohoda.Name = "cbxExportCarrierPohoda";
            this.cbxExportCarrierPohoda.Size = new System.Drawing.Size(230, 17);
            this.cbxExportCarrierPohoda.TabIndex = 112;
            this.cbxExportCarrierPohoda.Text = "Export dopravy do pole Dopravci v Pohodě";
            this.cbxExportCarrierPohoda.UseVisualStyleBackColor = true;
            this.cbxExportCarrierPohoda.CheckedChanged += new System.EventHandler(this.cbxExportCarrierPohoda_CheckedChanged);
            // 
            // chbCurrencyToDefaultCurrency
            // 
            this.chbCurrencyToDefaultCurrency.AutoSize = true;
            this.chbCurrencyToDefaultCurrency.Location = new System.Drawing.Point(395, 355);
            this.chbCurrencyToDefaultCurrency.Name = "chbCurrencyToDefaultCurrency";
            this.chbCurrencyToDefaultCurrency.Size = new System.Drawing.Size(256, 17);
            this.chbCurrencyToDefaultCurrency.TabIndex = 105;
            this.chbCurrencyToDefaultCurrency.Text = "prepocitavat cenu objednavky do defaultni meny";
            this.chbCurrencyToDefaultCurrency.UseVisualStyleBackColor = true;
            this.chbCurrencyToDefaultCurrency.CheckedChanged += new System.EventHandler(this.chbCurrencyToDefaultCurrency_CheckedChanged);
            // 
            // avOrderEetFormatString
            // 
            this.avOrderEetFormatString.AcceptsReturn = true;
            this.avOrderEetFormatString.AcceptsTab = true;
            this.avOrderEetFormatString.ClearButtonVisible = false;
            this.avOrderEetFormatString.ClearOnBack = false;
            this.avOrderEetFormatString.EmptyText = "";
            this.avOrderEetFormatString.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avOrderEetFormatString.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Top;
            this.avOrderEetFormatString.LabelSpacing = 4;
            this.avOrderEetFormatString.LabelText = "Formát tagu {:ShowEetLastRecord:}";
            this.avOrderEetFormatString.Location = new System.Drawing.Point(209, 235);
            this.avOrderEetFormatString.Multiline = true;
            this.avOrderEetFormatString.Name = "avOrderEetFormatString";
            this.avOrderEetFormatString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.avOrderEetFormatString.Size = new System.Drawing.Size(338, 50);
            this.avOrderEetFormatString.TabIndex = 97;
            this.avOrderEetFormatString.TextChanged += new System.EventHandler(this.avOrderEetFormatString_TextChanged);
            // 
            // lblOmitOrdersWithoutItems
            // 
            this.lblOmitOrdersWithoutItems.AutoSize = true;
            this.lblOmitOrdersWithoutItems.Location = new System.Drawing.Point(48, 377);
            this.lblOmitOrdersWithoutItems.Name = "lblOmitOrdersWithoutItems";
            this.lblOmitOrdersWithoutItems.Size = new System.Drawing.Size(272, 13);
            this.lblOmitOrdersWithoutItems.TabIndex = 90;
            this.lblOmitOrdersWithoutItems.Text = "(Použití pouze pro aktualizace již existujích objednávek)";
            // 
            // checkOmitOrdersWithoutItems
            // 
            this.checkOmitOrdersWithoutItems.AutoSize = true;
            this.checkOmitOrdersWithoutItems.Location = new System.Drawing.Point(25, 360);
            this.checkOmitOrdersWithoutItems.Name = "checkOmitOrdersWithoutItems";
            this.checkOmitOrdersWithoutItems.Size = new System.Drawing.Size(256, 17);
            this.checkOmitOrdersWithoutItems.TabIndex = 84;
            this.checkOmitOrdersWithoutItems.Text = "Nepřenášet objednávky s chybějícími položkami";
            this.checkOmitOrdersWithoutItems.UseVisualStyleBackColor = true;
            this.checkOmitOrdersWithoutItems.CheckedChanged += new System.EventHandler(this.checkOmitOrdersWithoutItems_CheckedChanged);
            // 
            // avOrderCommentFormator
            // 
            this.avOrderCommentFormator.AcceptsReturn = true;
            this.avOrderCommentFormator.AcceptsTab = true;
            this.avOrderCommentFormator.ClearButtonVisible = false;
            this.avOrderCommentFormator.ClearOnBack = false;
            this.avOrderCommentFormator.EmptyText = "";
            this.avOrderCommentFormator.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avOrderCommentFormator.LabelPosition = LabelPosition.Top;
            this.avOrderCommentFormator.LabelSpacing = 4;
            this.avOrderCommentFormator.LabelText = "Obsah poznámky";
            this.avOrderCommentFormator.Location = new System.Drawing.Point(25, 158);
            this.avOrderCommentFormator.Multiline = true;
            this.avOrderCommentFormator.Name = "avOrderCommentFormator";
            this.avOrderCommentFormator.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.avOrderCommentFormator.Size = new System.Drawing.Size(339, 50);
            this.avOrderCommentFormator.TabIndex = 53;
            this.avOrderCommentFormator.TextChanged += new System.EventHandler(this.avOrderCommentFormator_TextChanged);
            // 
            // avOrderTextFormator
            // 
            this.avOrderTextFormator.AcceptsReturn = true;
            this.avOrderTextFormator.AcceptsTab = true;
            this.avOrderTextFormator.ClearButtonVisible = false;
            this.avOrderTextFormator.ClearOnBack = false;
            this.avOrderTextFormator.EmptyText = "";
            this.avOrderTextFormator.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avOrderTextFormator.LabelPosition = LabelPosition.Top;
            this.avOrderTextFormator.LabelSpacing = 4;
            this.avOrderTextFormator.LabelText = "Obsah textu";
            this.avOrderTextFormator.Location = new System.Drawing.Point(395, 158);
            this.avOrderTextFormator.Multiline = true;
            this.avOrderTextFormator.Name = "avOrderTextFormator";
            this.avOrderTextFormator.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.avOrderTextFormator.Size = new System.Drawing.Size(338, 50);
            this.avOrderTextFormator.TabIndex = 55;
            this.avOrderTextFormator.TextChanged += new System.EventHandler(this.avOrderTextFormator_TextChanged);
            // 
            // bInsertText
            // 
            this.bInsertText.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bInsertText.Location = new System.Drawing.Point(713, 138);
            this.bInsertText.Name = "bInsertText";
            this.bInsertText.Size = new System.Drawing.Size(21, 21);
            this.bInsertText.TabIndex = 80;
            this.bInsertText.Text = "Vlozit";
            this.bInsertText.UseVisualStyleBackColor = true;
            this.bInsertText.Click += new System.EventHandler(this.bInsertText_Click);
            // 
            // bInsertComment
            // 
            this.bInsertComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bInsertComment.Location = new System.Drawing.Point(344, 138);
            this.bInsertComment.Name = "bInsertComment";
            this.bInsertComment.Size = new System.Drawing.Size(21, 21);
            this.bInsertComment.TabIndex = 74;
            this.bInsertComment.Text = "Vlozit";
            this.bInsertComment.UseVisualStyleBackColor = true;
            this.bInsertComment.Click += new System.EventHandler(this.bInsertComment_Click);
            // 
            // checkOmitOrdersWithoutAddress
            // 
            this.checkOmitOrdersWithoutAddress.AutoSize = true;
            this.checkOmitOrdersWithoutAddress.Location = new System.Drawing.Point(25, 337);
            this.checkOmitOrdersWithoutAddress.Name = "checkOmitOrdersWithoutAddress";
            this.checkOmitOrdersWithoutAddress.Size = new System.Drawing.Size(237, 17);
            this.checkOmitOrdersWithoutAddress.TabIndex = 68;
            this.checkOmitOrdersWithoutAddress.Text = "Nepřenášet objednávky s chybějící adresou";
            this.checkOmitOrdersWithoutAddress.UseVisualStyleBackColor = true;
            this.checkOmitOrdersWithoutAddress.CheckedChanged += new System.EventHandler(this.checkOmitOrdersWithoutAddress_CheckedChanged);
            // 
            // lbOrderDateTimeIgnoreTo
            // 
            this.lbOrderDateTimeIgnoreTo.AutoSize = true;
            this.lbOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(23, 313);
            this.lbOrderDateTimeIgnoreTo.Name = "lbOrderDateTimeIgnoreTo";
            this.lbOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(193, 13);
            this.lbOrderDateTimeIgnoreTo.TabIndex = 62;
            this.lbOrderDateTimeIgnoreTo.Text = "Přenášet pouze novější objednávky od";
            // 
            // dtpOrderDateTimeIgnoreTo
            // 
            this.dtpOrderDateTimeIgnoreTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOrderDateTimeIgnoreTo.Location = new System.Drawing.Point(231, 309);
            this.dtpOrderDateTimeIgnoreTo.Name = "dtpOrderDateTimeIgnoreTo";
            this.dtpOrderDateTimeIgnoreTo.Size = new System.Drawing.Size(96, 20);
            this.dtpOrderDateTimeIgnoreTo.TabIndex = 61;
            this.dtpOrderDateTimeIgnoreTo.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtpOrderDateTimeIgnoreTo.ValueChanged += new System.EventHandler(this.dtpOrderDateTimeIgnoreTo_ValueChanged);
            // 
            // txbPaymentAsOrderItemVatRate
            // 
            this.txbPaymentAsOrderItemVatRate.AcceptsReturn = true;
            this.txbPaymentAsOrderItemVatRate.AcceptsTab = true;
            this.txbPaymentAsOrderItemVatRate.ClearButtonVisible = false;
            this.txbPaymentAsOrderItemVatRate.ClearOnBack = false;
            this.txbPaymentAsOrderItemVatRate.EmptyText = "";
            this.txbPaymentAsOrderItemVatRate.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txbPaymentAsOrderItemVatRate.LabelPosition = LabelPosition.Left;
            this.txbPaymentAsOrderItemVatRate.LabelSpacing = 8;
            this.txbPaymentAsOrderItemVatRate.LabelText = "s daní";
            this.txbPaymentAsOrderItemVatRate.Location = new System.Drawing.Point(674, 92);
            this.txbPaymentAsOrderItemVatRate.Name = "txbPaymentAsOrderItemVatRate";
            this.txbPaymentAsOrderItemVatRate.Size = new System.Drawing.Size(59, 20);
            this.txbPaymentAsOrderItemVatRate.TabIndex = 48;
            this.txbPaymentAsOrderItemVatRate.Visible = false;
            this.txbPaymentAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPaymentAsOrderItemVatRate_TextChanged);
            // 
            // txbPackingAsOrderItemVatRate
            // 
            this.txbPackingAsOrderItemVatRate.AcceptsReturn = true;
            this.txbPackingAsOrderItemVatRate.AcceptsTab = true;
            this.txbPackingAsOrderItemVatRate.ClearButtonVisible = false;
            this.txbPackingAsOrderItemVatRate.ClearOnBack = false;
            this.txbPackingAsOrderItemVatRate.EmptyText = "";
            this.txbPackingAsOrderItemVatRate.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txbPackingAsOrderItemVatRate.LabelPosition = LabelPosition.Left;
            this.txbPackingAsOrderItemVatRate.LabelSpacing = 8;
            this.txbPackingAsOrderItemVatRate.LabelText = "s daní";
            this.txbPackingAsOrderItemVatRate.Location = new System.Drawing.Point(674, 65);
            this.txbPackingAsOrderItemVatRate.Name = "txbPackingAsOrderItemVatRate";
            this.txbPackingAsOrderItemVatRate.Size = new System.Drawing.Size(59, 20);
            this.txbPackingAsOrderItemVatRate.TabIndex = 46;
            this.txbPackingAsOrderItemVatRate.Visible = false;
            this.txbPackingAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPackingAsOrderItemVatRate_TextChanged);
            // 
            // txbPostageAsOrderItemVatRate
            // 
            this.txbPostageAsOrderItemVatRate.AcceptsReturn = true;
            this.txbPostageAsOrderItemVatRate.AcceptsTab = true;
            this.txbPostageAsOrderItemVatRate.ClearButtonVisible = false;
            this.txbPostageAsOrderItemVatRate.ClearOnBack = false;
            this.txbPostageAsOrderItemVatRate.EmptyText = "";
            this.txbPostageAsOrderItemVatRate.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txbPostageAsOrderItemVatRate.LabelPosition = LabelPosition.Left;
            this.txbPostageAsOrderItemVatRate.LabelSpacing = 8;
            this.txbPostageAsOrderItemVatRate.LabelText = "s daní";
            this.txbPostageAsOrderItemVatRate.Location = new System.Drawing.Point(675, 38);
            this.txbPostageAsOrderItemVatRate.Name = "txbPostageAsOrderItemVatRate";
            this.txbPostageAsOrderItemVatRate.Size = new System.Drawing.Size(59, 20);
            this.txbPostageAsOrderItemVatRate.TabIndex = 44;
            this.txbPostageAsOrderItemVatRate.Visible = false;
            this.txbPostageAsOrderItemVatRate.TextChanged += new System.EventHandler(this.txbPostageAsOrderItemVatRate_TextChanged);
            // 
            // lblPaymentAsOrderItem
            // 
            this.lblPaymentAsOrderItem.AutoSize = true;
            this.lblPaymentAsOrderItem.Location = new System.Drawing.Point(36, 95);
            this.lblPaymentAsOrderItem.Name = "lblPaymentAsOrderItem";
            this.lblPaymentAsOrderItem.Size = new System.Drawing.Size(124, 13);
            this.lblPaymentAsOrderItem.TabIndex = 12;
            this.lblPaymentAsOrderItem.Text = "Poplatek za platbu v obj.";
            // 
            // lblPackingAsOrderItem
            // 
            this.lblPackingAsOrderItem.AutoSize = true;
            this.lblPackingAsOrderItem.Location = new System.Drawing.Point(37, 68);
            this.lblPackingAsOrderItem.Name = "lblPackingAsOrderItem";
            this.lblPackingAsOrderItem.Size = new System.Drawing.Size(124, 13);
            this.lblPackingAsOrderItem.TabIndex = 11;
            this.lblPackingAsOrderItem.Text = "Poplatek za balné  v obj.";
            // 
            // lblPostageAsOrderItem
            // 
            this.lblPostageAsOrderItem.AutoSize = true;
            this.lblPostageAsOrderItem.Location = new System.Drawing.Point(22, 41);
            this.lblPostageAsOrderItem.Name = "lblPostageAsOrderItem";
            this.lblPostageAsOrderItem.Size = new System.Drawing.Size(139, 13);
            this.lblPostageAsOrderItem.TabIndex = 10;
            this.lblPostageAsOrderItem.Text = "Poplatek za poštovné v obj.";
            // 
            // lblLike3
            // 
            this.lblLike3.AutoSize = true;
            this.lblLike3.Location = new System.Drawing.Point(343, 95);
            this.lblLike3.Name = "lblLike3";
            this.lblLike3.Size = new System.Drawing.Size(115, 13);
            this.lblLike3.TabIndex = 9;
            this.lblLike3.Text = "jako polozku s nazvem";
            // 
            // lblLike2
            // 
            this.lblLike2.AutoSize = true;
            this.lblLike2.Location = new System.Drawing.Point(343, 68);
            this.lblLike2.Name = "lblLike2";
            this.lblLike2.Size = new System.Drawing.Size(115, 13);
            this.lblLike2.TabIndex = 8;
            this.lblLike2.Text = "jako polozku s nazvem";
            // 
            // lblLike1
            // 
            this.lblLike1.AutoSize = true;
            this.lblLike1.Location = new System.Drawing.Point(343, 41);
            this.lblLike1.Name = "lblLike1";
            this.lblLike1.Size = new System.Drawing.Size(115, 13);
            this.lblLike1.TabIndex = 7;
            this.lblLike1.Text = "jako polozku s nazvem";
            // 
            // txbPaymentAsOrderItemText
            // 
            this.txbPaymentAsOrderItemText.Location = new System.Drawing.Point(474, 92);
            this.txbPaymentAsOrderItemText.Name = "txbPaymentAsOrderItemText";
            this.txbPaymentAsOrderItemText.Size = new System.Drawing.Size(149, 20);
            this.txbPaymentAsOrderItemText.TabIndex = 6;
            this.txbPaymentAsOrderItemText.TextChanged += new System.EventHandler(this.txbPaymentAsOrderItemText_TextChanged);
            // 
            // cmbPaymentAsOrderItem
            // 
            this.cmbPaymentAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaymentAsOrderItem.FormattingEnabled = true;
            this.cmbPaymentAsOrderItem.Location = new System.Drawing.Point(166, 91);
            this.cmbPaymentAsOrderItem.Name = "cmbPaymentAsOrderItem";
            this.cmbPaymentAsOrderItem.Size = new System.Drawing.Size(170, 21);
            this.cmbPaymentAsOrderItem.TabIndex = 5;
            this.cmbPaymentAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPaymentAsOrderItem_SelectedIndexChanged);
            // 
            // txbPackingAsOrderItemText
            // 
            this.txbPackingAsOrderItemText.Location = new System.Drawing.Point(474, 64);
            this.txbPackingAsOrderItemText.Name = "txbPackingAsOrderItemText";
            this.txbPackingAsOrderItemText.Size = new System.Drawing.Size(149, 20);
            this.txbPackingAsOrderItemText.TabIndex = 4;
            this.txbPackingAsOrderItemText.TextChanged += new System.EventHandler(this.txbPackingAsOrderItemText_TextChanged);
            // 
            // cmbPackingAsOrderItem
            // 
            this.cmbPackingAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPackingAsOrderItem.FormattingEnabled = true;
            this.cmbPackingAsOrderItem.Location = new System.Drawing.Point(166, 64);
            this.cmbPackingAsOrderItem.Name = "cmbPackingAsOrderItem";
            this.cmbPackingAsOrderItem.Size = new System.Drawing.Size(170, 21);
            this.cmbPackingAsOrderItem.TabIndex = 3;
            this.cmbPackingAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPackingAsOrderItem_SelectedIndexChanged);
            // 
            // txbPostageAsOrderItemText
            // 
            this.txbPostageAsOrderItemText.Location = new System.Drawing.Point(474, 38);
            this.txbPostageAsOrderItemText.Name = "txbPostageAsOrderItemText";
            this.txbPostageAsOrderItemText.Size = new System.Drawing.Size(149, 20);
            this.txbPostageAsOrderItemText.TabIndex = 2;
            this.txbPostageAsOrderItemText.TextChanged += new System.EventHandler(this.txbPostageAsOrderItemText_TextChanged);
            // 
            // cmbPostageAsOrderItem
            // 
            this.cmbPostageAsOrderItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPostageAsOrderItem.FormattingEnabled = true;
            this.cmbPostageAsOrderItem.Location = new System.Drawing.Point(166, 37);
            this.cmbPostageAsOrderItem.Name = "cmbPostageAsOrderItem";
            this.cmbPostageAsOrderItem.Size = new System.Drawing.Size(170, 21);
            this.cmbPostageAsOrderItem.TabIndex = 1;
            this.cmbPostageAsOrderItem.SelectedIndexChanged += new System.EventHandler(this.cmbPostageAsOrderItem_SelectedIndexChanged);
            // 
            // grbObjednavky
            // 
            this.grbObjednavky.BackColor = Color.Transparent;
            this.grbObjednavky.BackgroundImageAlign = ImageAlign.TopLeft;
            this.grbObjednavky.BackgroundImageEnabled = false;
            this.grbObjednavky.ColorGradientEnd = Color.Transparent;
            this.grbObjednavky.ColorGradientStart = SystemColors.ControlLight;
            this.grbObjednavky.Dock = DockStyle.Top;
            this.grbObjednavky.DoubleBufferedEnabled = true;
            this.grbObjednavky.DrawBottomLine = false;
            this.grbObjednavky.DrawGradient = true;
            this.grbObjednavky.DrawLeftLine = false;
            this.grbObjednavky.DrawRightLine = false;
            this.grbObjednavky.DrawTopLine = false;
            this.grbObjednavky.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.grbObjednavky.FrameBottomColor = Color.Gray;
            this.grbObjednavky.FrameLeftColor = Color.Gray;
            this.grbObjednavky.FrameRightColor = Color.Gray;
            this.grbObjednavky.FrameTopColor = Color.Gray;
            this.grbObjednavky.GradientAngle = 00;
            this.grbObjednavky.HorizontalStringAlignment = StringAlignment.Near;
            this.grbObjednavky.Image = null;
            this.grbObjednavky.ImageXPos = 1;
            this.grbObjednavky.ImageYPos = 0;
            this.grbObjednavky.InnerMargin = new Padding(00);
            this.grbObjednavky.Location = new System.Drawing.Point(0, 0);
            this.grbObjednavky.Name = "grbObjednavky";
            this.grbObjednavky.Resizable = false;
            this.grbObjednavky.Size = new System.Drawing.Size(787, 18);
            this.grbObjednavky.TabIndex = 00;
            this.grbObjednavky.Text = "Objednavky";
            this.grbObjednavky.TextMargin = new Padding(00);
            this.grbObjednavky.ThemesEnabled = true;
            this.grbObjednavky.VerticalStringAlignment = StringAlignment.Center;
            // 
            // cbChargesWithVat
            // 
            this.cbChargesWithVat.AutoSize = true;
            this.cbChargesWithVat.Location = new System.Drawing.Point(395, 332);
            this.cbChargesWithVat.Name = "cbChargesWithVat";
            this.cbChargesWithVat.Size = new System.Drawing.Size(223, 17);
            this.cbChargesWithVat.TabIndex = 41;
            this.cbChargesWithVat.Text = "ceny poplatku v objednavce vcetne DPH";
            this.cbChargesWithVat.UseVisualStyleBackColor = true;
            this.cbChargesWithVat.CheckedChanged += new System.EventHandler(this.cbChargesWithVat_CheckedChanged);
            // 
            // cbPriceWithVat
            // 
            this.cbPriceWithVat.AutoSize = true;
            this.cbPriceWithVat.Location = new System.Drawing.Point(395, 309);
            this.cbPriceWithVat.Name = "cbPriceWithVat";
            this.cbPriceWithVat.Size = new System.Drawing.Size(207, 17);
            this.cbPriceWithVat.TabIndex = 40;
            this.cbPriceWithVat.Text = "cena zbozi v objednavce vcetne DPH";
            this.cbPriceWithVat.UseVisualStyleBackColor = true;
            this.cbPriceWithVat.CheckedChanged += new System.EventHandler(this.cbPriceWithVat_CheckedChanged);
            // 
            // bInsertEET
            // 
            this.bInsertEET.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bInsertEET.Location = new System.Drawing.Point(527, 215);
            this.bInsertEET.Name = "bInsertEET";
            this.bInsertEET.Size = new System.Drawing.Size(21, 21);
            this.bInsertEET.TabIndex = 104;
            this.bInsertEET.Text = "Vlozit";
            this.bInsertEET.UseVisualStyleBackColor = true;
            this.bInsertEET.Click += new System.EventHandler(this.bInsertEET_Click);
            // 
            // pnlAdvancedOptions
            // 
            this.pnlAdvancedOptions.BackColor = Color.Transparent;
            this.pnlAdvancedOptions.Controls.Add(this.txtStylesheetTemplatesLocation);
            this.pnlAdvancedOptions.Controls.Add(this.lblStylesheetTemplatesLocation);
            this.pnlAdvancedOptions.Controls.Add(this.grbPokrocileVolby);
            this.pnlAdvancedOptions.Controls.Add(this.btnStylesheetBrowse);
            this.pnlAdvancedOptions.Controls.Add(this.cbLogService);
            this.pnlAdvancedOptions.Location = new System.Drawing.Point(6, 1564);
            this.pnlAdvancedOptions.Name = "pnlAdvancedOptions";
            this.pnlAdvancedOptions.Size = new System.Drawing.Size(788, 114);
            this.pnlAdvancedOptions.TabIndex = 57;
            // 
            // txtStylesheetTemplatesLocation
            // 
            this.txtStylesheetTemplatesLocation.BackColor = System.Drawing.Color.LightSalmon;
            this.txtStylesheetTemplatesLocation.Location = new System.Drawing.Point(142, 35);
            this.txtStylesheetTemplatesLocation.Name = "txtStylesheetTemplatesLocation";
            this.txtStylesheetTemplatesLocation.ReadOnly = true;
            this.txtStylesheetTemplatesLocation.Size = new System.Drawing.Size(507, 20);
            this.txtStylesheetTemplatesLocation.TabIndex = 21;
            this.txtStylesheetTemplatesLocation.TextChanged += new System.EventHandler(this.txtStylesheetTemplatesLocation_TextChanged);
            // 
            // lblStylesheetTemplatesLocation
            // 
            this.lblStylesheetTemplatesLocation.AutoSize = true;
            this.lblStylesheetTemplatesLocation.Location = new System.Drawing.Point(51, 38);
            this.lblStylesheetTemplatesLocation.Name = "lblStylesheetTemplatesLocation";
            this.lblStylesheetTemplatesLocation.Size = new System.Drawing.Size(85, 13);
            this.lblStylesheetTemplatesLocation.TabIndex = 22;
            this.lblStylesheetTemplatesLocation.Text = "Umístění šablon";
            this.lblStylesheetTemplatesLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grbPokrocileVolby
            // 
            this.grbPokrocileVolby.BackColor = Color.Transparent;
            this.grbPokrocileVolby.BackgroundImageAlign = ImageAlign.TopLeft;
            this.grbPokrocileVolby.BackgroundImageEnabled = false;
            this.grbPokrocileVolby.ColorGradientEnd = Color.Transparent;
            this.grbPokrocileVolby.ColorGradientStart = SystemColors.ControlLight;
            this.grbPokrocileVolby.Dock = DockStyle.Top;
            this.grbPokrocileVolby.DoubleBufferedEnabled = true;
            this.grbPokrocileVolby.DrawBottomLine = false;
            this.grbPokrocileVolby.DrawGradient = true;
            this.grbPokrocileVolby.DrawLeftLine = false;
            this.grbPokrocileVolby.DrawRightLine = false;
            this.grbPokrocileVolby.DrawTopLine = false;
            this.grbPokrocileVolby.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.grbPokrocileVolby.FrameBottomColor = Color.Gray;
            this.grbPokrocileVolby.FrameLeftColor = Color.Gray;
            this.grbPokrocileVolby.FrameRightColor = Color.Gray;
            this.grbPokrocileVolby.FrameTopColor = Color.Gray;
            this.grbPokrocileVolby.GradientAngle = 00;
            this.grbPokrocileVolby.HorizontalStringAlignment = StringAlignment.Near;
            this.grbPokrocileVolby.Image = null;
            this.grbPokrocileVolby.ImageXPos = 1;
            this.grbPokrocileVolby.ImageYPos = 0;
            this.grbPokrocileVolby.InnerMargin = new Padding(00);
            this.grbPokrocileVolby.Location = new System.Drawing.Point(0, 0);
            this.grbPokrocileVolby.Name = "grbPokrocileVolby";
            this.grbPokrocileVolby.Resizable = false;
            this.grbPokrocileVolby.Size = new System.Drawing.Size(788, 18);
            this.grbPokrocileVolby.TabIndex = 00;
            this.grbPokrocileVolby.Text = "pokročilé volby";
            this.grbPokrocileVolby.TextMargin = new Padding(00);
            this.grbPokrocileVolby.ThemesEnabled = true;
            this.grbPokrocileVolby.VerticalStringAlignment = StringAlignment.Center;
            // 
            // btnStylesheetBrowse
            // 
            this.btnStylesheetBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnStylesheetBrowse.Image")));
            this.btnStylesheetBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStylesheetBrowse.Location = new System.Drawing.Point(655, 34);
            this.btnStylesheetBrowse.Name = "btnStylesheetBrowse";
            this.btnStylesheetBrowse.Size = new System.Drawing.Size(42, 21);
            this.btnStylesheetBrowse.TabIndex = 25;
            this.btnStylesheetBrowse.Text = "...";
            this.btnStylesheetBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStylesheetBrowse.UseVisualStyleBackColor = true;
            this.btnStylesheetBrowse.Click += new System.EventHandler(this.btnStylesheetBrowse_Click);
            // 
            // cbLogService
            // 
            this.cbLogService.AutoSize = true;
            this.cbLogService.Checked = true;
            this.cbLogService.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLogService.Location = new System.Drawing.Point(142, 72);
            this.cbLogService.Name = "cbLogService";
            this.cbLogService.Size = new System.Drawing.Size(140, 17);
            this.cbLogService.TabIndex = 14;
            this.cbLogService.Text = "zapnout logovaci sluzbu";
            this.cbLogService.UseVisualStyleBackColor = true;
            this.cbLogService.CheckedChanged += new System.EventHandler(this.cbLogService_CheckedChanged);
            // 
            // pnlCommodity
            // 
            this.pnlCommodity.BackColor = Color.Transparent;
            this.pnlCommodity.Controls.Add(this.cbxImportSettlingExtraPay);
            this.pnlCommodity.Controls.Add(this.lblWarningDuplicityKatNo);
            this.pnlCommodity.Controls.Add(this.cbxImportProductInNotMapStoreroom);
            this.pnlCommodity.Controls.Add(this.cbxJoinDifferentStorerooms);
            this.pnlCommodity.Controls.Add(this.chbImportIndividualPrice);
            this.pnlCommodity.Controls.Add(this.chbUseTreeAsDepartment);
            this.pnlCommodity.Controls.Add(this.chbUseNotNegativeCount);
            this.pnlCommodity.Controls.Add(this.gbSale);
            this.pnlCommodity.Controls.Add(this.chbUseCountMinusReservation);
            this.pnlCommodity.Controls.Add(this.chbUseCountMinusReceivedOrders);
            this.pnlCommodity.Controls.Add(this.lblEnhancedDescriptionFrom);
            this.pnlCommodity.Controls.Add(this.cmbEnhancedDescriptionFrom);
            this.pnlCommodity.Controls.Add(this.lblDescriptionFrom);
            this.pnlCommodity.Controls.Add(this.cmbDescriptionFrom);
            this.pnlCommodity.Controls.Add(this.lblNameFrom);
            this.pnlCommodity.Controls.Add(this.cmbNameFrom);
            this.pnlCommodity.Controls.Add(this.lblCatalogueNumber);
            this.pnlCommodity.Controls.Add(this.cmbCatalogueNumber);
            this.pnlCommodity.Controls.Add(this.cmbBatchProductType);
            this.pnlCommodity.Controls.Add(this.chbUseBatchAsProduct);
            this.pnlCommodity.Controls.Add(this.chbIsExtraPayWithVat);
            this.pnlCommodity.Controls.Add(this.avleAuthorExtraPayCodes);
            this.pnlCommodity.Controls.Add(this.avleSettlingExtraPayCodes);
            this.pnlCommodity.Controls.Add(this.btnUnselectLevel);
            this.pnlCommodity.Controls.Add(this.lblProductImportRequestType);
            this.pnlCommodity.Controls.Add(this.txbProductImportRequestValue);
            this.pnlCommodity.Controls.Add(this.cmbProductImportRequestType);
            this.pnlCommodity.Controls.Add(this.chbUseStorageTreeAsLevels);
            this.pnlCommodity.Controls.Add(this.chbProductParameterAsSelectable);
            this.pnlCommodity.Controls.Add(this.grbZbozi);
            this.pnlCommodity.Controls.Add(this.avleNewLevelParentLevel);
            this.pnlCommodity.Controls.Add(this.btnSelectLevel);
            this.helpProvider1.SetHelpKeyword(this.pnlCommodity, "pohodaKonektor\\StoreSettings.html");
            this.helpProvider1.SetHelpNavigator(this.pnlCommodity, System.Windows.Forms.HelpNavigator.Topic);
            this.pnlCommodity.Location = new System.Drawing.Point(7, 724);
            this.pnlCommodity.Name = "pnlCommodity";
            this.helpProvider1.SetShowHelp(this.pnlCommodity, true);
            this.pnlCommodity.Size = new System.Drawing.Size(787, 560);
            this.pnlCommodity.TabIndex = 56;
            // 
            // cbxImportSettlingExtraPay
            // 
            this.cbxImportSettlingExtraPay.AutoSize = true;
            this.cbxImportSettlingExtraPay.Location = new System.Drawing.Point(142, 413);
            this.cbxImportSettlingExtraPay.Name = "cbxImportSettlingExtraPay";
            this.cbxImportSettlingExtraPay.Size = new System.Drawing.Size(230, 17);
            this.cbxImportSettlingExtraPay.TabIndex = 139;
            this.cbxImportSettlingExtraPay.Text = "Importovat definice recyklačních příplatků.";
            this.cbxImportSettlingExtraPay.UseVisualStyleBackColor = true;
            this.cbxImportSettlingExtraPay.CheckedChanged += new System.EventHandler(this.cbxImportSettligExtraPay_CheckedChange);
            // 
            // lblWarningDuplicityKatNo
            // 
            this.lblWarningDuplicityKatNo.AutoSize = true;
            this.lblWarningDuplicityKatNo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.lblWarningDuplicityKatNo.Location = new System.Drawing.Point(478, 523);
            this.lblWarningDuplicityKatNo.Name = "lblWarningDuplicityKatNo";
            this.lblWarningDuplicityKatNo.Size = new System.Drawing.Size(278, 13);
            this.lblWarningDuplicityKatNo.TabIndex = 135;
            this.lblWarningDuplicityKatNo.Text = "(Povolení může způsobovat chyby duplicitních kat. čísel)";
            // 
            // cbxImportProductInNotMapStoreroom
            // 
            this.cbxImportProductInNotMapStoreroom.AutoSize = true;
            this.cbxImportProductInNotMapStoreroom.Enabled = false;
            this.cbxImportProductInNotMapStoreroom.Location = new System.Drawing.Point(491, 503);
            this.cbxImportProductInNotMapStoreroom.Name = "cbxImportProductInNotMapStoreroom";
            this.cbxImportProductInNotMapStoreroom.Size = new System.Drawing.Size(219, 17);
            this.cbxImportProductInNotMapStoreroom.TabIndex = 134;
            this.cbxImportProductInNotMapStoreroom.Text = "Přenášet zboží z nemapovaných skladů.";
            this.cbxImportProductInNotMapStoreroom.UseVisualStyleBackColor = true;
            this.cbxImportProductInNotMapStoreroom.CheckedChanged += new System.EventHandler(this.cbxcbxImportNotMapProductStoreroom_CheckedChange);
            // 
            // cbxJoinDifferentStorerooms
            // 
            this.cbxJoinDifferentStorerooms.AutoSize = true;
            this.cbxJoinDifferentStorerooms.Location = new System.Drawing.Point(142, 503);
            this.cbxJoinDifferentStorerooms.Name = "cbxJoinDifferentStorerooms";
            this.cbxJoinDifferentStorerooms.Size = new System.Drawing.Size(320, 17);
            this.cbxJoinDifferentStorerooms.TabIndex = 130;
            this.cbxJoinDifferentStorerooms.Text = "Slučovat stavy víc skladů podle katalogového čísla produktu.";
            this.cbxJoinDifferentStorerooms.UseVisualStyleBackColor = true;
            this.cbxJoinDifferentStorerooms.CheckedChanged += new System.EventHandler(this.cbxJoinDifferentStorerooms_CheckedChanged);
            // 
            // chbImportIndividualPrice
            // 
            this.chbImportIndividualPrice.AutoSize = true;
            this.chbImportIndividualPrice.Location = new System.Drawing.Point(142, 294);
            this.chbImportIndividualPrice.Name = "chbImportIndividualPrice";
            this.chbImportIndividualPrice.Size = new System.Drawing.Size(159, 17);
            this.chbImportIndividualPrice.TabIndex = 125;
            this.chbImportIndividualPrice.Text = "Importovat individuální ceny";
            this.chbImportIndividualPrice.UseVisualStyleBackColor = true;
            this.chbImportIndividualPrice.CheckedChanged += new System.EventHandler(this.chbImportIndividualPrice_CheckedChanged);
            // 
            // chbUseTreeAsDepartment
            // 
            this.chbUseTreeAsDepartment.AutoSize = true;
            this.chbUseTreeAsDepartment.Location = new System.Drawing.Point(173, 108);
            this.chbUseTreeAsDepartment.Name = "chbUseTreeAsDepartment";
            this.chbUseTreeAsDepartment.Size = new System.Drawing.Size(276, 17);
            this.chbUseTreeAsDepartment.TabIndex = 121;
            this.chbUseTreeAsDepartment.Text = "přenášet hlavní uzly kategoriií Pohody jako oddělení";
            this.chbUseTreeAsDepartment.UseVisualStyleBackColor = true;
            this.chbUseTreeAsDepartment.CheckedChanged += new System.EventHandler(this.chbUseTreeAsDepartment_CheckedChanged);
            // 
            // chbUseNotNegativeCount
            // 
            this.chbUseNotNegativeCount.AutoSize = true;
            this.chbUseNotNegativeCount.Location = new System.Drawing.Point(491, 367);
            this.chbUseNotNegativeCount.Name = "chbUseNotNegativeCount";
            this.chbUseNotNegativeCount.Size = new System.Drawing.Size(227, 17);
            this.chbUseNotNegativeCount.TabIndex = 117;
            this.chbUseNotNegativeCount.Text = "Nevkládat záporný stav skladu (vloží se 0)";
            this.chbUseNotNegativeCount.UseVisualStyleBackColor = true;
            this.chbUseNotNegativeCount.CheckedChanged += new System.EventHandler(this.chbUseNotNegativeCount_CheckedChanged);
            // 
            // gbSale
            // 
            this.gbSale.Controls.Add(this.gbActionPrices);
            this.gbSale.Controls.Add(this.lblActionPricesList);
            this.gbSale.Controls.Add(this.lblPreferSale);
            this.gbSale.Controls.Add(this.lblSale);
            this.gbSale.Controls.Add(this.rbPreferSalePrice);
            this.gbSale.Controls.Add(this.avleMeasureUnitNameForSalePrice);
            this.gbSale.Controls.Add(this.avleMeasureUnitNameForSale);
            this.gbSale.Controls.Add(this.rbPreferSale);
            this.gbSale.Location = new System.Drawing.Point(390, 142);
            this.gbSale.Name = "gbSale";
            this.gbSale.Size = new System.Drawing.Size(328, 133);
            this.gbSale.TabIndex = 113;
            this.gbSale.TabStop = false;
            this.gbSale.Text = "Akční slevy (ceny)";
            // 
            // gbActionPrices
            // 
            this.gbActionPrices.Controls.Add(this.rbSale);
            this.gbActionPrices.Controls.Add(this.rbActionPricesList);
            this.gbActionPrices.Location = new System.Drawing.Point(11, 22);
            this.gbActionPrices.Name = "gbActionPrices";
            this.gbActionPrices.Size = new System.Drawing.Size(19, 46);
            this.gbActionPrices.TabIndex = 125;
            // 
            // rbSale
            // 
            this.rbSale.AutoSize = true;
            this.rbSale.Location = new System.Drawing.Point(3, 26);
            this.rbSale.Name = "rbSale";
            this.rbSale.Size = new System.Drawing.Size(14, 13);
            this.rbSale.TabIndex = 115;
            this.rbSale.TabStop = true;
            this.rbSale.UseVisualStyleBackColor = true;
            this.rbSale.CheckedChanged += new System.EventHandler(this.rbSale_CheckedChanged);
            // 
            // rbActionPricesList
            // 
            this.rbActionPricesList.AutoSize = true;
            this.rbActionPricesList.Location = new System.Drawing.Point(3, 5);
            this.rbActionPricesList.Name = "rbActionPricesList";
            this.rbActionPricesList.Size = new System.Drawing.Size(14, 13);
            this.rbActionPricesList.TabIndex = 114;
            this.rbActionPricesList.TabStop = true;
            this.rbActionPricesList.UseVisualStyleBackColor = true;
            this.rbActionPricesList.CheckedChanged += new System.EventHandler(this.rbActionPricesList_CheckedChanged);
            // 
            // lblActionPricesList
            // 
            this.lblActionPricesList.AutoSize = true;
            this.lblActionPricesList.Location = new System.Drawing.Point(31, 26);
            this.lblActionPricesList.Name = "lblActionPricesList";
            this.lblActionPricesList.Size = new System.Drawing.Size(155, 13);
            this.lblActionPricesList.TabIndex = 126;
            this.lblActionPricesList.Text = "Cenové akce (agenda) Pohody";
            // 
            // lblPreferSale
            // 
            this.lblPreferSale.AutoSize = true;
            this.lblPreferSale.Location = new System.Drawing.Point(253, 48);
            this.lblPreferSale.Name = "lblPreferSale";
            this.lblPreferSale.Size = new System.Drawing.Size(56, 13);
            this.lblPreferSale.TabIndex = 115;
            this.lblPreferSale.Text = "Preferovat";
            // 
            // lblSale
            // 
            this.lblSale.AutoSize = true;
            this.lblSale.Location = new System.Drawing.Point(31, 48);
            this.lblSale.Name = "lblSale";
            this.lblSale.Size = new System.Drawing.Size(102, 13);
            this.lblSale.TabIndex = 114;
            this.lblSale.Text = "Název MJ Pohody s";
            // 
            // rbPreferSalePrice
            // 
            this.rbPreferSalePrice.AutoSize = true;
            this.rbPreferSalePrice.Location = new System.Drawing.Point(274, 102);
            this.rbPreferSalePrice.Name = "rbPreferSalePrice";
            this.rbPreferSalePrice.Size = new System.Drawing.Size(14, 13);
            this.rbPreferSalePrice.TabIndex = 113;
            this.rbPreferSalePrice.TabStop = true;
            this.rbPreferSalePrice.UseVisualStyleBackColor = true;
            this.rbPreferSalePrice.CheckedChanged += new System.EventHandler(this.rbPreferSalePrice_CheckedChanged);
            // 
            // avleMeasureUnitNameForSalePrice
            // 
            this.avleMeasureUnitNameForSalePrice.AcceptsReturn = true;
            this.avleMeasureUnitNameForSalePrice.AcceptsTab = true;
            this.avleMeasureUnitNameForSalePrice.ClearButtonVisible = false;
            this.avleMeasureUnitNameForSalePrice.ClearOnBack = false;
            this.avleMeasureUnitNameForSalePrice.EmptyText = "";
            this.avleMeasureUnitNameForSalePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleMeasureUnitNameForSalePrice.LabelPosition = LabelPosition.Left;
            this.avleMeasureUnitNameForSalePrice.LabelSpacing = 8;
            this.avleMeasureUnitNameForSalePrice.LabelText = "- akční cenou";
            this.avleMeasureUnitNameForSalePrice.Location = new System.Drawing.Point(143, 99);
            this.avleMeasureUnitNameForSalePrice.Name = "avleMeasureUnitNameForSalePrice";
            this.avleMeasureUnitNameForSalePrice.Size = new System.Drawing.Size(100, 20);
            this.avleMeasureUnitNameForSalePrice.TabIndex = 107;
            this.avleMeasureUnitNameForSalePrice.TextChanged += new System.EventHandler(this.avleMeasureUnitNameForSalePrice_TextChanged);
            // 
            // avleMeasureUnitNameForSale
            // 
            this.avleMeasureUnitNameForSale.AcceptsReturn = true;
            this.avleMeasureUnitNameForSale.AcceptsTab = true;
            this.avleMeasureUnitNameForSale.ClearButtonVisible = false;
            this.avleMeasureUnitNameForSale.ClearOnBack = false;
            this.avleMeasureUnitNameForSale.EmptyText = "";
            this.avleMeasureUnitNameForSale.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleMeasureUnitNameForSale.LabelPosition = LabelPosition.Left;
            this.avleMeasureUnitNameForSale.LabelSpacing = 8;
            this.avleMeasureUnitNameForSale.LabelText = "- akční slevou";
            this.avleMeasureUnitNameForSale.Location = new System.Drawing.Point(143, 72);
            this.avleMeasureUnitNameForSale.Name = "avleMeasureUnitNameForSale";
            this.avleMeasureUnitNameForSale.Size = new System.Drawing.Size(100, 20);
            this.avleMeasureUnitNameForSale.TabIndex = 42;
            this.avleMeasureUnitNameForSale.TextChanged += new System.EventHandler(this.avleMeasureUnitNameForSale_TextChanged);
            // 
            // rbPreferSale
            // 
            this.rbPreferSale.AutoSize = true;
            this.rbPreferSale.Location = new System.Drawing.Point(274, 75);
            this.rbPreferSale.Name = "rbPreferSale";
            this.rbPreferSale.Size = new System.Drawing.Size(14, 13);
            this.rbPreferSale.TabIndex = 112;
            this.rbPreferSale.TabStop = true;
            this.rbPreferSale.UseVisualStyleBackColor = true;
            this.rbPreferSale.CheckedChanged += new System.EventHandler(this.rbPreferSale_CheckedChanged);
            // 
            // chbUseCountMinusReservation
            // 
            this.chbUseCountMinusReservation.AutoSize = true;
            this.chbUseCountMinusReservation.Location = new System.Drawing.Point(142, 378);
            this.chbUseCountMinusReservation.Name = "chbUseCountMinusReservation";
            this.chbUseCountMinusReservation.Size = new System.Drawing.Size(317, 17);
            this.chbUseCountMinusReservation.TabIndex = 101;
            this.chbUseCountMinusReservation.Text = "Od počtu kusů na skladě odečítat počet rezervovaných kusů";
            this.chbUseCountMinusReservation.UseVisualStyleBackColor = true;
            this.chbUseCountMinusReservation.CheckedChanged += new System.EventHandler(this.chbUseCountMinusReservation_CheckedChanged);
            // 
            // chbUseCountMinusReceivedOrders
            // 
            this.chbUseCountMinusReceivedOrders.AutoSize = true;
            this.chbUseCountMinusReceivedOrders.Location = new System.Drawing.Point(142, 357);
            this.chbUseCountMinusReceivedOrders.Name = "chbUseCountMinusReceivedOrders";
            this.chbUseCountMinusReceivedOrders.Size = new System.Drawing.Size(308, 17);
            this.chbUseCountMinusReceivedOrders.TabIndex = 100;
            this.chbUseCountMinusReceivedOrders.Text = "Od počtu kusů na skladě odečítat počet objednaných kusů";
            this.chbUseCountMinusReceivedOrders.UseVisualStyleBackColor = true;
            this.chbUseCountMinusReceivedOrders.CheckedChanged += new System.EventHandler(this.chbUseCountMinusReceivedOrders_CheckedChanged);
            // 
            // lblEnhancedDescriptionFrom
            // 
            this.lblEnhancedDescriptionFrom.AutoSize = true;
            this.lblEnhancedDescriptionFrom.Location = new System.Drawing.Point(24, 229);
            this.lblEnhancedDescriptionFrom.Name = "lblEnhancedDescriptionFrom";
            this.lblEnhancedDescriptionFrom.Size = new System.Drawing.Size(133, 13);
            this.lblEnhancedDescriptionFrom.TabIndex = 95;
            this.lblEnhancedDescriptionFrom.Text = "Rozšířený popis přebírat z";
            // 
            // cmbEnhancedDescriptionFrom
            // 
            this.cmbEnhancedDescriptionFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEnhancedDescriptionFrom.FormattingEnabled = true;
            this.cmbEnhancedDescriptionFrom.Location = new System.Drawing.Point(161, 223);
            this.cmbEnhancedDescriptionFrom.Name = "cmbEnhancedDescriptionFrom";
            this.cmbEnhancedDescriptionFrom.Size = new System.Drawing.Size(126, 21);
            this.cmbEnhancedDescriptionFrom.TabIndex = 94;
            this.cmbEnhancedDescriptionFrom.SelectedIndexChanged += new System.EventHandler(this.cmbEnhancedDescriptionFrom_SelectedIndexChanged);
            // 
            // lblDescriptionFrom
            // 
            this.lblDescriptionFrom.AutoSize = true;
            this.lblDescriptionFrom.Location = new System.Drawing.Point(75, 201);
            this.lblDescriptionFrom.Name = "lblDescriptionFrom";
            this.lblDescriptionFrom.Size = new System.Drawing.Size(82, 13);
            this.lblDescriptionFrom.TabIndex = 93;
            this.lblDescriptionFrom.Text = "Popis přebírat z";
            // 
            // cmbDescriptionFrom
            // 
            this.cmbDescriptionFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDescriptionFrom.FormattingEnabled = true;
            this.cmbDescriptionFrom.Location = new System.Drawing.Point(161, 196);
            this.cmbDescriptionFrom.Name = "cmbDescriptionFrom";
            this.cmbDescriptionFrom.Size = new System.Drawing.Size(126, 21);
            this.cmbDescriptionFrom.TabIndex = 92;
            this.cmbDescriptionFrom.SelectedIndexChanged += new System.EventHandler(this.cmbDescriptionFrom_SelectedIndexChanged);
            // 
            // lblNameFrom
            // 
            this.lblNameFrom.AutoSize = true;
            this.lblNameFrom.Location = new System.Drawing.Point(70, 147);
            this.lblNameFrom.Name = "lblNameFrom";
            this.lblNameFrom.Size = new System.Drawing.Size(87, 13);
            this.lblNameFrom.TabIndex = 87;
            this.lblNameFrom.Text = "Název přebírat z";
            // 
            // cmbNameFrom
            // 
            this.cmbNameFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNameFrom.FormattingEnabled = true;
            this.cmbNameFrom.Location = new System.Drawing.Point(161, 142);
            this.cmbNameFrom.Name = "cmbNameFrom";
            this.cmbNameFrom.Size = new System.Drawing.Size(126, 21);
            this.cmbNameFrom.TabIndex = 86;
            this.cmbNameFrom.SelectedIndexChanged += new System.EventHandler(this.cmbNameFrom_SelectedIndexChanged);
            // 
            // lblCatalogueNumber
            // 
            this.lblCatalogueNumber.AutoSize = true;
            this.lblCatalogueNumber.Location = new System.Drawing.Point(36, 174);
            this.lblCatalogueNumber.Name = "lblCatalogueNumber";
            this.lblCatalogueNumber.Size = new System.Drawing.Size(121, 13);
            this.lblCatalogueNumber.TabIndex = 76;
            this.lblCatalogueNumber.Text = "Katalog. číslo přebírat z";
            // 
            // cmbCatalogueNumber
            // 
            this.cmbCatalogueNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCatalogueNumber.FormattingEnabled = true;
            this.cmbCatalogueNumber.Location = new System.Drawing.Point(161, 169);
            this.cmbCatalogueNumber.Name = "cmbCatalogueNumber";
            this.cmbCatalogueNumber.Size = new System.Drawing.Size(126, 21);
            this.cmbCatalogueNumber.TabIndex = 75;
            this.cmbCatalogueNumber.SelectedIndexChanged += new System.EventHandler(this.cmbCatalogueNumber_SelectedIndexChanged);
            // 
            // cmbBatchProductType
            // 
            this.cmbBatchProductType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBatchProductType.FormattingEnabled = true;
            this.cmbBatchProductType.Location = new System.Drawing.Point(309, 320);
            this.cmbBatchProductType.Name = "cmbBatchProductType";
            this.cmbBatchProductType.Size = new System.Drawing.Size(262, 21);
            this.cmbBatchProductType.TabIndex = 68;
            this.cmbBatchProductType.SelectedIndexChanged += new System.EventHandler(this.cmbBatchProductType_SelectedIndexChanged);
            // 
            // chbUseBatchAsProduct
            // 
            this.chbUseBatchAsProduct.AutoSize = true;
            this.chbUseBatchAsProduct.Location = new System.Drawing.Point(142, 324);
            this.chbUseBatchAsProduct.Name = "chbUseBatchAsProduct";
            this.chbUseBatchAsProduct.Size = new System.Drawing.Size(161, 17);
            this.chbUseBatchAsProduct.TabIndex = 67;
            this.chbUseBatchAsProduct.Text = "Šarže přenášet jako výrobky";
            this.chbUseBatchAsProduct.UseVisualStyleBackColor = true;
            this.chbUseBatchAsProduct.CheckedChanged += new System.EventHandler(this.chbUseBatchAsProduct_CheckedChanged);
            // 
            // chbIsExtraPayWithVat
            // 
            this.chbIsExtraPayWithVat.AutoSize = true;
            this.chbIsExtraPayWithVat.Location = new System.Drawing.Point(414, 439);
            this.chbIsExtraPayWithVat.Name = "chbIsExtraPayWithVat";
            this.chbIsExtraPayWithVat.Size = new System.Drawing.Size(130, 17);
            this.chbIsExtraPayWithVat.TabIndex = 62;
            this.chbIsExtraPayWithVat.Text = "Ceny příplatků s DPH";
            this.chbIsExtraPayWithVat.UseVisualStyleBackColor = true;
            this.chbIsExtraPayWithVat.CheckedChanged += new System.EventHandler(this.chbIsExtraPayWithVat_CheckedChanged);
            // 
            // avleAuthorExtraPayCodes
            // 
            this.avleAuthorExtraPayCodes.AcceptsReturn = true;
            this.avleAuthorExtraPayCodes.AcceptsTab = true;
            this.avleAuthorExtraPayCodes.ClearButtonVisible = false;
            this.avleAuthorExtraPayCodes.ClearOnBack = false;
            this.avleAuthorExtraPayCodes.EmptyText = "";
            this.avleAuthorExtraPayCodes.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleAuthorExtraPayCodes.LabelPosition = LabelPosition.Left;
            this.avleAuthorExtraPayCodes.LabelSpacing = 8;
            this.avleAuthorExtraPayCodes.LabelText = "Kódy autorských příplatků";
            this.avleAuthorExtraPayCodes.Location = new System.Drawing.Point(161, 462);
            this.avleAuthorExtraPayCodes.Name = "avleAuthorExtraPayCodes";
            this.avleAuthorExtraPayCodes.Size = new System.Drawing.Size(247, 20);
            this.avleAuthorExtraPayCodes.TabIndex = 61;
            this.avleAuthorExtraPayCodes.TextChanged += new System.EventHandler(this.avleAuthorExtraPayCodes_TextChanged);
            // 
            // avleSettlingExtraPayCodes
            // 
            this.avleSettlingExtraPayCodes.AcceptsReturn = true;
            this.avleSettlingExtraPayCodes.AcceptsTab = true;
            this.avleSettlingExtraPayCodes.ClearButtonVisible = false;
            this.avleSettlingExtraPayCodes.ClearOnBack = false;
            this.avleSettlingExtraPayCodes.EmptyText = "";
            this.avleSettlingExtraPayCodes.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleSettlingExtraPayCodes.LabelPosition = LabelPosition.Left;
            this.avleSettlingExtraPayCodes.LabelSpacing = 8;
            this.avleSettlingExtraPayCodes.LabelText = "Kódy recyklačních příplatků";
            this.avleSettlingExtraPayCodes.Location = new System.Drawing.Point(161, 436);
            this.avleSettlingExtraPayCodes.Name = "avleSettlingExtraPayCodes";
            this.avleSettlingExtraPayCodes.Size = new System.Drawing.Size(247, 20);
            this.avleSettlingExtraPayCodes.TabIndex = 60;
            this.avleSettlingExtraPayCodes.TextChanged += new System.EventHandler(this.avleSettlingExtraPayCodes_TextChanged);
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Enabled = false;
            this.btnUnselectLevel.Location = new System.Drawing.Point(416, 63);
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Size = new System.Drawing.Size(20, 23);
            this.btnUnselectLevel.TabIndex = 50;
            this.btnUnselectLevel.Text = "x";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // lblProductImportRequestType
            // 
            this.lblProductImportRequestType.AutoSize = true;
            this.lblProductImportRequestType.Location = new System.Drawing.Point(73, 32);
            this.lblProductImportRequestType.Name = "lblProductImportRequestType";
            this.lblProductImportRequestType.Size = new System.Drawing.Size(84, 13);
            this.lblProductImportRequestType.TabIndex = 47;
            this.lblProductImportRequestType.Text = "Importovat zbozi";
            // 
            // txbProductImportRequestValue
            // 
            this.txbProductImportRequestValue.Location = new System.Drawing.Point(362, 29);
            this.txbProductImportRequestValue.Name = "txbProductImportRequestValue";
            this.txbProductImportRequestValue.Size = new System.Drawing.Size(129, 20);
            this.txbProductImportRequestValue.TabIndex = 46;
            this.txbProductImportRequestValue.TextChanged += new System.EventHandler(this.txbProductImportRequestValue_TextChanged);
            // 
            // cmbProductImportRequestType
            // 
            this.cmbProductImportRequestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProductImportRequestType.FormattingEnabled = true;
            this.cmbProductImportRequestType.Location = new System.Drawing.Point(163, 29);
            this.cmbProductImportRequestType.Name = "cmbProductImportRequestType";
            this.cmbProductImportRequestType.Size = new System.Drawing.Size(180, 21);
            this.cmbProductImportRequestType.TabIndex = 45;
            this.cmbProductImportRequestType.SelectedIndexChanged += new System.EventHandler(this.cmbProductImportRequestType_SelectedIndexChanged);
            // 
            // chbUseStorageTreeAsLevels
            // 
            this.chbUseStorageTreeAsLevels.AutoSize = true;
            this.chbUseStorageTreeAsLevels.Location = new System.Drawing.Point(173, 89);
            this.chbUseStorageTreeAsLevels.Name = "chbUseStorageTreeAsLevels";
            this.chbUseStorageTreeAsLevels.Size = new System.Drawing.Size(217, 17);
            this.chbUseStorageTreeAsLevels.TabIndex = 39;
            this.chbUseStorageTreeAsLevels.Text = "pro import kategorii pouzit cleneni skladu";
            this.chbUseStorageTreeAsLevels.UseVisualStyleBackColor = true;
            this.chbUseStorageTreeAsLevels.CheckedChanged += new System.EventHandler(this.chbUseStorageTreeAsLevels_CheckedChanged);
            // 
            // chbProductParameterAsSelectable
            // 
            this.chbProductParameterAsSelectable.AutoSize = true;
            this.chbProductParameterAsSelectable.Location = new System.Drawing.Point(142, 271);
            this.chbProductParameterAsSelectable.Name = "chbProductParameterAsSelectable";
            this.chbProductParameterAsSelectable.Size = new System.Drawing.Size(190, 17);
            this.chbProductParameterAsSelectable.TabIndex = 37;
            this.chbProductParameterAsSelectable.Text = "Importovat parametry jako volitelné";
            this.chbProductParameterAsSelectable.UseVisualStyleBackColor = true;
            this.chbProductParameterAsSelectable.CheckedChanged += new System.EventHandler(this.chbProductParameterAsSelectable_CheckedChanged);
            // 
            // grbZbozi  
            // 
				this.grbZbozi.BackColor = Color.Transparent;
				this.grbZbozi.BackgroundImageAlign = ImageAlign.TopLeft;
				this.grbZbozi.BackgroundImageEnabled = false;
				this.grbZbozi.ColorGradientEnd = Color.Transparent;
				this.grbZbozi.ColorGradientStart = SystemColors.ControlLight;
				this.grbZbozi.Dock = DockStyle.Top;
				this.grbZbozi.DoubleBufferedEnabled = true;
				this.grbZbozi.DrawBottomLine = false;
				this.grbZbozi.DrawGradient = true;
				this.grbZbozi.DrawLeftLine = false;
				this.grbZbozi.DrawRightLine = false;
				this.grbZbozi.DrawTopLine = false;
				this.grbZbozi.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
				this.grbZbozi.FrameBottomColor = Color.Gray;
				this.grbZbozi.FrameLeftColor = Color.Gray;
				this.grbZbozi.FrameRightColor = Color.Gray;
				this.grbZbozi.FrameTopColor = Color.Gray;
				this.grbZbozi.GradientAngle = 00;
				this.grbZbozi.HorizontalStringAlignment = StringAlignment.Near;
				this.grbZbozi.Image = null;
				this.grbZbozi.ImageXPos = 1;
				this.grbZbozi.ImageYPos = 0;
				this.grbZbozi.InnerMargin = new Padding(00);
				this.grbZbozi.Location = new System.Drawing.Point(0, 0);
				this.grbZbozi.Name = "grbZbozi";
				this.grbZbozi.Resizable = false;
				this.grbZbozi.Size = new System.Drawing.Size(787, 18);
				this.grbZbozi.TabIndex = 00;
				this.grbZbozi.Text = "Zboží" ;
				this.grbZbozi.TextMargin = new Padding(00);
				this.grbZbozi.ThemesEnabled = true;
				this.grbZbozi.VerticalStringAlignment = StringAlignment.Center;
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.AcceptsReturn = true;
            this.avleNewLevelParentLevel.AcceptsTab = true;
            this.avleNewLevelParentLevel.ClearButtonVisible = false;
            this.avleNewLevelParentLevel.ClearOnBack = false;
            this.avleNewLevelParentLevel.EmptyText = "";
            this.avleNewLevelParentLevel.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleNewLevelParentLevel.LabelPosition = LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(163, 65);
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(247, 20);
            this.avleNewLevelParentLevel.TabIndex = 34;
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::PohodaConnectorModule.Properties.Resources.folder_gray;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(448, 65);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(43, 21);
            this.btnSelectLevel.TabIndex = 33;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // pnlCommunication
            // 
            this.pnlCommunication.BackColor = Color.Transparent;
            this.pnlCommunication.Controls.Add(this.btnShowPassword);
            this.pnlCommunication.Controls.Add(this.cmbListIstalledLanguageVersion);
            this.pnlCommunication.Controls.Add(this.lblListIstalledLanguageVersion);
            this.pnlCommunication.Controls.Add(this.cmbImportWithSelectedLanguague);
            this.pnlCommunication.Controls.Add(this.chbImportWithSelectedLanguague);
            this.pnlCommunication.Controls.Add(this.lblConnectorAppFolder);
            this.pnlCommunication.Controls.Add(this.btnConnectorAppFolder);
            this.pnlCommunication.Controls.Add(this.txtConnectorAppFolder);
            this.pnlCommunication.Controls.Add(this.btnImportSourceFileLocation);
            this.pnlCommunication.Controls.Add(this.lblListAccountingUnit);
            this.pnlCommunication.Controls.Add(this.cmbListAccountingUnit);
            this.pnlCommunication.Controls.Add(this.btnLoadListAccountingUnit);
            this.pnlCommunication.Controls.Add(this.lblImportSourceFileLocation);
            this.pnlCommunication.Controls.Add(this.txbImportSourceFileLocation);
            this.pnlCommunication.Controls.Add(this.lblUserName);
            this.pnlCommunication.Controls.Add(this.txbUserName);
            this.pnlCommunication.Controls.Add(this.lblExternalHomeCurrency);
            this.pnlCommunication.Controls.Add(this.txbExternalHomeCurrency);
            this.pnlCommunication.Controls.Add(this.btnChangeAppPath);
            this.pnlCommunication.Controls.Add(this.grCommunication);
            this.pnlCommunication.Controls.Add(this.lblPassword);
            this.pnlCommunication.Controls.Add(this.txbPassword);
            this.helpProvider1.SetHelpKeyword(this.pnlCommunication, "pohodaKonektor\\CommunicationSettings.html");
            this.helpProvider1.SetHelpNavigator(this.pnlCommunication, System.Windows.Forms.HelpNavigator.Topic);
            this.pnlCommunication.Location = new System.Drawing.Point(7, 6);
            this.pnlCommunication.Name = "pnlCommunication";
            this.helpProvider1.SetShowHelp(this.pnlCommunication, true);
            this.pnlCommunication.Size = new System.Drawing.Size(787, 213);
            this.pnlCommunication.TabIndex = 53;
            // 
            // btnShowPassword
            // 
            this.btnShowPassword.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnShowPassword.FlatAppearance.BorderSize = 0;
            this.btnShowPassword.FlatStyle = FlatStyle.Flat;
            this.btnShowPassword.Image = ((System.Drawing.Image)(resources.GetObject("btnShowPassword.Image")));
            this.btnShowPassword.Location = new System.Drawing.Point(380, 64);
            this.btnShowPassword.Name = "btnShowPassword";
            this.btnShowPassword.Size = new System.Drawing.Size(20, 23);
            this.btnShowPassword.TabIndex = 102;
            this.btnShowPassword.UseVisualStyleBackColor = true;
            this.btnShowPassword.Click += new System.EventHandler(this.btnShowPassword_Click);
            // 
            // cmbListIstalledLanguageVersion
            // 
            this.cmbListIstalledLanguageVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListIstalledLanguageVersion.FormattingEnabled = true;
            this.cmbListIstalledLanguageVersion.Location = new System.Drawing.Point(630, 65);
            this.cmbListIstalledLanguageVersion.Name = "cmbListIstalledLanguageVersion";
            this.cmbListIstalledLanguageVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbListIstalledLanguageVersion.Size = new System.Drawing.Size(72, 21);
            this.cmbListIstalledLanguageVersion.TabIndex = 72;
            this.cmbListIstalledLanguageVersion.SelectedIndexChanged += new System.EventHandler(this.cmbListIstalledLanguageVersion_SelectedIndexChanged);
            // 
            // lblListIstalledLanguageVersion
            // 
            this.lblListIstalledLanguageVersion.AutoSize = true;
            this.lblListIstalledLanguageVersion.Location = new System.Drawing.Point(495, 69);
            this.lblListIstalledLanguageVersion.Name = "lblListIstalledLanguageVersion";
            this.lblListIstalledLanguageVersion.Size = new System.Drawing.Size(120, 13);
            this.lblListIstalledLanguageVersion.TabIndex = 71;
            this.lblListIstalledLanguageVersion.Text = "Jazyková verze Pohody";
            // 
            // cmbImportWithSelectedLanguague
            // 
            this.cmbImportWithSelectedLanguague.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImportWithSelectedLanguague.FormattingEnabled = true;
            this.cmbImportWithSelectedLanguague.Location = new System.Drawing.Point(405, 170);
            this.cmbImportWithSelectedLanguague.Name = "cmbImportWithSelectedLanguague";
            this.cmbImportWithSelectedLanguague.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbImportWithSelectedLanguague.Size = new System.Drawing.Size(249, 21);
            this.cmbImportWithSelectedLanguague.TabIndex = 70;
            this.cmbImportWithSelectedLanguague.SelectedIndexChanged += new System.EventHandler(this.cmbImportWithSelectedLanguague_SelectedIndexChanged);
            this.cmbImportWithSelectedLanguague.Click += new System.EventHandler(this.cmbImportWithSelectedLanguague_Click);
            // 
            // chbImportWithSelectedLanguague
            // 
            this.chbImportWithSelectedLanguague.AutoSize = true;
            this.chbImportWithSelectedLanguague.Location = new System.Drawing.Point(147, 172);
            this.chbImportWithSelectedLanguague.Name = "chbImportWithSelectedLanguague";
            this.chbImportWithSelectedLanguague.Size = new System.Drawing.Size(241, 17);
            this.chbImportWithSelectedLanguague.TabIndex = 69;
            this.chbImportWithSelectedLanguague.Text = "Provádět import do předdefinovaného jazyka:";
            this.chbImportWithSelectedLanguague.UseVisualStyleBackColor = true;
            this.chbImportWithSelectedLanguague.CheckedChanged += new System.EventHandler(this.chbImportWithSelectedLanguague_CheckedChanged);
            // 
            // lblConnectorAppFolder
            // 
            this.lblConnectorAppFolder.AutoSize = true;
            this.lblConnectorAppFolder.Location = new System.Drawing.Point(42, 143);
            this.lblConnectorAppFolder.Name = "lblConnectorAppFolder";
            this.lblConnectorAppFolder.Size = new System.Drawing.Size(83, 13);
            this.lblConnectorAppFolder.TabIndex = 54;
            this.lblConnectorAppFolder.Text = "Aplikacni slozka";
            // 
            // btnConnectorAppFolder
            // 
            this.btnConnectorAppFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnConnectorAppFolder.Image")));
            this.btnConnectorAppFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConnectorAppFolder.Location = new System.Drawing.Point(660, 139);
            this.btnConnectorAppFolder.Name = "btnConnectorAppFolder";
            this.btnConnectorAppFolder.Size = new System.Drawing.Size(42, 21);
            this.btnConnectorAppFolder.TabIndex = 53;
            this.btnConnectorAppFolder.Text = "...";
            this.btnConnectorAppFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConnectorAppFolder.UseVisualStyleBackColor = true;
            this.btnConnectorAppFolder.Click += new System.EventHandler(this.btnConnectorAppFolder_Click);
            // 
            // txtConnectorAppFolder
            // 
            this.txtConnectorAppFolder.Location = new System.Drawing.Point(147, 140);
            this.txtConnectorAppFolder.Name = "txtConnectorAppFolder";
            this.txtConnectorAppFolder.Size = new System.Drawing.Size(507, 20);
            this.txtConnectorAppFolder.TabIndex = 52;
            this.txtConnectorAppFolder.TextChanged += new System.EventHandler(this.txtConnectorAppFolder_TextChanged);
            this.txtConnectorAppFolder.Leave += new System.EventHandler(this.txtConnectorAppFolder_Leave);
            // 
            // btnImportSourceFileLocation
            // 
            this.btnImportSourceFileLocation.Image = ((System.Drawing.Image)(resources.GetObject("btnImportSourceFileLocation.Image")));
            this.btnImportSourceFileLocation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImportSourceFileLocation.Location = new System.Drawing.Point(660, 103);
            this.btnImportSourceFileLocation.Name = "btnImportSourceFileLocation";
            this.btnImportSourceFileLocation.Size = new System.Drawing.Size(42, 21);
            this.btnImportSourceFileLocation.TabIndex = 51;
            this.btnImportSourceFileLocation.Text = "...";
            this.btnImportSourceFileLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnImportSourceFileLocation.UseVisualStyleBackColor = true;
            this.btnImportSourceFileLocation.Click += new System.EventHandler(this.btnImportSourceFileLocation_Click);
            // 
            // lblListAccountingUnit
            // 
            this.lblListAccountingUnit.AutoSize = true;
            this.lblListAccountingUnit.Location = new System.Drawing.Point(43, 40);
            this.lblListAccountingUnit.Name = "lblListAccountingUnit";
            this.lblListAccountingUnit.Size = new System.Drawing.Size(82, 13);
            this.lblListAccountingUnit.TabIndex = 50;
            this.lblListAccountingUnit.Text = "Ucetni jednotka";
            // 
            // cmbListAccountingUnit
            // 
            this.cmbListAccountingUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListAccountingUnit.FormattingEnabled = true;
            this.cmbListAccountingUnit.Location = new System.Drawing.Point(147, 32);
            this.cmbListAccountingUnit.Name = "cmbListAccountingUnit";
            this.cmbListAccountingUnit.Size = new System.Drawing.Size(345, 21);
            this.cmbListAccountingUnit.TabIndex = 49;
            this.cmbListAccountingUnit.SelectedIndexChanged += new System.EventHandler(this.cmbListAccountingUnit_SelectedIndexChanged);
            // 
            // btnLoadListAccountingUnit
            // 
            this.btnLoadListAccountingUnit.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadListAccountingUnit.Image")));
            this.btnLoadListAccountingUnit.Location = new System.Drawing.Point(498, 30);
            this.btnLoadListAccountingUnit.Name = "btnLoadListAccountingUnit";
            this.btnLoadListAccountingUnit.Size = new System.Drawing.Size(25, 23);
            this.btnLoadListAccountingUnit.TabIndex = 48;
            this.btnLoadListAccountingUnit.UseVisualStyleBackColor = true;
            this.btnLoadListAccountingUnit.Click += new System.EventHandler(this.btnLoadListAccountingUnit_Click);
            // 
            // lblImportSourceFileLocation
            // 
            this.lblImportSourceFileLocation.AutoSize = true;
            this.lblImportSourceFileLocation.Location = new System.Drawing.Point(37, 106);
            this.lblImportSourceFileLocation.Name = "lblImportSourceFileLocation";
            this.lblImportSourceFileLocation.Size = new System.Drawing.Size(88, 13);
            this.lblImportSourceFileLocation.TabIndex = 47;
            this.lblImportSourceFileLocation.Text = "Umisteni souboru";
            // 
            // txbImportSourceFileLocation
            // 
            this.txbImportSourceFileLocation.BackColor = System.Drawing.Color.LightSalmon;
            this.txbImportSourceFileLocation.Location = new System.Drawing.Point(147, 103);
            this.txbImportSourceFileLocation.Name = "txbImportSourceFileLocation";
            this.txbImportSourceFileLocation.Size = new System.Drawing.Size(507, 20);
            this.txbImportSourceFileLocation.TabIndex = 46;
            this.txbImportSourceFileLocation.TextChanged += new System.EventHandler(this.txbImportSourceFileLocation_TextChanged);
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(37, 69);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(93, 13);
            this.lblUserName.TabIndex = 45;
            this.lblUserName.Text = "Uzivatelske jmeno";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txbUserName
            // 
            this.txbUserName.BackColor = System.Drawing.Color.LightSalmon;
            this.txbUserName.Location = new System.Drawing.Point(147, 66);
            this.txbUserName.Name = "txbUserName";
            this.txbUserName.Size = new System.Drawing.Size(93, 20);
            this.txbUserName.TabIndex = 44;
            this.txbUserName.TextChanged += new System.EventHandler(this.txbUserName_TextChanged);
            // 
            // lblExternalHomeCurrency
            // 
            this.lblExternalHomeCurrency.AutoSize = true;
            this.lblExternalHomeCurrency.Location = new System.Drawing.Point(408, 69);
            this.lblExternalHomeCurrency.Name = "lblExternalHomeCurrency";
            this.lblExternalHomeCurrency.Size = new System.Drawing.Size(34, 13);
            this.lblExternalHomeCurrency.TabIndex = 41;
            this.lblExternalHomeCurrency.Text = "Mena";
            // 
            // txbExternalHomeCurrency
            // 
            this.txbExternalHomeCurrency.BackColor = System.Drawing.Color.LightSalmon;
            this.txbExternalHomeCurrency.Location = new System.Drawing.Point(448, 66);
            this.txbExternalHomeCurrency.Name = "txbExternalHomeCurrency";
            this.txbExternalHomeCurrency.Size = new System.Drawing.Size(36, 20);
            this.txbExternalHomeCurrency.TabIndex = 40;
            this.txbExternalHomeCurrency.TextChanged += new System.EventHandler(this.txbExternalHomeCurrency_TextChanged);
            // 
            // btnChangeAppPath
            // 
            this.btnChangeAppPath.Location = new System.Drawing.Point(539, 31);
            this.btnChangeAppPath.Name = "btnChangeAppPath";
            this.btnChangeAppPath.Size = new System.Drawing.Size(163, 22);
            this.btnChangeAppPath.TabIndex = 39;
            this.btnChangeAppPath.Text = "Umístění Pohoda";
            this.btnChangeAppPath.UseVisualStyleBackColor = true;
            this.btnChangeAppPath.Click += new System.EventHandler(this.btnChangeAppPath_Click);
            // 
            // grCommunication
            // 
				this.grCommunication.BackColor = Color.Transparent;
				this.grCommunication.BackgroundImageAlign = ImageAlign.TopLeft;
				this.grCommunication.BackgroundImageEnabled = false;
				this.grCommunication.ColorGradientEnd = Color.Transparent;
				this.grCommunication.ColorGradientStart = SystemColors.ControlLight;
				this.grCommunication.Dock = DockStyle.Top;
				this.grCommunication.DoubleBufferedEnabled = true;
				this.grCommunication.DrawBottomLine = false;
				this.grCommunication.DrawGradient = true;
				this.grCommunication.DrawLeftLine = false;
				this.grCommunication.DrawRightLine = false;
				this.grCommunication.DrawTopLine = false;
				this.grCommunication.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
				this.grCommunication.FrameBottomColor = Color.Gray;
				this.grCommunication.FrameLeftColor = Color.Gray;
				this.grCommunication.FrameRightColor = Color.Gray;
				this.grCommunication.FrameTopColor = Color.Gray;
				this.grCommunication.GradientAngle = 00;
				this.grCommunication.HorizontalStringAlignment = StringAlignment.Near;
				this.grCommunication.Image = null;
				this.grCommunication.ImageXPos = 1;
				this.grCommunication.ImageYPos = 0;
				this.grCommunication.InnerMargin = new Padding(00);
				this.grCommunication.Location = new System.Drawing.Point(0, 0);
				this.grCommunication.Name = "grCommunication";
				this.grCommunication.Resizable = false;
				this.grCommunication.Size = new System.Drawing.Size(787, 18);
				this.grCommunication.TabIndex = 00;
				this.grCommunication.Text = "Nastavení komunikace" ;
				this.grCommunication.TextMargin = new Padding(00);
				this.grCommunication.ThemesEnabled = true;
				this.grCommunication.VerticalStringAlignment = StringAlignment.Center;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(253, 69);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(34, 13);
            this.lblPassword.TabIndex = 37;
            this.lblPassword.Text = "Heslo";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(303, 66);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.PasswordChar = '*';
            this.txbPassword.Size = new System.Drawing.Size(71, 20);
            this.txbPassword.TabIndex = 36;
            this.txbPassword.UseSystemPasswordChar = true;
            this.txbPassword.TextChanged += new System.EventHandler(this.txbPassword_TextChanged);
            // 
            // tpMappingVatRates
            // 
            this.tpMappingVatRates.Controls.Add(this.pnlVatRadetsMappingInfo);
            this.tpMappingVatRates.Controls.Add(this.dgvVatRates);
            this.helpProvider1.SetHelpKeyword(this.tpMappingVatRates, "pohodaKonektor\\VatRateMapping.html");
            this.helpProvider1.SetHelpNavigator(this.tpMappingVatRates, System.Windows.Forms.HelpNavigator.Topic);
            this.tpMappingVatRates.Location = new System.Drawing.Point(4, 22);
            this.tpMappingVatRates.Name = "tpMappingVatRates";
            this.helpProvider1.SetShowHelp(this.tpMappingVatRates, true);
            this.tpMappingVatRates.Size = new System.Drawing.Size(817, 792);
            this.tpMappingVatRates.TabIndex = 3;
            this.tpMappingVatRates.Text = "mapovani danovych sazeb";
            this.tpMappingVatRates.UseVisualStyleBackColor = true;
            // 
            // pnlVatRadetsMappingInfo
            // 
            this.pnlVatRadetsMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlVatRadetsMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlVatRadetsMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlVatRadetsMappingInfo.Controls.Add(this.lblVatRateMappingInfo);
            this.pnlVatRadetsMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlVatRadetsMappingInfo.Name = "pnlVatRadetsMappingInfo";
            this.pnlVatRadetsMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlVatRadetsMappingInfo.TabIndex = 19;
            // 
            // lblVatRateMappingInfo
            // 
            this.lblVatRateMappingInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblVatRateMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblVatRateMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVatRateMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblVatRateMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblVatRateMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblVatRateMappingInfo.Name = "lblVatRateMappingInfo";
            this.lblVatRateMappingInfo.ReadOnly = true;
            this.lblVatRateMappingInfo.Size = new System.Drawing.Size(759, 133);
            this.lblVatRateMappingInfo.TabIndex = 3;
            this.lblVatRateMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvVatRates
            // 
            this.dgvVatRates.AllowUserToAddRows = false;
            this.dgvVatRates.AllowUserToDeleteRows = false;
            this.dgvVatRates.AllowUserToOrderColumns = true;
            this.dgvVatRates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvVatRates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvVatRates.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvVatRates.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dgvVatRates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvVatRates.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVatRates.Columns.AddRange(new DataGridViewColumn[] {
            this.columnVatRate,
            this.columnMapVatRate});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvVatRates.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvVatRates.Location = new System.Drawing.Point(3, 3);
            this.dgvVatRates.MultiSelect = false;
            this.dgvVatRates.Name = "dgvVatRates";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgvVatRates.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvVatRates.RowHeadersVisible = false;
            this.dgvVatRates.Size = new System.Drawing.Size(781, 567);
            this.dgvVatRates.TabIndex = 0;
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
            this.columnMapVatRate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnMapVatRate.HeaderText = "map vat rate";
            this.columnMapVatRate.Name = "columnMapVatRate";
            // 
            // tpMappingCurrencies
            // 
            this.tpMappingCurrencies.Controls.Add(this.dgvCurrencies);
            this.tpMappingCurrencies.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCurrencies.Name = "tpMappingCurrencies";
            this.tpMappingCurrencies.Size = new System.Drawing.Size(817, 792);
            this.tpMappingCurrencies.TabIndex = 12;
            this.tpMappingCurrencies.Text = "mapovani men";
            this.tpMappingCurrencies.UseVisualStyleBackColor = true;
            //
            // dgvCurrencies
            //
            this.dgvCurrencies.AllowUserToAddRows = false;
            this.dgvCurrencies.AllowUserToOrderColumns = true;
            this.dgvCurrencies.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvCurrencies.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCurrencies.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCurrencies.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.dgvCurrencies.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvCurrencies.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCurrencies.Columns.AddRange(new DataGridViewColumn[] {
				this.columnCurrencyCode,
				this.columnCurrencyMap});
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.dgvCurrencies.DefaultCellStyle = dataGridViewCellStyle5;
            this.helpProvider1.SetHelpKeyword(this.dgvCurrencies, "money konektor mapování měn");
            this.helpProvider1.SetHelpNavigator(this.dgvCurrencies, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.dgvCurrencies.Location = new System.Drawing.Point(3, 3);
            this.dgvCurrencies.MultiSelect = false;
            this.dgvCurrencies.Name = "dgvCurrencies";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.dgvCurrencies.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvCurrencies.RowHeadersVisible = false;
            this.helpProvider1.SetShowHelp(this.dgvCurrencies, true);
            this.dgvCurrencies.Size = new System.Drawing.Size(811, 519);
            this.dgvCurrencies.TabIndex = 3;
            this.dgvCurrencies.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCurrencies_CellValueChanged);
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
            this.columnCurrencyMap.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnCurrencyMap.HeaderText = "map";
            this.columnCurrencyMap.Name = "columnCurrencyMap";
            // 
            // tpMappingPriceLists
            // 
            this.tpMappingPriceLists.Controls.Add(this.pnlPricesListMappingInfo);
            this.tpMappingPriceLists.Controls.Add(this.dgvPriceLists);
            this.helpProvider1.SetHelpKeyword(this.tpMappingPriceLists, "pohodaKonektor\\PricelistMapping.html");
            this.helpProvider1.SetHelpNavigator(this.tpMappingPriceLists, System.Windows.Forms.HelpNavigator.Topic);
            this.tpMappingPriceLists.Location = new System.Drawing.Point(4, 22);
            this.tpMappingPriceLists.Name = "tpMappingPriceLists";
            this.helpProvider1.SetShowHelp(this.tpMappingPriceLists, true);
            this.tpMappingPriceLists.Size = new System.Drawing.Size(817, 792);
            this.tpMappingPriceLists.TabIndex = 5;
            this.tpMappingPriceLists.Text = "mapovani ceniku";
            this.tpMappingPriceLists.UseVisualStyleBackColor = true;
            // 
            // pnlPricesListMappingInfo
            // 
            this.pnlPricesListMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlPricesListMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlPricesListMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPricesListMappingInfo.Controls.Add(this.lblPricelistMappingInfo);
            this.pnlPricesListMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlPricesListMappingInfo.Name = "pnlPricesListMappingInfo";
            this.pnlPricesListMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlPricesListMappingInfo.TabIndex = 18;
            // 
            // lblPricelistMappingInfo
            // 
            this.lblPricelistMappingInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPricelistMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblPricelistMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPricelistMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPricelistMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblPricelistMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPricelistMappingInfo.Name = "lblPricelistMappingInfo";
            this.lblPricelistMappingInfo.ReadOnly = true;
            this.lblPricelistMappingInfo.Size = new System.Drawing.Size(759, 133);
            this.lblPricelistMappingInfo.TabIndex = 2;
            this.lblPricelistMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvPriceLists
            // 
            this.dgvPriceLists.AllowUserToAddRows = false;
            this.dgvPriceLists.AllowUserToOrderColumns = true;
            this.dgvPriceLists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvPriceLists.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvPriceLists.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvPriceLists.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.False;
            this.dgvPriceLists.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgvPriceLists.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPriceLists.Columns.AddRange(new DataGridViewColumn[] {
            this.columnPriceListName,
            this.columnPriceListMap,
            this.columnPriceWithVat});
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.False;
            this.dgvPriceLists.DefaultCellStyle = dataGridViewCellStyle8;
            this.dgvPriceLists.Location = new System.Drawing.Point(3, 3);
            this.dgvPriceLists.MultiSelect = false;
            this.dgvPriceLists.Name = "dgvPriceLists";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            this.dgvPriceLists.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvPriceLists.RowHeadersVisible = false;
            this.dgvPriceLists.Size = new System.Drawing.Size(781, 567);
            this.dgvPriceLists.TabIndex = 1;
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
            this.columnPriceListMap.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnPriceListMap.HeaderText = "price list map";
            this.columnPriceListMap.Name = "columnPriceListMap";
            // 
            // columnPriceWithVat
            // 
            this.columnPriceWithVat.HeaderText = "cena s DPH";
            this.columnPriceWithVat.Name = "columnPriceWithVat";
            this.columnPriceWithVat.Width = 81;
            // 
            // tpMappingCountries
            // 
            this.tpMappingCountries.Controls.Add(this.pnlCountryMappingInfo);
            this.tpMappingCountries.Controls.Add(this.dgvCountries);
            this.helpProvider1.SetHelpKeyword(this.tpMappingCountries, "pohodaKonektor\\CountryMapping.html");
            this.helpProvider1.SetHelpNavigator(this.tpMappingCountries, System.Windows.Forms.HelpNavigator.Topic);
            this.tpMappingCountries.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCountries.Name = "tpMappingCountries";
            this.helpProvider1.SetShowHelp(this.tpMappingCountries, true);
            this.tpMappingCountries.Size = new System.Drawing.Size(817, 792);
            this.tpMappingCountries.TabIndex = 7;
            this.tpMappingCountries.Text = "mapovani zemi";
            this.tpMappingCountries.UseVisualStyleBackColor = true;
            // 
            // pnlCountryMappingInfo
            // 
            this.pnlCountryMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlCountryMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCountryMappingInfo.Controls.Add(this.lblCountryMappingInfo);
            this.pnlCountryMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlCountryMappingInfo.Name = "pnlCountryMappingInfo";
            this.pnlCountryMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlCountryMappingInfo.TabIndex = 21;
            // 
            // lblCountryMappingInfo
            // 
            this.lblCountryMappingInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCountryMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblCountryMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblCountryMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCountryMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblCountryMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblCountryMappingInfo.Name = "lblCountryMappingInfo";
            this.lblCountryMappingInfo.ReadOnly = true;
            this.lblCountryMappingInfo.Size = new System.Drawing.Size(754, 133);
            this.lblCountryMappingInfo.TabIndex = 5;
            this.lblCountryMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvCountries
            // 
            this.dgvCountries.AllowUserToAddRows = false;
            this.dgvCountries.AllowUserToOrderColumns = true;
            this.dgvCountries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvCountries.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvCountries.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvCountries.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.False;
            this.dgvCountries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgvCountries.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountries.Columns.AddRange(new DataGridViewColumn[] {
            this.columnCountryName,
            this.columnCountryMap});
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
            this.dgvCountries.DefaultCellStyle = dataGridViewCellStyle11;
            this.dgvCountries.Location = new System.Drawing.Point(3, 3);
            this.dgvCountries.MultiSelect = false;
            this.dgvCountries.Name = "dgvCountries";
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
            this.dgvCountries.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.dgvCountries.RowHeadersVisible = false;
            this.dgvCountries.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvCountries.Size = new System.Drawing.Size(781, 567);
            this.dgvCountries.TabIndex = 1;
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
            this.columnCountryMap.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnCountryMap.HeaderText = "map vat rate";
            this.columnCountryMap.Name = "columnCountryMap";
            // 
            // tpMappingPayments
            // 
            this.tpMappingPayments.Controls.Add(this.pnlPaymentMappingInfo);
            this.tpMappingPayments.Controls.Add(this.dgvPayments);
            this.helpProvider1.SetHelpKeyword(this.tpMappingPayments, "pohodaKonektor\\PaymentMapping.html");
            this.helpProvider1.SetHelpNavigator(this.tpMappingPayments, System.Windows.Forms.HelpNavigator.Topic);
            this.tpMappingPayments.Location = new System.Drawing.Point(4, 22);
            this.tpMappingPayments.Name = "tpMappingPayments";
            this.tpMappingPayments.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpMappingPayments, true);
            this.tpMappingPayments.Size = new System.Drawing.Size(817, 792);
            this.tpMappingPayments.TabIndex = 11;
            this.tpMappingPayments.Text = "mapovani plateb";
            this.tpMappingPayments.UseVisualStyleBackColor = true;
            // 
            // pnlPaymentMappingInfo
            // 
            this.pnlPaymentMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlPaymentMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlPaymentMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPaymentMappingInfo.Controls.Add(this.lblPaymentMappingInfo);
            this.pnlPaymentMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlPaymentMappingInfo.Name = "pnlPaymentMappingInfo";
            this.pnlPaymentMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlPaymentMappingInfo.TabIndex = 22;
            // 
            // lblPaymentMappingInfo
            // 
            this.lblPaymentMappingInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPaymentMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblPaymentMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPaymentMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPaymentMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblPaymentMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPaymentMappingInfo.Name = "lblPaymentMappingInfo";
            this.lblPaymentMappingInfo.ReadOnly = true;
            this.lblPaymentMappingInfo.Size = new System.Drawing.Size(754, 133);
            this.lblPaymentMappingInfo.TabIndex = 5;
            this.lblPaymentMappingInfo.Text = "ad bkabd kbkdj bkdjb ";
            // 
            // dgvPayments
            // 
            this.dgvPayments.AllowUserToAddRows = false;
            this.dgvPayments.AllowUserToOrderColumns = true;
            this.dgvPayments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvPayments.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvPayments.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvPayments.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = DataGridViewTriState.False;
            this.dgvPayments.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvPayments.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPayments.Columns.AddRange(new DataGridViewColumn[] {
            this.columnPaymentName,
            this.columnPaymentMap});
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = DataGridViewTriState.False;
            this.dgvPayments.DefaultCellStyle = dataGridViewCellStyle14;
            this.dgvPayments.Location = new System.Drawing.Point(3, 3);
            this.dgvPayments.MultiSelect = false;
            this.dgvPayments.Name = "dgvPayments";
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = DataGridViewTriState.True;
            this.dgvPayments.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dgvPayments.RowHeadersVisible = false;
            this.dgvPayments.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvPayments.Size = new System.Drawing.Size(781, 567);
            this.dgvPayments.TabIndex = 2;
            this.dgvPayments.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // columnPaymentName
            // 
            this.columnPaymentName.HeaderText = "payment name";
            this.columnPaymentName.Name = "columnPaymentName";
            this.columnPaymentName.ReadOnly = true;
            this.columnPaymentName.Width = 113;
            // 
            // columnPaymentMap
            // 
            this.columnPaymentMap.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnPaymentMap.HeaderText = "map payment";
            this.columnPaymentMap.Name = "columnPaymentMap";
            // 
            // tpMappingStorages
            // 
            this.tpMappingStorages.Controls.Add(this.pnlStoreMappingInfo);
            this.tpMappingStorages.Controls.Add(this.dgvMappingStorages);
            this.tpMappingStorages.Location = new System.Drawing.Point(4, 22);
            this.tpMappingStorages.Name = "tpMappingStorages";
            this.tpMappingStorages.Size = new System.Drawing.Size(817, 792);
            this.tpMappingStorages.TabIndex = 13;
            this.tpMappingStorages.Text = "Mapování skladů";
            this.tpMappingStorages.UseVisualStyleBackColor = true;
            // 
            // pnlStoreMappingInfo
            // 
            this.pnlStoreMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlStoreMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlStoreMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStoreMappingInfo.Controls.Add(this.lblStoreMappingInfo);
            this.pnlStoreMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlStoreMappingInfo.Name = "pnlStoreMappingInfo";
            this.pnlStoreMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlStoreMappingInfo.TabIndex = 24;
            // 
            // lblStoreMappingInfo
            // 
            this.lblStoreMappingInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStoreMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lblStoreMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblStoreMappingInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblStoreMappingInfo.Location = new System.Drawing.Point(10, 10);
            this.lblStoreMappingInfo.Margin = new System.Windows.Forms.Padding(0);
            this.lblStoreMappingInfo.Name = "lblStoreMappingInfo";
            this.lblStoreMappingInfo.ReadOnly = true;
            this.lblStoreMappingInfo.Size = new System.Drawing.Size(754, 133);
            this.lblStoreMappingInfo.TabIndex = 5;
            this.lblStoreMappingInfo.Text = "Informace k mapovaní skladů.";
            // 
            // dgvMappingStorages
            // 
            this.dgvMappingStorages.AllowUserToAddRows = false;
            this.dgvMappingStorages.AllowUserToOrderColumns = true;
            this.dgvMappingStorages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvMappingStorages.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvMappingStorages.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvMappingStorages.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle16.WrapMode = DataGridViewTriState.False;
            this.dgvMappingStorages.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle16;
            this.dgvMappingStorages.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMappingStorages.Columns.AddRange(new DataGridViewColumn[] {
            this.dgcStorageName,
            this.dgcMapStorage});
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = DataGridViewTriState.False;
            this.dgvMappingStorages.DefaultCellStyle = dataGridViewCellStyle17;
            this.dgvMappingStorages.Location = new System.Drawing.Point(3, 3);
            this.dgvMappingStorages.MultiSelect = false;
            this.dgvMappingStorages.Name = "dgvMappingStorages";
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = DataGridViewTriState.True;
            this.dgvMappingStorages.RowHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvMappingStorages.RowHeadersVisible = false;
            this.dgvMappingStorages.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvMappingStorages.Size = new System.Drawing.Size(781, 567);
            this.dgvMappingStorages.TabIndex = 4;
            this.dgvMappingStorages.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // dgcStorageName
            // 
            this.dgcStorageName.HeaderText = "Název skladu";
            this.dgcStorageName.Name = "dgcStorageName";
            this.dgcStorageName.ReadOnly = true;
            this.dgcStorageName.Width = 109;
            // 
            // dgcMapStorage
            // 
            this.dgcMapStorage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgcMapStorage.DataPropertyName = "Code";
            this.dgcMapStorage.HeaderText = "Mapovaný sklad z Pohody";
            this.dgcMapStorage.Name = "dgcMapStorage";
            // 
            // tpMappingCarriers
            // 
            this.tpMappingCarriers.Controls.Add(this.pnlCarriersMappingInfo);
            this.tpMappingCarriers.Controls.Add(this.dgvMappingCarriers);
            this.tpMappingCarriers.Location = new System.Drawing.Point(4, 22);
            this.tpMappingCarriers.Name = "tpMappingCarriers";
            this.tpMappingCarriers.Size = new System.Drawing.Size(817, 792);
            this.tpMappingCarriers.TabIndex = 14;
            this.tpMappingCarriers.Text = "Mapování dopravy";
            this.tpMappingCarriers.UseVisualStyleBackColor = true;
            // 
            // pnlCarriersMappingInfo
            // 
            this.pnlCarriersMappingInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlCarriersMappingInfo.BackColor = System.Drawing.SystemColors.Info;
            this.pnlCarriersMappingInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCarriersMappingInfo.Controls.Add(this.rtxMappingCarriers);
            this.pnlCarriersMappingInfo.Location = new System.Drawing.Point(3, 573);
            this.pnlCarriersMappingInfo.Name = "pnlCarriersMappingInfo";
            this.pnlCarriersMappingInfo.Size = new System.Drawing.Size(781, 155);
            this.pnlCarriersMappingInfo.TabIndex = 23;
            // 
            // rtxMappingCarriers
            // 
            this.rtxMappingCarriers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.rtxMappingCarriers.BackColor = System.Drawing.SystemColors.Info;
            this.rtxMappingCarriers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxMappingCarriers.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtxMappingCarriers.Location = new System.Drawing.Point(10, 10);
            this.rtxMappingCarriers.Margin = new System.Windows.Forms.Padding(0);
            this.rtxMappingCarriers.Name = "rtxMappingCarriers";
            this.rtxMappingCarriers.ReadOnly = true;
            this.rtxMappingCarriers.Size = new System.Drawing.Size(754, 133);
            this.rtxMappingCarriers.TabIndex = 5;
            this.rtxMappingCarriers.Text = "Informace k mapovani dopravy";
            // 
            // dgvMappingCarriers
            // 
            this.dgvMappingCarriers.AllowUserToAddRows = false;
            this.dgvMappingCarriers.AllowUserToOrderColumns = true;
            this.dgvMappingCarriers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvMappingCarriers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvMappingCarriers.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvMappingCarriers.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = DataGridViewTriState.False;
            this.dgvMappingCarriers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.dgvMappingCarriers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMappingCarriers.Columns.AddRange(new DataGridViewColumn[] {
            this.dgcCarrierInshop,
            this.dgcCarrierPohoda});
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle20.WrapMode = DataGridViewTriState.False;
            this.dgvMappingCarriers.DefaultCellStyle = dataGridViewCellStyle20;
            this.dgvMappingCarriers.Location = new System.Drawing.Point(3, 3);
            this.dgvMappingCarriers.MultiSelect = false;
            this.dgvMappingCarriers.Name = "dgvMappingCarriers";
            dataGridViewCellStyle21.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle21.WrapMode = DataGridViewTriState.True;
            this.dgvMappingCarriers.RowHeadersDefaultCellStyle = dataGridViewCellStyle21;
            this.dgvMappingCarriers.RowHeadersVisible = false;
            this.dgvMappingCarriers.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvMappingCarriers.Size = new System.Drawing.Size(781, 567);
            this.dgvMappingCarriers.TabIndex = 5;
            this.dgvMappingCarriers.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            // 
            // dgcCarrierInshop
            // 
            this.dgcCarrierInshop.HeaderText = "Doprava inShop";
            this.dgcCarrierInshop.MaxInputLength = 200;
            this.dgcCarrierInshop.Name = "dgcCarrierInshop";
            this.dgcCarrierInshop.Width = 123;
            // 
            // dgcCarrierPohoda
            // 
            this.dgcCarrierPohoda.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgcCarrierPohoda.DataPropertyName = "Code";
            this.dgcCarrierPohoda.HeaderText = "Doprava Pohoda";
            this.dgcCarrierPohoda.Name = "dgcCarrierPohoda";
            // 
            // tpImportExportSettings
            // 
            this.tpImportExportSettings.Controls.Add(this.tbcImportSettings);
            this.helpProvider1.SetHelpKeyword(this.tpImportExportSettings, "pohodaKonektor\\ImportDefination.html");
            this.helpProvider1.SetHelpNavigator(this.tpImportExportSettings, System.Windows.Forms.HelpNavigator.Topic);
            this.tpImportExportSettings.Location = new System.Drawing.Point(4, 22);
            this.tpImportExportSettings.Name = "tpImportExportSettings";
            this.helpProvider1.SetShowHelp(this.tpImportExportSettings, true);
            this.tpImportExportSettings.Size = new System.Drawing.Size(817, 792);
            this.tpImportExportSettings.TabIndex = 9;
            this.tpImportExportSettings.Text = "Import export setting";
            this.tpImportExportSettings.UseVisualStyleBackColor = true;
            // 
            // tbcImportSettings
            // 
            this.tbcImportSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCatalogue);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsCustomer);
            this.tbcImportSettings.Controls.Add(this.tbpImportSettingsOrders);
            this.tbcImportSettings.Location = new System.Drawing.Point(12, 28);
            this.tbcImportSettings.Name = "tbcImportSettings";
            this.tbcImportSettings.SelectedIndex = 0;
            this.tbcImportSettings.Size = new System.Drawing.Size(761, 687);
            this.tbcImportSettings.TabIndex = 0;
            // 
            // tbpImportSettingsCatalogue
            // 
            this.tbpImportSettingsCatalogue.Controls.Add(this.btnCatalogueSchemaReset);
            this.tbpImportSettingsCatalogue.Controls.Add(this.stwCatalogue);
            this.tbpImportSettingsCatalogue.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCatalogue.Name = "tbpImportSettingsCatalogue";
            this.tbpImportSettingsCatalogue.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCatalogue.Size = new System.Drawing.Size(753, 661);
            this.tbpImportSettingsCatalogue.TabIndex = 0;
            this.tbpImportSettingsCatalogue.Text = "katalog";
            this.tbpImportSettingsCatalogue.UseVisualStyleBackColor = true;
            // 
            // btnCatalogueSchemaReset
            // 
            this.btnCatalogueSchemaReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCatalogueSchemaReset.Location = new System.Drawing.Point(647, 620);
            this.btnCatalogueSchemaReset.Name = "btnCatalogueSchemaReset";
            this.btnCatalogueSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCatalogueSchemaReset.TabIndex = 1;
            this.btnCatalogueSchemaReset.Text = "button1";
            this.btnCatalogueSchemaReset.UseVisualStyleBackColor = true;
            this.btnCatalogueSchemaReset.Click += new System.EventHandler(this.btnCatalogueSchemaReset_Click);
            // 
            // stwCatalogue
            // 
            this.stwCatalogue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stwCatalogue.Location = new System.Drawing.Point(3, 3);
            this.stwCatalogue.Name = "stwCatalogue";
            this.stwCatalogue.ReadOnly = false;
            this.stwCatalogue.Size = new System.Drawing.Size(744, 611);
            this.stwCatalogue.SupportConditions = false;
            this.stwCatalogue.TabIndex = 0;
            this.stwCatalogue.ValueChanged += new System.EventHandler<ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsCustomer
            // 
            this.tbpImportSettingsCustomer.Controls.Add(this.btnCustomerSchemaReset);
            this.tbpImportSettingsCustomer.Controls.Add(this.stwCustomer);
            this.tbpImportSettingsCustomer.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsCustomer.Name = "tbpImportSettingsCustomer";
            this.tbpImportSettingsCustomer.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsCustomer.Size = new System.Drawing.Size(753, 661);
            this.tbpImportSettingsCustomer.TabIndex = 1;
            this.tbpImportSettingsCustomer.Text = "zakaznici";
            this.tbpImportSettingsCustomer.UseVisualStyleBackColor = true;
            // 
            // btnCustomerSchemaReset
            // 
            this.btnCustomerSchemaReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCustomerSchemaReset.Location = new System.Drawing.Point(647, 620);
            this.btnCustomerSchemaReset.Name = "btnCustomerSchemaReset";
            this.btnCustomerSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnCustomerSchemaReset.TabIndex = 1;
            this.btnCustomerSchemaReset.Text = "button1";
            this.btnCustomerSchemaReset.UseVisualStyleBackColor = true;
            this.btnCustomerSchemaReset.Click += new System.EventHandler(this.btnCustomerSchemaReset_Click);
            // 
            // stwCustomer
            // 
            this.stwCustomer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stwCustomer.Location = new System.Drawing.Point(3, 3);
            this.stwCustomer.Name = "stwCustomer";
            this.stwCustomer.ReadOnly = false;
            this.stwCustomer.Size = new System.Drawing.Size(744, 611);
            this.stwCustomer.SupportConditions = false;
            this.stwCustomer.TabIndex = 0;
            this.stwCustomer.ValueChanged += new System.EventHandler<ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tbpImportSettingsOrders
            // 
            this.tbpImportSettingsOrders.Controls.Add(this.btnOrderSchemaReset);
            this.tbpImportSettingsOrders.Controls.Add(this.stwOrders);
            this.tbpImportSettingsOrders.Location = new System.Drawing.Point(4, 22);
            this.tbpImportSettingsOrders.Name = "tbpImportSettingsOrders";
            this.tbpImportSettingsOrders.Padding = new System.Windows.Forms.Padding(3);
            this.tbpImportSettingsOrders.Size = new System.Drawing.Size(753, 661);
            this.tbpImportSettingsOrders.TabIndex = 2;
            this.tbpImportSettingsOrders.Text = "objednavky";
            this.tbpImportSettingsOrders.UseVisualStyleBackColor = true;
            // 
            // btnOrderSchemaReset
            // 
            this.btnOrderSchemaReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOrderSchemaReset.Location = new System.Drawing.Point(647, 620);
            this.btnOrderSchemaReset.Name = "btnOrderSchemaReset";
            this.btnOrderSchemaReset.Size = new System.Drawing.Size(100, 25);
            this.btnOrderSchemaReset.TabIndex = 1;
            this.btnOrderSchemaReset.Text = "button1";
            this.btnOrderSchemaReset.UseVisualStyleBackColor = true;
            this.btnOrderSchemaReset.Click += new System.EventHandler(this.btnOrderSchemaReset_Click);
            // 
            // stwOrders
            // 
            this.stwOrders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stwOrders.Location = new System.Drawing.Point(3, 3);
            this.stwOrders.Name = "stwOrders";
            this.stwOrders.ReadOnly = false;
            this.stwOrders.Size = new System.Drawing.Size(744, 611);
            this.stwOrders.SupportConditions = false;
            this.stwOrders.TabIndex = 0;
            this.stwOrders.ValueChanged += new System.EventHandler<ValueChangedEventArgs>(this.stw_ValueChanged);
            // 
            // tpHistory
            // 
            this.tpHistory.Controls.Add(this.logProtocolExplorer1);
            this.helpProvider1.SetHelpKeyword(this.tpHistory, "pohodaKonektor\\History.html");
            this.helpProvider1.SetHelpNavigator(this.tpHistory, System.Windows.Forms.HelpNavigator.Topic);
            this.tpHistory.Location = new System.Drawing.Point(4, 22);
            this.tpHistory.Name = "tpHistory";
            this.tpHistory.Padding = new System.Windows.Forms.Padding(3);
            this.helpProvider1.SetShowHelp(this.tpHistory, true);
            this.tpHistory.Size = new System.Drawing.Size(817, 792);
            this.tpHistory.TabIndex = 10;
            this.tpHistory.Text = "historie";
            this.tpHistory.UseVisualStyleBackColor = true;
            // 
            // logProtocolExplorer1
            // 
            this.logProtocolExplorer1.DBName = null;
            this.logProtocolExplorer1.Dock = DockStyle.Fill;
            this.logProtocolExplorer1.LanguageManager = null;
            this.logProtocolExplorer1.Location = new System.Drawing.Point(3, 3);
            this.logProtocolExplorer1.Name = "logProtocolExplorer1";
            this.logProtocolExplorer1.OpenCurrentDay = true;
            this.logProtocolExplorer1.ShowLast = true;
            this.logProtocolExplorer1.Size = new System.Drawing.Size(811, 786);
            this.logProtocolExplorer1.SqlServer = null;
            this.logProtocolExplorer1.TabIndex = 0;
            this.logProtocolExplorer1.ViewerTitle = null;
            this.logProtocolExplorer1.YearLabel = "Rok {0}";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "vat rate ";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 50;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 80;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "map vat rate";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "price list name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 114;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "price list map";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "country name";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 108;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.HeaderText = "map vat rate";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "payment name";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 113;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn8.HeaderText = "map payment";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            // 
            // tpHeadLine
            // 
            this.tpHeadLine.BackColor = SystemColors.ControlDark;
            this.tpHeadLine.BackgroundImageAlign = ImageAlign.TopLeft;
            this.tpHeadLine.BackgroundImageEnabled = false;
            this.tpHeadLine.ColorGradientEnd = SystemColors.ControlLight;
            this.tpHeadLine.ColorGradientStart = SystemColors.ControlLightLight;
            this.tpHeadLine.Dock = DockStyle.Top;
            this.tpHeadLine.DoubleBufferedEnabled = true;
            this.tpHeadLine.DrawBottomLine = true;
            this.tpHeadLine.DrawGradient = false;
            this.tpHeadLine.DrawLeftLine = false;
            this.tpHeadLine.DrawRightLine = false;
            this.tpHeadLine.DrawTopLine = false;
            this.tpHeadLine.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.tpHeadLine.ForeColor = System.Drawing.Color.White;
            this.tpHeadLine.FrameBottomColor = Color.Gray;
            this.tpHeadLine.FrameLeftColor = Color.Gray;
            this.tpHeadLine.FrameRightColor = Color.Gray;
            this.tpHeadLine.FrameTopColor = Color.Gray;
            this.tpHeadLine.GradientAngle = 90.00F;
            this.tpHeadLine.HorizontalStringAlignment = StringAlignment.Near;
            this.tpHeadLine.Image = null;
            this.tpHeadLine.ImageXPos = 4;
            this.tpHeadLine.ImageYPos = 3;
            this.tpHeadLine.InnerMargin = new Padding(0);
            this.tpHeadLine.Location = new System.Drawing.Point(0, 0);
            this.tpHeadLine.Name = "tpHeadLine";
            this.tpHeadLine.Resizable = false;
            this.tpHeadLine.Size = new System.Drawing.Size(825, 25);
            this.tpHeadLine.TabIndex = 9;
            this.tpHeadLine.TextMargin = new Padding(0);
            this.tpHeadLine.ThemesEnabled = true;
            this.tpHeadLine.VerticalStringAlignment = StringAlignment.Center;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pbImage);
            this.pnlTop.Controls.Add(this.warningControl);
            this.pnlTop.Controls.Add(this.lblTabDesc);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 96);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(825, 59);
            this.pnlTop.TabIndex = 16;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = DockStyle.Left;
            this.pbImage.Image = ((System.Drawing.Image)(resources.GetObject("pbImage.Image")));
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 59);
            this.pbImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // warningControl
            // 
            this.warningControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.warningControl.Caption = null;
            this.warningControl.Location = new System.Drawing.Point(311, 3);
            this.warningControl.Message = null;
            this.warningControl.Name = "warningControl";
            this.warningControl.Size = new System.Drawing.Size(511, 53);
            this.warningControl.TabIndex = 14;
            this.warningControl.Visible = false;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Font = new Font("Tahoma", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(38, 3);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(273, 53);
            this.lblTabDesc.TabIndex = 5;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // wpWarning
            // 
            this.wpWarning.ArrowsLayout = ArrowsLayout.Horizontal;
            this.wpWarning.AutoChange = false;
            this.wpWarning.AutoHide = true;
            this.wpWarning.BackgroundColorEnd = System.Drawing.Color.LightYellow;
            this.wpWarning.BackgroundColorStart = System.Drawing.Color.White;
            this.wpWarning.CanClose = false;
            this.wpWarning.CloseLastEnabled = true;
            this.wpWarning.CounterVisible = false;
            this.wpWarning.Dock = DockStyle.Top;
            this.wpWarning.FrameColor = System.Drawing.Color.Silver;
            this.wpWarning.H1Color = System.Drawing.Color.Black;
            this.wpWarning.H1Size = 14.00F;
            this.wpWarning.IconSize = IconSize.S16;
            this.wpWarning.Location = new System.Drawing.Point(0, 50);
            this.wpWarning.Name = "wpWarning";
            this.wpWarning.Owner = this;
            this.wpWarning.Padding = new Padding(02);
            this.wpWarning.Period = 300;
            this.wpWarning.SelectedIndex = -01;
            this.wpWarning.Size = new System.Drawing.Size(825, 46);
            this.wpWarning.SoundForAnnouncementEnabled = false;
            this.wpWarning.SoundForInfoEnabled = false;
            this.wpWarning.SoundForLightWarningEnabled = false;
            this.wpWarning.SoundForOfferEnabled = false;
            this.wpWarning.SoundsEnabled = false;
            this.wpWarning.Style = WarningPanelStyle.Traditional;
            this.wpWarning.TabIndex = 17;
            this.wpWarning.TextColor = System.Drawing.SystemColors.InfoText;
            this.wpWarning.TextStyle = FontStyle.Regular;
            this.wpWarning.TopMargin = 0007;
            this.wpWarning.Visible = false;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tcPohodaSettings);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.wpWarning);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tpHeadLine);
            this.Location = new System.Drawing.Point(14, 63);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(825, 973);
            this.Load += new System.EventHandler(this.ModuleControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClientArea_Paint);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tcPohodaSettings.ResumeLayout(false);
            this.tpPreferenceSettings.ResumeLayout(false);
            this.pnlCustomers.ResumeLayout(false);
            this.pnlCustomers.PerformLayout();
            this.gbxImportCustomerFilter.ResumeLayout(false);
            this.gbxImportCustomerFilter.PerformLayout();
            this.pnlOrders.ResumeLayout(false);
            this.pnlOrders.PerformLayout();
            this.pnlAdvancedOptions.ResumeLayout(false);
            this.pnlAdvancedOptions.PerformLayout();
            this.pnlCommodity.ResumeLayout(false);
            this.pnlCommodity.PerformLayout();
            this.gbSale.ResumeLayout(false);
            this.gbSale.PerformLayout();
            this.gbActionPrices.ResumeLayout(false);
            this.gbActionPrices.PerformLayout();
            this.pnlCommunication.ResumeLayout(false);
            this.pnlCommunication.PerformLayout();
            this.tpMappingVatRates.ResumeLayout(false);
            this.pnlVatRadetsMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvVatRates)).EndInit();
            this.tpMappingCurrencies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrencies)).EndInit();
            this.tpMappingPriceLists.ResumeLayout(false);
            this.pnlPricesListMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPriceLists)).EndInit();
            this.tpMappingCountries.ResumeLayout(false);
            this.pnlCountryMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).EndInit();
            this.tpMappingPayments.ResumeLayout(false);
            this.pnlPaymentMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPayments)).EndInit();
            this.tpMappingStorages.ResumeLayout(false);
            this.pnlStoreMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingStorages)).EndInit();
            this.tpMappingCarriers.ResumeLayout(false);
            this.pnlCarriersMappingInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappingCarriers)).EndInit();
            this.tpImportExportSettings.ResumeLayout(false);
            this.tbcImportSettings.ResumeLayout(false);
            this.tbpImportSettingsCatalogue.ResumeLayout(false);
            this.tbpImportSettingsCustomer.ResumeLayout(false);
            this.tbpImportSettingsOrders.ResumeLayout(false);
            this.tpHistory.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
