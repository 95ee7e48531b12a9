/*
 * Loads the Money connector settings into this designer control and writes them back. LoadSettings
 * copies every value from connectorManager.Settings into checkboxes, combos, date pickers and text
 * boxes, then loads the mapping grids once and marks the settings as loaded. Save reads the same
 * controls back into Settings, stores the three import schemas and the shop data folders, persists
 * the settings and applies the SQL configuration. ReloadAccountingYear refills the date pickers
 * from the selected agenda and year, and does nothing while eventsLock is above zero. The Save
 * button is disabled after both a load and a save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.MoneyConnectors;
using static Quaretix.InShop.MoneyConnectors.MoneySetuper;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Desktop.DataAccess.Core;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Cursors = System.Windows.Forms.Cursors;
using Control = System.Windows.Forms.Control;
namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
  public partial class ModuleControl : UserControl
  {
    public void LoadSettings()
    {
      // The Save button starts disabled after a load, which is the same state Save leaves it in.
      btnSaveChanges.Enabled = false;
      // Event locking is paired with unlockEvents in the outer finally block, so the lock is
      // released even when filling a control throws.
      lockEvents();
      try
      {
        // While this flag is set, mapping collections are not loaded as a side effect of filling
        // controls. The flag is cleared in the finally block, and LoadMappingCollections then runs
        // once, explicitly, after all controls hold their values.
        _EventLoadMappingCollectionsDisabled = true;
        try
        {
          tbxMoneyS3AppPath.Text = connectorManager.Settings.MoneyAppPath;

          // The schema tree views are filled only on the first load, because isSettingsLoaded
          // becomes true at the end of this method. Later calls keep the trees as they are.
          if (!isSettingsLoaded)
          {
            importSchemaSetuperUIHelper.FillDropDownTreeView(stwCatalogue, connectorManager.CatalogueImportSchemaPath);
            importSchemaSetuperUIHelper.FillDropDownTreeView(stwCustomer, connectorManager.CustomerImportSchemaPath);
            importSchemaSetuperUIHelper.FillDropDownTreeView(stwOrders, connectorManager.OrdersImportSchemaPath);
          }

          cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;

          chbProductParameterAsSelectable.Checked = connectorManager.Settings.ProductParameterAsSelectable;

          // The stored disable string is parsed first. Each checkbox below then asks whether its
          // order state is in the parsed set, so this call must stay before them.
          OrderStateExportDisableFromString(connectorManager.Settings.OrderStateExportDisable);
          chbOrderStateIssued.Checked = ExistInOrderStateExportDisable(EnumOrderState.AcceptedByDealer);
          chbOrderStateAccepted.Checked = ExistInOrderStateExportDisable(EnumOrderState.AcceptedByWarehouse);
          chbOrderStateUnexecutable.Checked = ExistInOrderStateExportDisable(EnumOrderState.Dropped);
          chbOrderStateCancelled.Checked = ExistInOrderStateExportDisable(EnumOrderState.Canceled);
          chbOrderStateProcessing.Checked = ExistInOrderStateExportDisable(EnumOrderState.Executing);
          chbOrderStatePartiallyExecuted.Checked = ExistInOrderStateExportDisable(EnumOrderState.PartialyExecuted);
          chbOrderStateShipped.Checked = ExistInOrderStateExportDisable(EnumOrderState.Shipped);
          chbOrderStateExecuted.Checked = ExistInOrderStateExportDisable(EnumOrderState.CompletelyExecuted);

          chbImportWithSelectedLanguague.Checked = connectorManager.Settings.ImportWithSelectedLanguague;
          cmbImportWithSelectedLanguague.Enabled = connectorManager.Settings.ImportWithSelectedLanguague;
          cmbImportWithSelectedLanguague.DisplayMember = "Text";
          cmbImportWithSelectedLanguague.ValueMember = "Item";
          cmbImportWithSelectedLanguague_CreateItems();

          // The combo items are added only when the combo is empty, so repeated loads do not
          // duplicate them. Item order fixes the indexes used below: 0 is None, 1 is FromMoney and
          // 2 is Manually.
          if (cmbExportOrderYears.Items.Count == 0)
          {
            cmbExportOrderYears.DisplayMember = "Text";
            cmbExportOrderYears.ValueMember = "Item";
            cmbExportOrderYears.Items.Add(new UIMappingHelper.ItemObject(ExportOrderYear.None, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "cmbExportOrderYears:0")));
            cmbExportOrderYears.Items.Add(new UIMappingHelper.ItemObject(ExportOrderYear.FromMoney, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "cmbExportOrderYears:1")));
            cmbExportOrderYears.Items.Add(new UIMappingHelper.ItemObject(ExportOrderYear.Manually, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "cmbExportOrderYears:2")));
          }

          // UseAccountingYear takes precedence over UseAccountingYearFromMoney. Only the manual
          // choice enables the two date pickers here.
          if (connectorManager.Settings.UseAccountingYear)
          {
            cmbExportOrderYears.SelectedIndex = 2;
            dateTimeFrom.Enabled = true;
            dateTimeTo.Enabled = true;
          }
          else if (connectorManager.Settings.UseAccountingYearFromMoney)
          {
            cmbExportOrderYears.SelectedIndex = 1;
          }
          else
          {
            cmbExportOrderYears.SelectedIndex = 0;
          }

          if (cmbOrderDescription.Items.Count == 0)
          {
            cmbOrderDescription.DisplayMember = "Text";
            cmbOrderDescription.ValueMember = "Item";
            cmbOrderDescription.Items.Add(new UIMappingHelper.ItemObject(ExportOrderDescriptionFrom.Default, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "cmbOrderDescription:0")));
            cmbOrderDescription.Items.Add(new UIMappingHelper.ItemObject(ExportOrderDescriptionFrom.FirstItemFromOrder, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "cmbOrderDescription:1")));
          }

          // The stored integer is used directly as the index, so it must be 0 or 1 to match the
          // two items added above. Otherwise ComboBox throws ArgumentOutOfRangeException.
          cmbOrderDescription.SelectedIndex = connectorManager.Settings.OrderDescriptionFrom;

          if (connectorManager.Settings.UseRealStateStockStage)
          {
            rdbRealState.Checked = true;
            rdbAssumeState.Checked = false;
          }
          else
          {
            rdbRealState.Checked = false;
            rdbAssumeState.Checked = true;
          }

          chbUseCountPlusOrders.Checked = connectorManager.Settings.UseCountPlusOrders;
          
          chbUseCountMinusReservation.Checked = connectorManager.Settings.UseCountMinusReservation;

          chbUseNotNegativeCount.Checked = connectorManager.Settings.UseNotNegativeCount;

          // The stored home currency wins, and the infrastructure default currency code is the
          // fallback. If neither exists, the text box keeps whatever text it already had.
          if (!string.IsNullOrEmpty(connectorManager.Settings.HomeCurrency))
            txbExternalHomeCurrency.Text = connectorManager.Settings.HomeCurrency;
          else if (InstanceInfo.Infrastructure.DefaultCurrency != null)
            txbExternalHomeCurrency.Text = InstanceInfo.Infrastructure.DefaultCurrency.Code;

          // selectedLevel is replaced only when a level ID is stored. With an empty setting it
          // keeps its previous value, which then drives the caption below.
          if (!string.IsNullOrEmpty(connectorManager.Settings.Level))
            selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);

          avleNewLevelParentLevel.Text = selectedLevel != null ? selectedLevel.Name : string.Empty;

          avleOrderDescription.Text = connectorManager.Settings.OrderDescription;

          DateTime defaultFromDate = connectorManager.Settings.AccountingYearFrom;
          DateTime defaultToDate = connectorManager.Settings.AccountingYearTo;

          // A Year above 1 excludes unset DateTime values (0001-01-01). Each bound is kept one day
          // clear of the other picker's value, so From stays strictly before To. For example,
          // 2023-01-01 to 2023-12-31 gives To a minimum of 2023-01-02 and From a maximum of
          // 2023-12-30.
          if (connectorManager.Settings.UseAccountingYear && defaultFromDate.Year > 1 && defaultToDate.Year > 1)
          {
            if (defaultFromDate < defaultToDate)
            {
              dateTimeTo.Value = defaultToDate;
              dateTimeFrom.Value = defaultFromDate;
              dateTimeTo.MinDate = defaultFromDate.AddDays(1);
              dateTimeFrom.MaxDate = defaultToDate.AddDays(-1);
            }
            else
            {
              // For an inverted range, From is rebuilt as one day before To. For example, From
              // 2024-03-01 and To 2024-01-31 become From 2024-01-30 and To 2024-01-31, with To's
              // minimum at 2024-01-31 and From's maximum at 2024-01-30.
              dateTimeTo.Value = defaultToDate;
              dateTimeFrom.Value = defaultToDate.AddDays(-1);
              dateTimeTo.MinDate = dateTimeFrom.Value.AddDays(1);
              dateTimeFrom.MaxDate = defaultToDate.AddDays(-1);
            }
          }
          else if (connectorManager.Settings.UseAccountingYearFromMoney)
          {
            dateTimeTo.Value = defaultToDate;
            dateTimeFrom.Value = defaultFromDate;
            dateTimeTo.MinDate = defaultFromDate.AddDays(1);
            dateTimeFrom.MaxDate = defaultToDate.AddDays(-1);
          }

          // With no stored path, the single-argument overload is used. Otherwise the stored path
          // is passed along with the same true flag.
          if (string.IsNullOrEmpty(connectorManager.Settings.MoneyAppPath))
            SetMoneyAppPath(true);
          else
            SetMoneyAppPath(connectorManager.Settings.MoneyAppPath, true);

          cbLogService.Checked = connectorManager.Settings.LogServiceEnable;
          cbSetDeliveryAddressInOrder.Checked = connectorManager.Settings.SetDeliveryAddressInOrder;

          txbPassword.Text = connectorManager.Settings.Password;

          // The setuper's export stylesheet location is shown when nothing is stored, or when the
          // stored folder is considered equal to it. Only a different folder shows the stored
          // value.
          if (string.IsNullOrEmpty(connectorManager.Settings.StylesheetLocation))
            txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation;
          else
          {
            if (DataConnectorDeployer.IsStylesheetFolderEqual(connectorManager.Setuper.ExportLocations.StylesheetLocation, connectorManager.Settings.StylesheetLocation))
              txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation;
            else
              txtStylesheetTemplatesLocation.Text = connectorManager.Settings.StylesheetLocation;
          }

          cbIsDeliveryAddressAsItem.Checked = connectorManager.Settings.IsDeliveryAddressAsItem;
          txbDeliveryAddressItemDescription.Text = connectorManager.Settings.DeliveryAddressItemDescription;
          txbDeliveryAddressItemDescription.Enabled = cbIsDeliveryAddressAsItem.Checked;
          aleCustomerMoneyCategory.Text = connectorManager.Settings.CustomerMoneyCategory;
          chbUseTreeAsDepartment.Checked = connectorManager.Settings.UseTreeAsDepartment;

          // Aktualizace roztřídění.
          if (cmbOrderingLevels.Items.Count == 0)
          {
            cmbOrderingLevels.DisplayMember = "Text";
            cmbOrderingLevels.ValueMember = "Item";
            cmbOrderingLevels.Items.Add(new UIMappingHelper.ItemObject(LevelOrdering.ByName, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OrderingLeves:0")));
            cmbOrderingLevels.Items.Add(new UIMappingHelper.ItemObject(LevelOrdering.ByDescript, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OrderingLeves:1")));
            cmbOrderingLevels.Items.Add(new UIMappingHelper.ItemObject(LevelOrdering.None, InstanceInfo.Infrastructure.LanguageManager.GetString(this, "OrderingLeves:2")));
          }

          // The indexes follow the item order added above: ByName is 0 and ByDescript is 1. Every
          // other value, including None, selects 2.
          if (connectorManager.Settings.LevelsOrdering == LevelOrdering.ByName)
            cmbOrderingLevels.SelectedIndex = 0;
          else if (connectorManager.Settings.LevelsOrdering == LevelOrdering.ByDescript)
            cmbOrderingLevels.SelectedIndex = 1;
          else
            cmbOrderingLevels.SelectedIndex = 2;

          // Price lists are read for the selected e-shop's ID from the selected agenda. The combo
          // is bound to them only while it is still empty, showing each row's Code.
          if (cmbIMoney.SelectedItem != null)
          {
            int shopId = ((MoneyEObchodConnector)cmbIMoney.SelectedItem).Shopid;
            List<DatabaseRow> priceLists = ((MoneyAgenda)cmbAgenda.SelectedItem).GetBasicPriceLists(shopId);
            if (cmbDefaultMoneyPriceList.Items.Count == 0 && cmbIMoney.SelectedItem != null && cmbAgenda.SelectedItem != null)
            {
              cmbDefaultMoneyPriceList.DisplayMember = "Code";
              cmbDefaultMoneyPriceList.DataSource = priceLists;
            }

            if (connectorManager.Settings.DefaultMoneyPriceList != "")
            {
              // The stored code is matched against each row's Code. When nothing matches,
              // FirstOrDefault gives null, IndexOf(null) returns -1, and the selection is cleared.
              var selectedPriceList = priceLists.FirstOrDefault(x => x.Code == connectorManager.Settings.DefaultMoneyPriceList);
              cmbDefaultMoneyPriceList.SelectedIndex = priceLists.IndexOf(selectedPriceList);
            }
          }

          chbCatNumfromPLU.Checked = connectorManager.Settings.UseCatNumfromPLU;
          chbUseDiscountAsAction.Checked = connectorManager.Settings.UseDiscountAsAction;
          cbItemsInSetAsItemsInOrder.Checked = connectorManager.Settings.ItemsInSetAsItemsInOrder;

          // NumericUpDown throws when the stored amount lies outside its Minimum and Maximum.
          nupDefaultAmountInStore.Value = connectorManager.Settings.DefaultAmountInStore;

          cbxExportVolumeDiscount.Checked = connectorManager.Settings.ExportVolumeDiscount;
          cbxExportBonusCode.Checked = connectorManager.Settings.ExportBonusDiscount;
          chbVarSymbolTransferAllowed.Checked = connectorManager.Settings.ExportVarSymbol;
          tbxDataPath.Text = connectorManager.Settings.DataPath;
          tbxDllFilePath.Text = connectorManager.Settings.DllPath;

          cbxJoinDifferentStore.Checked = connectorManager.Settings.JoinDifferentStore;

          // The storeroom mapping tab is inserted at position 4 only when store joining is on and
          // the tab is missing. It is removed when joining is off and the tab is present.
          if (connectorManager.Settings.JoinDifferentStore && !tcMoneySettings.TabPages.Contains(tpMappingStorerooms))
          {
            tcMoneySettings.TabPages.Insert(4, tpMappingStorerooms);
          }
          else if (!connectorManager.Settings.JoinDifferentStore && tcMoneySettings.TabPages.Contains(tpMappingStorerooms))
          {
            tcMoneySettings.TabPages.Remove(tpMappingStorerooms);
          }

          if (!connectorManager.Settings.JoinDifferentStore && tcMoneySettings.TabPages.Contains(tpMappingStorerooms))
          {
            tcMoneySettings.TabPages.Remove(tpMappingStorerooms);
          }        
         
          // Importing products in unmapped storerooms can be toggled only while store joining is
          // enabled. Its stored checked state is restored either way.
          cbxImportProductInNotMapStoreroom.Enabled = connectorManager.Settings.JoinDifferentStore;
          cbxImportProductInNotMapStoreroom.Checked = connectorManager.Settings.ImportProductInNotMapStoreroom;

          cbxEuOss.Checked = connectorManager.Settings.UseEuOss;
        }
        finally
        {
          _EventLoadMappingCollectionsDisabled = false;
        }
        // This runs after the suppression flag is cleared, so the mapping grids are loaded from
        // the now-filled controls. isSettingsLoaded is set only after this step succeeds.
        LoadMappingCollections();
        RefreshFormMenu();
        isSettingsLoaded = true;
        if (tcMoneySettings.CanFocus)
          tcMoneySettings.Focus();
      }
      finally
      {
        unlockEvents();
      }
    }               

    // Přebírá focus pro nastavení konektoru.
    // True, jestliže se povedlo.
    public bool Activate()
    {
      if (tcMoneySettings.CanFocus)
      {
        tcMoneySettings.Focus();
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Reads the accounting year bounds for the selected agenda and year through MoneySetuper,
    /// using moneyAppPath. It returns without change while events are locked or when either combo
    /// has no selection. Any exception is logged through ProtocolSender and not rethrown.
    /// </summary>
    private void ReloadAccountingYear()
    {
      if (eventsLock > 0)
        return;

      DateTime? newDateTimeFrom, newDateTimeTo;
      try
      {
        if (cmbAgenda.SelectedItem == null || cmbYear.SelectedItem == null)
          return;

        MoneySetuper.SetupAccountingYearFromIniFile(moneyAppPath, (MoneyAgenda)cmbAgenda.SelectedItem, (MoneyYear)cmbYear.SelectedItem, out newDateTimeFrom, out newDateTimeTo);
        if (newDateTimeFrom.HasValue)
        {
          // The bounds are widened to the full DateTimePicker range before Value is set, because
          // DateTimePicker throws when Value falls outside MinDate and MaxDate. Older, narrower
          // bounds could otherwise reject the new date.
          dateTimeFrom.MinDate = DateTimePicker.MinimumDateTime;
          dateTimeFrom.MaxDate = DateTimePicker.MaximumDateTime;
          dateTimeFrom.Value = newDateTimeFrom.Value;
        }
        if (newDateTimeTo.HasValue)
        {
          dateTimeTo.MinDate = DateTimePicker.MinimumDateTime;
          dateTimeTo.MaxDate = DateTimePicker.MaximumDateTime;
          dateTimeTo.Value = newDateTimeTo.Value;
        }
      }
      catch (Exception exc)
      {
        ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Copies every control back into connectorManager.Settings, saves the three import schemas,
    /// fills the data folders from the selected e-shop, then persists the settings and applies the
    /// SQL configuration.
    /// </summary>
    private void Save()
    {
      connectorManager.Settings.MoneyAppPath = tbxMoneyS3AppPath.Text;

      // Both flags come from the same combo selection, so at most one of them can be true. None
      // leaves both false.
      connectorManager.Settings.UseAccountingYear = GetExportOrderYear(ExportOrderYear.None) == ExportOrderYear.Manually;
      connectorManager.Settings.UseAccountingYearFromMoney = GetExportOrderYear(ExportOrderYear.None) == ExportOrderYear.FromMoney;

      connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;

      connectorManager.Settings.OrderStateExportDisable = OrderStateExportDisableToString();

      connectorManager.Settings.OrderDescription = avleOrderDescription.Text;

      // Only the date part of each picker value is stored, dropping any time of day.
      connectorManager.Settings.AccountingYearFrom = dateTimeFrom.Value.Date;
      connectorManager.Settings.AccountingYearTo = dateTimeTo.Value.Date;

      connectorManager.Settings.LogServiceEnable = cbLogService.Checked;
      connectorManager.Settings.SetDeliveryAddressInOrder = cbSetDeliveryAddressInOrder.Checked;
      connectorManager.Settings.StylesheetLocation = txtStylesheetTemplatesLocation.Text;
      connectorManager.Settings.Password = txbPassword.Text;
      connectorManager.Settings.HomeCurrency = txbExternalHomeCurrency.Text;
      connectorManager.Settings.ProductParameterAsSelectable = chbProductParameterAsSelectable.Checked;
      connectorManager.Settings.LevelsOrdering = (LevelOrdering)((UIMappingHelper.ItemObject)cmbOrderingLevels.SelectedItem).Item;
      connectorManager.Settings.ImportWithSelectedLanguague = chbImportWithSelectedLanguague.Checked;
      connectorManager.Settings.ImportWithSelectedLanguagueID = (int)((UIMappingHelper.ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item;

      // With no level chosen, the level whose external ID is MAINCATEGORIZATION_LEVEL is stored.
      // If that lookup fails, an empty ID is stored with the categorization type.
      if (selectedLevel == null)
      {
        Level mainLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
        if (mainLevel != null)
        {
          connectorManager.Settings.Level = mainLevel.UniqueID;
          connectorManager.Settings.LevelType = (int)mainLevel.Type;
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

      // This block runs after the level choice above and overwrites it. Using the tree as
      // department stores the ROOT_LEVEL level, or an empty ID with the department type when that
      // level is not found.
      if (chbUseTreeAsDepartment.Checked)
      {
        Level rootLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("ROOT_LEVEL");

        if (rootLevel != null)
        {
          connectorManager.Settings.Level = rootLevel.UniqueID;
          connectorManager.Settings.LevelType = (int)rootLevel.Type;
        }
        else
        {
          connectorManager.Settings.Level = string.Empty;
          connectorManager.Settings.LevelType = Level.TYPE_DEPARTMENT;
        }
      }

      connectorManager.Settings.MoneyAgend = cmbAgenda.SelectedItem != null ? ((MoneyAgenda)cmbAgenda.SelectedItem).Code : null;
      connectorManager.Settings.MoneyYear = cmbYear.SelectedItem != null ? ((MoneyYear)cmbYear.SelectedItem).Code : null;
      // When no e-shop is selected, 0 is stored as the shop ID.
      connectorManager.Settings.MoneyIShopID = cmbIMoney.SelectedItem != null ? Convert.ToInt32(((MoneyEObchodConnector)cmbIMoney.SelectedItem).Shopid) : 0;

      connectorManager.Settings.IsDeliveryAddressAsItem = cbIsDeliveryAddressAsItem.Checked;
      connectorManager.Settings.DeliveryAddressItemDescription = txbDeliveryAddressItemDescription.Text;
      connectorManager.Settings.CustomerMoneyCategory = aleCustomerMoneyCategory.Text;
      connectorManager.Settings.UseRealStateStockStage = rdbRealState.Checked;
      connectorManager.Settings.UseCountPlusOrders = chbUseCountPlusOrders.Checked;
      connectorManager.Settings.UseCountMinusReservation = chbUseCountMinusReservation.Checked;
      connectorManager.Settings.UseNotNegativeCount = chbUseNotNegativeCount.Checked;
      connectorManager.Settings.UseTreeAsDepartment = chbUseTreeAsDepartment.Checked;
      connectorManager.Settings.UseDiscountAsAction = chbUseDiscountAsAction.Checked;
      connectorManager.Settings.UseCatNumfromPLU = chbCatNumfromPLU.Checked;
      connectorManager.Settings.ItemsInSetAsItemsInOrder = cbItemsInSetAsItemsInOrder.Checked;
      // The decimal value of the numeric control is truncated to int.
      connectorManager.Settings.DefaultAmountInStore = (int)nupDefaultAmountInStore.Value;

      connectorManager.Settings.OrderDescriptionFrom = (int)GetExportOrderDescriptionFrom(ExportOrderDescriptionFrom.Default);
      connectorManager.Settings.ExportBonusDiscount = cbxExportBonusCode.Checked;
      connectorManager.Settings.ExportVarSymbol = chbVarSymbolTransferAllowed.Checked;
      connectorManager.Settings.UseEuOss = cbxEuOss.Checked;

      // The VAT rate mapping is replaced with an empty list on every save.
      connectorManager.Settings.VatRateMapping = new List<Quaretix.InShop.DataConnectors.Configurations.Mapping>();      

      connectorManager.Settings.JoinDifferentStore = cbxJoinDifferentStore.Checked;

      // When store joining is off, any existing store mapping is cleared in place rather than
      // replaced.
      if (connectorManager.Settings.JoinDifferentStore)
        connectorManager.Settings.StoreMapping = UIMappingHelper.GetMappingValues(dgvMappingStorages);
      else
      {
        if (connectorManager.Settings.StoreMapping != null)
          connectorManager.Settings.StoreMapping.Clear();
      }

      connectorManager.Settings.ImportProductInNotMapStoreroom = cbxImportProductInNotMapStoreroom.Checked;

      // The price list, currency, country and store mappings are each rebuilt from their grid's
      // current rows.
      connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
      connectorManager.Settings.CurrencyMapping = UIMappingHelper.GetMappingValues(dgvCurrencies);
      connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);
      connectorManager.Settings.StoreMapping = UIMappingHelper.GetMappingValues(dgvMappingStorages);

      importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
      importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
      importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);

      

      // The e-shop data folders must be written into Settings before Settings.Save below, so that
      // they are persisted in the same save.
      SetDataLocationFromMoney();

      connectorManager.Settings.DataPath = tbxDataPath.Text;
      connectorManager.Settings.DllPath = tbxDllFilePath.Text;
      connectorManager.Settings.ExportVolumeDiscount = cbxExportVolumeDiscount.Checked;


      // With no price list selected, a fixed price list code is stored.
      connectorManager.Settings.DefaultMoneyPriceList = cmbDefaultMoneyPriceList.SelectedItem != null ? ((DatabaseRow)cmbDefaultMoneyPriceList.SelectedItem).Code : "Základní";

      connectorManager.Settings.Save();
      InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
      btnSaveChanges.Enabled = false;
    }

    /// <summary>
    /// Copies the export data, export picture and import folders, plus the zip flag, from the
    /// selected e-shop connector into Settings. When no connector is selected, these settings are
    /// left unchanged.
    /// </summary>
    private void SetDataLocationFromMoney()
    {
      if (cmbIMoney.SelectedItem != null)
      {
        // The default locations are built under the current user's profile folder.
        string user = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        string defaultSourceDataLocation = Path.Combine(user, @"AppData\Roaming\Quaretix InShop Manager\Datové konektory\MoneyConnector\Import\SourceDataLocation");
        string defaultSourceFileLocation = Path.Combine(user, @"AppData\Roaming\Quaretix InShop Manager\Datové konektory\MoneyConnector\Import\SourceFileLocation");
        string defaultTargetDataLocation = Path.Combine(user, @"AppData\Roaming\Quaretix InShop Manager\Datové konektory\MoneyConnector\Import\TargetDataLocation");

        var shopIDirectory = (MoneyEObchodConnector)
          cmbIMoney.SelectedItem;

        connectorManager.Settings.SourceDataLocation = cmbIMoney.SelectedItem != null ? shopIDirectory.Uncexpdatadir : defaultSourceDataLocation;
        connectorManager.Settings.SourceFileLocation = cmbIMoney.SelectedItem != null ? shopIDirectory.Uncexppicdir : defaultSourceFileLocation;
        connectorManager.Settings.TargetDataLocation = cmbIMoney.SelectedItem != null ? shopIDirectory.Uncimpdir : defaultTargetDataLocation;
        connectorManager.Settings.MoneyUsingZip = cmbIMoney.SelectedItem != null ? shopIDirectory.Zip : false;
      }
    }
  }
}
