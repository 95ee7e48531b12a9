/*
 * A wizard page lets the user choose which kinds of data (accounts, orders, products) to import,
 * and how, by binding its checkboxes and radio buttons to
 * ExchangeWizard.ConnectorManager.Settings. Shown copies the stored settings into the controls and
 * then applies the user's rights. From then on, each CheckedChanged handler writes its control's
 * state back into the settings at once. Validate requires at least one import kind and, in file
 * mode, an existing file for each enabled kind. ValidAndSave adds the file fields, persists the
 * settings and generates the config. Wizard must be assigned before Shown or any handler runs,
 * because every settings access goes through it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.Common.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    [Designer.Languages.LocalisationAttribute(ControlName = "MoneyS3SettingForImport", TableName = "ESTextTable")]
    public partial class SettingForImport : UserControl, IWizardPageExtend
    {
        public SettingForImport()
        {
            InitializeComponent();
            // Localization runs after InitializeComponent because it works on the controls that
            // call creates.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region Methods for ESB V2
        /// <summary>
        /// Casts Wizard on every access. A null Wizard yields null here, so the following member
        /// access throws, and a wizard of another DefaultWizard type makes the cast throw.
        /// </summary>
        public ExchangeWizard ExchangeWizard { get { return (ExchangeWizard)Wizard; } }
        private DefaultWizard _wizard;
        #endregion

        #region IWizzardPageExtended & others
        public string HelpKeyword { get { return string.Empty; } }
        /// <summary>
        /// Static so that other pages can name this page as a target without holding an instance.
        /// </summary>
        public static string Key { get { return "SettingForImport"; } }
        public string PageKey { get { return Key; } }
        public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "PageCaption"); } }
        public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NavigatorCaption"); } }
        /// <summary>
        /// The next page is always the ViewRunning page, and NextPageKey returns the same key.
        /// </summary>
        public string MainNextPageKey { get { return ViewRunning.Key; } }
        public string NextPageKey { get { return MainNextPageKey; } }
        public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
        /// <summary>
        /// Errors accumulate in one result, so several can be reported at once. For example, with
        /// accounts and orders checked, file mode on and both paths missing, OwnFileError is added
        /// twice. With no kind checked, every DatFile*EnableSetings returns false, so only
        /// NothigToImport is added.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            if ((!cbImportAccounts.Checked) && (!cbImportOrders.Checked) && (!cbImportProducts.Checked))
            {
                result.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NothigToImport"));
            }
            if (cbImportFromFiles.Checked)
            {
                // Called for its return value, but it also refreshes the Enabled state of the
                // matching path controls. A path is checked only when file mode and that kind are
                // both on, and File.Exists returns false for an empty box.
                if (DatFileCustomerEnableSetings())
                {
                    if (!File.Exists(txbCustomerPath.Text))
                        result.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OwnFileError"));
                }
                if (DatFileOrderEnableSetings())
                {
                    if (!File.Exists(txbOrderPath.Text))
                        result.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OwnFileError"));
                }
                if (DatFileProductEnableSetings())
                {
                    if (!File.Exists(txbProductPath.Text))
                        result.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OwnFileError"));
                }
            }
            return result;
        }
        /// <summary>
        /// Only the file-import fields are written here, because the other options were already
        /// pushed into Settings by the change handlers. Nothing is saved when validation fails, and
        /// Save runs before GenerateConfig.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            ValidationResult result = Validate();
            if (result.Result)
            {
                ExchangeWizard.ConnectorManager.Settings.ImportDataFromFiles = cbImportFromFiles.Checked;

                // A path is stored only for an enabled kind. The others keep the value Shown last
                // gave them, which is an empty string.
                if (DatFileCustomerEnableSetings())
                    ExchangeWizard.ConnectorManager.Settings.DatFileImportCustomer = txbCustomerPath.Text;

                if (DatFileOrderEnableSetings())
                    ExchangeWizard.ConnectorManager.Settings.DatFileImportOrder = txbOrderPath.Text;

                if (DatFileProductEnableSetings())
                    ExchangeWizard.ConnectorManager.Settings.DatFileImportProduct = txbProductPath.Text;

                ExchangeWizard.ConnectorManager.Settings.Save();
                ExchangeWizard.ConnectorManager.GenerateConfig();
            }
            return result;
        }
        /// <summary>
        /// Assigning Checked raises CheckedChanged only when the value really changes, and the
        /// handlers then write the same value back to Settings. Radio buttons in one group box
        /// uncheck each other. So if both ImportAccountsChanges and ImportAccountsAll are true, the
        /// later assignment checks rbImportAccountAll, unchecks its sibling, and that sibling's
        /// handler writes false to ImportAccountsChanges.
        /// </summary>
        public void Shown()
        {
            cbImportAccounts.Checked = ExchangeWizard.ConnectorManager.Settings.ImportAccounts;
            // The group's Enabled state is set directly because the checkbox handler does not fire
            // when Checked keeps its designer value.
            grbImportAccounts.Enabled = cbImportAccounts.Checked;
            rbImportAccountsChanges.Checked = ExchangeWizard.ConnectorManager.Settings.ImportAccountsChanges;
            rbImportAccountAll.Checked = ExchangeWizard.ConnectorManager.Settings.ImportAccountsAll;

            cbImportOrders.Checked = ExchangeWizard.ConnectorManager.Settings.ImportOrders;
            grbImportOrders.Enabled = cbImportOrders.Checked;
            rbImportOrdersChanges.Checked = ExchangeWizard.ConnectorManager.Settings.ImportOrdersChanges;
            rbImportOrdersAll.Checked = ExchangeWizard.ConnectorManager.Settings.ImportOrdersAll;

            cbImportProducts.Checked = ExchangeWizard.ConnectorManager.Settings.ImportProducts;
            grbImportProducts.Enabled = cbImportProducts.Checked;
            rbImportProductsChanges.Checked = ExchangeWizard.ConnectorManager.Settings.ImportProductsChanges;
            rbImportProductsAll.Checked = ExchangeWizard.ConnectorManager.Settings.ImportProductsAll;
            rbImportProductsMirror.Checked = ExchangeWizard.ConnectorManager.Settings.ImportProductsMirror;
            cbImportImages.Checked = ExchangeWizard.ConnectorManager.Settings.ImportImages;

            cbAfterImportSendToServer.Checked = ExchangeWizard.ConnectorManager.Settings.AfterImportSendToServer;

            // File-import mode is reset each time the page is shown: every file control is hidden
            // and disabled, and the stored paths are cleared. The user has to unlock it again with
            // the key combination.
            cbImportFromFiles.Checked = false;
            cbImportFromFiles.Visible = false;
            lblCustomerPath.Visible = false;
            lblCustomerPath.Enabled = false;
            txbCustomerPath.Visible = false;
            txbCustomerPath.Enabled = false;
            btnBrowseCustomerFile.Visible = false;
            btnBrowseCustomerFile.Enabled = false;
            lblOrderPath.Visible = false;
            lblOrderPath.Enabled = false;
            txbOrderPath.Visible = false;
            txbOrderPath.Enabled = false;
            btnBrowseOrderFile.Visible = false;
            btnBrowseOrderFile.Enabled = false;
            lblProductPath.Visible = false;
            lblProductPath.Enabled = false;
            txbProductPath.Visible = false;
            txbProductPath.Enabled = false;
            btnBrowseProductFile.Visible = false;
            btnBrowseProductFile.Enabled = false;

            ExchangeWizard.ConnectorManager.Settings.ImportDataFromFiles = false;
            ExchangeWizard.ConnectorManager.Settings.DatFileImportCustomer = string.Empty;
            ExchangeWizard.ConnectorManager.Settings.DatFileImportOrder = string.Empty;
            ExchangeWizard.ConnectorManager.Settings.DatFileImportProduct = string.Empty;

            // The Next button is relabelled with the localized StartProcedure text, because the
            // following page is ViewRunning.
            Wizard.SetBtnNextText(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "StartProcedure"));

            #region Disable the imports the account has no rights for
            // Rights are applied after the saved settings so that they override them. Unchecking a
            // box fires its handler, which also writes false to the matching Settings flag. A
            // disabled checkbox cannot be ticked again until the next Shown.
            if (!ExchangeWizard.UserRights.CanRunCatalog)
            {
                cbImportProducts.Checked = false;
                cbImportProducts.Enabled = false;
                grbImportProducts.Enabled = false;
            }
            if (!ExchangeWizard.UserRights.CanRunOrders)
            {
                cbImportOrders.Checked = false;
                cbImportOrders.Enabled = false;
                grbImportOrders.Enabled = false;
            }
            if (!ExchangeWizard.UserRights.CanRunCustomers)
            {
                cbImportAccounts.Checked = false;
                cbImportAccounts.Enabled = false;
                grbImportAccounts.Enabled = false;
            }
            #endregion
        }
        public bool CanClose { get { return true; } }
        public void WizardClosing(object sender, FormClosingEventArgs e)
        { }
        public bool CallSaveOnNextPage { get { return true; } }
        public bool NotCallSaveOnCloseWizard { get { return true; } }
        #endregion

        #region Events
        /// <summary>
        /// The settings change as soon as the box is toggled, before any validation. ValidAndSave
        /// only persists them.
        /// </summary>
        private void cbImportAccounts_CheckedChanged(object sender, EventArgs e)
        {
            grbImportAccounts.Enabled = cbImportAccounts.Checked;
            ExchangeWizard.ConnectorManager.Settings.ImportAccounts = cbImportAccounts.Checked;

            // The return value is discarded; the call is made only so the customer path controls
            // follow the new state.
            DatFileCustomerEnableSetings();
        }
        private void cbImportOrders_CheckedChanged(object sender, EventArgs e)
        {
            grbImportOrders.Enabled = cbImportOrders.Checked;
            ExchangeWizard.ConnectorManager.Settings.ImportOrders = cbImportOrders.Checked;
            DatFileOrderEnableSetings();
        }
        private void cbImportProducts_CheckedChanged(object sender, EventArgs e)
        {
            grbImportProducts.Enabled = cbImportProducts.Checked;
            ExchangeWizard.ConnectorManager.Settings.ImportProducts = cbImportProducts.Checked;
            if (cbImportProducts.Checked)
            {
                // The price-list warning is informational only: the box stays checked and the
                // setting stays true.
                if (ExchangeWizard.ConnectorManager.Setuper.PricelistMapping.Count == 0)
                    MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotMappingPriceLists"), InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotMappingPriceListsTitle"), MessageBoxButtons.OK);
            }

            DatFileProductEnableSetings();
        }
        private void cbImportImages_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportImages = cbImportImages.Checked;
        }
        private void rbImportProductsMirror_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportProductsMirror = rbImportProductsMirror.Checked;
        }
        private void rbImportProductsAll_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportProductsAll = rbImportProductsAll.Checked;
        }
        private void rbImportProductsChanges_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportProductsChanges = rbImportProductsChanges.Checked;
        }
        private void rbImportOrdersAll_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportOrdersAll = rbImportOrdersAll.Checked;
        }
        private void rbImportOrdersChanges_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportOrdersChanges = rbImportOrdersChanges.Checked;
        }
        private void rbImportAccountAll_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportAccountsAll = rbImportAccountAll.Checked;
        }
        private void rbImportAccountsChanges_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ImportAccountsChanges = rbImportAccountsChanges.Checked;
        }
        private void cbAfterImportSendToServer_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.AfterImportSendToServer = cbAfterImportSendToServer.Checked;
        }
        private void SettingForImport_KeyDown(object sender, KeyEventArgs e)
        {
            // Each control's visibility is flipped on its own, so they stay in step only because
            // Shown hides them all together. Hiding the checkbox also unchecks it, and its handler
            // then disables the path controls, so Validate and ValidAndSave skip the file paths.
            if ((e.Control || e.Alt) && (e.KeyCode == Keys.E))   // Ctrl/Alt + E
            {
                lblCustomerPath.Visible = !lblCustomerPath.Visible;
                txbCustomerPath.Visible = !txbCustomerPath.Visible;
                btnBrowseCustomerFile.Visible = !btnBrowseCustomerFile.Visible;

                lblOrderPath.Visible = !lblOrderPath.Visible;
                txbOrderPath.Visible = !txbOrderPath.Visible;
                btnBrowseOrderFile.Visible = !btnBrowseOrderFile.Visible;

                lblProductPath.Visible = !lblProductPath.Visible;
                txbProductPath.Visible = !txbProductPath.Visible;
                btnBrowseProductFile.Visible = !btnBrowseProductFile.Visible;

                cbImportFromFiles.Visible = !cbImportFromFiles.Visible;
                if (!cbImportFromFiles.Visible)
                {
                    cbImportFromFiles.Checked = false;
                }

                // Marks the key as handled so the focused control does not process the combination
                // as well.
                e.Handled = true;
            }
        }
        private void SettingForImport_Load(object sender, EventArgs e)
        {
            // KeyDown goes to the focused control, so the handler is attached to each direct
            // child. Controls nested in the group boxes, such as the radio buttons and path boxes,
            // are not hooked, so the combination does not fire while one of them has focus.
            foreach (Control control in Controls)
            {
                control.KeyDown += new KeyEventHandler(SettingForImport_KeyDown);
            }
        }
        private void cbImportFromFiles_CheckedChanged(object sender, EventArgs e)
        {
            DatFileCustomerEnableSetings();
            DatFileOrderEnableSetings();
            DatFileProductEnableSetings();
        }
        private bool DatFileCustomerEnableSetings()
        {
            // The path controls are enabled only when file mode and this kind are both checked;
            // visibility is handled by the key toggle. The same flag is returned to Validate and
            // ValidAndSave, so the greyed-out state and the checks always agree.
            bool enable = cbImportFromFiles.Checked && cbImportAccounts.Checked;

            lblCustomerPath.Enabled = enable;
            txbCustomerPath.Enabled = enable;
            btnBrowseCustomerFile.Enabled = enable;

            return enable;
        }
        private bool DatFileOrderEnableSetings()
        {
            bool enable = cbImportFromFiles.Checked && cbImportOrders.Checked;

            lblOrderPath.Enabled = enable;
            txbOrderPath.Enabled = enable;
            btnBrowseOrderFile.Enabled = enable;

            return enable;
        }
        private bool DatFileProductEnableSetings()
        {
            bool enable = cbImportFromFiles.Checked && cbImportProducts.Checked;

            lblProductPath.Enabled = enable;
            txbProductPath.Enabled = enable;

            btnBrowseProductFile.Enabled = enable;

            return enable;
        }
        private void btnBrowseCustomerFile_Click(object sender, EventArgs e)
        {
            string file = FindXmlFile();
            // Cancelling the dialog returns an empty string, which leaves any path already typed
            // unchanged.
            if (!string.IsNullOrEmpty(file))
                txbCustomerPath.Text = file;
        }
        private void btnBrowseOrderFile_Click(object sender, EventArgs e)
        {
            string file = FindXmlFile();
            if (!string.IsNullOrEmpty(file))
                txbOrderPath.Text = file;
        }
        private void btnBrowseProductFile_Click(object sender, EventArgs e)
        {
            string file = FindXmlFile();
            if (!string.IsNullOrEmpty(file))
                txbProductPath.Text = file;
        }
        /// <summary>
        /// Shows a modal dialog filtered to .xml files and returns the chosen full path, or an
        /// empty string on anything other than OK.
        /// </summary>
        private string FindXmlFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XML Files|*.xml";
            dlg.Title = "XML File";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.FileName;
            }
            else
                return string.Empty;
        }
        #endregion
    }
}
