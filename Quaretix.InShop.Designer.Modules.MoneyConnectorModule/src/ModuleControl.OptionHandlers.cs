/*
 * Event handlers for the Money S3 connector settings screen. They mostly update control state and
 * then call SaveEnable, and several handlers act only when it returns true. Required fields turn
 * LightSalmon when empty or invalid and White when valid. The agenda combo feeds the year and
 * connector combos and shares the flags _cmbAgenda_EventIndexChangedDisabled and
 * _cmbIMoney_EventIndexChangedDisabled with them, so rebinding in code does not fire their
 * handlers. The order-state checkboxes keep the _OrderStateExportDisable list, which is converted
 * to and from a semicolon-separated string. Backup and restore move settings and schema mappings
 * through a chosen XML file, plus an optional stylesheet archive beside it.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.MoneyConnectors;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.ImportMethods;
using Quaretix.InShop.Interfaces.DataConnectors;
using DataConnectorModuleLibrary = Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Categories;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.SetupWizards;
using Form = System.Windows.Forms.Form;
using Quaretix.InShop.Designer.Modules.DCManager.DCManagerAddForm;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region stylesheets

        /// <summary>
        /// Marks the template location valid only when the text is non-empty and names an existing
        /// directory; any other text, including a deleted folder, turns salmon. The save state is
        /// re-evaluated on every keystroke.
        /// </summary>
        private void txtStylesheetTemplatesLocation_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtStylesheetTemplatesLocation.Text) &&
                Directory.Exists(txtStylesheetTemplatesLocation.Text))
                txtStylesheetTemplatesLocation.BackColor = Color.White;
            else
                txtStylesheetTemplatesLocation.BackColor = Color.LightSalmon;
            SaveEnable();
        }
        #endregion

        #region money agenda - new
        
        /// <summary>
        /// Returns at once while the flag is set, so code can change the agenda combo without
        /// reloading everything below it.
        /// </summary>
        private void cmbAgenda_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cmbAgenda_EventIndexChangedDisabled) return;

            // The cast of SelectedItem yields null when nothing is selected, and the null branch
            // below handles that case.
            MoneySetuper.SelectedAgenda = (MoneySetuper.MoneyAgenda)cmbAgenda.SelectedItem;
            
            // With no agenda, the year and connector lists are unbound and marked invalid. This
            // branch skips SaveEnable and RefreshFormMenu.
            if (MoneySetuper.SelectedAgenda == null)
            {
                this.cmbYear.BackColor = Color.LightSalmon;
                this.cmbYear.DataSource = null;

                this.cmbIMoney.BackColor = Color.LightSalmon;
                this.cmbIMoney.DataSource = null;
            }
            else
            {
                // ValueMember and DisplayMember are set before DataSource so the binding uses Code
                // and Name from the start.
                this.cmbYear.ValueMember = "Code";
                this.cmbYear.DisplayMember = "Name";
                this.cmbYear.DataSource = MoneySetuper.SelectedAgenda.Years;

                // A saved year is preselected only when one exists. If no year in the agenda has
                // that Code, FirstOrDefault gives null and the combo is left without a selection.
                if (!string.IsNullOrEmpty(this.connectorManager.Settings.MoneyYear))
                    this.cmbYear.SelectedItem = MoneySetuper.SelectedAgenda.Years.FirstOrDefault(x => x.Code == this.connectorManager.Settings.MoneyYear);

                this.cmbAgenda.BackColor = Color.White;

                // Unnamed connectors get the name "Default" before binding, so every entry shows a
                // visible label in the combo.
                foreach (var connector in MoneySetuper.SelectedAgenda.MoneyEObchodConnectors)
                {
                    if (string.IsNullOrEmpty(connector.Name))
                        connector.Name = "Default";
                }

                // Setting DataSource and SelectedIndex raises SelectedIndexChanged on cmbIMoney.
                // The flag makes that handler return early, and the finally block clears the flag
                // even if binding throws.
                this._cmbIMoney_EventIndexChangedDisabled = true;
                try
                {
                    this.cmbIMoney.ValueMember = "ID";
                    this.cmbIMoney.DisplayMember = "Name";
                    this.cmbIMoney.BackColor = Color.White;
                    this.cmbIMoney.DataSource = MoneySetuper.SelectedAgenda.MoneyEObchodConnectors;
                    // The saved MoneyIShopID is looked up among the connectors. When none matches,
                    // the lookup returns null, its index in a list without null entries is -1, and
                    // the combo is left with no selection.
                    if (MoneySetuper.SelectedAgenda.MoneyEObchodConnectors.Count > 0)
                        this.cmbIMoney.SelectedIndex = MoneySetuper.SelectedAgenda.MoneyEObchodConnectors.IndexOf(MoneySetuper.SelectedAgenda.MoneyEObchodConnectors.FirstOrDefault(x => x.Shopid == this.connectorManager.Settings.MoneyIShopID));

                }
                finally
                {
                    _cmbIMoney_EventIndexChangedDisabled = false;
                }

                // The mapping collections are reloaded once, after both combos are bound, because
                // the suppressed cmbIMoney handler did not reload them.
                this.LoadMappingCollections();

                SaveEnable();

                RefreshFormMenu();
            }
        }

        /// <summary>
        /// A new year is always treated as valid, and the mappings are reloaded for it. The
        /// accounting year is refreshed only when the export-order year mode is FromMoney.
        /// </summary>
        private void cmbYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.cmbYear.BackColor = Color.White;

            LoadMappingCollections();

            if (GetExportOrderYear() == ExportOrderYear.FromMoney)
                ReloadAccountingYear();


            SaveEnable();
            RefreshFormMenu();
        }

        /// <summary>
        /// Returns during the rebinding in cmbAgenda_SelectedIndexChanged. For a user choice, the
        /// data location is taken from the chosen connector before the mapping collections are
        /// reloaded.
        /// </summary>
        private void cmbIMoney_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cmbIMoney_EventIndexChangedDisabled) return;
            this.cmbIMoney.BackColor = Color.White;

            SetDataLocationFromMoney();

            this.LoadMappingCollections();

            SaveEnable();
            RefreshFormMenu();
        }

        #endregion

        /// <summary>
        /// Fills with the theme's SecondaryBackGround gradient, using the first and second colours
        /// and the angle from ColorElementData. The rectangle is this control's ClientRectangle,
        /// not the panel's. The brush is disposed by the using block after each paint.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData colorElement = ThemeColorManager.GetColorElementData(ColorElement.SecondaryBackGround);

            using (LinearGradientBrush gb = new LinearGradientBrush(this.ClientRectangle
                           , colorElement.FirstColor
                           , colorElement.SecondColor
                           , colorElement.GradientAngle))
            {
                e.Graphics.FillRectangle(gb, this.ClientRectangle);
            }
        }

        private void txbPassword_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void btnChangeMoneyPath_Click(object sender, EventArgs e)
        {
            ShowMoneyFinderForm(false);
        }

        /// <summary>
        /// The external home currency is required: an empty box is marked salmon and any text at
        /// all counts as valid.
        /// </summary>
        private void txbExternalHomeCurrency_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txbExternalHomeCurrency.Text))
               txbExternalHomeCurrency.BackColor = Color.LightSalmon;
            else
               txbExternalHomeCurrency.BackColor = Color.White;  

            this.SaveEnable();
        }

        private void chbProductParameterAsSelectable_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void cmbOrderingLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        /// <summary>
        /// One handler for value changes in the schema trees. It only re-evaluates the save state.
        /// </summary>
        private void stw_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// The description box follows the checkbox only when SaveEnable returns true. Otherwise
        /// its enabled state stays as it was.
        /// </summary>
        private void cbIsDeliveryAddressAsItem_CheckedChanged(object sender, EventArgs e)
        {
            if (this.SaveEnable())
                txbDeliveryAddressItemDescription.Enabled = cbIsDeliveryAddressAsItem.Checked;
        }

        private void txbDeliveryAddressItemDescription_TextChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        /// <summary>
        /// Choosing the real-state option disables both count adjustments. The not-negative option
        /// is enabled only when real state is off and at least one adjustment is checked. For
        /// example, real state off, plus-orders on and minus-reservation off gives enabled.
        /// Disabled checkboxes keep their Checked values.
        /// </summary>
        private void rdbState_CheckedChanged(object sender, EventArgs e)
        {
            chbUseCountPlusOrders.Enabled = !this.rdbRealState.Checked;
            chbUseCountMinusReservation.Enabled = !this.rdbRealState.Checked;
            chbUseNotNegativeCount.Enabled = !this.rdbRealState.Checked && (chbUseCountPlusOrders.Checked || chbUseCountMinusReservation.Checked);

            SaveEnable();
        }


        

        /// <summary>
        /// Repeats the enabling rule from rdbState_CheckedChanged; the three copies must stay
        /// identical.
        /// </summary>
        private void chbUseCountPlusOrders_CheckedChanged(object sender, EventArgs e)
        {           
                chbUseNotNegativeCount.Enabled = !this.rdbRealState.Checked && (chbUseCountPlusOrders.Checked || chbUseCountMinusReservation.Checked);
                SaveEnable();
        }

        /// <summary>
        /// Same rule as above, run when the reservation adjustment changes.
        /// </summary>
        private void chbUseCountMinusReservation_CheckedChanged(object sender, EventArgs e)
        {
                chbUseNotNegativeCount.Enabled = !this.rdbRealState.Checked && (chbUseCountPlusOrders.Checked || chbUseCountMinusReservation.Checked);
                SaveEnable();
        }

        private void chbUseNotNegativeCount_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void aleCustomerMoneyCategory_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// The date pickers can be edited only in Manually mode, and FromMoney reloads the
        /// accounting year. Nothing here runs when SaveEnable returns false.
        /// </summary>
        private void cmbExportOrderYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SaveEnable())
            {
                var state = this.GetExportOrderYear();
                this.dateTimeFrom.Enabled = (state == ExportOrderYear.Manually);
                this.dateTimeTo.Enabled = (state == ExportOrderYear.Manually);
                if (state == ExportOrderYear.FromMoney)
                    ReloadAccountingYear();
            }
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
        /// Passes an "Always" item to SetToAll on the catalogue schema tree. The three reset
        /// buttons below do the same for their own trees.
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
        /// Clears both the shown parent-level text and the selectedLevel field, so the two stay in
        /// agreement.
        /// </summary>
        private void btnUnselectLevel_Click(object sender, EventArgs e)
        {
            this.avleNewLevelParentLevel.Text = null;
            this.selectedLevel = null;
            this.SaveEnable();
        }

        private void tsbSetupWizard_Click(object sender, EventArgs e)
        {
            this.ShowSetupWizard();
        }

        /// <summary>
        /// The wizard receives the connector's settings object itself. Only when it closes with OK
        /// are the controls reloaded from the settings, and then Save is called; reloading comes
        /// first.
        /// </summary>
        private void ShowSetupWizard()
        {
            var wizard = new SetupWizard();
            wizard.ConnectorManagerSettings = this.connectorManager.Settings;

            if (wizard.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                this.LoadSettings();
                this.Save();
            }
        }

        private void lblDefaultAmountInStore_Click(object sender, EventArgs e)
        {

        }

        private void chbCatNumfromPLU_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Copies the help keyword and navigator of the selected tab page onto the tab control, so
        /// help requests go to the current page's topic.
        /// </summary>
        private void tcMoneySettings_Selected(object sender, TabControlEventArgs e)
        {
            string helpString = helpProvider1.GetHelpKeyword(e.TabPage);
            HelpNavigator navigator = helpProvider1.GetHelpNavigator(e.TabPage);
            helpProvider1.SetHelpNavigator(sender as Control, navigator);
            helpProvider1.SetHelpKeyword(sender as Control, helpString);
        }

        private void tcMoneySettings_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        

        private void cmbOrderDescription_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
        /// <summary>
        /// When the category tree serves as departments, the three controls for picking a parent
        /// level are disabled.
        /// </summary>
        private void chbUseTreeAsDepartment_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
            btnSelectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            avleNewLevelParentLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            btnUnselectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
        }

        #region ExportOrderStateDisable
        /// <summary>
        /// Clears the list first, so the string replaces it instead of adding to it. Entries split
        /// on ';' with empty ones dropped are parsed case-insensitively. Names that fail to parse
        /// are skipped by the empty catch. For example, "Canceled;shipped;;Foo" gives [Canceled,
        /// Shipped]. Repeated names are added twice, and numeric text is also accepted by
        /// Enum.Parse.
        /// </summary>
        private void OrderStateExportDisableFromString(string states)
        {
            _OrderStateExportDisable.Clear();
            if (!string.IsNullOrEmpty(states))
            {
                foreach (string st in states.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    try
                    {
                        EnumOrderState orderState = (EnumOrderState)Enum.Parse(typeof(EnumOrderState), st, true);
                        _OrderStateExportDisable.Add(orderState);
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Writes each state followed by ';', so [Canceled, Shipped] becomes "Canceled;Shipped;"
        /// and an empty list gives an empty string. The trailing separator is harmless because the
        /// parser drops empty entries.
        /// </summary>
        private string OrderStateExportDisableToString()
        {
            string val = string.Empty;
            foreach (EnumOrderState status in this._OrderStateExportDisable)
            {
                val += status.ToString() + ";";
            }
            return val;
        }

        /// <summary>
        /// Adds a state only when it is absent, so toggling a checkbox repeatedly never adds
        /// duplicates.
        /// </summary>
        private void AddToOrderStateExportDisable(EnumOrderState addState)
        {
            if (!this.ExistInOrderStateExportDisable(addState))
            {
                _OrderStateExportDisable.Add(addState);
            }
        }

        private void RemoveFromOrderStateExportDisable(EnumOrderState removeState)
        {
            _OrderStateExportDisable.Remove(removeState);
        }

        /// <summary>
        /// IndexOf returns -1 when the state is absent, so any non-negative index means it is
        /// present.
        /// </summary>
        private bool ExistInOrderStateExportDisable(EnumOrderState State)
        {
            return _OrderStateExportDisable.IndexOf(State) > -1;
        }

        /// <summary>
        /// Each order-state checkbox below adds its state to the disabled-export list when checked
        /// and removes it when unchecked. Here Issued maps to AcceptedByDealer.
        /// </summary>
        private void chbOrderStateIssued_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateIssued.Checked)
                AddToOrderStateExportDisable(EnumOrderState.AcceptedByDealer);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.AcceptedByDealer);

            SaveEnable();
        }

        /// <summary>
        /// The Accepted checkbox maps to AcceptedByWarehouse.
        /// </summary>
        private void chbOrderStateAccepted_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateAccepted.Checked)
                AddToOrderStateExportDisable(EnumOrderState.AcceptedByWarehouse);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.AcceptedByWarehouse);

            SaveEnable();
        }

        /// <summary>
        /// The Unexecutable checkbox maps to Dropped.
        /// </summary>
        private void chbOrderStateUnexecutable_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateUnexecutable.Checked)
                AddToOrderStateExportDisable(EnumOrderState.Dropped);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.Dropped);

            SaveEnable();
        }

        private void chbOrderStateCancelled_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateCancelled.Checked)
                AddToOrderStateExportDisable(EnumOrderState.Canceled);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.Canceled);

            SaveEnable();
        }

        private void chbOrderStateProcessing_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateProcessing.Checked)
                AddToOrderStateExportDisable(EnumOrderState.Executing);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.Executing);

            SaveEnable();
        }

        /// <summary>
        /// The enum member is spelled PartialyExecuted, as referenced here.
        /// </summary>
        private void chbOrderStatePartiallyExecuted_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStatePartiallyExecuted.Checked)
                AddToOrderStateExportDisable(EnumOrderState.PartialyExecuted);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.PartialyExecuted);

            SaveEnable();
        }

        private void chbOrderStateShipped_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateShipped.Checked)
                AddToOrderStateExportDisable(EnumOrderState.Shipped);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.Shipped);

            SaveEnable();
        }

        private void chbOrderStateExecuted_CheckedChanged(object sender, EventArgs e)
        {
            if (chbOrderStateExecuted.Checked)
                AddToOrderStateExportDisable(EnumOrderState.CompletelyExecuted);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.CompletelyExecuted);

            SaveEnable();
        }


        /// <summary>
        /// Reads the state from the sender instead of the field, so this handler works only when a
        /// CheckBox raises it.
        /// </summary>
        private void chbWaitForCustReaction_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
                AddToOrderStateExportDisable(EnumOrderState.Reaction);
            else
                RemoveFromOrderStateExportDisable(EnumOrderState.Reaction);

            SaveEnable();
        }


        #endregion

        #region LoadProfileLanguages
        /// <summary>
        /// The language combo can be used only while its checkbox is checked; the sender is cast to
        /// CheckBox.
        /// </summary>
        private void chbImportWithSelectedLanguague_CheckedChanged(object sender, EventArgs e)
        {
            cmbImportWithSelectedLanguague.Enabled = ((CheckBox)sender).Checked;
            SaveEnable();
        }

        private void cmbImportWithSelectedLanguague_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Rebuilds the language list while keeping the current choice. The id to keep comes from
        /// the selected item if there is one, otherwise from the saved setting. Index 0 is always
        /// the -1 entry meaning the current language, followed by one entry per profile language
        /// labelled "Name (ExternalID)". For example, with saved id 3 and profile languages 1 and
        /// 3, the items are [-1, 1, 3] and 3 is selected. If no entry matches, index 0 is selected.
        /// </summary>
        private void cmbImportWithSelectedLanguague_CreateItems()
        {
            int ImportWithSelectedLanguagueID = this.connectorManager.Settings.ImportWithSelectedLanguagueID;
            if (cmbImportWithSelectedLanguague.SelectedItem != null)
            {
                // The stored Item is unboxed as int, so every entry must carry an int id,
                // including the -1 entry.
                ImportWithSelectedLanguagueID = (int)(((UIMappingHelper.ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item);
            }
            cmbImportWithSelectedLanguague.Items.Clear();
            cmbImportWithSelectedLanguague.Items.Add(new UIMappingHelper.ItemObject(-1, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ImportInActualLang")));

            BasicCollection ProfileLanguages = (BasicCollection)((BaseBusinessObject)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).GetValue("ProfileLanguages");
            bool SelectIndex = false;
            for (int i = 0; i <= ProfileLanguages.Count - 1; i++)
            {
                string name = String.Format("{0} ({1})", ((BaseBusinessObject)ProfileLanguages[i]).GetValue("Language.Name"), ((BaseBusinessObject)ProfileLanguages[i]).GetValue("Language.ISObject.ExternalID"));
                int id = ((ProfileLanguages[i] as BaseBusinessObject).GetValue("Language") as Language).IDLanguage;
                UIMappingHelper.ItemObject ImportLanguagueItem = new UIMappingHelper.ItemObject(id, name);
                cmbImportWithSelectedLanguague.Items.Add(ImportLanguagueItem);

                if (ImportWithSelectedLanguagueID == id)
                {
                    cmbImportWithSelectedLanguague.SelectedItem = ImportLanguagueItem;
                    SelectIndex = true;
                }
            }
            if (!SelectIndex)
            {
                cmbImportWithSelectedLanguague.SelectedIndex = 0;
            }

        }
        /// <summary>
        /// The list is rebuilt on every click, so it shows the active profile's current languages
        /// while keeping the chosen one.
        /// </summary>
        private void cmbImportWithSelectedLanguague_Click(object sender, EventArgs e)
        {
            cmbImportWithSelectedLanguague_CreateItems();
        }
        #endregion

        private void cbxExportVolumeDiscount_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        #region BackupRestore Settings
        private void tbsRestoreSetting_Click(object sender, EventArgs e)
        {
            RestoreSettings();
        }

        private void tbsBackUpSetting_Click(object sender, EventArgs e)
        {
            BackUpSettings();
        }

        /// <summary>
        /// Metoda vyvolá otevření dialogu pro načtení nastavení 
        /// </summary>
        private void RestoreSettings()
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Filter = "xml files (*.xml)|*.xml";
                dialog.DefaultExt = "xml";
                dialog.Title = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSetting"), this.moduleLabel);

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    List<string> warnings = new List<string>();
                    // The settings are restored into the connector's current settings object, and
                    // warnings are collected for the summary shown later.
                    DataConnectorSettings.BackUpSettingsState restoreResult = this.connectorManager.Settings.RestoreSettings(this.connectorManager.Settings, dialog.FileName, out warnings);

                    // A corrupted file stops the restore before the schema mappings or stylesheets
                    // are touched.
                    if (restoreResult == DataConnectorSettings.BackUpSettingsState.FileCorrupted)
                    {
                        MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSettingMessage1"), this.moduleLabel));
                        return;
                    }
                    else
                    {
                        List<string> schemaMappingWarnings = new List<string>();

                        // The mappings are loaded into the customer, catalogue and order trees,
                        // keyed by the first three schema names. The same keys are used when
                        // backing up.
                        Dictionary<string, DropDownTreeView> availableOptions = new Dictionary<string, DropDownTreeView>();
                        availableOptions.Add(schemaNames[0], this.stwCustomer);
                        availableOptions.Add(schemaNames[1], this.stwCatalogue);
                        availableOptions.Add(schemaNames[2], this.stwOrders);

                        DataConnectorModuleLibrary.BackUpRestoreSetting brs = new DataConnectorModuleLibrary.BackUpRestoreSetting(InstanceInfo.Infrastructure.LanguageManager);
                        // restoreResult is overwritten here, so the success or failure message
                        // below reports the schema-loading step.
                        restoreResult = brs.LoadSchemas(availableOptions, dialog.FileName, out schemaMappingWarnings);

                        // Chceme načtenú šablonu vložit do etalonové složky šablon?

                        string path = Path.ChangeExtension(dialog.FileName, null) + "_StyleSheets.zip";

                        // The template archive is found by name beside the backup, e.g.
                        // "Backup.xml" maps to "Backup_StyleSheets.zip". Only the extension of the
                        // file name is replaced, whatever its case.
                        if (File.Exists(path))
                        {
                            // Asks before replacing the stylesheets; the message warns that the
                            // target folder will be cleared.
                            DialogResult answer = System.Windows.Forms.MessageBox.Show("Byl nalezen soubor se zalohovanými šablonami pro přenos do ekonomického systému. Obsah cílové složky pro obnovu šablon bude smazán a nahrazen šablonami ze zálohy.", "Přejete si pokračovat v nahrazení šablon?", MessageBoxButtons.YesNo);
                            if (answer == DialogResult.Yes)
                            {
                                // An existing folder is deleted with its contents and recreated
                                // empty before extracting. A missing folder is created by
                                // ExtractToDirectory, which throws if a file it extracts already
                                // exists.
                                if (Directory.Exists(this.connectorManager.Settings.StylesheetLocation))
                                {
                                    Directory.Delete(this.connectorManager.Settings.StylesheetLocation, true);
                                    Directory.CreateDirectory(this.connectorManager.Settings.StylesheetLocation);
                                }
                            
                                ZipFile.ExtractToDirectory(path, this.connectorManager.Settings.StylesheetLocation);
                            }
                        }

                        // Schema warnings are appended after the settings warnings, so the
                        // numbered list shows settings warnings first.
                        warnings.AddRange(schemaMappingWarnings);

                        if (restoreResult == DataConnectorSettings.BackUpSettingsState.RestoreSuccess)
                        {
                            // reset
                            this.LoadSettings();

                            // vypis upozorneni
                            int i = 1;
                            string s = "";
                            foreach (string str in warnings)
                            {
                                s += i.ToString() + ") " + str + "\n";
                                i++;
                            }
                            // SaveEnable runs only if the message box returns OK.
                            if(MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSettingMessage2"), 
                                this.moduleLabel, s, this.moduleLabel)) == DialogResult.OK)
                            {
                                this.SaveEnable();
                            }

                           
                        }
                        else
                        {
                            // Even when the schema step fails, the controls are reloaded from the
                            // settings that were already restored.
                            this.LoadSettings();
                                                      
                            if (MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RestoreSettingMessage3"), this.moduleLabel)) == DialogResult.OK)
                            {
                                this.SaveEnable();
                            }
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
        /// Like the restore, any exception is caught and logged below.
        /// </summary>
        private void BackUpSettings()
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.Filter = "xml files (*.xml)|*.xml";
                dialog.DefaultExt = "xml";
                dialog.Title = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "BackUpSettingMessage2"), this.moduleLabel);
                // The default name is "BackUpSettings", then the module name, an underscore and a
                // yyyyMMddHHmm timestamp, so backups made in different minutes do not collide.
                dialog.FileName = "BackUpSettings" + moduleName + "_" + DateTime.Now.ToString("yyyyMMddHHmm");
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Uses the same schema-name keys as RestoreSettings so the restore can match
                    // each saved schema to its tree.
                    Dictionary<string, string> schemaPaths = new Dictionary<string, string>();
                    schemaPaths.Add(schemaNames[0], this.connectorManager.CustomerImportSchemaPath);
                    schemaPaths.Add(schemaNames[1], this.connectorManager.CatalogueImportSchemaPath);
                    schemaPaths.Add(schemaNames[2], this.connectorManager.OrdersImportSchemaPath);

                    DataConnectorModuleLibrary.BackUpRestoreSetting brs = new DataConnectorModuleLibrary.BackUpRestoreSetting(InstanceInfo.Infrastructure.LanguageManager);
                    // The schemas and then the settings are both written to the chosen file name.
                    brs.SaveSchemas(schemaPaths, dialog.FileName, this.connectorManager.SchemaSetuper);

                    this.connectorManager.Settings.BackupSettings(this.connectorManager.Settings, dialog.FileName);

                    // Chceme zalohovat ted Sablony
                    string path = Path.ChangeExtension(dialog.FileName, null) + "_StyleSheets.zip";

                    // Any old archive of that name is deleted first, because CreateFromDirectory
                    // throws when the target exists. This also keeps a declined archive step from
                    // leaving an older archive next to the new XML.
                    if (File.Exists(path))
                        File.Delete(path);

                    DialogResult answer = System.Windows.Forms.MessageBox.Show("Zálohování šablony pro přenos do ekonomického systému. V případě obnovy nastavení může dojít k nahrazení stavajících šablon!", "Chcete zálohovat šablony?", MessageBoxButtons.YesNo);
                    if (answer == DialogResult.Yes)
                    {
                        // Archives the whole stylesheet folder under the name that RestoreSettings
                        // looks for.
                        ZipFile.CreateFromDirectory(this.connectorManager.Settings.StylesheetLocation, path);
                    }
                    // The confirmation is shown whether or not the stylesheets were archived.
                    MessageBox.Show(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(5100), this.moduleLabel));
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }

        }
        #endregion

        #region obchodní složky
		/// <summary>
		/// Zobrazí nebo skryje záložku mapování skladů podle volby slučování skladů.
		/// </summary>
		private void cbxDifferentiateStorerooms_CheckedChanged(object sender, EventArgs e)
        {
            // Reads cbxJoinDifferentStore. When it is unchecked, importing products into unmapped
            // storerooms is both unchecked and disabled.
            if (cbxJoinDifferentStore.Checked)
            {
                cbxImportProductInNotMapStoreroom.Enabled = true;
            }
            else
            {
                cbxImportProductInNotMapStoreroom.Checked = false;
                cbxImportProductInNotMapStoreroom.Enabled = false;
            }

            // The mapping tab is inserted only when absent and removed only when present, so
            // repeated toggles never add it twice. Inserting at index 4 requires the tab control
            // to hold at least four pages at that moment.
            if (cbxJoinDifferentStore.Checked && !(this.tcMoneySettings.TabPages.Contains(tpMappingStorerooms)))
            {
                this.tcMoneySettings.TabPages.Insert(4, tpMappingStorerooms);
            }
            else if (!cbxJoinDifferentStore.Checked && this.tcMoneySettings.TabPages.Contains(tpMappingStorerooms))
            {
                this.tcMoneySettings.TabPages.Remove(tpMappingStorerooms);
            }

			// The mapping collections are reloaded after the tab change so their contents match
			// the new storeroom mode.
			LoadMappingCollections();

			SaveEnable();
        }

        private void cbxExportBonusCode_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
        #endregion

        #region cesta k datům, cesta k dll
        /// <summary>
        /// The browser opens at the current path. Setting the text fires
        /// tbxDllFilePath_TextChanged, which recolours the box, and the library check then warns in
        /// a separate message.
        /// </summary>
        private void btnDllFilePath_Click(object sender, EventArgs e)
        {
            fbdDllFileLocation.SelectedPath = this.tbxDllFilePath.Text;
            fbdDllFileLocation.RootFolder = Environment.SpecialFolder.Desktop;
            fbdDllFileLocation.ShowNewFolderButton = false;
            if (fbdDllFileLocation.ShowDialog(this) == DialogResult.OK)
            {
                tbxDllFilePath.Text = fbdDllFileLocation.SelectedPath;

                if (!CheckDllLocation(this.tbxDllFilePath.Text)) MessageBox.Show(string.Format("Knihovna MonS3Reader_xx.dll NEBYLA na zadané cestě {0} nalezena!", tbxDllFilePath.Text));
            }

        }
        /// <summary>
        /// Same flow for the data folder. There is no TextChanged handler for it here, so the only
        /// feedback is the message.
        /// </summary>
        private void btnDataPath_Click(object sender, EventArgs e)
        {
            fbdDataLoaction.SelectedPath = this.tbxDataPath.Text;
            fbdDataLoaction.RootFolder = Environment.SpecialFolder.Desktop;
            fbdDataLoaction.ShowNewFolderButton = false;
            if (fbdDataLoaction.ShowDialog(this) == DialogResult.OK)
            {
                tbxDataPath.Text = fbdDataLoaction.SelectedPath;

                if (!CheckDataLocation(this.tbxDataPath.Text)) MessageBox.Show(string.Format("Složka {0} neobsahuje data programu Money S3!", tbxDataPath.Text));
            }
        }

        /// <summary>
        /// The library path is marked valid only when it is non-empty, exists as a directory and
        /// passes CheckDllLocation.
        /// </summary>
        private void tbxDllFilePath_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(tbxDllFilePath.Text) && Directory.Exists(tbxDllFilePath.Text) && CheckDllLocation(this.tbxDllFilePath.Text))
                tbxDllFilePath.BackColor = Color.White;
            else
                tbxDllFilePath.BackColor = Color.LightSalmon;
            this.SaveEnable();
        }
        #endregion
    }
}
