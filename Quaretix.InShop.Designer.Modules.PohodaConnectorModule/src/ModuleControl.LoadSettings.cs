/*
 * Copies the connector's stored settings from connectorManager.Settings into this control's
 * inputs, and provides small helpers for the save button, the application path and validation
 * colouring. LoadSettings raises eventsLock for its whole run, so SaveEnable keeps the save button
 * disabled while controls are being assigned. Each choice combo is filled once with ItemObject
 * entries, which hold a value in "Item" and a localized label in "Text". After that, the combo is
 * selected by mapping the stored setting to the position it was added at. Mapping tab pages are
 * inserted or removed to follow two settings. The application path is checked on disk, and a
 * finder dialog is offered when the file is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using GUIComponents = Quaretix.InShop.Designer.GUI.Components;
using BCSearch = Quaretix.InShop.Designer.DataConnectors.BusinessConfig.Search;
using Category = Quaretix.InShop.Designer.BusinessObjects.Category;
using Quaretix.InShop.Designer.DataConnectors.BusinessConfig;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Customers;
using Quaretix.InShop.DataExchange.DataConnectors.Orders;
using Quaretix.InShop.DataExchange.DataConnectors.Products;
using static Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
using Quaretix.InShop.DataExchange.Search;
using Quaretix.InShop.DataExchange.Search.FilterOptions;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.Designer.DataConnectors;
using Quaretix.InShop.Designer.Dialogs;
using Quaretix.InShop.Designer.Engines.DataTransfer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using PohodaConnectorModule.Properties;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        #region LoadSettings

        public void LoadSettings()
        {
            // The controls are about to show exactly what is stored, so there is nothing to save
            // until a later change re-enables the button through SaveEnable.
            this.btnSaveChanges.Enabled = false;

            // While eventsLock is above zero, SaveEnable returns false and disables the save
            // button, so the assignments below do not count as user edits. The finally block
            // releases the counter even if a step throws.
            eventsLock++;
            try
            {
                // An empty or null stored user name falls back to "Admin". Any other value is
                // shown unchanged.
                txbUserName.Text = string.IsNullOrEmpty(this.connectorManager.Settings.User) ? "Admin" : this.connectorManager.Settings.User;
                txbPassword.Text = this.connectorManager.Settings.Password;
                txbImportSourceFileLocation.Text = connectorManager.Settings.ImportSourceFileLocation;
                txtConnectorAppFolder.Text = this.connectorManager.Settings.ConnectorAppFolder;
                // An empty folder is replaced by the default deployment folder for the connector
                // type, so the box never stays blank after loading.
                if (string.IsNullOrEmpty(txtConnectorAppFolder.Text)) txtConnectorAppFolder.Text = DataConnectorDeployer.GetDefaultAppFolder(typeof(PohodaConnector));

                // These refreshes run inside the lock, so any control changes they cause leave the
                // save button disabled.
                RefreshAccountingUnit();
                RefreshPriceListMenu();
                RefreshStoreListMenu();

                // The import schema trees are filled only on the first load. isSettingsLoaded is
                // set only at the end of a successful load, so later reloads keep the trees
                // already built.
                if (!isSettingsLoaded)
                {
                    importSchemaSetuperUIHelper.FillDropDownTreeView(this.stwCatalogue, this.connectorManager.CatalogueImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(this.stwCustomer, this.connectorManager.CustomerImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(this.stwOrders, this.connectorManager.OrdersImportSchemaPath);
                }

                // The stored order-item choice is passed only when the list is empty. On later
                // reloads this combo is neither refilled nor reselected here.
                if (cmbPackingAsOrderItem.Items.Count == 0)
                {
                    LoadSettingsAllAsOrderItems(cmbPackingAsOrderItem, connectorManager.Settings.PackingAsOrderItem);
                }

                if (cmbPostageAsOrderItem.Items.Count == 0)
                {
                    LoadSettingsAllAsOrderItems(cmbPostageAsOrderItem, connectorManager.Settings.PostageAsOrderItem);
                }

                if (cmbPaymentAsOrderItem.Items.Count == 0)
                {
                    LoadSettingsAllAsOrderItems(cmbPaymentAsOrderItem, connectorManager.Settings.PaymentAsOrderItem);
                }

                #region SourceType

                // Items are added only once. Their add order fixes the indices that the selection
                // code below relies on: ByInternetFlag is 0, ByStockName is 1 and ByUserFilter is
                // 2.
                if (cmbProductImportRequestType.Items.Count == 0)
                {
                    cmbProductImportRequestType.Items.Add(new ItemObject(ProductImportRequestTypes.ByInternetFlag, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportRequestTypesByInternetFlag")));
                    cmbProductImportRequestType.Items.Add(new ItemObject(ProductImportRequestTypes.ByStockName, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportRequestTypesByStockName")));
                    cmbProductImportRequestType.Items.Add(new ItemObject(ProductImportRequestTypes.ByUserFilter, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportRequestTypesByUserFilter")));
                    cmbProductImportRequestType.DisplayMember = "Text";
                    cmbProductImportRequestType.ValueMember = "Item";
                }
                // Any stored value other than the first two types selects index 2. This covers
                // ByUserFilter and any unexpected value.
                if (connectorManager.Settings.ProductImportRequestType == ProductImportRequestTypes.ByInternetFlag)
                    cmbProductImportRequestType.SelectedIndex = 0;
                else if (connectorManager.Settings.ProductImportRequestType == ProductImportRequestTypes.ByStockName)
                    cmbProductImportRequestType.SelectedIndex = 1;
                else cmbProductImportRequestType.SelectedIndex = 2;
                txbProductImportRequestValue.Text = connectorManager.Settings.ProductImportRequestValue;
                // Tints the request value box LightSalmon when it is empty and White otherwise,
                // right after the stored text is placed.
                TextBoxValidDecorate(txbProductImportRequestValue);

                #endregion
                this.txbPostageAsOrderItemText.Text = connectorManager.Settings.PostageAsOrderItemText;
                this.txbPackingAsOrderItemText.Text = connectorManager.Settings.PackingAsOrderItemText;
                this.txbPaymentAsOrderItemText.Text = connectorManager.Settings.PaymentAsOrderItemText;
                cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;
                chbCurrencyToDefaultCurrency.Checked = connectorManager.Settings.OrderCurrencyToDefaultCurrency;
                cbChargesWithVat.Checked = connectorManager.Settings.UseChargesWithVat;
                // DateTimePicker.Value throws when the stored date lies outside the picker's
                // MinDate to MaxDate range. That would stop the rest of the load, though the
                // finally block still releases the lock.
                dtpOrderDateTimeIgnoreTo.Value = connectorManager.Settings.OrderDateTimeIgnoreTo;

                // The checkboxes show the "omit" sense, so they hold the negation of the stored
                // With... flags. For example, WithOrdersWithoutAddress = true leaves the box
                // unchecked.
                checkOmitOrdersWithoutAddress.Checked = !connectorManager.Settings.WithOrdersWithoutAddress;
                checkOmitOrdersWithoutItems.Checked = !connectorManager.Settings.WithOrdersWithoutItems;

                #region Locals
                // Order of precedence is the stored code, then the infrastructure default currency
                // code. When neither exists, the text box keeps whatever it already showed.
                if (!string.IsNullOrEmpty(connectorManager.Settings.HomeCurrency)) txbExternalHomeCurrency.Text = connectorManager.Settings.HomeCurrency;
                else if (InstanceInfo.Infrastructure.DefaultCurrency != null) txbExternalHomeCurrency.Text = InstanceInfo.Infrastructure.DefaultCurrency.Code;
                chbImportWithSelectedLanguague.Checked = connectorManager.Settings.ImportWithSelectedLanguague;
                // The language combo can be used only when importing with a selected language is
                // switched on.
                cmbImportWithSelectedLanguague.Enabled = connectorManager.Settings.ImportWithSelectedLanguague;
                cmbImportWithSelectedLanguague.DisplayMember = "Text";
                cmbImportWithSelectedLanguague.ValueMember = "Item";
                // Runs on every load, after the display and value members are set, unlike the
                // count-guarded fills around it.
                cmbImportWithSelectedLanguague_CreateItems();
                if (cmbListIstalledLanguageVersion.Items.Count == 0)
                {
                    LoadSettingsESInstalledLanguageVersion(cmbListIstalledLanguageVersion, connectorManager.Settings.ESInstalledLanguageVersion);
                }
                #endregion

                #region ParentLevels
                // The level is looked up only when an external ID is stored. Otherwise
                // selectedLevel keeps its current value, and the box shows its name or stays
                // empty.
                if (!string.IsNullOrEmpty(connectorManager.Settings.Level))
                    selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);
                avleNewLevelParentLevel.Text = selectedLevel != null ? selectedLevel.Name : string.Empty;
                #endregion

                #region AppPath
                // With no stored path, the default location under Program Files is tried. In both
                // branches, a missing file opens the finder dialog.
                if (string.IsNullOrEmpty(connectorManager.Settings.AppPath)) SetAppPath(true);
                else SetAppPath(connectorManager.Settings.AppPath, true);
                #endregion
                cbLogService.Checked = connectorManager.Settings.LogServiceEnable;


                #region ProductExportFeatures
                chbProductParameterAsSelectable.Checked = connectorManager.Settings.ProductParameterAsSelectable;
                chbImportIndividualPrice.Checked = connectorManager.Settings.ImportIndividualPrice;
                // Same fill-once pattern as the request type combo: Name is 0, ShortName is 1 and
                // Text is 2.
                if (cmbNameFrom.Items.Count == 0)
                {
                    cmbNameFrom.Items.Add(new ItemObject(ProductImportNameFrom.Name, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportNameFromName")));
                    cmbNameFrom.Items.Add(new ItemObject(ProductImportNameFrom.ShortName, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportNameFromShortName")));
                    cmbNameFrom.Items.Add(new ItemObject(ProductImportNameFrom.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportNameFromText")));
                    cmbNameFrom.DisplayMember = "Text";
                    cmbNameFrom.ValueMember = "Item";
                }
                // An unrecognised stored value selects index 0, which is Name.
                switch (connectorManager.Settings.NameFrom)
                {
                    case ProductImportNameFrom.Name:
                        cmbNameFrom.SelectedIndex = 0;
                        break;
                    case ProductImportNameFrom.ShortName:
                        cmbNameFrom.SelectedIndex = 1;
                        break;
                    case ProductImportNameFrom.Text:
                        cmbNameFrom.SelectedIndex = 2;
                        break;
                    default:
                        cmbNameFrom.SelectedIndex = 0;
                        break;
                }


                // Items are added as Description, EnhancedDescription and Note, so the switch
                // below maps them to 0, 1 and 2.
                if (cmbDescriptionFrom.Items.Count == 0)
                {
                    cmbDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.Description, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFrom.Description")));
                    cmbDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.EnhancedDescription, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFrom.EnhancedDescription")));
                    cmbDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.Note, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFrom.Note")));
                    cmbDescriptionFrom.DisplayMember = "Text";
                    cmbDescriptionFrom.ValueMember = "Item";
                }
                // An unrecognised DescriptionFrom falls back to index 0, which is Description.
                switch (connectorManager.Settings.DescriptionFrom)
                {
                    case ProductImportDescriptionFrom.Description:
                        cmbDescriptionFrom.SelectedIndex = 0;
                        break;
                    case ProductImportDescriptionFrom.EnhancedDescription:
                        cmbDescriptionFrom.SelectedIndex = 1;
                        break;
                    case ProductImportDescriptionFrom.Note:
                        cmbDescriptionFrom.SelectedIndex = 2;
                        break;
                    default:
                        cmbDescriptionFrom.SelectedIndex = 0;
                        break;
                }

                // Offers the same three sources as the description combo, in the same order, so
                // the index mapping below matches the one above.
                if (cmbEnhancedDescriptionFrom.Items.Count == 0)
                {
                    cmbEnhancedDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.Description, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFrom.Description")));
                    cmbEnhancedDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.EnhancedDescription, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFrom.EnhancedDescription")));
                    cmbEnhancedDescriptionFrom.Items.Add(new ItemObject(ProductImportDescriptionFrom.Note, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ProductImportDescriptionFromNote")));
                    cmbEnhancedDescriptionFrom.DisplayMember = "Text";
                    cmbEnhancedDescriptionFrom.ValueMember = "Item";
                }
                // An unrecognised EnhancedDescriptionFrom also falls back to index 0.
                switch (connectorManager.Settings.EnhancedDescriptionFrom)
                {
                    case ProductImportDescriptionFrom.Description:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 0;
                        break;
                    case ProductImportDescriptionFrom.EnhancedDescription:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 1;
                        break;
                    case ProductImportDescriptionFrom.Note:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 2;
                        break;
                    default:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 0;
                        break;
                }

                chbUseBatchAsProduct.Checked = connectorManager.Settings.UseBatchAsProduct;
                // The item values are the numeric codes 1, 3, 4, 5 and 6, so a code and its combo
                // position differ. For example, code 5 sits at index 3.
                if (cmbBatchProductType.Items.Count == 0)
                {
                    cmbBatchProductType.Items.Add(new ItemObject(1, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "BANDED")));
                    cmbBatchProductType.Items.Add(new ItemObject(3, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "RECOMMENDED")));
                    cmbBatchProductType.Items.Add(new ItemObject(4, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "SPECIALLYRECOMMENDED")));
                    cmbBatchProductType.Items.Add(new ItemObject(5, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ALTERNATIVE")));
                    cmbBatchProductType.Items.Add(new ItemObject(6, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "GROUPED")));
                    cmbBatchProductType.DisplayMember = "Text";
                    cmbBatchProductType.ValueMember = "Item";
                }

                // Translates the stored code into its list position. Any other code, such as 0 or
                // 2, selects index 1, which holds code 3.
                switch (connectorManager.Settings.BatchProductType)
                {
                    case 1:
                        cmbBatchProductType.SelectedIndex = 0;
                        break;
                    case 3:
                        cmbBatchProductType.SelectedIndex = 1;
                        break;
                    case 4:
                        cmbBatchProductType.SelectedIndex = 2;
                        break;
                    case 5:
                        cmbBatchProductType.SelectedIndex = 3;
                        break;
                    case 6:
                        cmbBatchProductType.SelectedIndex = 4;
                        break;
                    default:
                        cmbBatchProductType.SelectedIndex = 1;
                        break;
                }

                chbUseCountMinusReceivedOrders.Checked = connectorManager.Settings.UseCountMinusReceivedOrders;
                chbUseCountMinusReservation.Checked = connectorManager.Settings.UseCountMinusReservation;
                // The non-negative option is enabled only when at least one subtraction option is
                // checked. Its checked state is still loaded from settings either way.
                chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
                chbUseNotNegativeCount.Checked = connectorManager.Settings.UseNotNegativeCount;

                #region CatalogueNumberFrom

                if (cmbCatalogueNumber.Items.Count == 0)
                {
                    cmbCatalogueNumber.Items.Add(new ItemObject(0, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "Code")));
                    cmbCatalogueNumber.Items.Add(new ItemObject(1, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "BarCode")));
                    cmbCatalogueNumber.Items.Add(new ItemObject(2, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "PLU")));
                    cmbCatalogueNumber.DisplayMember = "Text";
                    cmbCatalogueNumber.ValueMember = "Item";
                }

                // The stored number is used directly as the index: 0 is Code, 1 is BarCode and 2
                // is PLU. ComboBox throws ArgumentOutOfRangeException for a value below -1 or
                // above 2.
                cmbCatalogueNumber.SelectedIndex = this.connectorManager.Settings.CatalogueNumberFrom;

                #endregion

                #endregion

                #region StylesheetTemplates
                // An empty stored location shows the setuper's export location. A stored location
                // that IsStylesheetFolderEqual deems the same also shows the setuper's form of the
                // path. Any other location is shown as stored.
                if (string.IsNullOrEmpty(connectorManager.Settings.StylesheetLocation)) txtStylesheetTemplatesLocation.Text = this.connectorManager.Setuper.ExportLocations.StylesheetLocation;
                else
                {
                    if (DataConnectorDeployer.IsStylesheetFolderEqual(this.connectorManager.Setuper.ExportLocations.StylesheetLocation, connectorManager.Settings.StylesheetLocation)) txtStylesheetTemplatesLocation.Text = this.connectorManager.Setuper.ExportLocations.StylesheetLocation;
                    else txtStylesheetTemplatesLocation.Text = connectorManager.Settings.StylesheetLocation;
                }
                #endregion

                #region PriceListStockSaleImport
                // Each radio pair is set from one flag and its negation, so exactly one button of
                // the pair is checked.
                rbActionPricesList.Checked = connectorManager.Settings.UseActionPriceList;
                rbSale.Checked = !connectorManager.Settings.UseActionPriceList;

                this.avleMeasureUnitNameForSale.Text = connectorManager.Settings.MeasureUnitNameForSale;
                this.avleMeasureUnitNameForSalePrice.Text = connectorManager.Settings.MeasureUnitNameForSalePrice;

                rbPreferSale.Checked = connectorManager.Settings.UseSaleAsPreferValue;
                rbPreferSalePrice.Checked = !connectorManager.Settings.UseSaleAsPreferValue;

                #endregion

                #region Customers Features

                #region AddressFromTo

                // The address choice has two entries: ContactAddress at 0 and InvoiceAddress at 1.
                if (cmbAddress.Items.Count == 0)
                {
                    cmbAddress.Items.Add(new ItemObject(CustomerImportExportAddressFromTo.ContactAddress, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "ContactAddress")));
                    cmbAddress.Items.Add(new ItemObject(CustomerImportExportAddressFromTo.InvoiceAddress, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "InvoiceAddress")));
                    cmbAddress.DisplayMember = "Text";
                    cmbAddress.ValueMember = "Item";
                }

                // Any other stored value falls back to the contact address at index 0.
                switch (connectorManager.Settings.AddressFromTo)
                {
                    case CustomerImportExportAddressFromTo.ContactAddress:
                        cmbAddress.SelectedIndex = 0;
                        break;
                    case CustomerImportExportAddressFromTo.InvoiceAddress:
                        cmbAddress.SelectedIndex = 1;
                        break;
                    default:
                        cmbAddress.SelectedIndex = 0;
                        break;
                }

                #endregion
                this.chbUseStorageTreeAsLevels.Checked = connectorManager.Settings.UseStorageTreeAsLevels;
                this.chbUseTreeAsDepartment.Checked = connectorManager.Settings.UseTreeAsDepartment;
                this.chbSurnameToCompaneyName.Checked = connectorManager.Settings.SurnameToCompaneyName;
                this.chbUnregisteredToAddressbook.Checked = connectorManager.Settings.UnregisteredToAddressbook;
                chbParseNameTitles.Checked = connectorManager.Settings.ParseNameTitles;
                // The two title-parsing radios are complements, and both are enabled only when
                // title parsing is switched on.
                rbParseNameTitlesIndependently.Checked = connectorManager.Settings.ParseNameTitlesIndependently;
                rbParseNameTitlesAsPartName.Checked = !connectorManager.Settings.ParseNameTitlesIndependently;
                rbParseNameTitlesIndependently.Enabled = connectorManager.Settings.ParseNameTitles;
                rbParseNameTitlesAsPartName.Enabled = connectorManager.Settings.ParseNameTitles;
                #endregion
                this.avleSettlingExtraPayCodes.Text = connectorManager.Settings.SettlingExtraPayCodes;
                this.avleAuthorExtraPayCodes.Text = connectorManager.Settings.AuthorExtraPayCodes;
                this.chbIsExtraPayWithVat.Checked = connectorManager.Settings.IsExtraPayWithVat;

                #region ExtraPayVatRates

                // The rate texts are loaded whatever the VAT flag is. The flag below only decides
                // whether the boxes can be edited.
                txbPaymentAsOrderItemVatRate.Text = connectorManager.Settings.PaymentAsOrderItemVatRate;
                txbPackingAsOrderItemVatRate.Text = connectorManager.Settings.PackingAsOrderItemVatRate;
                txbPostageAsOrderItemVatRate.Text = connectorManager.Settings.PostageAsOrderItemVatRate;

                // The three VAT rate boxes are editable only when charges are entered with VAT,
                // matching the cbChargesWithVat state set earlier.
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

                #endregion

                #region Format

                avOrderCommentFormator.Text = connectorManager.Settings.OrderComment;
                avOrderTextFormator.Text = connectorManager.Settings.OrderText;
                avOrderEetFormatString.Text = connectorManager.Settings.OrderEetFormatString;
                this.cbxJoinDifferentStorerooms.Checked = connectorManager.Settings.JoinDifferentStore;
                this.cbxImportSettlingExtraPay.Checked = connectorManager.Settings.ImportSettlingExtraPay;

                // The Contains checks make reloads idempotent, so the tab is never added twice or
                // removed when absent. The storage tab is inserted before the carrier tab. When
                // both are switched on, the carrier tab therefore lands at index 6 and pushes the
                // storage tab to 7.
                if (connectorManager.Settings.JoinDifferentStore && !tcPohodaSettings.TabPages.Contains(tpMappingStorages))
                {
                    tcPohodaSettings.TabPages.Insert(6, tpMappingStorages);
                }
                else if (!connectorManager.Settings.JoinDifferentStore && tcPohodaSettings.TabPages.Contains(tpMappingStorages))
                {
                    tcPohodaSettings.TabPages.Remove(tpMappingStorages);
                }

                // The option for products in unmapped storerooms is usable only while stores are
                // joined. Its stored value is kept even when the option is disabled.
                this.cbxImportProductInNotMapStoreroom.Enabled = connectorManager.Settings.JoinDifferentStore;
                this.cbxImportProductInNotMapStoreroom.Checked = connectorManager.Settings.ImportProductInNotMapStoreroom;
                this.cbxExportCarrierPohoda.Checked = connectorManager.Settings.ExportCarrierToEs;
                this.cbxExportBonusDiscount.Checked = connectorManager.Settings.ExportBonusDiscount;
                // The carrier mapping tab follows ExportCarrierToEs in the same add-or-remove way
                // as the storage tab.
                if (connectorManager.Settings.ExportCarrierToEs && !tcPohodaSettings.TabPages.Contains(tpMappingCarriers))
                {
                    tcPohodaSettings.TabPages.Insert(6, tpMappingCarriers);
                }
                else if (!connectorManager.Settings.ExportCarrierToEs && tcPohodaSettings.TabPages.Contains(tpMappingCarriers))
                {
                    tcPohodaSettings.TabPages.Remove(tpMappingCarriers);
                }
                #endregion

                this.cbxExportVolumeDiscount.Checked = connectorManager.Settings.ExportVolumeDiscount;
                this.cbxExportBonusDiscount.Checked = connectorManager.Settings.ExportBonusDiscount;

                // The two customer source radios are complements of IsUserFilterForCustomersUsed.
                // The filter name is loaded either way.
                this.rbtnAllCustomersFromPohoda.Checked = !connectorManager.Settings.IsUserFilterForCustomersUsed;
                this.rbtnCustomersByFilter.Checked = connectorManager.Settings.IsUserFilterForCustomersUsed;
                this.tbxUserCustomerFilterName.Text = connectorManager.Settings.UserFilterNameForCustomers;

                LoadMappingCollections();

                // The form menu is refreshed here only when the accounting unit refresh left
                // nothing selected.
                if (cmbListAccountingUnit.SelectedItem == null) RefreshFormMenu();

                // This is set only after every step succeeds, so a load that throws earlier will
                // refill the schema trees on the next call.
                isSettingsLoaded = true;

                // Focus is requested only when the tab control can take it.
                if (tcPohodaSettings.CanFocus)
                    tcPohodaSettings.Focus();
                Activate();
            }
            finally
            {
                // The > 0 guard keeps the counter from dropping below zero, so the lock never ends
                // up permanently released early.
                if (eventsLock > 0) eventsLock--;
            }
        }

        #endregion

        #region Common functions

        /// <summary>
        /// Asks five other modules, identified by fixed GUIDs, to run their "Refresh" method
        /// through the inter-module invoker. Only the last call passes an extra argument string.
        /// </summary>
        private void RefreshDataInModules()
        {
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437B-96D9-74874800D58E"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462B-9BC8-71919F7EB9AF"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405D-97EE-C0621487B75A"), false, "Refresh");
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("FDFE6679-F551-4773-96A9-3E84B009E92F"), false, "Refresh", "Manufacturers,Properties");
        }

        /// <summary>
        /// This is the single gate for the save button: it is enabled only when no load is in
        /// progress (eventsLock is zero). The return value tells the caller whether the change
        /// counted as a user edit.
        /// </summary>
        private bool SaveEnable()
        {
            if (eventsLock == 0)
            {
                btnSaveChanges.Enabled = true;
                return true;
            }
            else
            {
                btnSaveChanges.Enabled = false;
                return false;
            }
        }

        /// <summary>
        /// Set Pohoda App Path
        /// </summary>
        private bool SetAppPath(bool autoShowMoneyFinderForm)
        {
            // Builds the default candidate path from the Program Files folder and a fixed relative
            // path, then validates it through the overload below.
            return SetAppPath(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "STORMWARE\\Pohoda\\Pohoda.exe"),
                autoShowMoneyFinderForm);
        }

        /// <summary>
        /// Set Pohoda App Path
        /// </summary>
        /// <param name="appPath">Pohoda App Path</param>
        /// <param name="autoShowFinderForm">Automaticky nabídne vyhledávací formulář v alternativních cestách</param>
        private bool SetAppPath(string appPath, bool autoShowFinderForm)
        {
            // pohodaAppPath is cleared first, so it holds a path only when that file exists, and
            // stays empty after any failed check.
            pohodaAppPath = string.Empty;
            if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath))
            {
                pohodaAppPath = appPath;

                // A network path (starting with a backslash) combined with a local connector
                // folder shows an information dialog. The dialog clears the folder box and moves
                // focus to it.
                if (appPath.StartsWith("\\") && !txtConnectorAppFolder.Text.StartsWith("\\"))
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NetVersionPohoda"),
                               InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NetVersionPohodaInfo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtConnectorAppFolder.Text = string.Empty;
                    txtConnectorAppFolder.Focus();
                }

                // Called from LoadSettings, this returns false and leaves the button disabled,
                // because eventsLock is still raised.
                SaveEnable();
                return true;
            }
            else if (autoShowFinderForm)
            {
                // The finder result is validated with autoShowFinderForm false, so a chosen path
                // that does not exist returns false instead of reopening the dialog.
                return ShowFinderForm(true);
            }
            return false;
        }


        /// <summary>
        /// Zobrazi formular pro vyhledavaní
        /// </summary>
        /// <param name="isAutoFinderMode">Automaticky prohledá všechny disky</param>
        private bool ShowFinderForm(bool isAutoFinderMode)
        {
            // The dialog is seeded with the current pohodaAppPath. When it is called from
            // SetAppPath, that path has just been cleared to empty.
            PohodaFinderForm dialog = new PohodaFinderForm();
            dialog.IsAutoFinderMode = isAutoFinderMode;
            dialog.AppPath = this.pohodaAppPath;
            // Only an OK result is validated. Cancelling returns false and leaves pohodaAppPath as
            // it was.
            if (dialog.ShowDialog() == DialogResult.OK)
                return SetAppPath(dialog.AppPath, false);
            return false;
        }

        private void TextBoxValidDecorate(TextBox textBox)
        {
            // An empty or null text is shown LightSalmon and anything else White. Only emptiness
            // is tested, not the content.
            textBox.BackColor = string.IsNullOrEmpty(textBox.Text) ? Color.LightSalmon : Color.White;
        }

        private void DataGridViewCellValidDecorate(DataGridViewCellPaintingEventArgs e, List<DatabaseRow> validValues)
        {
            // A non-string cell value becomes null through the as-cast and is treated as empty.
            string cellValue = e.Value as string;
            // Empty cells and values equal to some row's Code are White, and anything else is
            // LightSalmon. For example, with codes "A" and "B", the value "C" is tinted while ""
            // is not. Unlike TextBoxValidDecorate, empty counts as valid here.
            e.CellStyle.BackColor = (string.IsNullOrEmpty(cellValue) || validValues.Exists(i => i.Code == cellValue)) ?
                Color.White : Color.LightSalmon;
        }


        #endregion

    }
}
