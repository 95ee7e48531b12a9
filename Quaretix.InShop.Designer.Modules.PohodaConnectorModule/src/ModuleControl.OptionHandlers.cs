/*
 * Handles the events of the Pohoda connector settings control. Most handlers call SaveEnable after
 * an edit, and some also recolor a field, enable or disable dependent controls, or keep two
 * options from being checked together. Codebook data cached in files (accounting units, price
 * lists, storages) is deserialized to fill a combo box and the grids' context menus. The Refresh
 * menu items reload those codebooks through PohodaCodebooksHelper and rebuild the menu when
 * loading succeeds. The shared counter eventsLock is raised while the control loads and while the
 * parent level field is empty. Format-string fields get an insert menu built by reflection over a
 * formator's marked properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.Attributes;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Utils;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.DataExchange.Exchange;
using Quaretix.InShop.DataExchange.Exchange.Infrastructure.Logging;
using Quaretix.InShop.DataExchange.Exchange.PriceBindings;
using Quaretix.InShop.DataExchange.Networking;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Dialogs;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region Pomocne metody

        private void RefreshAccountingUnit()
        {
            // Clearing the data source first means a missing file or a failed deserialization
            // leaves the combo box empty rather than showing a stale list.
            cmbListAccountingUnit.DataSource = null;
            if (!System.IO.File.Exists(this.listAccountingUnitFile))
                return;
            // The result is a list, since FindIndex is called on it below; a null result leaves
            // the combo box cleared.
            var accountingUnit = PohodaAccountingUnitHelper.Deserialize(this.listAccountingUnitFile);
            if (accountingUnit != null)
            {
                cmbListAccountingUnit.DataSource = accountingUnit;
                // Selects the unit whose DataFile equals the saved settings' DataFile; if none
                // matches, FindIndex returns -1, which leaves the combo box with no selection.
                cmbListAccountingUnit.SelectedIndex = accountingUnit.FindIndex(pa => pa.DataFile == this.connectorManager.Settings.DataFile);
            }
        }

        /// <summary>
        /// Collects the Code of every currency known to the business core, in the order the
        /// collection yields them; the list is passed to the price list menu builders.
        /// </summary>
        private List<string> GetCurrencyCodes()
        {
            var e = new List<string>();
            Quaretix.InShop.BusinessLayer.CurrencyCollection cur = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
            foreach (Quaretix.InShop.BusinessLayer.Currency c in cur)
            {
                e.Add(c.Code);
            }
            return e;
        }

        /// <summary>
        /// Rebuilds the price list grid's context menu from the cached price list file. The Refresh
        /// item it appends reloads the codebooks and then calls this method again.
        /// </summary>
        private void RefreshPriceListMenu()
        {
            // Stays null when the cache file does not exist, and null is then passed on to the
            // menu helpers.
            List<DatabaseRow> dataRows = null;
            if (System.IO.File.Exists(this.priceListFile))
                dataRows = PohodaCodebooksHelper.Deserialize(this.priceListFile);

            List<string> e = GetCurrencyCodes();
            // The first call builds the localized "Add" entries and the second appends further
            // entries from the same rows; both get the currency codes.
            UIMappingHelper.CreateContextMenu(this.dgvPriceLists, dataRows, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Add"), true, e);
            UIMappingHelper.AddToContextMenu(this.dgvPriceLists, dataRows, null, false, e);
            // The grid may still have no strip here, so one is created before the Refresh item is
            // appended.
            if (this.dgvPriceLists.ContextMenuStrip == null)
                this.dgvPriceLists.ContextMenuStrip = new ContextMenuStrip();
            // A separator is added only when other items already exist, so the menu never starts
            // with a separator.
            if (this.dgvPriceLists.ContextMenuStrip.Items.Count > 0)
                this.dgvPriceLists.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem em = new ToolStripMenuItem();
            em.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Refresh");
            em.Click += new System.EventHandler(toolStripMenuItem_Click);
            this.dgvPriceLists.ContextMenuStrip.Items.Add(em);
        }

        /// <summary>
        /// Does the same for the storage mapping grid, but without currency codes or the second
        /// pass, and with a Refresh item bound to the storage reload handler.
        /// </summary>
        private void RefreshStoreListMenu()
        {
            List<DatabaseRow> dataRows = null;
            if (System.IO.File.Exists(this.storeListFile))
                dataRows = PohodaCodebooksHelper.Deserialize(this.storeListFile);
            UIMappingHelper.CreateContextMenu(this.dgvMappingStorages, dataRows);
            if (this.dgvMappingStorages.ContextMenuStrip == null)
                this.dgvMappingStorages.ContextMenuStrip = new ContextMenuStrip();
            if (this.dgvMappingStorages.ContextMenuStrip.Items.Count > 0)
                this.dgvMappingStorages.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem em = new ToolStripMenuItem();
            em.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Refresh");
            em.Click += new System.EventHandler(toolStripMenuStorageItem_Click);
            this.dgvMappingStorages.ContextMenuStrip.Items.Add(em);
        }
        #endregion

        #region Zpracovani udalosti

        /// <summary>
        /// Sets up the control on load. The Save button starts disabled, so nothing counts as
        /// changed until the user edits a field.
        /// </summary>
        private void ModuleControl_Load(object sender, System.EventArgs e)
        {
            btnSaveChanges.Enabled = false;

            // Raises the shared counter for the whole load; the finally block lowers it again even
            // if a step throws, and never below zero.
            eventsLock++;
            try
            {
                //Kontrola povoleni pro ES
                if (!ESRestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure, "Pohoda", false))
                {
                    // When the Pohoda connector is not permitted, a warning with an activation
                    // button is shown, and its click handler is attached only in that case.
                    string message = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.EsAccesNotAllowed"), "Pohoda");

                    wpWarning.AddError(message, InstanceInfo.Infrastructure.LanguageManager.GetString("ESTextTable", "Shared.btnActivate"), "btnActivatePohoda");
                    wpWarning.OnActionButtonClick += new System.EventHandler<WarningButtonEventArgs>(WpWarning_OnActionButtonClick);
                }
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
                // The toolbar images are loaded from resources after localization has run.
                tsbExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
                tsbImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));


                // Tags the price column with "WithVat".
                columnPriceWithVat.Tag = "WithVat";

                // The info form is modal, so the rest of the load waits until the user closes it.
                if (this.connectorManager.Settings.ShowInfoForm)
                    new InfoForm(this.connectorManager).ShowDialog();
                if (this.tcPohodaSettings.CanFocus)
                    this.tcPohodaSettings.Focus();
            }
            finally
            {
                if (this.eventsLock > 0)
                    this.eventsLock--;
            }
        }

        /// <summary>
        /// Fills the panel with the theme's form background gradient. The rectangle used is this
        /// control's client area, not the panel's, and the brush is disposed after the fill.
        /// </summary>
        private void pnlClientArea_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData ced = ThemeColorManager.GetColorElementData(ColorElement.FormBack);
            using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(this.ClientRectangle, ced.FirstColor, ced.SecondColor, ced.GradientAngle))
                e.Graphics.FillRectangle(b, this.ClientRectangle);
        }

        private void tsbImport_Click(object sender, System.EventArgs e)
        {
            ShowWizard(WizardMode.Import);
        }

        private void tsbExport_Click(object sender, System.EventArgs e)
        {
            ShowWizard(WizardMode.Export);
        }

        private void tsbConvert_Click(object sender, System.EventArgs e)
        {
            ShowWizard(WizardMode.Convert);
        }

        #region obecne manipulace s daty

        private void btnSaveChanges_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Each of these text handlers flags a possible save and then lets TextBoxValidDecorate
        /// mark the box; the password box below is only flagged, never decorated.
        /// </summary>
        private void txbIco_TextChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
            TextBoxValidDecorate((TextBox)sender);
        }

        private void txbYear_TextChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
            TextBoxValidDecorate((TextBox)sender);
        }

        private void txbUserName_TextChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
            TextBoxValidDecorate((TextBox)sender);
        }

        private void txbPassword_TextChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
        }

        private void txbExternalHomeCurrency_TextChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
            TextBoxValidDecorate((TextBox)sender);
        }

        private void btnChangeAppPath_Click(object sender, System.EventArgs e)
        {
            ShowFinderForm(false);
        }

        private void btnSelectLevel_Click(object sender, System.EventArgs e)
        {
            // The selector is limited to storage-type levels; a null result means the dialog was
            // cancelled, and the current level is then kept.
            var level = CategorySelectorHelper.ShowDialog(new List<EnumLevelType> { EnumLevelType.ELT_StorageType });

            if (level != null)
            {
                // The text is shown first and the selected level stored afterwards; changing the
                // text raises the edit's TextChanged event.
                avleNewLevelParentLevel.Text = level.Name;
                this.selectedLevel = level;
            }
        }

        /// <summary>
        /// An empty parent level is painted salmon and raises eventsLock by one; a non-empty text
        /// paints it white and lowers the counter by one, not below zero. For example, clearing the
        /// text moves the counter from 0 to 1, and choosing a level moves it back to 0.
        /// </summary>
        private void avleNewLevelParentLevel_TextChanged(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(avleNewLevelParentLevel.Text))
            {
                avleNewLevelParentLevel.BackColor = Color.LightSalmon;
                eventsLock++;
            }
            else
            {
                avleNewLevelParentLevel.BackColor = Color.White;
                if (eventsLock > 0)
                    eventsLock--;
            }
            SaveEnable();
            // The unselect button is only useful when a level name is shown.
            btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
        }

        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            SaveEnable();
        }

        private void btnStylesheetBrowse_Click(object sender, System.EventArgs e)
        {
            // Opens at the current text, so the dialog starts in the folder already entered; only
            // OK copies the choice back.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = this.txtStylesheetTemplatesLocation.Text;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;

            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                this.txtStylesheetTemplatesLocation.Text = folderBrowserDialog.SelectedPath;
        }

        private void btnImportSourceFileLocation_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = this.txbImportSourceFileLocation.Text;

            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                this.txbImportSourceFileLocation.Text = folderBrowserDialog.SelectedPath;
        }

        private void txtStylesheetTemplatesLocation_TextChanged(object sender, System.EventArgs e)
        {
            // The field turns salmon when it is empty or the folder does not exist, and white
            // otherwise; the value is still offered for saving either way.
            if (!string.IsNullOrEmpty(this.txtStylesheetTemplatesLocation.Text) &&
                System.IO.Directory.Exists(this.txtStylesheetTemplatesLocation.Text))
                this.txtStylesheetTemplatesLocation.BackColor = Color.White;
            else
                this.txtStylesheetTemplatesLocation.BackColor = Color.LightSalmon;

            SaveEnable();
        }

        private void cbLogService_CheckedChanged(object sender, EventArgs e)
        {
            // Asks for confirmation only when SaveEnable returns true and the box was just
            // unchecked. Answering No checks it again, which raises this event once more with
            // Checked true, so the prompt does not repeat.
            if (SaveEnable())
            {
                CheckBox senderCb = (CheckBox)sender;
                if (!senderCb.Checked)
                {
                    if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "DisableLogWarning"), "Log service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        senderCb.Checked = true;
                }
            }
        }

        private void stw_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            SaveEnable();
        }

        private void chbProductParameterAsSelectable_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbImportSourceFileLocation_TextChanged(object sender, EventArgs e)
        {
            // Uses the same colouring rule as the stylesheet folder: white only for an existing
            // directory.
            if (!string.IsNullOrEmpty(this.txbImportSourceFileLocation.Text) &&
                System.IO.Directory.Exists(this.txbImportSourceFileLocation.Text))
                this.txbImportSourceFileLocation.BackColor = Color.White;
            else
                this.txbImportSourceFileLocation.BackColor = Color.LightSalmon;

            SaveEnable();
        }

        /// <summary>
        /// Saves before opening the load form, which receives the connector manager and the cache
        /// file path. After the modal form closes, the combo box is reloaded from that file.
        /// </summary>
        private void btnLoadListAccountingUnit_Click(object sender, System.EventArgs e)
        {
            Save();
            var form = new ListAccountingUnitLoadForm(this.connectorManager, listAccountingUnitFile);
            form.ShowDialog();
            RefreshAccountingUnit();
        }

        /// <summary>
        /// Saves and reloads the mapping collections only when SaveEnable returns true; the form
        /// menu is rebuilt on every selection change. RefreshAccountingUnit also changes the
        /// selection, so reloading the list can reach this handler.
        /// </summary>
        private void cmbListAccountingUnit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (SaveEnable())
            {
                Save();
                LoadMappingCollections();
            }
            RefreshFormMenu();
        }

        #endregion

        #region order settings

        private void cmbPostageAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbPackingAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbPaymentAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbPostageAsOrderItemText_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbPackingAsOrderItemText_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbPaymentAsOrderItemText_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Storage tree as levels and tree as department exclude each other: checking this box
        /// unchecks the other one and disables it, together with the parent level picker and its
        /// buttons.
        /// </summary>
        private void chbUseStorageTreeAsLevels_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveEnable();
            if (chbUseStorageTreeAsLevels.Checked)
                chbUseTreeAsDepartment.Checked = false;
            this.btnSelectLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
            this.avleNewLevelParentLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
            this.btnUnselectLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
            this.chbUseTreeAsDepartment.Enabled = !chbUseStorageTreeAsLevels.Checked;
        }

        #endregion

        private void btnCatalogueSchemaReset_Click(object sender, EventArgs e)
        {
            // Sets every entry of the catalogue schema to "Always"; the customer and order reset
            // buttons below do the same for their own schemas.
            this.stwCatalogue.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnCustomerSchemaReset_Click(object sender, EventArgs e)
        {
            this.stwCustomer.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnOrderSchemaReset_Click(object sender, EventArgs e)
        {
            this.stwOrders.SetToAll(new UIMappingHelper.ItemObject("Always"));
        }

        private void btnConnectorAppFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = this.txtConnectorAppFolder.Text;

            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                this.txtConnectorAppFolder.Text = folderBrowserDialog.SelectedPath;
        }

        private void txtConnectorAppFolder_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Reloads the codebooks into the Pohoda connector's document root folder. When the helper
        /// reports completion, a failure shows the exception text and a success rebuilds the price
        /// list menu from the refreshed cache file.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            var helper = new PohodaCodebooksHelper();
            helper.LoadCompleted += (s, args) =>
            {
                if (!args.IsSuccess)
                    MessageBox.Show(args.Exception.ToString());
                else
                {
                    this.RefreshPriceListMenu();
                }
            };
            helper.Load(this.connectorManager, DataConnectorDeployer.GetDocumentRootFolder(typeof(PohodaConnector),null));
        }

        /// <summary>
        /// Works like the price list Refresh item, but on success it rebuilds the storage grid's
        /// menu.
        /// </summary>
        private void toolStripMenuStorageItem_Click(object sender, EventArgs e)
        {
            var helper = new PohodaCodebooksHelper();
            helper.LoadCompleted += (s, args) =>
            {
                if (!args.IsSuccess)
                    MessageBox.Show(args.Exception.ToString());
                else
                {
                    this.RefreshStoreListMenu();
                }
            };
            helper.Load(this.connectorManager, DataConnectorDeployer.GetDocumentRootFolder(typeof(PohodaConnector), null));
        }

        /// <summary>
        /// Leaving the folder box empty puts the connector's default application folder back, so
        /// the field is never left blank after focus moves on.
        /// </summary>
        private void txtConnectorAppFolder_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtConnectorAppFolder.Text))
                txtConnectorAppFolder.Text = DataConnectorDeployer.GetDefaultAppFolder(typeof(PohodaConnector), null);
        }

        private void avleMeasureUnitNameForSale_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbProductImportRequestType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
            // The value box is hidden only for the OnlyNotExistsSource request type, which needs
            // no value; every other type shows it.
            txbProductImportRequestValue.Visible = (ProductImportRequestTypes)((UIMappingHelper.ItemObject)cmbProductImportRequestType.SelectedItem).Item != ProductImportRequestTypes.OnlyNotExistsSource;
        }

        private void txbProductImportRequestValue_TextChanged(object sender, EventArgs e)
        {
            this.TextBoxValidDecorate(this.txbProductImportRequestValue);
            SaveEnable();
        }

        private void chbSurnameToCompaneyName_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Clears both the shown name and the stored level; clearing the text also raises the
        /// edit's TextChanged event.
        /// </summary>
        private void btnUnselectLevel_Click(object sender, EventArgs e)
        {
            avleNewLevelParentLevel.Text = null;
            this.selectedLevel = null;
            SaveEnable();
        }

        private void chbIsExtraPayWithVat_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void avleSettlingExtraPayCodes_TextChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void avleAuthorExtraPayCodes_TextChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void cbPriceWithVat_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }

        private void cbChargesWithVat_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
            // The three VAT rate boxes for postage, packing and payment items are editable only
            // while charges are entered with VAT.
            if (cbChargesWithVat.Checked)
            {
                txbPostageAsOrderItemVatRate.Enabled = true;
                txbPackingAsOrderItemVatRate.Enabled = true;
                txbPaymentAsOrderItemVatRate.Enabled = true;
            }
            else
            {
                txbPostageAsOrderItemVatRate.Enabled = false;
                txbPackingAsOrderItemVatRate.Enabled = false;
                txbPaymentAsOrderItemVatRate.Enabled = false;
            }
        }

        private void txbPostageAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbPackingAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void txbPaymentAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void avOrderCommentFormator_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void avOrderTextFormator_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void avOrderEetFormatString_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void dtpOrderDateTimeIgnoreTo_ValueChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void checkOmitOrdersWithoutAddress_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        #region Create contex menu

        /// <summary>
        /// Inserts the placeholder of the clicked menu item into the edit stored in the item's Tag,
        /// replacing any selected text.
        /// </summary>
        private void MenuPropertyItem_Click(object sender, EventArgs e)
        {
            MenuItem mnSender = (MenuItem)sender;
            AVLabeledEdit avEditSource = (AVLabeledEdit)mnSender.Tag;

            // The caret position is read before the text is changed, because assigning Text can
            // move the selection.
            int cursorIndex = avEditSource.SelectionStart;


            //if user select more then one charakter, then delete all selected charakters
            if (avEditSource.SelectionLength > 0)
            {
                // For example, with text "abcdef", the caret at 2 and 2 characters selected, "cd"
                // is removed and "abef" remains.
                avEditSource.Text = avEditSource.Text.Remove(cursorIndex, avEditSource.SelectionLength);
            }


            string text = "";
            // Menu texts have the form "{:Name:} - description", so the part before " - " is the
            // placeholder. For the item "{:Name:} - Customer name", text becomes "{:Name:}".
            string[] splitedText = mnSender.Text.Split(new string[] { " - " }, StringSplitOptions.None);
            if (splitedText.Count() > 0)
                text = splitedText[0];
            else
                text = mnSender.Text;

            // Continuing the example, "abef" becomes "ab{:Name:}ef" and the caret moves to 2 + 8 =
            // 10, just after the inserted placeholder.
            avEditSource.Text = avEditSource.Text.Insert(cursorIndex, text);
            avEditSource.SelectionStart = cursorIndex + text.Length;
            avEditSource.Focus();
        }



        /// <summary>
        /// Builds and shows a menu of placeholders for a format string edit. Each public property
        /// of the formator's runtime type that carries StringFormatorMarkerAttribute becomes one
        /// item.
        /// </summary>
        private void CreateMenuProperty(Button buttSender, AVLabeledEdit editFormator, StringFormator formator)
        {
            ContextMenu cm = new ContextMenu();
            MenuItem mi = null;

            // Focusing the edit first keeps its caret and selection available to the item click
            // handler.
            editFormator.Focus();

            foreach (System.Reflection.PropertyInfo fi in ((object)formator).GetType().GetProperties())
            {
                foreach (object objectAttribute in fi.GetCustomAttributes(typeof(StringFormator.StringFormatorMarkerAttribute), true))
                {
                    if (!string.IsNullOrEmpty(fi.Name))
                    {
                        mi = new MenuItem();
                        // The placeholder syntax is the property name wrapped in "{:" and ":}".
                        mi.Text = "{:" + fi.Name + ":}";

                        if (((StringFormator.StringFormatorMarkerAttribute)objectAttribute).DescriptionId != null)
                        {
                            string desc = InstanceInfo.Infrastructure.LanguageManager.GetString(((StringFormator.StringFormatorMarkerAttribute)objectAttribute).DescriptionId.Value);
                            // A description is appended only when the attribute names a
                            // description ID and the localized text for it is not empty.
                            if (desc != "")
                                mi.Text += " - " + desc;
                        }

                        // The target edit travels in the Tag, so one click handler serves all
                        // three format fields.
                        mi.Tag = editFormator;
                        mi.Click += new EventHandler(MenuPropertyItem_Click);

                        cm.MenuItems.Add(mi);
                    }
                }
            }

            // mi is set only when at least one marked property was found, so an empty menu is
            // never shown; the menu opens just below the button.
            if (mi != null)
            {
                cm.Show(buttSender, new Point(0, buttSender.Height));
            }
        }

        #endregion

        private void bInsertComment_Click(object sender, EventArgs e)
        {
            // The comment and text fields both use the order describe formator, while the EET
            // field below uses the EET formator, so each gets its own placeholder set.
            CreateMenuProperty((Button)sender, avOrderCommentFormator, new PohodaConnectors.Utils.OrderDescribeFormator());
        }

        private void bInsertText_Click(object sender, EventArgs e)
        {
            CreateMenuProperty((Button)sender, avOrderTextFormator, new PohodaConnectors.Utils.OrderDescribeFormator());
        }

        private void bInsertEET_Click(object sender, EventArgs e)
        {
            CreateMenuProperty((Button)sender, avOrderEetFormatString, new Quaretix.InShop.DataConnectors.Utils.EetStringFormator());
        }

        private void cmbBatchProductType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseBatchAsProduct_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUnregisteredToAddressbook_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void tcPohodaSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected tab's help keyword and navigator onto the tab control itself, so
            // F1 help follows whichever tab is active; the help file comes from the
            // infrastructure's help provider.
            TabPage tp = this.tcPohodaSettings.SelectedTab;
            string helpString = this.helpProvider1.GetHelpKeyword(tp);
            HelpNavigator navigator = this.helpProvider1.GetHelpNavigator(tp);
            this.helpProvider1.SetHelpNavigator(sender as Control, navigator);
            this.helpProvider1.SetHelpKeyword(sender as Control, helpString);
            this.helpProvider1.HelpNamespace = InstanceInfo.Infrastructure.HelpProvider.HelpNamespace;
        }

        private void cmbCatalogueNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        private void checkOmitOrdersWithoutItems_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
        }

        #region vyber uctu z pohody
        private void chbImportWithSelectedLanguague_CheckedChanged(object sender, EventArgs e)
        {
            // The language combo box is usable only while importing with a selected language is
            // turned on.
            cmbImportWithSelectedLanguague.Enabled = ((CheckBox)sender).Checked;
            SaveEnable();
        }

        private void cmbImportWithSelectedLanguague_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Rebuilds the language list from the active profile's languages and keeps the current
        /// choice. If nothing is selected yet, the language ID stored in the settings is used
        /// instead.
        /// </summary>
        private void cmbImportWithSelectedLanguague_CreateItems()
        {
            int savedlanguage = connectorManager.Settings.ImportWithSelectedLanguagueID;
            if (cmbImportWithSelectedLanguague.SelectedItem != null)
            {
                savedlanguage = (int)((UIMappingHelper.ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item;
            }

            cmbImportWithSelectedLanguague.Items.Clear();
            // The first item has the value -1 and stands for the currently selected language.
            cmbImportWithSelectedLanguague.Items.Add(new UIMappingHelper.ItemObject(-1, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ActSelectedLan")));

            BasicCollection langCollection = (BasicCollection)((BaseBusinessObject)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).GetValue("ProfileLanguages");
            bool selected = false;

            for (int i = 0; i <= langCollection.Count - 1; i++)
            {
                // Each profile language is listed as "Name (ExternalID)" and carries its
                // IDLanguage as the item value.
                string itemText = string.Format("{0} ({1})", (langCollection[i] as BaseBusinessObject).GetValue("Language.Name"),
                                                                            (langCollection[i] as BaseBusinessObject).GetValue("Language.ISObject.ExternalID"));

                int languageid = ((langCollection[i] as BaseBusinessObject).GetValue("Language") as Language).IDLanguage;

                var settings = new UIMappingHelper.ItemObject(languageid, itemText);

                cmbImportWithSelectedLanguague.Items.Add(settings);

                // For example, with a saved ID of 3 and profile languages with IDs 1 and 3, the
                // item at index 2 is selected.
                if (savedlanguage == languageid)
                {
                    cmbImportWithSelectedLanguague.SelectedItem = settings;
                    selected = true;
                }

            }
            // When no profile language matches, the list falls back to the first item, value -1.
            if (!selected)
            {
                cmbImportWithSelectedLanguague.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The list is rebuilt on each click, so languages added to the profile meanwhile appear,
        /// and the prior choice is restored by CreateItems.
        /// </summary>
        private void cmbImportWithSelectedLanguague_Click(object sender, EventArgs e)
        {
            cmbImportWithSelectedLanguague_CreateItems();
        }
        #endregion

        #region Defualt values
        private void cmbNameFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
        private void cmbDescriptionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
        private void cmbEnhancedDescriptionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
        #endregion

        #region Items count
        private void chbUseCountMinusReceivedOrders_CheckedChanged(object sender, EventArgs e)
        {
            // The non-negative count option matters only when at least one subtraction is on; both
            // handlers compute the same expression, so the order in which the boxes change does
            // not matter.
            chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
            SaveEnable();
        }

        private void chbUseCountMinusReservation_CheckedChanged(object sender, EventArgs e)
        {
            chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
            SaveEnable();
        }
        #endregion

        private void avleMeasureUnitNameForSalePrice_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void rbPreferSale_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void rbPreferSalePrice_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseNotNegativeCount_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbAddressUnregist_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Checking tree as department unchecks storage tree as levels. Unchecking it restores the
        /// level whose external ID is "MAINCATEGORIZATION_LEVEL", or clears the level through the
        /// unselect handler when no such level exists.
        /// </summary>
        private void chbUseTreeAsDepartment_CheckedChanged(object sender, EventArgs e)
        {
            this.SaveEnable();
            if (chbUseTreeAsDepartment.Checked)
            {

                this.chbUseStorageTreeAsLevels.Checked = false;
            }
            else
            {
                Quaretix.InShop.BusinessLayer.Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");

                if (level != null)
                {
                    this.selectedLevel = level;
                    this.avleNewLevelParentLevel.Text = selectedLevel.Name;
                }
                else
                {
                    this.btnUnselectLevel_Click(sender, e);
                }

            }

            // While tree as department is checked, the level picker, its buttons and the storage
            // tree option are disabled.
            this.btnSelectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            this.avleNewLevelParentLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            this.btnUnselectLevel.Enabled = !chbUseTreeAsDepartment.Checked;
            this.chbUseStorageTreeAsLevels.Enabled = !chbUseTreeAsDepartment.Checked;
        }
        #endregion
    }
}
