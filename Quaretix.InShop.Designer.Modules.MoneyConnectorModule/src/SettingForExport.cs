/*
 * Wizard page for choosing whether customers and orders are exported, each as changes only or in
 * full, and whether server data is synchronized first. Shown copies the shared
 * ExchangeWizard.ConnectorManager.Settings into the controls and then narrows them by the user's
 * rights. Each CheckedChanged handler writes its control straight back into that same settings
 * object, so it changes as the user clicks. ValidAndSave persists it only when at least one export
 * is chosen. Wizard must be an ExchangeWizard and be set before Shown, because every handler goes
 * through the cast in ExchangeWizard.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    [Localisation(ControlName = "MoneyS3SettingForExport", TableName = "ESTextTable")]
    public partial class SettingForExport : UserControl, IWizardPageExtend
    {
        private DefaultWizard _wizard;

        public SettingForExport()
        {
            InitializeComponent();

            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        #region IWizardPage - Member

        /// <summary>
        /// A direct cast, so a wizard of another type throws InvalidCastException here.
        /// </summary>
        public ExchangeWizard ExchangeWizard { get { return (ExchangeWizard)Wizard; } }

        public string HelpKeyword { get { return String.Empty; } }

        public static string Key { get { return "SettingForExport"; } }

        public string PageKey { get { return Key; } }

        public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "PageCaption"); } }

        public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NavigatorCaption"); } }

        /// <summary>
        /// The page after this one is always the running view, whatever is selected.
        /// </summary>
        public string MainNextPageKey { get { return ViewRunning.Key; } }

        public string NextPageKey { get { return MainNextPageKey; } }

        public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }

        public ValidationResult Validate()
        {
            ValidationResult res = new ValidationResult();

            // Synchronization alone does not count; at least one of the two exports must be
            // ticked.
            if (!cbExportAccounts.Checked && !cbExportOrders.Checked)
            {
                res.setError(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Mistake"));
            }

            return res;
        }

        public ValidationResult ValidAndSave()
        {
            ValidationResult res = Validate();

            // The handlers have already changed Settings in memory, so a failed validation leaves
            // those changes unsaved but still in place.
            if (res.Result)
                ExchangeWizard.ConnectorManager.Settings.Save();

            return res;
        }

        public void Shown()
        {
            cbSynchronizeBeforeExport.Checked = ExchangeWizard.ConnectorManager.Settings.SynchronizeBeforeExport;

            cbExportAccounts.Checked = ExchangeWizard.ConnectorManager.Settings.ExportAccounts;
            // Set explicitly because assigning Checked its current value raises no CheckedChanged,
            // so the handler would not update the group.
            grbExportAccounts.Enabled = cbExportAccounts.Checked;
            rbExportAccountsChanges.Checked = ExchangeWizard.ConnectorManager.Settings.ExportAccountsChanges;
            // Both radios share one group box, so if both stored flags are true the later
            // assignment wins and All stays checked.
            rbExportAccountsAll.Checked = ExchangeWizard.ConnectorManager.Settings.ExportAccountsAll;

            // Orders load after customers on purpose: their handlers can overwrite the customer
            // checkbox and mode just loaded.
            cbExportOrders.Checked = ExchangeWizard.ConnectorManager.Settings.ExportOrders;
            grbExportOrders.Enabled = cbExportOrders.Checked;
            rbExportOrdersChanges.Checked = ExchangeWizard.ConnectorManager.Settings.ExportOrdersChanges;
            rbExportOrdersAll.Checked = ExchangeWizard.ConnectorManager.Settings.ExportOrdersAll;

            Wizard.SetBtnNextText(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "StartProcedure"));

            // Rights are applied after loading so they override stored values; unchecking fires
            // the handlers, which write false back into Settings.
            if (!ExchangeWizard.UserRights.CanRunCustomers)
            {
                cbExportAccounts.Checked = false;
                cbExportAccounts.Enabled = false;
                grbExportAccounts.Enabled = false;
            }

            if (!ExchangeWizard.UserRights.CanRunOrders)
            {
                // This fires cbExportProducts_CheckedChanged, which re-ticks customer export when
                // customers are allowed, so missing order rights leave customers exported and
                // unlocked.
                cbExportOrders.Checked = false;
                cbExportOrders.Enabled = false;
                grbExportOrders.Enabled = false;
            }

            // Synchronization is disabled only when neither export is permitted.
            if (!ExchangeWizard.UserRights.CanRunOrders && !ExchangeWizard.UserRights.CanRunCustomers)
            {
                cbSynchronizeBeforeExport.Checked = false;
                cbSynchronizeBeforeExport.Enabled = false;
            }
        }

        public bool CanClose { get { return true; } }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {

        }

        public bool CallSaveOnNextPage { get { return true; } }

        public bool NotCallSaveOnCloseWizard { get { return true; } }
        #endregion

        #region Events

        /// <summary>
        /// Also runs when code sets Checked, as in Shown and the order handler, so Settings follows
        /// those changes too.
        /// </summary>
        private void cbExportAccounts_CheckedChanged(object sender, EventArgs e)
        {
            grbExportAccounts.Enabled = cbExportAccounts.Checked;
            ExchangeWizard.ConnectorManager.Settings.ExportAccounts = cbExportAccounts.Checked;
        }

        private void cbExportProducts_CheckedChanged(object sender, EventArgs e)
        {
            grbExportOrders.Enabled = cbExportOrders.Checked;
            ExchangeWizard.ConnectorManager.Settings.ExportOrders = cbExportOrders.Checked;

            // Any change to the order checkbox leaves customer export checked when the user may
            // run customers. While orders are exported, the customer controls are locked and
            // follow the order mode; when orders are unchecked, they are only unlocked.
            if (ExchangeWizard.UserRights.CanRunCustomers)
            {
                cbExportAccounts.Checked = true;
                cbExportAccounts.Enabled = !cbExportOrders.Checked;
                grbExportAccounts.Enabled = !cbExportOrders.Checked;
            }
            // These two lines sit outside the rights check and run on every change of the order
            // checkbox, copying the order mode onto the customer radios.
            rbExportAccountsChanges.Checked = rbExportOrdersChanges.Checked;
            rbExportAccountsAll.Checked = rbExportOrdersAll.Checked;
        }

        private void cbSynchronizeBeforeExport_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.SynchronizeBeforeExport = cbSynchronizeBeforeExport.Checked;
        }

        private void rbExportAccountsChanges_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ExportAccountsChanges = rbExportAccountsChanges.Checked;
        }

        private void rbExportAccountsAll_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ExportAccountsAll = rbExportAccountsAll.Checked;
        }

        private void rbExportOrdersChanges_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ExportOrdersChanges = rbExportOrdersChanges.Checked;
            // While orders are exported, the order mode drives the customer mode, so customers
            // are exported in the same way as orders.
            if (cbExportOrders.Checked)
                rbExportAccountsChanges.Checked = true;
        }

        private void rbExportOrdersAll_CheckedChanged(object sender, EventArgs e)
        {
            ExchangeWizard.ConnectorManager.Settings.ExportOrdersAll = rbExportOrdersAll.Checked;
            // Same coupling as for the changes-only mode: the customer All radio follows while
            // orders are exported.
            if (cbExportOrders.Checked)
                rbExportAccountsAll.Checked = true;
        }
        #endregion
    }
}
