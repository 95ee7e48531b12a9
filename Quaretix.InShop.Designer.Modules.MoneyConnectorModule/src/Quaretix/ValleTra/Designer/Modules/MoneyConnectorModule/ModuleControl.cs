/*
 * A Windows Forms user control for editing the Money connector's settings. The constructor raises
 * an event lock, checks access rights, and creates the connector manager. That manager supplies
 * the log folders for the log explorer and is shared with the import-schema helper. If the user
 * lacks the setting right, the constructor disables or hides every editing surface and adds an
 * access note to the header caption. Import and export buttons are enabled separately from run
 * rights, and theming is applied last. SaveSettings asks the user before calling Save, and only
 * when the save button is enabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    [Quaretix.InShop.Designer.Languages.Localisation(ControlName = "MoneyS3ModuleControl", TableName = "ESTextTable")]
    public partial class ModuleControl : UserControl
    {
        #region Private fields
        private BusinessLayer.Level selectedLevel = null;
        /// <summary>
        /// Created once in the constructor with a null second argument, before the log explorer and
        /// schema helper are set up, because both read from it (Setuper log folders and the
        /// helper's constructor).
        /// </summary>
        private DataExchange.DataConnectors.Money.MoneyConnectorManager connectorManager = null;
        /// <summary>
        /// Built from the language manager and the same connectorManager instance, so schema
        /// editing works against the manager this control holds.
        /// </summary>
        private DataConnectorModuleLibrary.ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
        /// <summary>
        /// Source of the per-area run rights (catalog, customers, orders) that decide whether the
        /// import and export buttons are enabled.
        /// </summary>
        private DataConnectorModuleLibrary.UserRights _userRights;
        
        private string moneyAppPath = string.Empty;

        /// <summary>
        /// Nesting counter: lockEvents adds one and unlockEvents removes one. Two locks therefore
        /// need two unlocks before it is back at zero.
        /// </summary>
        private int eventsLock = 0;
        private int saveButtonEnablerData = 0;
        private int saveButtonEnablerDll = 0;

        private bool _cmbAgenda_EventIndexChangedDisabled = false;
        private bool _cmbIMoney_EventIndexChangedDisabled = false;
        private bool _EventLoadMappingCollectionsDisabled = false;

        /// <summary>
        /// Validity lists start empty rather than null, so they can be enumerated or counted before
        /// anything fills them.
        /// </summary>
        private List<DataConnectors.Configurations.Designer.DatabaseRow> validPrices = new List<DataConnectors.Configurations.Designer.DatabaseRow>();
        private List<DataConnectors.Configurations.Designer.DatabaseRow> validExtendPrices = new List<DataConnectors.Configurations.Designer.DatabaseRow>();
        private List<DataConnectors.Configurations.Designer.DatabaseRow> validStorerooms = new List<DataConnectors.Configurations.Designer.DatabaseRow>();
        /// <summary>
        /// The resource manager is keyed to Codebooks.BaseCodebook, not to this control, so
        /// resource lookups through it read that type's resources.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Codebooks.BaseCodebook));
        private bool isSettingsLoaded = false;
        /// <summary>
        /// Replaced in the constructor with the three import schema names; until then it is an
        /// empty list.
        /// </summary>
        private List<string> schemaNames = new List<string>();
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes the setting module
        /// </summary>
        public ModuleControl()
        {
            // The lock is taken before InitializeComponent and released in the finally block, so
            // the count returns to its earlier value even if any setup step throws.
            lockEvents();
            try
            {
                // Read before InitializeComponent and overwrites the field's default of true; the
                // panel and button restrictions further down depend on it.
                _hasRightsToSetting = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.SETTING");
                _userRights = new DataConnectorModuleLibrary.UserRights(InstanceInfo.Infrastructure);

                // Must run before any designer field below is touched; logProtocolExplorer1, the
                // panels and the grids are all created here.
                InitializeComponent();

                schemaNames = new List<string>() { "CustomerIS", "CatalogueIS", "OrdersIS" };

                // Its Setuper provides both log folder paths used just below.
                connectorManager = new DataExchange.DataConnectors.Money.MoneyConnectorManager(InstanceInfo.Infrastructure, null);

                //init log protocol control
                logProtocolExplorer1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
                // The log explorer gets the warehouse database server and name, plus two folder
                // roots: the Setuper's old log folder as the alternative and its current log
                // folder as the main root.
                logProtocolExplorer1.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;
                logProtocolExplorer1.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
                logProtocolExplorer1.AlternativeLogFolderRoot = connectorManager.Setuper.OldLogFolder;

                logProtocolExplorer1.LogFolderRoot = connectorManager.Setuper.LogFolder;

                importSchemaSetuperUIHelper = new DataConnectorModuleLibrary.ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);

                // Without the setting right, the communication, order, catalog, customer and
                // advanced panels are disabled. The mapping grids and schema trees become
                // read-only, the convert, backup, restore and schema-reset buttons are hidden, and
                // save is disabled.
                if (!_hasRightsToSetting)
                {
                    pnlCommunication.Enabled = false;
                    pnlOrders.Enabled = false;
                    pnlCatalog.Enabled = false;
                    pnlCustomers.Enabled = false;
                    pnlAdvOptions.Enabled = false;

                    dgvPriceLists.ReadOnly = true;
                    dgvCountries.ReadOnly = true;
                    dgvCurrencies.ReadOnly = true;

                    tsbConvert.Visible = false;
                    tbsBackUpSetting.Visible = false;
                    btnSaveChanges.Enabled = false;
                    tbsRestoreSetting.Visible = false;
                    stwCatalogue.ReadOnly = true;
                    stwCustomer.ReadOnly = true;
                    stwOrders.ReadOnly = true;
                    stwOrdersExport.ReadOnly = true;
                    btnCatalogueSchemaReset.Visible = false;
                    btnCustomerSchemaReset.Visible = false;
                    btnOrderSchemaReset.Visible = false;
                    btnOrderExportSchemaReset.Visible = false;

                    // The caption suffix depends on a second right. A user with neither right gets
                    // the read-only caption. A user with the run right but not the setting right
                    // gets the run-only caption.
                    if (!InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.RUN"))
                        tpHeadLine.Text += "  " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionReadOnlyAccess");
                    else
                        tpHeadLine.Text += "  " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionRunOnlyAccess");
                }

                // Import is enabled when any one of the catalog, customer or order run rights is
                // granted. For example, a user with only the catalog right can import.
                bool bCatalogReadAccess = _userRights.CanRunCatalog;
                bool bCustomerReadAccess = _userRights.CanRunCustomers;
                bool bOrderReadAccess = _userRights.CanRunOrders;

                // Uživatel může spouštět import, pokud má právo na nějakou z věcí co se importuje nebo na zákazníky
                tsbImport.Enabled = (bCatalogReadAccess || bOrderReadAccess) || bCustomerReadAccess;

                // These write flags read the same CanRunOrders and CanRunCustomers properties as
                // the read flags above. Export is enabled with either of them, so a catalog-only
                // user can import but not export.
                bool bOrderWriteAccess = _userRights.CanRunOrders;
                bool bCustomerWriteAccess = _userRights.CanRunCustomers;

                // Uživatel může spouštět export, pokud má právo na objednávky nebo na zákazníky
                tsbExport.Enabled = bOrderWriteAccess || bCustomerWriteAccess;

                // Theming runs after every control has been created and configured, so it covers
                // the final control tree.
                GUI.Components.ThemeColorManager.ThemeForm(this);
            }
            finally
            {
                // Lowers the counter raised at the start of the constructor.
                unlockEvents();
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// The body is empty, so a call leaves the control unchanged.
        /// </summary>
        internal void ChangeLanguage()
        {
        }

        /// <summary>
        /// The prompt appears only while btnSaveChanges is enabled; the constructor disables that
        /// button for users without the setting right. The title and question come from the
        /// ESTextTable table. Save runs only on Yes; No leaves changes unsaved.
        /// </summary>
        internal void SaveSettings()
        {
            if (btnSaveChanges.Enabled)
            {
                if (GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.QuaretixValleTraManager"), InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.SaveChagesQuestion"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    Save();
            }
        }

        #endregion
        #region Private helpers
        /// <summary>
        /// Acquires lock for the execution of asynchronous event code.
        /// </summary>
        private void lockEvents()
        {
            // There is no upper bound; each call must be paired with one unlockEvents call.
            eventsLock++;
        }
        /// <summary>
        /// Releases lock for the execution of asynchronous event code.
        /// </summary>
        private void unlockEvents()
        {
            // The guard keeps the counter from going below zero, so an unmatched unlock at zero is
            // ignored.
            if (eventsLock> 0)
                eventsLock--;
        }

        #endregion

        #region Private fields

        private bool bWrongDataPathCounted = false;
        private bool bWrongDllPathCounted = false;

        /// <summary>
        /// Starts empty, meaning no order state is listed for this control until something adds
        /// one.
        /// </summary>
        private List<BusinessLayer.EnumOrderState> _OrderStateExportDisable = new List<BusinessLayer.EnumOrderState>();
        /// <summary>
        /// The default of true is replaced in the constructor before any code in this file reads
        /// it.
        /// </summary>
        private bool _hasRightsToSetting = true;

        #endregion

        #region Stuff automatically produced by Visual Studio Designer

        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblTabDesc;
        private PictureBox pbImage;
        private TabControl tcMoneySettings;
        private TabPage tpPreferenceSettings;
        private TabPage tpImportSettings;
        private OpenFileDialog ofdMoneyFile;

        private ToolStrip toolStrip1;
        /// <summary>
        /// Its Enabled state is the gate SaveSettings checks before prompting.
        /// </summary>
        private ToolStripButton btnSaveChanges;
        /// <summary>
        /// The constructor appends an access suffix to this header's text when the setting right is
        /// missing.
        /// </summary>
        private GUI.Components.AVThickPanel tpHeadLine;
        
        /// <summary>
        /// Enabled from the catalog, customer and order run rights, independent of the setting
        /// right.
        /// </summary>
        private ToolStripButton tsbImport;
        /// <summary>
        /// Enabled only from the order or customer run right.
        /// </summary>
        private ToolStripButton tsbExport;

        private TabPage tpMappingPriceLists;
        private TabPage tpMappingCurrencies;
        private TabPage tpMappingCountries;
        /// <summary>
        /// This grid and the currency and country grids are made read-only without the setting
        /// right.
        /// </summary>
        private DataGridView dgvPriceLists;
        private DataGridView dgvCurrencies;
        private DataGridView dgvCountries;
        private DataGridViewTextBoxColumn columnCountryName;
        private DataGridViewTextBoxColumn columnCountryMap;
        private GUI.Components.AVLabeledEdit avleOrderDescription;
        private CheckBox cbPriceWithVat;
        private CheckBox cbLogService;
        private Label lblStylesheetTemplatesLocation;
        private TextBox txtStylesheetTemplatesLocation;
        private FolderBrowserDialog fbdStylesheetLocation;
        private Button btnStylesheetBrowse;
        private TabPage tpHistory;
        /// <summary>
        /// Hidden in the constructor, together with the backup and restore buttons, when the
        /// setting right is missing.
        /// </summary>
        private ToolStripButton tsbConvert;
        private CheckBox cbSetDeliveryAddressInOrder;
        private GUI.Components.NullableDateTimePicker dateTimeFrom;
        private GUI.Components.NullableDateTimePicker dateTimeTo;
        private Panel pnlAdvOptions;
        private GUI.Components.AVGradientPanel grbPokrocileVolby;
        private Panel pnlCustomers;
        private GUI.Components.AVGradientPanel grbZakaznici;
        private Panel pnlCatalog;
        private GUI.Components.AVGradientPanel grbZbozi;
        private GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
        private Button btnSelectLevel;
        private Panel pnlOrders;
        private GUI.Components.AVGradientPanel grbObjednavky;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        private RichTextBox lblPricelistMappingInfo;
        private RichTextBox lblCurrencyMappingInfo;
        private RichTextBox lblCountryMappingInfo;
        /// <summary>
        /// Configured in the constructor with the database connection and log folder roots before
        /// the control is shown.
        /// </summary>
        private GUI.Components.LogProtocolExplorer logProtocolExplorer1;
        private HelpProvider helpProvider1;
        private CheckBox chbProductParameterAsSelectable;
        private ComboBox cmbOrderingLevels;
        private Label lblOrderingLevel;
        private TabControl tbcImportSettings;
        private TabPage tbpImportSettingsCatalogue;
        private TabPage tbpImportSettingsCustomer;
        /// <summary>
        /// The catalogue, customer, orders and orders-export schema trees are all set read-only
        /// without the setting right.
        /// </summary>
        private GUI.Components.DropDownTreeView stwCatalogue;
        private TabPage tbpImportSettingsOrders;
        private GUI.Components.DropDownTreeView stwCustomer;
        private GUI.Components.DropDownTreeView stwOrders;
        private CheckBox cbIsDeliveryAddressAsItem;
        private TextBox txbDeliveryAddressItemDescription;
        private RadioButton rdbRealState;
        private RadioButton rdbAssumeState;
        private Label lblStockStageInfo;
        private GUI.Components.AVLabeledEdit aleCustomerMoneyCategory;
        private Label lblExportOrderYears;
        private ComboBox cmbExportOrderYears;
        private CheckBox chbUseDiscountAsAction;
        private CheckBox cbItemsInSetAsItemsInOrder;
        private NumericUpDown nupDefaultAmountInStore;
        private Label lblDefaultAmountInStore;
        private DataGridViewTextBoxColumn columnCurrencyCode;
        private DataGridViewTextBoxColumn columnCurrencyMap;
        /// <summary>
        /// This reset button and the customer, order and order-export reset buttons are hidden for
        /// users without the setting right.
        /// </summary>
        private Button btnCatalogueSchemaReset;
        private Button btnCustomerSchemaReset;
        private Button btnOrderSchemaReset;
        private TabPage tpExportSettings;
        private TabControl tbcExportSettings;
        private TabPage tbpExportSettingsOrders;
        private Button btnOrderExportSchemaReset;
        private GUI.Components.DropDownTreeView stwOrdersExport;

        private Button btnUnselectLevel;
        private ToolStripButton tsbSetupWizard;
        private CheckBox chbCatNumfromPLU;
        private DataConnectorModuleLibrary.SetupWarning warningControl;
        private Label lblOrderDescription;
        private ComboBox cmbOrderDescription;
        private CheckBox chbUseTreeAsDepartment;
        private DataGridViewTextBoxColumn columnMapVatRate;
        private DataGridViewTextBoxColumn columnVatRate;
        private RichTextBox lblVatRateMappingInfo;
        private CheckBox chbUseNotNegativeCount;
        private CheckBox chbUseCountMinusReservation;
        private CheckBox chbUseCountPlusOrders;
        private DataGridViewTextBoxColumn columnPriceListName;
        private DataGridViewTextBoxColumn columnPriceListMap;
        private CheckBox chbOrderStateShipped;
        private CheckBox chbOrderStatePartiallyExecuted;
        private CheckBox chbOrderStateProcessing;
        private CheckBox chbOrderStateCancelled;
        private CheckBox chbOrderStateUnexecutable;
        private CheckBox chbOrderStateAccepted;
        private CheckBox chbOrderStateIssued;
        private Label lblOrderStateExportDisable;
        private CheckBox chbOrderStateExecuted;
        private CheckBox cbxExportVolumeDiscount;
        private ToolStripSeparator tssSeparator;
        /// <summary>
        /// Hidden together with tbsRestoreSetting when the setting right is missing, so settings
        /// cannot be backed up or restored.
        /// </summary>
        private ToolStripButton tbsBackUpSetting;
        private ToolStripButton tbsRestoreSetting;
        private CheckBox cbxEuOss;
        private CheckBox cbxExportBonusCode;
        private Panel panel9;
        private GUI.Components.WarningPanel wpMoneyS3Warning;
        private TabPage tpMappingStorerooms;
        private Panel panel2;
        private RichTextBox lblStoreMappingInfo;
        /// <summary>
        /// Unlike the price list, country and currency grids, this grid is not set read-only by the
        /// constructor's rights check.
        /// </summary>
        private DataGridView dgvMappingStorages;

        private DataGridViewTextBoxColumn dgcStorageName;
        private DataGridViewTextBoxColumn dgcMapStorage;
        private CheckBox cbxJoinDifferentStore;
        private FolderBrowserDialog fbdDllFileLocation;
        private FolderBrowserDialog fbdDataLoaction;
        private ToolTip mkToolTip1;
        private ComboBox cmbDefaultMoneyPriceList;
        private Label lblDefaultMoneyPriceList;
        private Button btnMoneyS3LogFolder;
        private CheckBox chbWaitForCustReaction;
        private CheckBox chbVarSymbolTransferAllowed;
        private Label lblWarningDuplicityKatNo;
        private CheckBox cbxImportProductInNotMapStoreroom;
        private Label label2;
        private CheckBox checkBox1;
        /// <summary>
        /// Disabled along with the catalog, customer, order and advanced option panels when the
        /// setting right is missing, which disables every child control inside it.
        /// </summary>
        private Panel pnlCommunication;
        private Label lblMoneyAppPath;
        private TextBox tbxMoneyS3AppPath;
        private Button btnDataPath;
        private Button btnShowPassword;
        private Button btnDllFilePath;
        private ComboBox cmbImportWithSelectedLanguague;
        private CheckBox chbImportWithSelectedLanguague;
        private Button btnErrorAgends;
        private Label lblIMoney;
        private ComboBox cmbIMoney;
        private TextBox tbxDataPath;
        private Label lblExternalHomeCurrency;
        private TextBox txbExternalHomeCurrency;
        private TextBox tbxDllFilePath;
        private Button btnChangeMoneyPath;
        private GUI.Components.AVGradientPanel grCommunication;
        private Label lblPassword;
        private ComboBox cmbAgenda;
        private TextBox txbPassword;
        private ComboBox cmbYear;
        private Label lblAgedna;
        private Label lblRok;
        private Label lblDataPath;
        private Label lblDllFilePath;
        #endregion
        #endregion
    }
}
