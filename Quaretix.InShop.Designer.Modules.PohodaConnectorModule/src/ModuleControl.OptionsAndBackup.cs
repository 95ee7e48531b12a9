/*
 * Reacts to edits on the Pohoda settings controls and backs up or restores the connector settings,
 * import schemas and stylesheets. Most input handlers call SaveEnable after changing the state of
 * dependent controls. Some handlers also add or remove optional tab pages in tcPohodaSettings, and
 * the customer filter handlers keep the eventsLock counter in step with whether a filter name is
 * required but empty. Backup writes an XML file plus a companion "_StyleSheets.zip" beside it.
 * Restore reads the XML back, replaces the stylesheet folder from that zip if one exists, reloads
 * the form and reports any settings it could not find.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataEditors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using PohodaConnectorModule.Properties;
using Quaretix.InShop.Designer.GUI.Components.Filter;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using System.Linq;


namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region Udalosti na vstupných prvkoch

        private void cmbListIstalledLanguageVersion_SelectedIndexChanged(object sender, EventArgs e)
            => SaveEnable();

        /// <summary>
        /// The two radio buttons only matter when title parsing is on, so their Enabled state
        /// follows the checkbox; their checked values are left as they are.
        /// </summary>
        private void chbParseNameTitles_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
            rbParseNameTitlesIndependently.Enabled = chbParseNameTitles.Checked;
            rbParseNameTitlesAsPartName.Enabled = chbParseNameTitles.Checked;
        }

        private void rbParseNameTitlesIndependently_CheckedChanged(object sender, EventArgs e)
            => SaveEnable();

        private void rbParseNameTitlesAsPartName_CheckedChanged(object sender, EventArgs e)
            => SaveEnable();

        /// <summary>
        /// Passes (Checked, !Checked), so turning this button on enables the action-price label and
        /// disables every sale-related control; turning it off does the reverse.
        /// </summary>
        private void rbActionPricesList_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            ActionPricesChecked(rb.Checked, !rb.Checked);
            SaveEnable();
        }

        /// <summary>
        /// Mirrors rbActionPricesList_CheckedChanged with the flags swapped. When this button turns
        /// on, the result is (false, true), the same pair the other handler gives when its button
        /// turns off.
        /// </summary>
        private void rbSale_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            ActionPricesChecked(!rb.Checked, rb.Checked);
            SaveEnable();
        }

        /// <summary>
        /// The first flag drives only lblActionPricesList. The second flag drives the sale label,
        /// the prefer-sale label, both measure-unit editors and both prefer-sale radio buttons
        /// together.
        /// </summary>
        private void ActionPricesChecked(bool enableActionOption, bool enableSaleOption)
        {
            lblActionPricesList.Enabled = enableActionOption;
            lblSale.Enabled = enableSaleOption;
            lblPreferSale.Enabled = enableSaleOption;
            avleMeasureUnitNameForSale.Enabled = enableSaleOption;
            rbPreferSale.Enabled = enableSaleOption;
            avleMeasureUnitNameForSalePrice.Enabled = enableSaleOption;
            rbPreferSalePrice.Enabled = enableSaleOption;
        }

        private void dgvCurrencies_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        => SaveEnable();

        private void chbCurrencyToDefaultCurrency_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbImportIndividualPrice_CheckedChanged(object sender, EventArgs e)
        => SaveEnable();

        /// <summary>
        /// Unchecking also clears the dependent checkbox, so that option can't stay on while it is
        /// disabled.
        /// </summary>
        private void cbxJoinDifferentStorerooms_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxJoinDifferentStorerooms.Checked)
            {
                cbxImportProductInNotMapStoreroom.Enabled = true;
            }
            else
            {
                cbxImportProductInNotMapStoreroom.Checked = false;
                cbxImportProductInNotMapStoreroom.Enabled = false;
            }
            // The Contains checks keep the storage mapping tab from being inserted twice or
            // removed when absent. Insert(6) throws if fewer than six pages are present.
            if (cbxJoinDifferentStorerooms.Checked && !tcPohodaSettings.TabPages.Contains(tpMappingStorages))
            {
                tcPohodaSettings.TabPages.Insert(6, tpMappingStorages);
            }
            else if (!cbxJoinDifferentStorerooms.Checked && tcPohodaSettings.TabPages.Contains(tpMappingStorages))
            {
                tcPohodaSettings.TabPages.Remove(tpMappingStorages);
            }
            SaveEnable();
        }

        private void cbxImportSettligExtraPay_CheckedChange(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbxcbxImportNotMapProductStoreroom_CheckedChange(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbxDeliveryPlaceCodeToNote_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbxExportCarrierPohoda_CheckedChanged(object sender, EventArgs e)
        {
            // Puts the carrier mapping tab at index 6, or at index 7 when the storage tab already
            // occupies index 6. This keeps carriers right after storages whenever both are shown.
            if (cbxExportCarrierPohoda.Checked && !tcPohodaSettings.TabPages.Contains(tpMappingCarriers))
            {
                if (!tcPohodaSettings.TabPages.Contains(tpMappingStorages))
                    tcPohodaSettings.TabPages.Insert(6, tpMappingCarriers);
                else
                    tcPohodaSettings.TabPages.Insert(7, tpMappingCarriers);
            }
            else if (!cbxExportCarrierPohoda.Checked && tcPohodaSettings.TabPages.Contains(tpMappingCarriers))
            {
                tcPohodaSettings.TabPages.Remove(tpMappingCarriers);
            }
            SaveEnable();
        }

        private void cbxExportVolumeDiscount_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cbxExportBonusDiscount_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Opens the vendor contact page in the default browser through the shell. The URL needs
        /// UseShellExecute to be handled this way.
        /// </summary>
        private void WpWarning_OnActionButtonClick(object sender, WarningButtonEventArgs e)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "https://eshop-vendor.example/kontakty/",
                UseShellExecute = true
            });
        }

        /// <summary>
        /// eventsLock counts how many times the filter name has been found empty while filtering by
        /// name is selected. It is reset to 0 as soon as the name is not required or is filled in.
        /// </summary>
        private void rbtnCustomersByFilter_CheckedChanged(object sender, EventArgs e)
        {
                tbxUserCustomerFilterName.Enabled = rbtnCustomersByFilter.Checked;
                if (!rbtnCustomersByFilter.Checked)
                {
                    // Clearing a non-empty text raises TextChanged while the box is already
                    // disabled. That handler then paints the box salmon and increments eventsLock,
                    // so the next two lines must run after this one to restore white and 0.
                    tbxUserCustomerFilterName.Text = "";
                    tbxUserCustomerFilterName.BackColor = Color.White;
                    if (eventsLock > 0) eventsLock = 0;
                }
                else
                {
                    if (!string.IsNullOrEmpty(tbxUserCustomerFilterName.Text))
                    {
                        tbxUserCustomerFilterName.BackColor = Color.White;
                        if (eventsLock > 0) eventsLock = 0;
                    }
                    else
                    {
                        // Choosing the filter option with no name marks the box and counts one
                        // unresolved state.
                        tbxUserCustomerFilterName.BackColor = Color.LightSalmon;
                        eventsLock++;
                    }
                }
                SaveEnable();
        }

        /// <summary>
        /// Each change that leaves the text empty, or happens while the filter option is off, adds
        /// one to eventsLock. For example, deleting three characters one at a time from "abc" gives
        /// 0, 0, then 1 once the box is empty. Typing any character with the option on resets it to
        /// 0.
        /// </summary>
        private void tbxUserCustomerFilterName_TextChanged(object sender, EventArgs e)
        {
            // While the box is disabled, the counter is first zeroed. The else branch below still
            // increments it, which leaves 1 until rbtnCustomersByFilter_CheckedChanged resets it.
            if (!tbxUserCustomerFilterName.Enabled) eventsLock = 0;
            if (!string.IsNullOrEmpty(tbxUserCustomerFilterName.Text) && rbtnCustomersByFilter.Checked)
            {
                tbxUserCustomerFilterName.BackColor = Color.White;
                if (eventsLock > 0) eventsLock = 0;
            }
            else
            {
                tbxUserCustomerFilterName.BackColor = Color.LightSalmon;
                eventsLock++;
            }
            SaveEnable();
        }

        /// <summary>
        /// Toggles the password between masked and plain text, using PasswordChar '\0' as the
        /// marker for the plain state. The button image and tooltip are swapped to offer the
        /// opposite action.
        /// </summary>
        private void btnShowPassword_Click(object sender, EventArgs e)
        {
            if (txbPassword.PasswordChar == '\0')
            {
                txbPassword.PasswordChar = '*';
                txbPassword.UseSystemPasswordChar = true;
                btnShowPassword.Image = Resources.show_password_16x16;
                mkToolTip1.SetToolTip(btnShowPassword, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ShowPassToolTip"));
            }
            else
            {
                txbPassword.PasswordChar = '\0';
                txbPassword.UseSystemPasswordChar = false;
                btnShowPassword.Image = Resources.hide_password_16x16;
                mkToolTip1.SetToolTip(btnShowPassword, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "HidePassToolTip"));
            }
        }

        private void tbsRestoreSetting_Click(object sender, EventArgs e)
        {
            RestoreSettings();
        }
        private void tbsBackUpSetting_Click(object sender, EventArgs e)
        {
            BackUpSettings();
        }
        #endregion

        #region Metódy úkonov so záložkami
        /// <summary>
        /// Restores in order: the connector settings, then the three schema trees, then
        /// stylesheets, then the form is reloaded. Any exception is only logged, and steps already
        /// completed, such as replacing the stylesheet folder, stay in effect.
        /// </summary>
        private void RestoreSettings()
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                openFileDialog1.Filter = "xml files (*.xml)|*.xml";
                openFileDialog1.DefaultExt = "xml";
                openFileDialog1.Title = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestorSettingFor"), "Pohoda");
                DialogResult result = openFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    List<string> missingAttributeName = new List<string>();
                    // Fills missingAttributeName with the settings the file lacked. An Error state
                    // stops the restore before schemas or stylesheets are touched.
                    DataConnectorSettings.BackUpSettingsState state = ((DataConnectorSettings)connectorManager.Settings).RestoreSettings(connectorManager.Settings,openFileDialog1.FileName, out missingAttributeName);
                    if (state == DataConnectorSettings.BackUpSettingsState.Error)
                    {
                        MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "SettingNotFound"), "Pohoda"));
                        return;
                    }
                    List<string> missingTagName = new List<string>();
                    // The keys must match the schemaNames used when backing up, so each stored
                    // schema is loaded into the tree view at the same index (customers, catalogue,
                    // orders).
                    Dictionary<string, DropDownTreeView> schemas = new Dictionary<string, DropDownTreeView>();
                    schemas.Add(schemaNames[0], stwCustomer);
                    schemas.Add(schemaNames[1], stwCatalogue);
                    schemas.Add(schemaNames[2], stwOrders);
                    BackUpRestoreSetting backUpRestore = new BackUpRestoreSetting(InstanceInfo.Infrastructure.LanguageManager);
                    
                    // The state from the settings restore is overwritten here, so the branch below
                    // depends only on the schema load result.
                    state = backUpRestore.LoadSchemas(schemas, openFileDialog1.FileName, out missingTagName);
                    // Derives the companion archive name, for example "Backup.xml" becomes
                    // "Backup_StyleSheets.zip" in the same folder.
                    string fileNameStyle = Path.ChangeExtension(openFileDialog1.FileName, null) + "_StyleSheets.zip";
                    if (File.Exists(fileNameStyle))
                    {
                        if (Directory.Exists(((DataConnectorSettings)connectorManager.Settings).StylesheetLocation))
                        {
                            // The existing folder is emptied first because ExtractToDirectory
                            // throws when a target file already exists. If the folder is missing,
                            // ExtractToDirectory creates it.
                            Directory.Delete(((DataConnectorSettings)connectorManager.Settings).StylesheetLocation, true);
                            Directory.CreateDirectory(((DataConnectorSettings)connectorManager.Settings).StylesheetLocation);
                        }
                        ZipFile.ExtractToDirectory(fileNameStyle, ((DataConnectorSettings)connectorManager.Settings).StylesheetLocation);
                    }
                    missingAttributeName.AddRange(missingTagName);
                    if (state == DataConnectorSettings.BackUpSettingsState.FileNotFound)
                    {
                        // The form is reloaded before the message, so the restored values are
                        // visible while the user reads it.
                        LoadSettings();
                        int i = 1;
                        string name = "";
                        // Builds a numbered list, for example missing names A and B give "1) A\n2)
                        // B\n".
                        foreach (string attribName in missingAttributeName)
                        {
                            name = name + i.ToString() + ") " + attribName + "\n";
                            i++;
                        }
                        if (MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSettingWarning"), "Pohoda", name), "Pohoda") == DialogResult.OK)
                        {
                            SaveEnable();
                        }
                    }
                    else
                    {
                        LoadSettings();
                        if (MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSettingFinnish"), "Pohoda"), "Pohoda") == DialogResult.OK)
                        {
                            SaveEnable();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }       
        }

        /// <summary>
        /// Writes schema paths and settings to the chosen XML file, then zips the whole stylesheet
        /// folder beside it. Errors are logged and no confirmation is shown in that case.
        /// </summary>
        private void BackUpSettings()
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
                saveFileDialog1.DefaultExt = "xml";
                saveFileDialog1.Title = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "BackUpSettingFor"), "Pohoda");
                // The suggested name ends with the current year, month, day, hour and minute as
                // digits, so successive backups sort by time.
                saveFileDialog1.FileName = "BackUpSettingsPohoda_" + System.DateTime.Now.ToString("yyyyMMddHHmm");
                DialogResult result = saveFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Uses the same schemaNames keys that RestoreSettings maps back to the three
                    // tree views.
                    Dictionary<string, string> schemas = new Dictionary<string, string>();
                    schemas.Add(schemaNames[0], connectorManager.CustomerImportSchemaPath);
                    schemas.Add(schemaNames[1], connectorManager.CatalogueImportSchemaPath);
                    schemas.Add(schemaNames[2], connectorManager.OrdersImportSchemaPath);

                    BackUpRestoreSetting backUpRestore = new BackUpRestoreSetting(InstanceInfo.Infrastructure.LanguageManager);
                    backUpRestore.SaveSchemas(schemas, saveFileDialog1.FileName, connectorManager.SchemaSetuper);
                    ((DataConnectorSettings)connectorManager.Settings).BackupSettings(connectorManager.Settings, saveFileDialog1.FileName);
                    string fileNameStyle = Path.ChangeExtension(saveFileDialog1.FileName, null) + "_StyleSheets.zip";
                    // CreateFromDirectory throws if the archive already exists, so an older
                    // archive with the same name is removed first.
                    if (File.Exists(fileNameStyle))
                        File.Delete(fileNameStyle);
                    ZipFile.CreateFromDirectory(((DataConnectorSettings)connectorManager.Settings).StylesheetLocation, fileNameStyle);
                    // Reached only when every step above completed without an exception.
                    MessageBox.Show(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(5100), "Pohoda"));
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        #endregion

        /// <summary>
        /// Releases the designer's component container, if one was created, before the base control
        /// disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
