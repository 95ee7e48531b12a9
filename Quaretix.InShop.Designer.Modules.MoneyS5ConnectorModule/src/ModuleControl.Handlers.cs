/*
 * Event handlers and helpers of the module's settings control: they connect to the external
 * database through MoneyS5Access, fill the mapping grids and pick the e-shop record that the
 * connector works against. Connection fields and the e-shop combo box feed ReloadEShopNames and
 * LoadMappingCollections, which set the shared flag ConnectedToMoneyDB. RefreshFormMenu then reads
 * that flag, together with eShopGUID, eShopName and the convertor state, to enable the import,
 * export and convert buttons and to show or hide the warning banner. Most input handlers only call
 * SaveEnable, which is gated by eventsEnabled so that changes made during loading do not mark the
 * form dirty. ShowWizard saves, validates the generated configuration and then opens either the
 * conversion wizard or the exchange wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Codebooks;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.BasicDesignerFunctionalities;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.DataConvertorWizard;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Explorers;
using Quaretix.InShop.MoneyS5Connectors.Utils;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region Functions

        /// <summary>
        /// Reads the valid price lists, VAT rates, delivery and payment methods and languages from
        /// the external database for the selected e-shop, attaches them as context menus to the
        /// grids, and then builds one grid row per local record against the stored mappings. It
        /// does nothing unless a server name and database are filled in and either rbWA is checked
        /// or both user id and password are given.
        /// </summary>
        private void LoadMappingCollections()
        {
            if (!string.IsNullOrEmpty(getGUI_SQLFullName()) &&
                !string.IsNullOrEmpty(tbDatabase.Text) &&
                ( (!rbWA.Checked && !string.IsNullOrEmpty(tbPassword.Text) && !string.IsNullOrEmpty(tbUID.Text)) ||
                rbWA.Checked))
            {
                try
                {
                    // The connection is built from the current text box values, not from saved
                    // settings, so unsaved edits are already used here.
                    MoneyS5Access moneyS5Access = new MoneyS5Access(tbDatabase.Text, getGUI_SQLFullName(), rbWA.Checked,
                        tbPassword.Text, tbUID.Text);
                    moneyS5Access.SelectedEShop = eShopGUID;
                    moneyS5Access.SQLAccesCommands = connectorManager.Setuper.SQLAccessCommands;
                    validPrices = moneyS5Access.GetPrices();
                    UIMappingHelper.CreateContextMenu(dgvPriceLists, validPrices);
                    validVatRates = moneyS5Access.GetVatRates();
                    UIMappingHelper.CreateContextMenu(dgvVatRates, validVatRates);
                    // A failure here only shows a warning and the rest continues, so
                    // validDeliveryMethods and validPaymentMethods keep whatever values they held
                    // before this call.
                    try
                    {
                        validDeliveryMethods = moneyS5Access.GetDeliveryMethods();
                        validPaymentMethods = moneyS5Access.GetPaymentTypes();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Nelze získat seznam doprav a plateb z Money S5. \n\n" + ex.Message,
                            "Chyba při komunikaci s DB Money S5!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    validLanguages = moneyS5Access.GetLanguages();
                    UIMappingHelper.CreateContextMenu(dgvDeliveryMethods, validDeliveryMethods);
                    UIMappingHelper.CreateContextMenu(dgvPaymentMethods, validPaymentMethods);
                    UIMappingHelper.CreateContextMenu(dgvLanguages, validLanguages);

                    // Each call pairs the local records with the saved mapping and the valid
                    // codes; the lambda supplies the text shown for a local record, for example
                    // the VAT rate name or the currency code.
                    UIMappingHelper.BuildDataGridViewRow(dgvVatRates,
                        InstanceInfo.Infrastructure.BusinessCore.GetVatRates(),
                        connectorManager.Settings.VatRateMapping,
                        validVatRates,
                        o => ((VATRate)o).Name);
                    UIMappingHelper.BuildDataGridViewRow(dgvPriceLists,
                        InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(),
                        connectorManager.Settings.PriceListMapping,
                        validPrices,
                        o => ((PriceList)o).Name);

                    // Countries and currencies are given null instead of a list of valid codes, so
                    // no values read from the external database are offered for them.
                    UIMappingHelper.BuildDataGridViewRow(dgvCountries,
                        InstanceInfo.Infrastructure.BusinessCore.GetCountries(),
                        connectorManager.Settings.CountryMapping,
                        null,
                        o => ((Country)o).Name);

                    UIMappingHelper.BuildDataGridViewRow(dgvCurrencies,
                        InstanceInfo.Infrastructure.BusinessCore.GetCurrencies(),
                        connectorManager.Settings.CurrencyMapping,
                        null,
                        o => ((Currency)o).Code);

                    UIMappingHelper.BuildDataGridViewRow(dgvDeliveryMethods,
                        InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(false),
                        connectorManager.Settings.DeliveryMethodsMapping,
                        validDeliveryMethods,
                        o => ((DeliveryMethod)o).Name);
                    UIMappingHelper.BuildDataGridViewRow(dgvPaymentMethods,
                        InstanceInfo.Infrastructure.BusinessCore.GetPayments(false),
                        connectorManager.Settings.PaymentsMapping,
                        validPaymentMethods,
                        o => ((PaymentMethod)o).Name);
                    UIMappingHelper.BuildDataGridViewRow(dgvLanguages,
                        InstanceInfo.Infrastructure.BusinessCore.GetLanguages(),
                        connectorManager.Settings.LanguagesMapping,
                        validLanguages,
                        o => ((Language)o).Name);
                    // The flag is set only after every grid has been built; an exception other
                    // than InaccessibleAddressException leaves the flag unchanged and leaves this
                    // method.
                    ConnectedToMoneyDB = true;
                }
                catch (InaccessibleAddressException e)
                {
                    ConnectedToMoneyDB = false;
                    MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Sets the toolbar to one of three states: everything disabled with the setup warning,
        /// conversion-only with the conversion warning, or import and export enabled by user rights
        /// with the warning hidden. Call it after eShopGUID, eShopName or ConnectedToMoneyDB
        /// change.
        /// </summary>
        private void RefreshFormMenu()
        {
            if (string.IsNullOrEmpty(eShopGUID) || string.IsNullOrEmpty(eShopName) || ConnectedToMoneyDB == false)
            {
                tsbExport.Enabled = false;
                tsbImport.Enabled = false;
                tsbConvert.Enabled = false;
                showWarning(DCWarningSetupEnum.MissingMainSetup);
            }
            else
            {
                ((MoneyS5ConnectorConvertor)this.connectorManager.Convertor).eShopName = eShopName;

                if (connectorManager.Convertor.IsConvertRequire())
                {
                    tsbExport.Enabled = false;
                    tsbImport.Enabled = false;
                    // Conversion can be started by a user with catalogue rights or with settings
                    // rights, even when import and export are blocked.
                    tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
                    showWarning(DCWarningSetupEnum.ConvertRequired);
                }
                else
                {
                    // Export needs order or customer rights, while import also accepts catalogue
                    // rights; for example a user with only catalogue rights can import and convert
                    // but not export.
                    tsbExport.Enabled = _userRights.CanRunOrders || _userRights.CanRunCustomers;
                    tsbImport.Enabled = _userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers;
                    tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
                    hideWarning();
                }
            }
        }

        /// <summary>
        /// Looks up a localized string first under the module prefix, then under the shared library
        /// prefix, and falls back to def when no language manager exists or both lookups return
        /// null or empty.
        /// </summary>
        private string getText(string key, string def)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string result = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "MoneyS5ConnectorModule." + key);
                if (string.IsNullOrEmpty(result))
                    result = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary." + key);
                if (string.IsNullOrEmpty(result)) return def;
                else return result;
            }
            else return def;
        }

        private void showWarning(DCWarningSetupEnum warning)
        {
            // Persists a ready flag of false before the banner is shown, so the stored state
            // follows the warning shown here; hideWarning stores true.
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "MoneyS5ConnectorReady", false);
            warningControl.Visible = true;
            // A warning value without a case leaves the banner visible with its previous caption
            // and message.
            switch (warning)
            {
                case DCWarningSetupEnum.MissingMainSetup:
                    warningControl.Caption = getText("captionMainSetupMissing", "Chybí základní údaje propojení");
                    warningControl.Message = getText("msgMainSetupMissing", "Nejsou zadány všechny údaje pro propojení s DB JetSoft Money S5 nebo jsou chybné.");
                    break;

                case DCWarningSetupEnum.ConvertRequired:
                    warningControl.Caption = getText("captionConvertRequired", "Nebyl proveden přechod ze starého propojení");
                    warningControl.Message = getText("msgConvertRequired", "Je zapotřebí provést přechod ze starého propojení nebo v průvodci přechodem zvolit, že nebylo staré propojení používáno.");
                    break;
            }
        }

        private void hideWarning()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "MoneyS5ConnectorReady", true);
            warningControl.Visible = false;
        }

        /// <summary>
        /// Runs the chosen wizard only after the restriction check passes, the current settings are
        /// saved and GenerateConfig reports a valid result. Every exception is logged and
        /// swallowed, so callers never see a failure.
        /// </summary>
        public void ShowWizard(WizardMode wizardMode)
        {
            try
            {
                if (!ESRestrictionChecker.CheckRestrictions(
                    InstanceInfo.Infrastructure, "moneys5", false))
                {
                    return;
                }

                // Save must run before GenerateConfig so that the configuration is generated from
                // the values now on screen.
                Save();
                ValidResult validResult = connectorManager.GenerateConfig();
                if (validResult != null && validResult.IsValid)
                {
                    bool prepareConnection = false;
                    if (wizardMode == WizardMode.ConvertFromOldVersion)
                    {
                        DataConvertorForm wizard = new DataConvertorForm(connectorManager.Convertor);
                        // The encrypted key data stays open for the whole conversion dialog and
                        // for any wizard it asks to open next; the finally block closes it even
                        // when the dialog throws.
                        connectorManager.Convertor.OpenKeyDataEncrypted();
                        try
                        {
                            wizard.ShowDialog(this.ParentForm);

                            // The conversion wizard can ask for another wizard mode, which is
                            // opened recursively before the key data is closed.
                            if (wizard.OpenWizard.HasValue)
                                ShowWizard(wizard.OpenWizard.Value);
                        }
                        finally
                        {
                            connectorManager.Convertor.CloseKeyDataEncrypted();
                        }
                        RefreshFormMenu();
                    }
                    else
                    {
                        ExchangeWizard f = new ExchangeWizard(wizardMode, connectorManager, _userRights);
                        f.ShowDialog(this.ParentForm);
                        // Only the exchange wizard can set prepareConnection, so the conversion
                        // branch never triggers RefreshDataInModules.
                        prepareConnection = f.DataWereChanged;

                        if (prepareConnection)
                            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(
                               null, string.Empty, "LastUsedES", "MoneyS5");
                    }

                    RefreshHistory();
                    if (prepareConnection) RefreshDataInModules();
                }
                else
                {
                    // A null result shows nothing, so an invalid setup without a result object
                    // fails silently.
                    if (validResult != null)
                        MessageBox.Show(validResult.ToString());
                }

            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }

        private void RefreshHistory()
        {
            this.logProtocolExplorer2.DataRefresh();
        }

        /// <summary>
        /// Marks the form as changed by enabling the save button, unless eventsEnabled is false;
        /// the return value tells callers whether the change came while events were enabled.
        /// </summary>
        private bool SaveEnable()
        {
            if (eventsEnabled)
            {
                btnSaveChanges.Enabled = true;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Colours a grid cell by whether its text is a known code: empty text or a code present in
        /// validValues gives white, anything else gives light salmon. For example, with valid codes
        /// A and B, a cell holding C turns salmon while an empty cell stays white. A null list
        /// leaves the style untouched.
        /// </summary>
        private void DataGridViewCellValidDecorate(DataGridViewCellPaintingEventArgs e,
            List<DatabaseRow> validValues)
        {
            string cellValue = e.Value as string;

            if (validValues != null)
            {
                e.CellStyle.BackColor = string.IsNullOrEmpty(cellValue) ||
                    validValues.Exists(i => i.Code == cellValue) ?
                    Color.White : Color.LightSalmon;
            }
        }

        #endregion Functions

        #region Controls handlers

        /// <summary>
        /// eventsEnabled is off while localization and setup change control values, so those
        /// changes do not enable the save button; it is switched back on at the end.
        /// </summary>
        private void ModuleControl_Load(object sender, EventArgs e)
        {
            btnSaveChanges.Enabled = false;
            eventsEnabled = false;

            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            this.tsbImport.Image = (Image)resources.GetObject("btnImport.Image");
            this.tsbExport.Image = (Image)resources.GetObject("btnExport.Image");

            logProtocolExplorer2.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            logProtocolExplorer2.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
            logProtocolExplorer2.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;

            eventsEnabled = true;
        }

        private void btnSelectLevel_Click(object sender, EventArgs e)
        {
            // Only levels of type FG can be picked; cancelling returns null and keeps the current
            // selection.
            Level selected = CategorySelectorHelper.ShowDialog(new List<EnumLevelType>() { EnumLevelType.FG });
            if (selected != null)
            {
                avleNewLevelParentLevel.Text = selected.Name;
                selectedLevel = selected;
            }
        }

        private void cbUseSmartDetermineSex_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbPriceWithVat_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();

            // The unselect button is usable only while a parent level name is shown.
            btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
        }

        private void avleOrderDescription_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void tsbImport_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.Import);
        }

        private void tsbExport_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.Export);
        }

        private void tsbConvert_Click(object sender, EventArgs e)
        {
            ShowWizard(WizardMode.ConvertFromOldVersion);
        }

        private void AnyKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S saves from any control that has this handler attached.
            if (e.Control && e.KeyCode == Keys.S) Save();
        }

        private void btnSaveChanges_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Removes every semicolon from the value just edited, so a saved mapping value never
        /// contains one. The value is turned into a string on the way, and any failure is logged
        /// instead of being thrown.
        /// </summary>
        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (sender is DataGridView && (sender as DataGridView).CurrentCell != null
                    && (sender as DataGridView).CurrentCell.Value != null)
                {
                    (sender as DataGridView).CurrentCell.Value = (sender as DataGridView).CurrentCell.Value.ToString().Replace(";", "");
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            SaveEnable();
        }

        private void dgvPriceLists_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewCellValidDecorate(e, validPrices);
        }

        private void dgvVatRates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewCellValidDecorate(e, validVatRates);
        }

        /// <summary>
        /// Only a change made while events are enabled prompts; unchecking asks for confirmation,
        /// and answering No checks the box again.
        /// </summary>
        private void cbLogService_CheckedChanged(object sender, EventArgs e)
        {
            if (SaveEnable())
            {
                CheckBox cb = (CheckBox)sender;
                if (!cb.Checked)
                {
                    if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "LogServiceDisableMessage"),
                        "Log service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                        == DialogResult.No) cb.Checked = true;
                }
            }
        }

        private void cbSetDeliveryAddressInOrder_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
            // The menu is refreshed as well, since the toolbar state depends on the current
            // settings.
            RefreshFormMenu();
        }

        /// <summary>
        /// Fills the panel with the theme gradient; the rectangle is the control's own client area,
        /// and the brush is disposed by the using block.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData settings = ThemeColorManager.GetColorElementData(ColorElement.GradientElement);
            using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(
                this.ClientRectangle,
                settings.FirstColor,
                settings.SecondColor,
                settings.GradientAngle))
            {
                e.Graphics.FillRectangle(lgb, this.ClientRectangle);
            }
        }

        private void txbPassword_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbProductParameterAsSelectable_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbOrderingLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void stw_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            SaveEnable();
        }

        private void txbDeliveryAddressItemDescription_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void rdbState_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void aleCustomerMoneyCategory_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseDiscountAsAction_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbItemsInSetAsItemsInOrder_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void nupDefaultAmountInStore_ValueChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Each reset button sets every entry of its schema control to the Always item; the change
        /// reaches SaveEnable through stw_ValueChanged when that handler is attached.
        /// </summary>
        private void btnCatalogueSchemaReset_Click(object sender, EventArgs e)
        {
            stwCatalogue.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnCustomerSchemaReset_Click(object sender, EventArgs e)
        {
            stwCustomer.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnOrderSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrders.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnOrderExportSchemaReset_Click(object sender, EventArgs e)
        {
            stwOrdersExport.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        /// <summary>
        /// Clearing the text also raises avleNewLevelParentLevel_TextChanged, which disables this
        /// button.
        /// </summary>
        private void btnUnselectLevel_Click(object sender, EventArgs e)
        {
            avleNewLevelParentLevel.Text = null;
            selectedLevel = null;

            SaveEnable();
        }

        private void tsbSetupWizard_Click(object sender, EventArgs e)
        {
            ShowSetupWizard();
        }

        private void ShowSetupWizard()
        {
        }

        /// <summary>
        /// Seeds the finder dialog with the current connection fields and, on OK, writes its
        /// choices back, sets the matching authentication radio button and enables or disables the
        /// credential fields to fit. The e-shop list is then reloaded with the new values.
        /// </summary>
        private void btnFindJetSoftMoney_Click(object sender, EventArgs e)
        {
            MoneyS5FinderForm jetSoftMoneyFinder = new MoneyS5FinderForm();
            jetSoftMoneyFinder.Settings_SQLServerName = tbServerName.Text;
            jetSoftMoneyFinder.Settings_SQLInstanceName = tbInstanceName.Text;
            jetSoftMoneyFinder.Settings_SQLLocalAtribute = SQLLocalServerAtribute;
            jetSoftMoneyFinder.Settings_SQLAuthorization = rbSQL.Checked;
            jetSoftMoneyFinder.Settings_SQLID = tbUID.Text;
            jetSoftMoneyFinder.Settings_SQLPassword = tbPassword.Text;
            jetSoftMoneyFinder.Settings_SQLDB = tbDatabase.Text;

            if (jetSoftMoneyFinder.ShowDialog() == DialogResult.OK)
            {
                tbServerName.Text = jetSoftMoneyFinder.Settings_SQLServerName;
                tbInstanceName.Text = jetSoftMoneyFinder.Settings_SQLInstanceName;
                SQLLocalServerAtribute = jetSoftMoneyFinder.Settings_SQLLocalAtribute;
                if (jetSoftMoneyFinder.Settings_SQLAuthorization)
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
                tbUID.Text = jetSoftMoneyFinder.Settings_SQLID;
                tbPassword.Text = jetSoftMoneyFinder.Settings_SQLPassword;
                tbDatabase.Text = jetSoftMoneyFinder.Settings_SQLDB;
                ReloadEShopNames();
                SaveEnable();
            }
        }

        /// <summary>
        /// Credentials are editable only while rbSQL is checked; the e-shop list is cleared because
        /// it was read with the previous connection settings.
        /// </summary>
        private void rbWA_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSQL.Checked)
            {
                tbUID.Enabled = true;
                tbPassword.Enabled = true;
            }
            else
            {
                tbUID.Enabled = false;
                tbPassword.Enabled = false;
            }
            CleanEshopNames();
            SaveEnable();
        }

        /// <summary>
        /// Any change to the connection text clears the e-shop list, so an entry read with old
        /// settings cannot stay selected.
        /// </summary>
        private void SQL_TextChanged(object sender, EventArgs e)
        {
            CleanEshopNames();
            SaveEnable();
        }

        private void CleanEshopNames()
        {
            // BeginUpdate and EndUpdate must stay balanced, which is why EndUpdate runs in finally
            // even if clearing throws.
            cmbEshopName.BeginUpdate();
            try
            {
                cmbEshopName.Items.Clear();
            }
            finally
            {
                cmbEshopName.EndUpdate();
            }
        }

        /// <summary>
        /// Clears the combo box and, when the connection fields are complete, fills it with the
        /// e-shop records read from the database. The stored eShopGUID is reselected when it is
        /// found; otherwise the first record becomes the current e-shop. ConnectedToMoneyDB ends
        /// true only when at least one record came back, and any exception sets it false.
        /// </summary>
        private void ReloadEShopNames()
        {
            CleanEshopNames();
            if (!string.IsNullOrEmpty(getGUI_SQLFullName()) &&
                !string.IsNullOrEmpty(tbDatabase.Text) &&
                ((!rbWA.Checked && !string.IsNullOrEmpty(tbPassword.Text) && !string.IsNullOrEmpty(tbUID.Text)) ||
                rbWA.Checked))
            {
                try
                {
                    eShopGUIDs = MoneyS5Access.GetEShopGUIDs(tbDatabase.Text, getGUI_SQLFullName(), rbWA.Checked, tbPassword.Text, tbUID.Text);

                    cmbEshopName.BeginUpdate();
                    try
                    {
                        bool selected = false;
                        foreach (MoneyS5eShopGUID item in eShopGUIDs)
                        {
                            cmbEshopName.Items.Add(item);
                            if (eShopGUID == item.GUID)
                            {
                                selected = true;
                                // Setting the selection raises cmbEshopName_SelectedIndexChanged,
                                // which loads the mapping grids and refreshes the menu for that
                                // e-shop.
                                cmbEshopName.SelectedItem = item;
                            }
                        }
                        if (!selected)
                        {
                            if (cmbEshopName.Items.Count > 0)
                            {
                                // Choosing the first record also raises the selection handler; the
                                // two assignments below store the same GUID and name that the
                                // handler already stored.
                                cmbEshopName.SelectedIndex = 0;
                                eShopGUID = ((MoneyS5eShopGUID)cmbEshopName.SelectedItem).GUID;
                                eShopName = ((MoneyS5eShopGUID)cmbEshopName.SelectedItem).Name;
                                SaveEnable();
                            }
                        }
                        if (eShopGUIDs != null && eShopGUIDs.Count > 0) ConnectedToMoneyDB = true;
                    }
                    finally
                    {
                        cmbEshopName.EndUpdate();
                    }
                }
                catch (Exception)
                {
                    ConnectedToMoneyDB = false;
                }
            }
        }

        private void btnTestJetsoftMoney_Click(object sender, EventArgs e)
        {
            ReloadEShopNames();
        }

        private void cmbEshopName_Format(object sender, ListControlConvertEventArgs e)
        {
            // The items are MoneyS5eShopGUID objects, and the combo box shows only their Name.
            MoneyS5eShopGUID i = (MoneyS5eShopGUID)e.ListItem;
            e.Value = i.Name;
        }

        /// <summary>
        /// The selected item is null after the list is cleared, and then the stored e-shop is kept
        /// and nothing is reloaded.
        /// </summary>
        private void cmbEshopName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbEshopName.SelectedItem != null)
            {
                eShopGUID = ((MoneyS5eShopGUID)cmbEshopName.SelectedItem).GUID;
                eShopName = ((MoneyS5eShopGUID)cmbEshopName.SelectedItem).Name;
                SaveEnable();
                // Mappings are loaded before the menu is refreshed, because LoadMappingCollections
                // sets the ConnectedToMoneyDB flag that RefreshFormMenu reads.
                LoadMappingCollections();
                RefreshFormMenu();
            }
        }

        private void lblCountryMappingInfo_TextChanged(object sender, EventArgs e)
        {
        }

        private void dtpOrderDateTimeIgnoreTo_ValueChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Opens a folder picker at the text box's current path and, on OK, stores the chosen path
        /// with a trailing backslash added when it is missing. For example, C:\Images becomes
        /// C:\Images\ while C:\Images\ is kept as it is.
        /// </summary>
        private void SetFolder(TextBox txtBox)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = txtBox.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtBox.Text = folderBrowserDialog.SelectedPath;
                if (txtBox.Text[txtBox.TextLength - 1] != '\\') txtBox.Text += '\\';
            }
        }

        private void btnImageCategoryFolder_Click(object sender, EventArgs e)
        {
            SetFolder(txtImageCategoryFolder);
        }

        private void btnImageProductFolder_Click(object sender, EventArgs e)
        {
            SetFolder(txtImageProductFolder);
        }

        private void btnDBProductFolder_Click(object sender, EventArgs e)
        {
            SetFolder(txtDBProductFolder);
        }

        private void txtImageCategoryFolder_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txtImageProductFolder_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txtDBProductFolder_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Enables the text box and button when at least one of the check boxes is checked, and
        /// disables them otherwise; for example, with two boxes of which one is checked, both
        /// controls are enabled. A null text box or button is skipped.
        /// </summary>
        private void SetAccessFolderBtn(CheckBox[] chbs, TextBox txtBox, Button btn)
        {
            bool hasCheck = false;
            foreach (CheckBox chb in chbs)
            {
                if (chb.Checked) hasCheck = true;
            }

            if (hasCheck)
            {
                if (txtBox != null) txtBox.Enabled = true;
                if (btn != null) btn.Enabled = true;
            }
            else
            {
                if (txtBox != null) txtBox.Enabled = false;
                if (btn != null) btn.Enabled = false;
            }
        }

        /// <summary>
        /// Each image check box controls only its own folder field and browse button, so a
        /// single-element array is passed.
        /// </summary>
        private void chbImageCategory_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
            SetAccessFolderBtn(new CheckBox[] { chbImageCategory }, txtImageCategoryFolder, btnImageCategoryFolder);
        }

        private void chbImageProduct_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
            SetAccessFolderBtn(new CheckBox[] { chbImageProduct }, txtImageProductFolder, btnImageProductFolder);
        }

        #endregion Controls handlers
    }
}
