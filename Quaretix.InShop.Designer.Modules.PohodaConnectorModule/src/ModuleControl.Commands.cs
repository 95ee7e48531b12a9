/*
 * Holds the Pohoda connector screen's command logic. Save copies every control value into
 * connectorManager.Settings, stores the import schemas and applies the SQL configuration.
 * LoadMappingCollections fills the mapping grids from business data and the saved mappings, and
 * adds Pohoda-side context menus when an accounting unit is selected. ShowWizard calls Save and
 * validates the generated configuration before it opens the data converter or the exchange wizard.
 * RefreshFormMenu enables the toolbar buttons from the accounting unit, the converter state and
 * the user's rights, so it depends on the settings and converter that Save and ShowWizard prepare.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using static Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl
    {
        /// <summary>
        /// Writes the whole UI state into connectorManager.Settings and then persists it.
        /// ShowWizard calls this before generating the configuration, so the wizard always works
        /// with what is on screen, even if the user has not saved.
        /// </summary>
        private void Save()
        {
            connectorManager.Settings.AppPath = pohodaAppPath;
            // With no accounting unit selected, Ico, Year and DataFile keep whatever values the
            // settings already held.
            if (cmbListAccountingUnit.SelectedItem != null)
            {
                PohodaAccountingUnit accUnit = (PohodaAccountingUnit)cmbListAccountingUnit.SelectedItem;
                connectorManager.Settings.Ico = accUnit.IC;
                // Year is stored as text, so a unit year of 2023 becomes "2023".
                connectorManager.Settings.Year = accUnit.Year.ToString();
                connectorManager.Settings.DataFile = accUnit.DataFile;
            }

            connectorManager.Settings.User = txbUserName.Text;
            connectorManager.Settings.Password = txbPassword.Text;

            connectorManager.Settings.HomeCurrency = txbExternalHomeCurrency.Text;
            connectorManager.Settings.ImportWithSelectedLanguague = chbImportWithSelectedLanguague.Checked;
            // This and every other combo cast below assume the combo holds a selected ItemObject.
            // An empty selection would throw when Item is read, and Save would stop partway
            // through.
            connectorManager.Settings.ImportWithSelectedLanguagueID = (int)((ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item;
            connectorManager.Settings.ESInstalledLanguageVersion = (ESLanguageVersion)((ItemObject)cmbListIstalledLanguageVersion.SelectedItem).Item;
            // Picks the categorization level. An explicitly selected level wins. Otherwise the
            // level with external ID MAINCATEGORIZATION_LEVEL is used, and if none exists Level is
            // empty and LevelType falls back to 2.
            if (selectedLevel == null)
            {
                Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
                if (level != null)
                {
                    connectorManager.Settings.Level = level.UniqueID;
                    connectorManager.Settings.LevelType = (int)level.Type;
                }
                else
                {
                    connectorManager.Settings.Level = String.Empty;
                    connectorManager.Settings.LevelType = 2;
                }
            }
            else
            {
                connectorManager.Settings.Level = selectedLevel.UniqueID;
                connectorManager.Settings.LevelType = (int)selectedLevel.Type;
            }
            // This block runs after the choice above and overrides it. With the tree-as-department
            // option checked, the ROOT_LEVEL level is stored, or an empty Level with LevelType 4
            // if that level does not exist.
            if (chbUseTreeAsDepartment.Checked)
            {
                Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("ROOT_LEVEL");
                if (level != null)
                {
                    connectorManager.Settings.Level = level.UniqueID;
                    connectorManager.Settings.LevelType = (int)level.Type;
                }
                else
                {
                    connectorManager.Settings.Level = String.Empty;
                    connectorManager.Settings.LevelType = 4;
                }
            }
            connectorManager.Settings.LogServiceEnable = cbLogService.Checked;

            connectorManager.Settings.StylesheetLocation = txtStylesheetTemplatesLocation.Text;
            connectorManager.Settings.ProductParameterAsSelectable = chbProductParameterAsSelectable.Checked;
            connectorManager.Settings.ImportIndividualPrice = chbImportIndividualPrice.Checked;
            connectorManager.Settings.ImportSourceFileLocation = txbImportSourceFileLocation.Text;
            connectorManager.Settings.UseStorageTreeAsLevels = chbUseStorageTreeAsLevels.Checked;
            connectorManager.Settings.UseTreeAsDepartment = chbUseTreeAsDepartment.Checked;
            connectorManager.Settings.ConnectorAppFolder = txtConnectorAppFolder.Text;
            connectorManager.Settings.NameFrom = (ProductImportNameFrom)((ItemObject)cmbNameFrom.SelectedItem).Item;
            connectorManager.Settings.DescriptionFrom = (ProductImportDescriptionFrom)((ItemObject)cmbDescriptionFrom.SelectedItem).Item;
            connectorManager.Settings.EnhancedDescriptionFrom = (ProductImportDescriptionFrom)((ItemObject)cmbEnhancedDescriptionFrom.SelectedItem).Item;
            connectorManager.Settings.UseBatchAsProduct = chbUseBatchAsProduct.Checked;
            connectorManager.Settings.BatchProductType = (int)((ItemObject)cmbBatchProductType.SelectedItem).Item;
            connectorManager.Settings.UseCountMinusReceivedOrders = chbUseCountMinusReceivedOrders.Checked;
            connectorManager.Settings.UseCountMinusReservation = chbUseCountMinusReservation.Checked;
            connectorManager.Settings.UseNotNegativeCount = chbUseNotNegativeCount.Checked;
            connectorManager.Settings.CatalogueNumberFrom = (int)((ItemObject)cmbCatalogueNumber.SelectedItem).Item;

            // Each mapping is read back from its grid, replacing the stored collection with the
            // grid's current rows.
            connectorManager.Settings.VatRateMapping = UIMappingHelper.GetMappingValues(dgvVatRates);
            connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);
            connectorManager.Settings.CurrencyMapping = UIMappingHelper.GetMappingValues(dgvCurrencies);
            connectorManager.Settings.PaymentsMapping = UIMappingHelper.GetMappingValues(dgvPayments);
            connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
            // Price list external codes are passed through TryAddSuffixToExternalCode with the
            // separator and the home currency text. If that text is empty, the infrastructure
            // default currency code is used. If neither exists, the mapping stays as read from the
            // grid. LoadMappingCollections applies the same step when loading.
            if (!String.IsNullOrEmpty(connectorManager.Settings.HomeCurrency))
                connectorManager.Settings.PriceListMapping = UIMappingHelper.TryAddSuffixToExternalCode(connectorManager.Settings.PriceListMapping, UIMappingHelper.SUFFIX_MAPPING_SEPARATOR, connectorManager.Settings.HomeCurrency);
            else if (InstanceInfo.Infrastructure.DefaultCurrency != null)
                connectorManager.Settings.PriceListMapping = UIMappingHelper.TryAddSuffixToExternalCode(connectorManager.Settings.PriceListMapping, UIMappingHelper.SUFFIX_MAPPING_SEPARATOR, InstanceInfo.Infrastructure.DefaultCurrency.Code);

            connectorManager.Settings.PackingAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPackingAsOrderItem.SelectedItem).Item;
            connectorManager.Settings.PostageAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPostageAsOrderItem.SelectedItem).Item;
            connectorManager.Settings.PaymentAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPaymentAsOrderItem.SelectedItem).Item;
            connectorManager.Settings.PostageAsOrderItemText = txbPostageAsOrderItemText.Text;
            connectorManager.Settings.PackingAsOrderItemText = txbPackingAsOrderItemText.Text;
            connectorManager.Settings.PaymentAsOrderItemText = txbPaymentAsOrderItemText.Text;
            connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;
            connectorManager.Settings.OrderCurrencyToDefaultCurrency = chbCurrencyToDefaultCurrency.Checked;
            connectorManager.Settings.UseChargesWithVat = cbChargesWithVat.Checked;

            // Only the date part of the picker value is kept, so a picked 14:30 is stored as
            // midnight of that day.
            connectorManager.Settings.OrderDateTimeIgnoreTo = dtpOrderDateTimeIgnoreTo.Value.Date;

            // The checkboxes ask whether to omit such orders, while the settings ask whether to
            // include them, so both values are inverted.
            connectorManager.Settings.WithOrdersWithoutAddress = !checkOmitOrdersWithoutAddress.Checked;
            connectorManager.Settings.WithOrdersWithoutItems = !checkOmitOrdersWithoutItems.Checked;
            // The already-exported-orders flag is always false after a save, whatever it was
            // before.
            if (connectorManager.Settings.WithAlreadyExportedOrders)
            {
                connectorManager.Settings.WithAlreadyExportedOrders = false;
            }

            connectorManager.Settings.UseActionPriceList = rbActionPricesList.Checked;
            connectorManager.Settings.MeasureUnitNameForSale = avleMeasureUnitNameForSale.Text;
            connectorManager.Settings.MeasureUnitNameForSalePrice = avleMeasureUnitNameForSalePrice.Text;
            connectorManager.Settings.UseSaleAsPreferValue = rbPreferSale.Checked;
            connectorManager.Settings.AddressFromTo = (CustomerImportExportAddressFromTo)((ItemObject)cmbAddress.SelectedItem).Item;
            connectorManager.Settings.ProductImportRequestType = (ProductImportRequestTypes)((ItemObject)cmbProductImportRequestType.SelectedItem).Item;
            connectorManager.Settings.ProductImportRequestValue = txbProductImportRequestValue.Text;
            connectorManager.Settings.SurnameToCompaneyName = chbSurnameToCompaneyName.Checked;
            connectorManager.Settings.ParseNameTitles = chbParseNameTitles.Checked;
            connectorManager.Settings.ParseNameTitlesIndependently = rbParseNameTitlesIndependently.Checked;
            connectorManager.Settings.UnregisteredToAddressbook = chbUnregisteredToAddressbook.Checked;
            connectorManager.Settings.SettlingExtraPayCodes = avleSettlingExtraPayCodes.Text;
            connectorManager.Settings.AuthorExtraPayCodes = avleAuthorExtraPayCodes.Text;
            connectorManager.Settings.IsExtraPayWithVat = chbIsExtraPayWithVat.Checked;

            connectorManager.Settings.PaymentAsOrderItemVatRate = txbPaymentAsOrderItemVatRate.Text;
            connectorManager.Settings.PackingAsOrderItemVatRate = txbPackingAsOrderItemVatRate.Text;
            connectorManager.Settings.PostageAsOrderItemVatRate = txbPostageAsOrderItemVatRate.Text;

            connectorManager.Settings.OrderComment = avOrderCommentFormator.Text;
            connectorManager.Settings.OrderText = avOrderTextFormator.Text;
            connectorManager.Settings.OrderEetFormatString = avOrderEetFormatString.Text;

            // The same schema helper saves to the catalogue, customer and order schema paths in
            // turn.
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
            importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);
            connectorManager.Settings.JoinDifferentStore = cbxJoinDifferentStorerooms.Checked;

            // The storeroom mapping is kept only when joining different storerooms is enabled.
            // Otherwise the existing list is emptied in place, and a null list stays null.
            if (connectorManager.Settings.JoinDifferentStore)
                connectorManager.Settings.StoreMapping = UIMappingHelper.GetMappingValues(dgvMappingStorages);
            else
            {
                if (connectorManager.Settings.StoreMapping != null) connectorManager.Settings.StoreMapping.Clear();
            }
            connectorManager.Settings.ImportProductInNotMapStoreroom = cbxImportProductInNotMapStoreroom.Checked;
            connectorManager.Settings.ImportSettlingExtraPay = cbxImportSettlingExtraPay.Checked;
            connectorManager.Settings.ExportCarrierToEs = cbxExportCarrierPohoda.Checked;

            // The carrier mapping follows the same rule. It is read from its grid only when
            // carrier export is on, and is otherwise cleared if present.
            if (connectorManager.Settings.ExportCarrierToEs)
                connectorManager.Settings.DeliveryMethodsMapping = UIMappingHelper.GetMappingValues(dgvMappingCarriers);
            else
            {
                if (connectorManager.Settings.DeliveryMethodsMapping != null) connectorManager.Settings.DeliveryMethodsMapping.Clear();
            }

            connectorManager.Settings.ExportVolumeDiscount = cbxExportVolumeDiscount.Checked;
            connectorManager.Settings.ExportBonusDiscount = cbxExportBonusDiscount.Checked;
            connectorManager.Settings.IsUserFilterForCustomersUsed = rbtnCustomersByFilter.Checked;
            connectorManager.Settings.UserFilterNameForCustomers = tbxUserCustomerFilterName.Text;

            // Settings are persisted first, and then the SQL configuration changes are applied.
            // The save button is disabled afterwards because nothing is pending any more.
            connectorManager.Settings.Save();
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            btnSaveChanges.Enabled = false;
            Console.WriteLine(Application.LocalUserAppDataPath);
            Console.WriteLine(Application.UserAppDataPath);
            Console.WriteLine(Application.CommonAppDataPath);
            Console.WriteLine(Application.ExecutablePath);
            Console.WriteLine(Application.StartupPath);

        }

        /// <summary>
        /// Builds the mapping grids. When an accounting unit is selected, it first fetches Pohoda
        /// code lists and attaches them as context menus to the VAT, payment, country and currency
        /// grids. It then builds the rows of all seven grids from business data and the saved
        /// mappings.
        /// </summary>
        private void LoadMappingCollections()
        {
            List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> pohodaCountries = null;
            List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> pohodaCurrencies = null;
            if (cmbListAccountingUnit.SelectedItem != null)
            {
                // Any failure while reading Pohoda data is ignored. The grids are still built
                // below, just without Pohoda context menus, and the fetched country and currency
                // lists stay null.
                try
                {
                    PohodaAccountingUnit selectedItem = (cmbListAccountingUnit.SelectedItem as PohodaAccountingUnit);
                    Quaretix.InShop.DataConnectors.Configurations.Designer.ExternalDataSourceAccess pohodaAccess = new Quaretix.InShop.PohodaConnectors.Utils.PohodaAccess();
                    UIMappingHelper.CreateContextMenu(dgvVatRates, pohodaAccess.GetVatRates());
                    UIMappingHelper.CreateContextMenu(dgvPayments, pohodaAccess.GetPaymentTypes());

                    pohodaCountries = pohodaAccess.GetCountries();
                    UIMappingHelper.CreateContextMenu(dgvCountries, pohodaCountries);
                    pohodaCurrencies = pohodaAccess.GetCurrencies();
                    UIMappingHelper.CreateContextMenu(dgvCurrencies, pohodaCurrencies);
                }
                catch
                { }
            }
            // Vat rates
            UIMappingHelper.TryBuildDataGridViewRow(dgvVatRates,
                InstanceInfo.Infrastructure.BusinessCore.GetVatRates(),
                    connectorManager.Settings.VatRateMapping,
                    null,
                    new UIMappingHelper.GetString(x => ((VATRate)x).Name),
                    "Nastavte prosím mapování sazeb DPH!",
                    "Mapování sazeb DPH");

            // Runs before the price list grid is built, so the grid shows price list codes already
            // processed with the home or default currency suffix, matching what Save stores.
            if (!String.IsNullOrEmpty(connectorManager.Settings.HomeCurrency))
                connectorManager.Settings.PriceListMapping = UIMappingHelper.TryAddSuffixToExternalCode(connectorManager.Settings.PriceListMapping, UIMappingHelper.SUFFIX_MAPPING_SEPARATOR, connectorManager.Settings.HomeCurrency);
            else if (InstanceInfo.Infrastructure.DefaultCurrency != null)
                connectorManager.Settings.PriceListMapping = UIMappingHelper.TryAddSuffixToExternalCode(connectorManager.Settings.PriceListMapping, UIMappingHelper.SUFFIX_MAPPING_SEPARATOR, InstanceInfo.Infrastructure.DefaultCurrency.Code);

            // Currencies
            UIMappingHelper.TryBuildDataGridViewRow(dgvCurrencies,
                InstanceInfo.Infrastructure.BusinessCore.GetCurrencies(),
                    connectorManager.Settings.CurrencyMapping,
                    pohodaCurrencies,
                    new UIMappingHelper.GetString(x => ((Currency)x).Code),
                    "Nastavte prosím mapování měn!",
                    "Mapování měn");
            // Price lists
            UIMappingHelper.TryBuildDataGridViewRow(dgvPriceLists,
                InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(),
                    connectorManager.Settings.PriceListMapping,
                    null,
                    new UIMappingHelper.GetString(x => ((PriceList)x).Name),
                    "Nastavte prosím mapování ceníků!",
                    "Mapování ceníků");
            // Countries
            UIMappingHelper.TryBuildDataGridViewRow(dgvCountries,
                InstanceInfo.Infrastructure.BusinessCore.GetCountries(),
                    connectorManager.Settings.CountryMapping,
                    null,
                    new UIMappingHelper.GetString(x => ((Country)x).Name),
                    "Nastavte prosím mapování zemí!",
                    "Mapování zemí");
            // Payments
            UIMappingHelper.TryBuildDataGridViewRow(dgvPayments,
                InstanceInfo.Infrastructure.BusinessCore.GetPayments(false),
                    connectorManager.Settings.PaymentsMapping,
                    null,
                    new UIMappingHelper.GetString(x => ((PaymentMethod)x).Name),
                    "Nastavte prosím mapování plateb!",
                    "Mapování plateb");

            // The storeroom and carrier grids are filled from the saved mappings even when joining
            // storerooms or exporting carriers is off. In that case Save has left those mappings
            // empty.
            UIMappingHelper.TryBuildDataGridViewRow(dgvMappingStorages,
                InstanceInfo.Infrastructure.BusinessCore.GetStorerooms(),
                    connectorManager.Settings.StoreMapping,
                    null,
                    new UIMappingHelper.GetString(storeroom => ((Storeroom)storeroom).Name),
                    "Nastavte prosím mapovani skladů!",
                    "Mapování skladů");

            UIMappingHelper.TryBuildDataGridViewRow(dgvMappingCarriers,
                InstanceInfo.Infrastructure.BusinessCore.GetDeliveryMethods(false),
                    connectorManager.Settings.DeliveryMethodsMapping,
                    null,
                    new UIMappingHelper.GetString(x => ((DeliveryMethod)x).Name),
                  "Nastavte prosím mapování dopravy!",
                  "Mapování dopravy");
        }

        /// <summary>
        /// Entry point for the converter and exchange wizards. Any exception thrown inside is
        /// logged through ProtocolSender and not rethrown, so the caller never sees it.
        /// </summary>
        public void ShowWizard(WizardMode wizardMode)
        {
            try
            {
                // Stops silently when the restriction check for "Pohoda" fails.
                if (!ESRestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure, "Pohoda", false))
                {
                    return;
                }

                // Save must come first, because GenerateConfig works from
                // connectorManager.Settings, which only then matches the UI.
                Save();
                Quaretix.InShop.DataConnectors.Configurations.Designer.ValidResult result = connectorManager.GenerateConfig();
                // A missing accounting unit is added as a validation message, so the result is not
                // valid and its text is shown to the user.
                if (cmbListAccountingUnit.SelectedItem == null)
                    result.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "NotSelectedAccontUnit"));

                if (result != null && result.IsValid)
                {
                    Boolean dataWereChanged = false;
                    // Converter mode opens the key data before the dialog and closes it in the
                    // finally block. The converter form may ask for another wizard, which opens
                    // recursively inside the try, so the key data is closed only after that nested
                    // wizard returns.
                    if (wizardMode == WizardMode.DataConvertor)
                    {
                        var dataConvertorFrm = new DataConvertorWizard.DataConvertorForm(connectorManager.Convertor);
                        connectorManager.Convertor.OpenKeyDataEncrypted();
                        try
                        {
                            dataConvertorFrm.ShowDialog(this.ParentForm);

                            if (dataConvertorFrm.OpenWizard != null)
                                this.ShowWizard((WizardMode)dataConvertorFrm.OpenWizard);
                        }
                        finally // uzavření důležité, vždy se musí provést
                    {
                            connectorManager.Convertor.CloseKeyDataEncrypted();
                        }
                        // The toolbar is recalculated after conversion because IsConvertRequire
                        // may give a different answer now.
                        RefreshFormMenu();
                    }
                    else
                    {
                        // The exchange wizard reports whether it changed data. Only then is
                        // "Pohoda" recorded as the last used source, and the other modules are
                        // refreshed further below.
                        ExchangeWizard wizard = new ExchangeWizard(wizardMode, connectorManager, _userRights);
                        wizard.ShowDialog(this.ParentForm);
                        dataWereChanged = wizard.DataWereChanged;

                        if (dataWereChanged)
                            InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "LastUsedES", "Pohoda");
                    }
                    // The history view is refreshed after either wizard, even when no data
                    // changed. dataWereChanged can only become true on the exchange path.
                    RefreshHistory();

                    if (dataWereChanged)
                        RefreshDataInModules();
                }
                else
                {
                    // An invalid result is shown as its text in a message box.
                    if (result != null)
                        MessageBox.Show(result.ToString());
                }
            }
            catch (Exception exc)
            {
                Designer.Codebooks.ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        private void RefreshHistory()
        {
            logProtocolExplorer1.DataRefresh();
        }

        /// <summary>
        /// Sets the Export, Import and Convert toolbar buttons. No accounting unit disables all
        /// three and shows the unit warning. A unit that needs conversion allows only Convert.
        /// Otherwise each button follows the user's rights.
        /// </summary>
        private void RefreshFormMenu()
        {
            if (cmbListAccountingUnit.SelectedItem == null)
            {
                tsbExport.Enabled = false;
                tsbImport.Enabled = false;
                tsbConvert.Enabled = false;
                showWarning(DCWarningSetupEnum.NotSelectedAccUnit);
            }
            else
            {
                ((PohodaConnectorConvertor)connectorManager.Convertor).AccountingUnit = ((PohodaAccountingUnit)cmbListAccountingUnit.SelectedItem).DataFile;
                // Before this check, the converter's AccountingUnit is set to the selected unit's
                // DataFile, so the conversion check applies to that unit.
                if (connectorManager.Convertor.IsConvertRequire())
                {
                    tsbExport.Enabled = false;
                    tsbImport.Enabled = false;
                    // Convert is allowed with catalog run rights or with settings rights, both
                    // here and in the normal state.
                    tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
                    showWarning(DCWarningSetupEnum.ConvertRequire);
                }
                else
                {
                    // Export needs order or customer rights. Import also accepts catalog rights,
                    // so a user with only catalog rights can import but not export.
                    tsbExport.Enabled = _userRights.CanRunOrders || _userRights.CanRunCustomers;
                    tsbImport.Enabled = _userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers;
                    tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
                    hideWarning();
                }
            }
        }
    }
}
