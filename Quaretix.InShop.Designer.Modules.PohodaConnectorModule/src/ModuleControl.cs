/*
 * Provides a Windows Forms settings screen for the connector, and its constructor does all the
 * wiring. It builds the designer controls and creates one PohodaConnectorManager, which is then
 * shared with the import-schema helper and supplies the log folders to the history explorer. It
 * also works out the paths of three XML files in the connector's document root folder. Next it
 * applies the user's rights, making every editing surface read-only and hiding maintenance buttons
 * when the setting right is missing, and enables import and export from run rights. SaveSettings
 * asks before saving, and Activate moves focus to the tab control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer;
using System.IO;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.LanguageManager;
using Quaretix.InShop.Designer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.PohodaConnectors.Request;
using Quaretix.InShop.Designer.MessageProvider;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.PohodaConnectorModule.Properties;
using DataRow = System.Data.DataRow;
using SearchLanguage;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.BusinessLayer;
using quaretix.library;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    [Localisation(ControlName = "PohodaModuleControl", TableName = "ESTextTable")]
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor from the infrastructure with a null second argument;
        /// this same instance is given to importSchemaSetuperUIHelper and supplies the log folder
        /// paths, so all of them work against one manager.
        /// </summary>
        private PohodaConnectorManager connectorManager;
        private int eventsLock = 0;
        private string pohodaAppPath;
        private Level selectedLevel;
        /// <summary>
        /// Set only in the constructor to a full path under the connector's document root folder;
        /// this path and the two below differ only in their file names (ListAccountingUnit.xml,
        /// StoreList.xml, PriceList.xml).
        /// </summary>
        private string listAccountingUnitFile;
        private string storeListFile;
        private string priceListFile;
        /// <summary>
        /// Built from the language manager and the shared connectorManager, so it works on the same
        /// manager state as the rest of this control.
        /// </summary>
        private ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
        /// <summary>
        /// Built from the infrastructure in the constructor; its CanRunCatalog, CanRunOrders and
        /// CanRunCustomers flags decide whether the import and export toolbar buttons are enabled.
        /// </summary>
        private UserRights _userRights;

        private ToolStrip toolStrip1;
        private ToolStripButton btnSaveChanges;
        private ToolStripButton tsbImport;
        private ToolStripButton tsbExport;
        private AVThickPanel tpHeadLine;
        private TabControl tcPohodaSettings;
        private TabPage tpPreferenceSettings;
        private Panel pnlCommunication;
        private Label lblExternalHomeCurrency;
        private TextBox txbExternalHomeCurrency;
        private Button btnChangeAppPath;
        private AVGradientPanel grCommunication;
        private Label lblPassword;
        private TextBox txbPassword;
        private Label lblUserName;
        private TextBox txbUserName;
        private Panel pnlCommodity;
        private AVGradientPanel grbZbozi;
        private AVLabeledEdit avleNewLevelParentLevel;
        private Button btnSelectLevel;
        private TabPage tpMappingVatRates;
        private Panel pnlVatRadetsMappingInfo;
        private RichTextBox lblVatRateMappingInfo;
        private DataGridView dgvVatRates;
        private DataGridViewTextBoxColumn columnVatRate;
        private DataGridViewTextBoxColumn columnMapVatRate;
        private TabPage tpMappingPriceLists;
        private Panel pnlPricesListMappingInfo;
        private RichTextBox lblPricelistMappingInfo;
        private DataGridView dgvPriceLists;
        private TabPage tpMappingCountries;
        private Panel pnlCountryMappingInfo;
        private RichTextBox lblCountryMappingInfo;
        private DataGridView dgvCountries;
        private Panel pnlAdvancedOptions;
        private TextBox txtStylesheetTemplatesLocation;
        private Label lblStylesheetTemplatesLocation;
        private AVGradientPanel grbPokrocileVolby;
        private Button btnStylesheetBrowse;
        private CheckBox cbLogService;
        private TabPage tpHistory;
        private LogProtocolExplorer logProtocolExplorer1;
        private TabPage tpImportExportSettings;
        private TabControl tbcImportSettings;
        private TabPage tbpImportSettingsCatalogue;
        private DropDownTreeView stwCatalogue;
        private TabPage tbpImportSettingsCustomer;
        private DropDownTreeView stwCustomer;
        private TabPage tbpImportSettingsOrders;
        private DropDownTreeView stwOrders;
        private CheckBox chbProductParameterAsSelectable;
        private Label lblImportSourceFileLocation;
        private TextBox txbImportSourceFileLocation;
        private Button btnLoadListAccountingUnit;
        private ComboBox cmbListAccountingUnit;
        private Label lblListAccountingUnit;
        private Button btnImportSourceFileLocation;
        private ToolStripButton tsbConvert;
        private TabPage tpMappingPayments;
        private DataGridView dgvPayments;
        private Panel pnlPaymentMappingInfo;
        private RichTextBox lblPaymentMappingInfo;
        private Panel pnlOrders;
        private AVGradientPanel grbObjednavky;
        private ComboBox cmbPostageAsOrderItem;
        private TextBox txbPaymentAsOrderItemText;
        private ComboBox cmbPaymentAsOrderItem;
        private TextBox txbPackingAsOrderItemText;
        private ComboBox cmbPackingAsOrderItem;
        private TextBox txbPostageAsOrderItemText;
        private Label lblLike3;
        private Label lblLike2;
        private Label lblLike1;
        private Label lblPaymentAsOrderItem;
        private Label lblPackingAsOrderItem;
        private Label lblPostageAsOrderItem;
        private CheckBox chbUseStorageTreeAsLevels;
        private Button btnOrderSchemaReset;
        private Button btnCustomerSchemaReset;
        private Button btnCatalogueSchemaReset;
        private Button btnConnectorAppFolder;
        private TextBox txtConnectorAppFolder;
        private Label lblConnectorAppFolder;
        private DataGridViewTextBoxColumn columnPriceListName;
        private DataGridViewTextBoxColumn columnPriceListMap;
        private DataGridViewCheckBoxColumn columnPriceWithVat;
        private DataGridViewTextBoxColumn columnCountryName;
        private DataGridViewTextBoxColumn columnCountryMap;
        private DataGridViewTextBoxColumn columnPaymentName;
        private DataGridViewTextBoxColumn columnPaymentMap;
        private AVLabeledEdit avleMeasureUnitNameForSale;
        private ComboBox cmbProductImportRequestType;
        private Label lblProductImportRequestType;
        private TextBox txbProductImportRequestValue;
        private Panel pnlCustomers;
        private AVGradientPanel grbZakaznici;
        private CheckBox chbSurnameToCompaneyName;
        private Button btnUnselectLevel;
        private CheckBox chbIsExtraPayWithVat;
        private AVLabeledEdit avleAuthorExtraPayCodes;
        private AVLabeledEdit avleSettlingExtraPayCodes;
        private CheckBox cbPriceWithVat;
        private AVLabeledEdit txbPaymentAsOrderItemVatRate;
        private AVLabeledEdit txbPackingAsOrderItemVatRate;
        private AVLabeledEdit txbPostageAsOrderItemVatRate;
        private AVLabeledEdit avOrderCommentFormator;
        private AVLabeledEdit avOrderTextFormator;
        private CheckBox cbChargesWithVat;
        private DateTimePicker dtpOrderDateTimeIgnoreTo;
        private Label lbOrderDateTimeIgnoreTo;
        private CheckBox checkOmitOrdersWithoutAddress;
        private Button bInsertComment;
        private Button bInsertText;
        private ComboBox cmbBatchProductType;
        private CheckBox chbUseBatchAsProduct;
        private CheckBox chbUnregisteredToAddressbook;
        private HelpProvider helpProvider1;
        private Label lblCatalogueNumber;
        private ComboBox cmbCatalogueNumber;
        private CheckBox checkOmitOrdersWithoutItems;
        private Label lblOmitOrdersWithoutItems;
        private CheckBox chbImportWithSelectedLanguague;
        private ComboBox cmbImportWithSelectedLanguague;
        private Label lblNameFrom;
        private ComboBox cmbNameFrom;
        private Label lblDescriptionFrom;
        private ComboBox cmbDescriptionFrom;
        private Label lblEnhancedDescriptionFrom;
        private ComboBox cmbEnhancedDescriptionFrom;
        private CheckBox chbUseCountMinusReservation;
        private CheckBox chbUseCountMinusReceivedOrders;
        private AVLabeledEdit avleMeasureUnitNameForSalePrice;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private GroupBox gbSale;
        private Label lblSale;
        private RadioButton rbPreferSalePrice;
        private RadioButton rbPreferSale;
        private Label lblPreferSale;
        private CheckBox chbUseNotNegativeCount;
        private Label lblAddress;
        private ComboBox cmbAddress;
        private CheckBox chbUseTreeAsDepartment;
        private ComboBox cmbListIstalledLanguageVersion;
        private Label lblListIstalledLanguageVersion;
        private CheckBox chbParseNameTitles;
        private RadioButton rbParseNameTitlesAsPartName;
        private RadioButton rbParseNameTitlesIndependently;
        private Label lblActionPricesList;
        private Panel gbActionPrices;
        private RadioButton rbSale;
        private RadioButton rbActionPricesList;
        private AVLabeledEdit avOrderEetFormatString;
        private Button bInsertEET;
        private TabPage tpMappingCurrencies;
        private DataGridView dgvCurrencies;
        private DataGridViewTextBoxColumn columnCurrencyCode;
        private DataGridViewTextBoxColumn columnCurrencyMap;
        private CheckBox chbCurrencyToDefaultCurrency;
        private CheckBox chbImportIndividualPrice;
        private CheckBox cbxJoinDifferentStorerooms;
        private TabPage tpMappingStorages;
        private Panel pnlStoreMappingInfo;
        private RichTextBox lblStoreMappingInfo;
        private DataGridView dgvMappingStorages;
        private DataGridViewTextBoxColumn dgcStorageName;
        private DataGridViewTextBoxColumn dgcMapStorage;
        private CheckBox cbxExportCarrierPohoda;
        private TabPage tpMappingCarriers;
        private Panel pnlCarriersMappingInfo;
        private RichTextBox rtxMappingCarriers;
        private DataGridView dgvMappingCarriers;
        private DataGridViewTextBoxColumn dgcCarrierInshop;
        private DataGridViewTextBoxColumn dgcCarrierPohoda;
        private ToolStripButton tbsBackUpSetting;
        private ToolStripButton tbsRestoreSetting;
        private ToolStripSeparator tssSeparator;
        private CheckBox cbxExportVolumeDiscount;
        private Label lblWarningDuplicityKatNo;
        private CheckBox cbxImportProductInNotMapStoreroom;
        private CheckBox cbxImportSettlingExtraPay;
        private CheckBox cbxExportBonusDiscount;
        private GroupBox gbxImportCustomerFilter;
        private Label label1;
        private Label lblWarningCustomerText2;
        private Label label2;
        private Label lblWarningCustomer;
        private Label lblWarningCustomerText;
        private TextBox tbxUserCustomerFilterName;
        private RadioButton rbtnCustomersByFilter;
        private RadioButton rbtnAllCustomersFromPohoda;
        private Button btnShowPassword;
        private ToolTip mkToolTip1;
        private Panel pnlTop;
        private PictureBox pbImage;
        private SetupWarning warningControl;
        private Label lblTabDesc;
        private WarningPanel wpWarning;

        /// <summary>
        /// Resources are looked up for Codebooks.BaseCodebook rather than for this control, so any
        /// lookup through this manager resolves against that type's resources.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(Codebooks.BaseCodebook));

        /// <summary>
        /// The list set by this initializer is replaced in the constructor, so the constructor's
        /// three names are the values that count.
        /// </summary>
        private List<string> schemaNames = new List<string>();

        private IContainer components = null;

        public ModuleControl()
        {
            // Must run before anything below, because the statements that follow read and change
            // control fields such as logProtocolExplorer1, pnlCommunication and tpHeadLine, which
            // the designer code creates here.
            InitializeComponent();
            // The three import schema names, for customers, catalogue and orders, written exactly
            // as they stand.
            schemaNames = new List<string> { "CustomerIS", "CatalogueIS", "OrdersIS" };
            connectorManager = new PohodaConnectorManager(InstanceInfo.Infrastructure, null);

            // GetDocumentRootFolder is called with the same connector type and null for each of
            // the three files, so all three paths share one folder and differ only in file name.
            listAccountingUnitFile = Path.Combine(Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDocumentRootFolder(typeof(PohodaConnector), null), "ListAccountingUnit.xml");
            storeListFile = Path.Combine(Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDocumentRootFolder(typeof(PohodaConnector), null), "StoreList.xml");
            priceListFile = Path.Combine(Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDocumentRootFolder(typeof(PohodaConnector), null), "PriceList.xml");

            // Points the history explorer at the warehouse database server and database. It gets
            // both the current and the older log folder from the connector's setuper, so protocols
            // can be read from either place.
            logProtocolExplorer1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            logProtocolExplorer1.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;
            logProtocolExplorer1.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
            logProtocolExplorer1.LogFolderRoot = connectorManager.Setuper.LogFolder;
            logProtocolExplorer1.AlternativeLogFolderRoot = connectorManager.Setuper.OldLogFolder;

            // Receives the same connectorManager instance created above, so it must be constructed
            // after that manager exists.
            importSchemaSetuperUIHelper = new ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);

            // Replaces the field's default of true, so a user without the MANAGER.ES.SETTING right
            // gets the restricted layout below.
            _hasRightsToSetting = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.SETTING");
            _userRights = new UserRights(InstanceInfo.Infrastructure);

            // Without the setting right, every settings panel is disabled and every mapping grid
            // and schema tree becomes read-only. Convert, backup, restore and the schema reset
            // buttons are hidden, and the save button is disabled. Because SaveSettings checks
            // btnSaveChanges.Enabled, such a user is also never asked to save.
            if (!_hasRightsToSetting)
            {
                pnlCommunication.Enabled = false;
                pnlOrders.Enabled = false;
                pnlCommodity.Enabled = false;
                pnlCustomers.Enabled = false;
                pnlAdvancedOptions.Enabled = false;

                dgvVatRates.ReadOnly = true;
                dgvCurrencies.ReadOnly = true;
                dgvPriceLists.ReadOnly = true;
                dgvCountries.ReadOnly = true;
                dgvPayments.ReadOnly = true;
                dgvMappingStorages.ReadOnly = true;
                dgvMappingCarriers.ReadOnly = true;

                tsbConvert.Visible = false;

                tbsBackUpSetting.Visible = false;
                btnSaveChanges.Enabled = false;
                tbsRestoreSetting.Visible = false;

                stwCatalogue.ReadOnly = true;
                stwCustomer.ReadOnly = true;
                stwOrders.ReadOnly = true;

                btnCatalogueSchemaReset.Visible = false;
                btnCustomerSchemaReset.Visible = false;
                btnOrderSchemaReset.Visible = false;

                // Only reached without the setting right. The headline gets the read-only caption
                // when MANAGER.ES.RUN is also missing, or the run-only caption when it is granted;
                // either way two spaces are added before the caption.
                if (!InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.RUN"))
                {
                    tpHeadLine.Text += "  " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionReadOnlyAccess");
                }
                else
                {
                    tpHeadLine.Text += "  " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionRunOnlyAccess");
                }
            }

            // Runs whatever the setting right is. Import is enabled if any one of the three run
            // rights is held, but export needs the orders or customers right. For example, a user
            // with only CanRunCatalog gets Import enabled and Export disabled.
            tsbImport.Enabled = (_userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers);
            tsbExport.Enabled = (_userRights.CanRunOrders || _userRights.CanRunCustomers);

            // Applies the application's theme colours to this control and its children.
            ThemeColorManager.ThemeForm(this);

            // Takes the help file namespace from the infrastructure's help provider, so this
            // control's context help opens the same help as the rest of the application.
            helpProvider1.HelpNamespace = InstanceInfo.Infrastructure.HelpProvider.HelpNamespace;
        }

        internal void ChangeLanguage()
        {
        }

        /// <summary>
        /// Meant to be called from outside the control, for example before it is closed. It asks
        /// only while btnSaveChanges is enabled, so users without the setting right are never
        /// asked. The dialog caption comes from the shared ESTextTable entry and the question from
        /// this control's own text. Save runs only when the answer is Yes; any other result does
        /// nothing here.
        /// </summary>
        internal void SaveSettings()
        {
            if (btnSaveChanges.Enabled)
            {
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.QuaretixInShopManager"), InstanceInfo.Infrastructure.LanguageManager.GetString(this, "SaveChangesQuestion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Save();
            }
        }

        private bool isSettingsLoaded = false;

        /// <summary>
        /// Defaults to true, but the constructor always overwrites it from the MANAGER.ES.SETTING
        /// access check before any other code in the control can read it.
        /// </summary>
        private bool _hasRightsToSetting = true;

        #region Activation and focus

        /// <summary>
        /// Returns true only when tcPohodaSettings could take focus and Focus was called on it. The
        /// return value of Focus itself is ignored. It returns false without changing focus when
        /// CanFocus is false, which in Windows Forms happens when the tab control is not visible or
        /// not enabled.
        /// </summary>
        public bool Activate()
        {
            if (tcPohodaSettings.CanFocus)
            {
                tcPohodaSettings.Focus();
                return true;
            }
            return false;
        }

        #endregion
    }
}
