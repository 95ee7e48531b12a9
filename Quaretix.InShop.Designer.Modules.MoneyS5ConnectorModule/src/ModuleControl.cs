/*
 * A WinForms settings panel for the MoneyS5 connector. It moves values between the controls and
 * `connectorManager.Settings`, and the edited import and export schemas are written back through
 * two helper objects. The constructor builds the connector manager and the helpers, then limits
 * the controls to the user's rights. `LoadSettings` fills the controls from the settings with
 * `eventsEnabled` cleared. `Save` copies them back, writes the schemas, persists the settings and
 * applies the SQL configuration. `SaveSettings` asks the user before calling `Save`, and only does
 * so while `btnSaveChanges` is enabled. That button therefore acts as the marker for pending
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Common.UI;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Codebooks;
using System.Data.SqlClient;

using Quaretix.InShop.MoneyS5Connectors.Utils;
using Quaretix.InShop.DBEngine.Configuration;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.Designer.ConfigWizard.StandardWizards;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    [Localisation(ControlName = "MoneyS5ModuleControl", TableName = "ESTextTable")]
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Read from `Settings.SQLLocalAtribute` in `LoadSettings` and written back unchanged in
        /// `Save`. No control on this panel shows or edits it.
        /// </summary>
        private bool SQLLocalServerAtribute;
        /// <summary>
        /// Together with `eShopGUID`, holds the chosen e-shop between `LoadSettings` and `Save`.
        /// `Save` writes both values back exactly as they are held here.
        /// </summary>
        private string eShopName;
        private string eShopGUID;
        /// <summary>
        /// Resolved from `Settings.Level` in `LoadSettings`. When it is null at save time, `Save`
        /// falls back to the "MAINCATEGORIZATION_LEVEL" level or to an empty categorization level.
        /// </summary>
        private Level selectedLevel;
        private List<MoneyS5eShopGUID> eShopGUIDs = new List<MoneyS5eShopGUID>();
        /// <summary>
        /// Starts true, but the constructor clears it before `InitializeComponent`, and nothing in
        /// the constructor sets it back. Only the finally block of `LoadSettings` turns it on
        /// again.
        /// </summary>
        private bool eventsEnabled = true;
        private MoneyS5ConnectorManager connectorManager;
        private ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
        private ExportSchemaSetuperUIHelper exportSchemaSetuperUIHelper;
        private UserRights _userRights;
        private List<DatabaseRow> validPrices = new List<DatabaseRow>();
        private List<DatabaseRow> validVatRates = new List<DatabaseRow>();
        private List<DatabaseRow> validDeliveryMethods = new List<DatabaseRow>();
        private List<DatabaseRow> validPaymentMethods = new List<DatabaseRow>();
        private List<DatabaseRow> validLanguages = new List<DatabaseRow>();
        ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseCodebook));
        /// <summary>
        /// Set at the end of a `LoadSettings` run that completes, so the schema trees are filled
        /// only once. If an exception occurs before that point, the next load fills the trees
        /// again.
        /// </summary>
        private bool isSettingsLoaded = false;
        bool _connectedToMoneyDB = false;
        /// <summary>
        /// Defaults to true and is overwritten in the constructor from the "MANAGER.ES.SETTING"
        /// access check.
        /// </summary>
        private bool _hasRightsToSetting = true;

        private System.ComponentModel.IContainer components = null;
        private LogProtocolExplorer logProtocolExplorer2;
        private Label lblTabDesc;
        private PictureBox pbImage;
        private TabControl tcMoneySettings;
        private TabPage tpPreferenceSettings;
        private TabPage tpMappingVatRates;
        private TabPage tpImportSettings;
        private OpenFileDialog ofdMoneyFile;
        private ToolStrip toolStrip1;
        private ToolStripButton btnSaveChanges;
        private AVThickPanel tpHeadLine;
        private ToolStripButton tsbImport;
        private ToolStripButton tsbExport;
        private TabPage tpMappingPriceLists;
        private TabPage tpMappingCurrencies;
        private TabPage tpMappingCountries;
        private CheckBox cbPriceWithVat;
        private CheckBox cbLogService;
        private FolderBrowserDialog fbdStylesheetLocation;
        private TabPage tpHistory;
        private ToolStripButton tsbConvert;
        private Button btnFindJetsoftMoney;
        private Panel pnlCommunication;
        private AVGradientPanel grCommunication;
        private Panel panel3;
        private AVGradientPanel grbPokrocileVolby;
        private Panel panel4;
        private AVGradientPanel grbZakaznici;
        private Panel panel5;
        private AVGradientPanel grbZbozi;
        private AVLabeledEdit avleNewLevelParentLevel;
        private Button btnSelectLevel;
        private Panel panel1;
        private AVGradientPanel grbObjednavky;
        private HelpProvider helpProvider1;
        private TabControl tbcImportSettings;
        private TabPage tbpImportSettingsCatalogue;
        private TabPage tbpImportSettingsCustomer;
        private DropDownTreeView stwCatalogue;
        private TabPage tbpImportSettingsOrders;
        private DropDownTreeView stwCustomer;
        private DropDownTreeView stwOrders;
        private Button btnCatalogueSchemaReset;
        private Button btnCustomerSchemaReset;
        private Button btnOrderSchemaReset;
        private TabPage tpExportSettings;
        private TabControl tbcExportSettings;
        private TabPage tbpExportSettingsOrders;
        private Button btnOrderExportSchemaReset;
        private DropDownTreeView stwOrdersExport;
        private Button btnUnselectLevel;
        private ToolStripButton tsbSetupWizard;
        private AVLabeledEdit tbDatabase;
        private Label label1;
        private AVLabeledEdit tbInstanceName;
        private AVLabeledEdit tbServerName;
        private UnderlineLabel ulStore;
        private UnderlineLabel ulLogin;
        private Panel panel2;
        private RadioButton rbWA;
        private RadioButton rbSQL;
        private AVLabeledEdit tbUID;
        private AVLabeledEdit tbPassword;
        private UnderlineLabel ulServer;
        private Button btnTestJetsoftMoney;
        private Label lbZpristupneni;
        private ComboBox cmbEshopName;
        private Label lbEShop;
        private TabPage tpMappingDeliveries;
        private TabPage tpMapPayments;
        private TabPage tpLanguages;
        private SplitContainer splitContainer1;
        private DataGridView dgvVatRates;
        private DataGridViewTextBoxColumn columnVatRate;
        private DataGridViewTextBoxColumn columnMapVatRate;
        private Panel panel9;
        private RichTextBox lblVatRateMappingInfo;
        private SplitContainer splitContainer2;
        private DataGridView dgvPriceLists;
        private DataGridViewTextBoxColumn columnPriceListName;
        private DataGridViewTextBoxColumn columnPriceListMap;
        private Panel panel6;
        private RichTextBox lblPricelistMappingInfo;
        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        private SplitContainer splitContainer5;
        private SplitContainer splitContainer6;
        private SplitContainer splitContainer7;
        private DataGridView dgvPaymentMethods;
        private DataGridViewTextBoxColumn columnInshopPaymentMap;
        private DataGridViewTextBoxColumn columnMoneyS5PaymentMap;
        private Panel panel11;
        private RichTextBox lblPaymentMappingInfo;
        private DataGridView dgvDeliveryMethods;
        private DataGridViewTextBoxColumn columnInshopDeliveryMap;
        private DataGridViewTextBoxColumn columnMoneyS5DeliveryMap;
        private Panel panel10;
        private RichTextBox lblDeliveryMappingInfo;
        private DataGridView dgvCountries;
        private DataGridViewTextBoxColumn columnCountryName;
        private DataGridViewTextBoxColumn columnCountryMap;
        private Panel panel8;
        private RichTextBox lblCountryMappingInfo;
        private DataGridView dgvCurrencies;
        private DataGridViewTextBoxColumn columnCurrencyCode;
        private DataGridViewTextBoxColumn columnCurrencyMap;
        private Panel panel7;
        private RichTextBox lblCurrencyMappingInfo;
        private DataGridView dgvLanguages;
        private DataGridViewTextBoxColumn columnInshopLanguageMap;
        private DataGridViewTextBoxColumn columnMoneyS5LanguageMap;
        private Panel panel12;
        private RichTextBox lblLanguagesMappingInfo;
        private TabPage stwStoreStates_name;
        private DropDownTreeView stwStoreStates;
        private Label lbOrderDateTimeIgnoreTo;
        private DateTimePicker dtpOrderDateTimeIgnoreTo;
        private CheckBox chbPrioritizeImageFromDB;
        private CheckBox chbImageDBProduct;
        private Button btnDBProductFolder;
        private TextBox txtDBProductFolder;
        private CheckBox chbImageProduct;
        private Button btnImageProductFolder;
        private TextBox txtImageProductFolder;
        private CheckBox chbImageCategory;
        private Button btnImageCategoryFolder;
        private TextBox txtImageCategoryFolder;
        private SetupWarning warningControl;
        private Label lbFileDirectory2;
        private Label lbFileDirectory;
        private UnderlineLabel ulFiles;
        private Label lbFileDirectoryDB;
        private CheckBox chbAttachmentDBProduct;

        /// <summary>
        /// Every assignment refreshes the form menu, even when the new value equals the old one.
        /// </summary>
        public bool ConnectedToMoneyDB
        {
            get { return _connectedToMoneyDB; }
            set
            {
                _connectedToMoneyDB = value;
                RefreshFormMenu();
            }
        }

        /// <summary>
        /// Creates the connector manager and schema helpers, then disables or hides the editing
        /// controls for users without settings rights.
        /// </summary>
        public ModuleControl()
        {
            // Cleared before the designer code runs, so values set while controls are built happen
            // with the flag off.
            eventsEnabled = false;
            InitializeComponent();

            // The manager is built from the shared infrastructure with null as its second
            // argument. Its `Setuper` supplies the log folders below, and its `Settings` supplies
            // everything `LoadSettings` and `Save` exchange.
            connectorManager = new MoneyS5ConnectorManager(InstanceInfo.Infrastructure, null);
            logProtocolExplorer2.LogFolderRoot = connectorManager.Setuper.LogFolder;
            logProtocolExplorer2.AlternativeLogFolderRoot = connectorManager.Setuper.OldLogFolder;

            // Both helpers share the same language manager and connector manager, so the trees
            // they fill and the schemas they save belong to this connector.
            importSchemaSetuperUIHelper = new ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);
            exportSchemaSetuperUIHelper = new ExportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);

            // This one right decides whether the panel is editable. `UserRights`, built next,
            // separately decides which run buttons are enabled.
            _hasRightsToSetting = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.SETTING");
            _userRights = new UserRights(InstanceInfo.Infrastructure);

            // Without settings rights the connection and option panels are disabled, five mapping
            // grids become read-only, and convert and the schema reset buttons are hidden. Save
            // and the three import trees are also locked.
            if (!_hasRightsToSetting)
            {
                pnlCommunication.Enabled = false;
                panel1.Enabled = false;
                panel5.Enabled = false;
                panel4.Enabled = false;
                panel5.Enabled = false;

                dgvVatRates.ReadOnly = true;
                dgvCurrencies.ReadOnly = true;
                dgvPriceLists.ReadOnly = true;
                dgvCountries.ReadOnly = true;
                dgvPaymentMethods.ReadOnly = true;

                tsbConvert.Visible = false;
                btnSaveChanges.Enabled = false;
                stwCatalogue.ReadOnly = true;
                stwCustomer.ReadOnly = true;
                stwOrders.ReadOnly = true;

                btnCatalogueSchemaReset.Visible = false;
                btnCustomerSchemaReset.Visible = false;
                btnOrderSchemaReset.Visible = false;

                // The caption suffix distinguishes two cases: with the "MANAGER.ES.RUN" right the
                // user is told access is run-only, and without it read-only. The suffix is
                // appended after two spaces to the existing headline text.
                if (!InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.RUN"))
                {
                    tpHeadLine.Text = tpHeadLine.Text + "  " + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionReadOnlyAccess");
                }
                else
                {
                    tpHeadLine.Text = tpHeadLine.Text + "  "
                        + InstanceInfo.Infrastructure.LanguageManager.GetString(this, "captionRunOnlyAccess");
                }
            }

            // Import needs any one of the catalog, orders or customers run rights, while export
            // needs orders or customers. Both checks are independent of the settings right handled
            // above.
            tsbImport.Enabled = _userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers;
            tsbExport.Enabled = _userRights.CanRunOrders || _userRights.CanRunCustomers;

            // Themes the control last, after every child control exists and rights have adjusted
            // their state.
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        internal void ChangeLanguage()
        {
        }

        /// <summary>
        /// Prompts only when `btnSaveChanges` is enabled, which is the panel's marker for unsaved
        /// edits. Answering No leaves both the settings and the button state as they were.
        /// </summary>
        internal void SaveSettings()
        {
            if (!btnSaveChanges.Enabled)
                return;

            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.QuaretixInShopManager"),
            InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.SaveChagesQuestion"),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Save();
            }
        }

        /// <summary>
        /// Can be called repeatedly. The connection fields, image options and level are refreshed
        /// on each call, while the schema trees are filled only on the first call that completes.
        /// </summary>
        public void LoadSettings()
        {
            // The button is disabled first so a freshly loaded panel counts as having no pending
            // changes. The finally block restores only `eventsEnabled`, not this button.
            btnSaveChanges.Enabled = false;
            eventsEnabled = false;

            try
            {
                tbServerName.Text = connectorManager.Settings.SQLServerName;
                tbInstanceName.Text = connectorManager.Settings.SQLInstanceName;
                SQLLocalServerAtribute = connectorManager.Settings.SQLLocalAtribute;
                // SQL authentication enables the user ID and password boxes, and Windows
                // authentication disables them. Both boxes are filled with the stored values in
                // either case.
                if (connectorManager.Settings.SQLAuthorization)
                {
                    rbSQL.Checked = true;
                    tbUID.Enabled = true;
                    tbPassword.Enabled = true;
                }
                else
                {
                    rbWA.Checked = true;
                    tbUID.Enabled = false;
                    tbPassword.Enabled = false;
                }
                tbUID.Text = connectorManager.Settings.SQLID;
                tbPassword.Text = connectorManager.Settings.SQLPassword;
                tbDatabase.Text = connectorManager.Settings.SQLDB;
                eShopName = connectorManager.Settings.eShopName;
                eShopGUID = connectorManager.Settings.eShopGUID;

                // The e-shop list is reloaded only when a GUID is stored. With an empty or null
                // GUID the combo box is left as it was.
                if (!String.IsNullOrEmpty(eShopGUID))
                {
                    ReloadEShopNames();
                }

                // `DateTimePicker.Value` throws `ArgumentOutOfRangeException` for a date outside
                // `MinDate`..`MaxDate`. If that happens, the remaining fields stay unloaded, but
                // the finally block still re-enables events.
                dtpOrderDateTimeIgnoreTo.Value = connectorManager.Settings.OrderDateTimeIgnoreTo;

                cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;
                // Stránky - Category
                chbImageCategory.Checked = connectorManager.Settings.ImportCategoryImg;
                txtImageCategoryFolder.Text = connectorManager.Settings.SourceFileLocationImgCategory;
                // Each call passes the check boxes that govern one folder, together with that
                // folder's text box and browse button. The database folder below is governed by
                // two boxes, images and attachments.
                SetAccessFolderBtn(new CheckBox[] { chbImageCategory }, txtImageCategoryFolder, btnImageCategoryFolder);

                // Stránky - Product
                chbImageProduct.Checked = connectorManager.Settings.ImportProductImg;
                txtImageProductFolder.Text = connectorManager.Settings.SourceFileLocationImgProduct;
                SetAccessFolderBtn(new CheckBox[] { chbImageProduct }, txtImageProductFolder, btnImageProductFolder);

                // Databáze - Product
                chbImageDBProduct.Checked = connectorManager.Settings.ImportProductImgDB; ;
                chbAttachmentDBProduct.Checked = connectorManager.Settings.ImportProductAttachmentDB;
                txtDBProductFolder.Text = connectorManager.Settings.SourceFileLocationFromDB;
                SetAccessFolderBtn(new CheckBox[] { chbImageDBProduct, chbAttachmentDBProduct }, txtDBProductFolder, btnDBProductFolder);

                // Prioritizing database images is only offered while database image import is
                // checked. Its checked state is still loaded either way, so a stored true can
                // appear checked but disabled.
                if (chbImageDBProduct.Checked)
                    chbPrioritizeImageFromDB.Enabled = true;
                else
                    chbPrioritizeImageFromDB.Enabled = false;

                chbPrioritizeImageFromDB.Checked = connectorManager.Settings.PrioritizeImageFromDB;

                // Later loads skip this block, so the trees keep their current state, including
                // any unsaved edits. The import trees each use the same schema path that `Save`
                // writes back to.
                if (!isSettingsLoaded)
                {
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCatalogue, connectorManager.CatalogueImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCustomer, connectorManager.CustomerImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwOrders, connectorManager.OrdersImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwStoreStates, connectorManager.StoreStatesImportSchemaPath);

                    // The export tree is built from the transfer-rule object with ID "Orders", the
                    // same object `Save` passes back to the export helper.
                    exportSchemaSetuperUIHelper.FillDropDownTreeView(stwOrdersExport,
                        connectorManager.Setuper.TransferRulesSetting.GetObjectByID("Orders")
                    );
                }

                // The level is looked up only when a value is stored. With an empty value,
                // `selectedLevel` keeps whatever it held before, which is null on the first load.
                if (!String.IsNullOrEmpty(connectorManager.Settings.Level))
                    selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);

                // A lookup that returns null leaves the level box empty.
                avleNewLevelParentLevel.Text = selectedLevel == null ? string.Empty : selectedLevel.Name;

                RefreshFormMenu();

                // Set only after the trees are filled and the menu refreshed, so a throw earlier
                // in the block lets the next call retry the fill.
                isSettingsLoaded = true;
            }
            finally
            {
                eventsEnabled = true;
            }
        }

        /// <summary>
        /// Runs in a fixed order: copy control values into settings, save the schemas, persist the
        /// settings, apply the SQL configuration, then mark the panel clean. If any step throws,
        /// `btnSaveChanges` stays enabled and the save can be retried.
        /// </summary>
        private void Save()
        {
            // MoneyS5 Connection

            connectorManager.Settings.SQLServerName = tbServerName.Text;
            connectorManager.Settings.SQLInstanceName = tbInstanceName.Text;
            connectorManager.Settings.SQLLocalAtribute = SQLLocalServerAtribute;
            connectorManager.Settings.SQLAuthorization = rbSQL.Checked;
            connectorManager.Settings.SQLID = tbUID.Text;
            connectorManager.Settings.SQLPassword = tbPassword.Text;
            connectorManager.Settings.SQLDB = tbDatabase.Text;
            connectorManager.Settings.eShopName = eShopName;
            connectorManager.Settings.eShopGUID = eShopGUID;

            // Ceník

            connectorManager.Settings.DeliveryMethodsMapping = UIMappingHelper.GetMappingValues(dgvDeliveryMethods);
            connectorManager.Settings.PaymentsMapping = UIMappingHelper.GetMappingValues(dgvPaymentMethods);
            connectorManager.Settings.LanguagesMapping = UIMappingHelper.GetMappingValues(dgvLanguages);

            // Import

            connectorManager.Settings.OrderDateTimeIgnoreTo = dtpOrderDateTimeIgnoreTo.Value.Date;
            connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;

            // Whatever its previous value, the flag is false after every save.
            if (connectorManager.Settings.WithAlreadyExportedOrders)
            {
                connectorManager.Settings.WithAlreadyExportedOrders = false;
            }

            // Stránky - Category
            connectorManager.Settings.ImportCategoryImg = chbImageCategory.Checked;
            connectorManager.Settings.SourceFileLocationImgCategory = txtImageCategoryFolder.Text;

            // Stránky - Product
            connectorManager.Settings.ImportProductImg = chbImageProduct.Checked;
            connectorManager.Settings.SourceFileLocationImgProduct = txtImageProductFolder.Text;

            // Databáze - Product
            connectorManager.Settings.ImportProductImgDB = chbImageDBProduct.Checked;
            connectorManager.Settings.ImportProductAttachmentDB = chbAttachmentDBProduct.Checked;
            connectorManager.Settings.SourceFileLocationFromDB = txtDBProductFolder.Text;
            connectorManager.Settings.PrioritizeImageFromDB = chbPrioritizeImageFromDB.Checked;

            // General
            connectorManager.Settings.VatRateMapping = UIMappingHelper.GetMappingValues(dgvVatRates);
            connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
            connectorManager.Settings.CurrencyMapping = UIMappingHelper.GetMappingValues(dgvCurrencies);
            connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);
            // Without a chosen level, the level with external ID "MAINCATEGORIZATION_LEVEL" is
            // used when it exists. Otherwise the level is stored as empty with the categorization
            // type.
            if (selectedLevel == null)
            {
                Level defaultLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
                if (defaultLevel != null)
                {
                    connectorManager.Settings.Level = defaultLevel.UniqueID;
                    connectorManager.Settings.LevelType = (int)defaultLevel.Type;
                }
                else
                {
                    connectorManager.Settings.Level = string.Empty;
                    connectorManager.Settings.LevelType = Level.TYPE_CATEGORIZATION;
                }
            }
            else
            {
                connectorManager.Settings.Level = selectedLevel.UniqueID;
                connectorManager.Settings.LevelType = (int)selectedLevel.Type;
            }

            // Schema

            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.StoreStatesImportSchemaPath);

            exportSchemaSetuperUIHelper.SaveSchema(connectorManager.Setuper.TransferRulesSetting
                .GetObjectByID("Orders")
            );

            // Settings are persisted before `ApplyChanges` is called on the shared SQL
            // configuration.
            connectorManager.Settings.Save();
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

            // Disabling the button marks the panel as having no pending changes, so a later
            // `SaveSettings` call returns without prompting.
            btnSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Asks four other modules, each named by a fixed GUID, to run their "Refresh" method.
        /// Every call passes false as the second argument.
        /// </summary>
        private void RefreshDataInModules()
        {
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"),
                false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"),
                false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"),
                false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"),
                false, "Refresh");
        }

        /// <summary>
        /// Joins server and instance with a backslash. For example, "srv" and "INST1" give
        /// "srv\INST1", while an empty instance gives "srv\" with a trailing backslash.
        /// </summary>
        private string getGUI_SQLFullName()
        {
            return tbServerName.Text + @"\" + tbInstanceName.Text;
        }
    }
}
