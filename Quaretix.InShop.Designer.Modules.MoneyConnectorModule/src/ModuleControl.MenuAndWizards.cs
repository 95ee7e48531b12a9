/*
 * Part of a settings control that links the shop to an external accounting program: it finds the
 * program's executable, loads its agendas, price lists and storerooms, and fills mapping grids
 * that pair shop price lists, countries, currencies and storerooms with external codes. Toolbar
 * buttons are enabled from the user's rights and from whether conversion from the older link is
 * still required, and a warning panel plus a persisted "MoneyConnectorReady" flag show that state.
 * Import, export and convert all go through ShowWizard, which saves, generates the connector
 * config, opens the matching wizard and then refreshes the history and, when data changed, other
 * modules. Edits call SaveEnable, which allows saving only while eventsLock and both save-enabler
 * counters are zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Customers;
using Quaretix.InShop.DataConnectors.Orders;
using Quaretix.InShop.Designer.App.Module;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.DataExchange.Log;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.DataConvertorWizard;
using Quaretix.InShop.MoneyConnectors;
using static Quaretix.InShop.MoneyConnectors.MoneySetuper;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
  public partial class ModuleControl : UserControl
  {
    /// <summary>
    /// Keeps the delegate currently attached to btnErrorAgends.Click so SetMoneyAppPath can detach
    /// it before attaching a new one; without it, each reload would stack another handler and one
    /// click would open several error forms.
    /// </summary>
    private EventHandler errorAgendsClickHandler;

    /// <summary>
    /// Asks five other designer modules, addressed by fixed GUIDs, to run their "Refresh" method;
    /// the last call also passes "Manufacturers,Properties" as its single argument.
    /// </summary>
    private void RefreshDataInModules()
    {
      InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid((string) "BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh", new object[0]);
      InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid((string) "7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh", new object[0]);
      InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid((string) "2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), false, "Refresh", new object[0]);
      InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid((string) "1D518F87-CD77-405d-97EE-C0621487B75A"), false, "Refresh", new object[0]);
      InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid((string) "FDFE6679-F551-4773-96A9-3E84B009E92F"), false, (string) "Refresh", (object) "Manufacturers,Properties");
    }

    /// <summary>
    /// Reloads valid external price lists and storerooms for the selected agenda and shop, then
    /// rebuilds the four mapping grids from the shop's collections and the saved mappings.
    /// </summary>
    private void LoadMappingCollections()
    {
      // Lets callers suppress this reload while they change several combo boxes in a row.
      if (_EventLoadMappingCollectionsDisabled)
      {
        return;
      }
      // All three selections and a program path are required; otherwise the grids keep their
      // current content.
      if (!string.IsNullOrEmpty(moneyAppPath) && cmbAgenda.SelectedItem != null && cmbYear.SelectedItem != null && cmbIMoney.SelectedItem != null)
      {
        int shopid = ((MoneyEObchodConnector)cmbIMoney.SelectedItem).Shopid;
        MoneyAgenda selectedItem = (MoneyAgenda)cmbAgenda.SelectedItem;
        validPrices = selectedItem.GetBasicPriceLists(shopid);
        validExtendPrices = selectedItem.GetExtendedPriceListsWihoutBasic(shopid);
        if (_hasRightsToSetting)
        {
          CreateContextMenuPriceLists();
        }
        List<DatabaseRow> list = new List<DatabaseRow>((IEnumerable<DatabaseRow>) validPrices);
        // The price-list grid is checked against the basic lists plus every list returned for the
        // shop, a wider set than the context menu offers.
        list.AddRange((IEnumerable<DatabaseRow>) selectedItem.GetAllPriceLists(shopid));
        try
        {
          // If reading storerooms fails, a message is shown and the previous validStorerooms value
          // is still used for the menu and grid below.
          validStorerooms = selectedItem.StoreroomList;
        }
        catch (Exception ex)
        {
          int num = (int) MessageBox.Show("Nelze získat seznam skladů z Money Sx. \n\n" + ex.Message, "Chyba při komunkaci s DB Money Sx!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        UIMappingHelper.CreateContextMenu(dgvMappingStorages, validStorerooms);
        UIMappingHelper.BuildDataGridViewRow(dgvPriceLists, (BasicCollection) InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(), connectorManager.Settings.PriceListMapping, list, (UIMappingHelper.GetString) (o => ((PriceList) o).Name));
        // Countries and currencies are passed no list of valid values.
        UIMappingHelper.BuildDataGridViewRow(dgvCountries, (BasicCollection) InstanceInfo.Infrastructure.BusinessCore.GetCountries(), connectorManager.Settings.CountryMapping, (List<DatabaseRow>) null, (UIMappingHelper.GetString) (o => ((Quaretix.InShop.BusinessLayer.Country) o).Name));
        UIMappingHelper.BuildDataGridViewRow(dgvCurrencies, (BasicCollection) InstanceInfo.Infrastructure.BusinessCore.GetCurrencies(), connectorManager.Settings.CurrencyMapping, (List<DatabaseRow>) null, (UIMappingHelper.GetString) (o => ((Currency) o).Code));
        UIMappingHelper.BuildDataGridViewRow(dgvMappingStorages, (BasicCollection) InstanceInfo.Infrastructure.BusinessCore.GetStorerooms(), connectorManager.Settings.StoreMapping, validStorerooms, (UIMappingHelper.GetString) (storeroom => ((Storeroom) storeroom).Name));
      }
    }

    /// <summary>
    /// Rebuilds the price-list grid's context menu from basic and extended price lists, then
    /// appends a refresh item; it is only called when the user may change settings.
    /// </summary>
    private void CreateContextMenuPriceLists()
    {
      List<DatabaseRow> validValues = new List<DatabaseRow>((IEnumerable<DatabaseRow>) validPrices);
      validValues.AddRange((IEnumerable<DatabaseRow>) validExtendPrices);
      UIMappingHelper.CreateContextMenu(dgvPriceLists, validValues, InstanceInfo.Infrastructure.LanguageManager.GetString((Control) this, "AddPriceList"), true);
      UIMappingHelper.AddToContextMenu(dgvPriceLists, validValues);
      // The separator goes in only when entries exist, so an empty menu does not start with a
      // separator.
      if (dgvPriceLists.ContextMenuStrip.Items.Count > 0)
      {
        dgvPriceLists.ContextMenuStrip.Items.Add((ToolStripItem) new ToolStripSeparator());
      }
      var refreshPriceListsItem = new ToolStripMenuItem
      {
        Text = InstanceInfo.Infrastructure.LanguageManager.GetString((Control) this, "RefreshPriceList")
      };
      refreshPriceListsItem.Click += new EventHandler(toolStripMenuItemPriceLists_Click);
      dgvPriceLists.ContextMenuStrip.Items.Add((ToolStripItem) refreshPriceListsItem);
    }

    /// <summary>
    /// Reloads price lists straight from the external program, passing path, password, DLL path and
    /// data path, instead of the agenda's parameterless getters used in LoadMappingCollections,
    /// then rebuilds the menu.
    /// </summary>
    private void toolStripMenuItemPriceLists_Click(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(moneyAppPath) || cmbAgenda.SelectedItem == null || cmbYear.SelectedItem == null ||
          cmbIMoney.SelectedItem == null) return;
      var selectedItem = (MoneyAgenda) cmbAgenda.SelectedItem;
      var shopid = ((MoneyEObchodConnector) cmbIMoney.SelectedItem).Shopid;
      validPrices      = selectedItem.GetBasicPriceLists(selectedItem.Code, shopid, this.moneyAppPath, connectorManager.Settings.Password, connectorManager.Settings.DllPath, connectorManager.Settings.DataPath);
      validExtendPrices = selectedItem.GetExtendedPriceListsWihoutBasic(selectedItem.Code, shopid, this.moneyAppPath, connectorManager.Settings.Password, connectorManager.Settings.DllPath, connectorManager.Settings.DataPath);
      if (_hasRightsToSetting)
      {
        CreateContextMenuPriceLists();
      }
    }

    /// <summary>
    /// Sets the export, import and convert buttons and the warning for one of three states: no
    /// agenda or year selected, conversion still required, or ready.
    /// </summary>
    private void RefreshFormMenu()
    {
      try
      {
        if (cmbAgenda.SelectedItem == null || cmbYear.SelectedItem == null)
        {
          tsbExport.Enabled = false;
          tsbImport.Enabled = false;
          tsbConvert.Enabled = false;
          showWarning(DCWarningSetupEnum.MainSetupMissing);
        }
        else
        {
          ((MoneyConnectorConvertor) connectorManager.Convertor).Agenda = cmbAgenda.SelectedItem != null ? ((NameAndCode) (cmbAgenda.SelectedItem as MoneyAgenda)).Code : "";
          // The convertor's Agenda is set on the line above before this check, so the answer
          // refers to the selected agenda.
          if (connectorManager.Convertor.IsConvertRequire())
          {
            tsbExport.Enabled = false;
            tsbImport.Enabled = false;
            // While conversion is required, only conversion can run, and only with catalog-run or
            // setting rights.
            tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
            showWarning(DCWarningSetupEnum.ConvertRequired);
          }
          else
          {
            tsbExport.Enabled = _userRights.CanRunCustomers || _userRights.CanRunOrders;
            tsbImport.Enabled = _userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers;
            tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
            hideWarning();
          }
        }
      }
      catch (Exception)
      {
        // If the state check throws, the buttons fall back to plain rights and the warning is
        // hidden, as in the ready state.
        tsbExport.Enabled = _userRights.CanRunCustomers || _userRights.CanRunOrders;
        tsbImport.Enabled = _userRights.CanRunCatalog || _userRights.CanRunOrders || _userRights.CanRunCustomers;
        tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;
        hideWarning();
      }
    }

    /// <summary>
    /// Looks the key up in the strings scoped to this control, then under the "Exchanges" group
    /// with the "DataConnectorModuleLibrary." prefix, and returns def when every lookup yields null
    /// or empty or no language manager exists.
    /// </summary>
    private string getText(string key, string def)
    {
      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        string result = InstanceInfo.Infrastructure.LanguageManager.GetString((Control)this, key);
        if (string.IsNullOrEmpty(result))
          result = InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary." + key);
        if (string.IsNullOrEmpty(result))
        {
          result = InstanceInfo.Infrastructure.LanguageManager.GetString((Control)this, key);
        }
        if (string.IsNullOrEmpty(result))
          return def;
        else
          return result;
      }
      else
        return def;
    }

    /// <summary>
    /// Shows the warning panel and stores MoneyConnectorReady = false; captions and messages come
    /// from getText with built-in fallback texts.
    /// </summary>
    private void showWarning(DCWarningSetupEnum warning)
    {
      warningControl.Visible = true;
      InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "MoneyConnectorReady", false);
      switch (warning)
      {
        case DCWarningSetupEnum.MainSetupMissing:
        {
          warningControl.Caption = getText("captionMainSetupMissing", "Chybí základní údaje propojení");
          warningControl.Message = getText("msgMainSetupMissing", "Není zvolena agenda nebo účetní rok používaný v Money. Tento údaj je nutný k propojení s Money!");
          break;
        }
        case DCWarningSetupEnum.ConvertRequired:
        {
          warningControl.Caption = getText("captionConvertRequired", "Nebyl proveden přechod ze starého propojení");
          warningControl.Message = getText("msgConvertRequired", "Je zapotřebí provést přechod ze starého propojení nebo v průvodci přechodem zvolit, že nebylo staré propojení používáno.");
          break;
        }
      }
    }

    /// <summary>
    /// Counterpart of showWarning: hides the panel and stores MoneyConnectorReady = true.
    /// </summary>
    private void hideWarning()
    {
      warningControl.Visible = false;
      InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "MoneyConnectorReady", true);
    }

    #region public

    /// <summary>
    /// Opens the wizard for the mode; every exception inside is logged through ProtocolSender and
    /// not shown to the user.
    /// </summary>
    public void ShowWizard(WizardMode wizardMode)
    {
      try
      {
        // The access string names both a run right and a setting right; without access, a
        // permission error dialog is shown and nothing runs.
        var hasRightsToSetting = InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.ES.RUN|MANAGER.ES.SETTING");

        if (!hasRightsToSetting)
        {
          var userMsgTitle = getText("captionPermissionMissing");
          var userMsg = getText("msgExchangeRunIsProhibited");

          StandardHTMLDialog.Show(userMsgTitle, userMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        if (!ESRestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure, "money", false))
        {
          return;
        }

        // Settings are saved before GenerateConfig so the config is built from what the form
        // currently shows.
        Save();

        var checkConnetionConditionsResult = connectorManager.GenerateConfig();

        // A null result ends silently; an invalid one shows its ToString text in a message box.
        if (checkConnetionConditionsResult != null && checkConnetionConditionsResult.IsValid)
        {
          var dataChanged = false;
          if (wizardMode == WizardMode.Convert)
          {
            var convertorForm = new DataConvertorForm(connectorManager.Convertor);
            // Encrypted key data stays open for the whole dialog, including any wizard chained
            // from it, and the finally block closes it even when the dialog throws.
            connectorManager.Convertor.OpenKeyDataEncrypted();
            try
            {
              convertorForm.ShowDialog(ParentForm);
              // The convert dialog can request another wizard mode, which is opened through a
              // recursive ShowWizard call.
              if (convertorForm.OpenWizard != null)
                ShowWizard(convertorForm.OpenWizard.Value);
            }
            finally
            {
              connectorManager.Convertor.CloseKeyDataEncrypted();
            }
            // Conversion may clear the convert-required state, so the buttons and warning are
            // recomputed.
            RefreshFormMenu();
          }
          else
          {
            var importForm = new ExchangeWizard(wizardMode, connectorManager, _userRights);
            importForm.ShowDialog(ParentForm);
            dataChanged = importForm.DataWereChanged;
            if (dataChanged)
              InstanceInfo.Infrastructure.FormPlacementManager.saveProperty(null, string.Empty, "LastUsedES", "Money");
          }
          RefreshHistory();

          if (dataChanged)
          {
            RefreshDataInModules();
          }
        }
        else
        {
          if (checkConnetionConditionsResult != null)
            MessageBox.Show(checkConnetionConditionsResult.ToString());
        }
      }
      catch (Exception msgEx)
      {
        ProtocolSender.Instance.LogException(msgEx, InstanceInfo.Infrastructure);
      }
    }

    #endregion

    #region private
    private void RefreshHistory()
    {
      logProtocolExplorer1.DataRefresh();
    }
    /// <summary>
    /// Returns defaultValue when nothing is selected or the selection is not an ItemObject;
    /// otherwise it casts the item's payload.
    /// </summary>
    private ExportOrderYear GetExportOrderYear(ExportOrderYear defaultValue = ExportOrderYear.None)
    {
      var value = cmbExportOrderYears.SelectedItem as UIMappingHelper.ItemObject;
      return value == null ? defaultValue : (ExportOrderYear)value.Item;
    }

    private ExportOrderDescriptionFrom GetExportOrderDescriptionFrom(ExportOrderDescriptionFrom defaultValue)
    {
      var value = cmbOrderDescription.SelectedItem as UIMappingHelper.ItemObject;
      return value == null ? defaultValue : (ExportOrderDescriptionFrom)value.Item;
    }

    /// <summary>
    /// Returns true and enables the save button for users with setting rights only when eventsLock,
    /// saveButtonEnablerData and saveButtonEnablerDll are all zero; any non-zero counter disables
    /// it and returns false.
    /// </summary>
    private bool SaveEnable()
    {
      tsbConvert.Enabled = _userRights.CanRunCatalog || _hasRightsToSetting;

      if (eventsLock == 0 && saveButtonEnablerData == 0 && saveButtonEnablerDll == 0)
      {
        btnSaveChanges.Enabled = _hasRightsToSetting;

        // The wrong-path flags are cleared only when all counters are zero.
        bWrongDataPathCounted = false;
        bWrongDllPathCounted = false;

        return true;
      }
      else
      {
        btnSaveChanges.Enabled = false;
        return false;
      }
    }

    /// <summary>
    /// Nastavi cestu k Money a nacte data z Money - viz. fce SetMoneyAppPath(string aMoneyAppPath)
    /// </summary>
    /// <param name="autoShowMoneyFinderForm">automaticky otevrit dialog pro vyber Money, pokud cesta k Money neexistuje</param>
    private bool SetMoneyAppPath(bool autoShowMoneyFinderForm)
    {
      // The default path is built under the Program Files special folder, so the result depends on
      // the OS and process bitness.
      return SetMoneyAppPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Solitea\Money S3\MonS3.exe"), autoShowMoneyFinderForm);
    }

    /// <summary>
    /// Nastavi cestu k Money a nacte data z Money - agendy a ucetni roky.
    /// </summary>
    /// <param name="moneyAppPath">cesta k Money</param>
    /// <param name="autoShowMoneyFinderForm">automaticky otevrit dialog pro vyber Money, pokud cesta k Money neexistuje</param>
    private bool SetMoneyAppPath(string moneyAppPath, bool autoShowMoneyFinderForm)
    {
      // Data sources and the stored path are cleared first, so any failure below leaves
      // moneyAppPath empty and the combos unbound.
      cmbAgenda.DataSource = null;
      cmbYear.DataSource = null;
      cmbIMoney.DataSource = null;

      this.moneyAppPath = string.Empty;

      if (!string.IsNullOrEmpty(moneyAppPath) && File.Exists(moneyAppPath))
      {
        try
        {
          this.moneyAppPath = moneyAppPath;
          tbxMoneyS3AppPath.Text = this.moneyAppPath;

          var moneyAgends = MoneySetuper.GetAgends(moneyAppPath, connectorManager.Settings.Password, connectorManager.Settings.DllPath, connectorManager.Settings.DataPath);

          bool exitsMsg = false;

          // Stops at the first agenda with messages; its only purpose is to decide whether the
          // error button is shown.
          foreach (MoneyAgenda a in moneyAgends)
          {
            if (a.ErrorMesagess != null && a.ErrorMesagess.Count != 0)
            {
              exitsMsg = true;
              break;
            }
          }

          btnErrorAgends.Visible = exitsMsg;

          if (errorAgendsClickHandler != null)
            btnErrorAgends.Click -= errorAgendsClickHandler;
          errorAgendsClickHandler = null;

          if (exitsMsg)
          {
            // The handler captures moneyAgends and collects every message of every agenda only
            // when clicked.
            errorAgendsClickHandler = delegate
            {
              var form = new AgendErrorsForm();

              var erros = new List<string>();

              foreach (MoneyAgenda a in moneyAgends)
              {
                if (a.ErrorMesagess != null && a.ErrorMesagess.Count != 0)
                {
                  foreach (string s in a.ErrorMesagess)
                  {
                    erros.Add(s);
                  }
                }
              }

              form.SetErrors(erros);
              form.ShowDialog();
            };
            btnErrorAgends.Click += errorAgendsClickHandler;
          }

          // Index-change handling is switched off while binding; the finally block restores it
          // even if binding throws.
          _cmbAgenda_EventIndexChangedDisabled = true;
          try
          {
            cmbAgenda.ValueMember = "Code";
            cmbAgenda.DisplayMember = "Name";
            cmbAgenda.DataSource = moneyAgends;

            // Binding selects the first item automatically; -1 clears that so the selection below
            // decides.
            cmbAgenda.SelectedIndex = -1;
          }
          finally
          {
            _cmbAgenda_EventIndexChangedDisabled = false;
          }

          if (!string.IsNullOrEmpty(connectorManager.Settings.MoneyAgend))
          {
            // A stored code matching no agenda leaves the combo with no selection, and
            // FirstOrDefault yields null in that case.
            cmbAgenda.SelectedItem = MoneySetuper.Agends.FirstOrDefault(x => x.Code == connectorManager.Settings.MoneyAgend);
          }
          else
          {
            if (cmbAgenda.Items.Count > 0) cmbAgenda.SelectedItem = cmbAgenda.Items[0];
          }

          // Accounting years depend on the agenda, so they are reloaded after it is chosen.
          ReloadAccountingYear();

          SaveEnable();
          return true;
        }
        catch (Exception ex)
        {
          // After this message control falls through to return false.
          string msg = InstanceInfo.Infrastructure.LanguageManager.GetString(this, "AppPahtMessage");
          MessageBox.Show(msg + "\n\n" + ex.ToString(), "Exception");
        }
      }
      else if (autoShowMoneyFinderForm)
        return _hasRightsToSetting ? ShowMoneyFinderForm(true) : false;

      return false;
    }

    /// <summary>
    /// Opens the finder preset with the current path; on OK, SetMoneyAppPath runs with
    /// autoShowMoneyFinderForm false, so a bad choice does not reopen the finder.
    /// </summary>
    private bool ShowMoneyFinderForm(bool isAutoFinderMode)
    {
      var moneyFinderForm = new MoneyFinderForm();
      moneyFinderForm.IsAutoFinderMode = isAutoFinderMode;
      moneyFinderForm.MoneyAppPath = moneyAppPath;

      if (moneyFinderForm.ShowDialog() == DialogResult.OK)
        return SetMoneyAppPath(moneyFinderForm.MoneyAppPath, false);
      else
        return false;
    }

    /// <summary>
    /// Colors a cell white when it is empty or its text equals the Code of some valid row, and
    /// light salmon otherwise; for example "X1" with valid codes "A" and "B" turns salmon.
    /// </summary>
    private void DataGridViewCellValidDecorate(DataGridViewCellPaintingEventArgs e, List<DatabaseRow> validValues)
    {
      string cellValue = e.Value as string;
      e.CellStyle.BackColor = !(!string.IsNullOrEmpty(cellValue) && !validValues.Exists((i) => i.Code == cellValue)) ? Color.White : Color.LightSalmon;
    }

    #endregion private

    private void ModuleControl_Load(object sender, EventArgs e)
    {
      btnSaveChanges.Enabled = false;

      // Event locking wraps initialization so change handlers fired by localization and setup are
      // not treated as edits.
      lockEvents();
      try
      {
        if ((!ESRestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure, "MoneyS3", false)))
        {
          string message = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(5131), "Money S3");
          wpMoneyS3Warning.AddError(message, InstanceInfo.Infrastructure.LanguageManager.GetString(5132), "btnActivateMoneyS3");
          wpMoneyS3Warning.OnActionButtonClick += WpMoneyS3Warning_OnActionButtonClick;
        }

        // The export settings tab is removed on every load, so it never appears.
        if (tcMoneySettings.TabPages.Contains(tpExportSettings))
          tcMoneySettings.TabPages.Remove(tpExportSettings);

        InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

        tsbExport.Image = (Image)((resources.GetObject("btnExport.Image")));
        tsbImport.Image = (Image)((resources.GetObject("btnImport.Image")));
      }
      finally
      {
        unlockEvents();
      }
    }

    /// <summary>
    /// Shorthand that passes null as the default, so a key missing from every lookup yields null.
    /// </summary>
    private string getText(string key)
    {
      return getText(key, null);
    }
    private void WpMoneyS3Warning_OnActionButtonClick(object sender, WarningButtonEventArgs e)
    {
      System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = "https://shop-vendor.example/kontakty/", UseShellExecute = true });
    }

    private void btnSelectLevel_Click(object sender, EventArgs e)
    {
      var level = CategorySelectorHelper.ShowDialog(new List<EnumLevelType>() { EnumLevelType.Groups });
      if (level != null)
      {
        avleNewLevelParentLevel.Text = level.Name;
        selectedLevel = level;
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

    private void avleHomeCurrency_TextChanged(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(txbExternalHomeCurrency.Text))
        txbExternalHomeCurrency.BackColor = Color.LightSalmon;
      else
        txbExternalHomeCurrency.BackColor = Color.White;
    }

    /// <summary>
    /// An empty parent level raises eventsLock on each such change, which keeps SaveEnable from
    /// enabling saving; a non-empty text lowers it again without going below zero.
    /// </summary>
    private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(avleNewLevelParentLevel.Text))
      {
        avleNewLevelParentLevel.BackColor = Color.LightSalmon;
        eventsLock++;
      }
      else
      {
        avleNewLevelParentLevel.BackColor = Color.White;
        if (eventsLock > 0) eventsLock--;
      }

      btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
      SaveEnable();
    }

    private void avleOrderDescription_TextChanged(object sender, EventArgs e)
    {
      SaveEnable();
    }

    /// <summary>
    /// If the start is moved past the end, the end becomes the start plus one day, e.g. from the
    /// 10th with the end on the 5th, the end becomes the 11th.
    /// </summary>
    private void dateTimeFrom_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        SaveEnable();

        DateTime dtFrom = dateTimeFrom.Value;
        DateTime dtTo = dateTimeTo.Value;

        if (dateTimeFrom.Value > dateTimeTo.Value)
        {
          dateTimeTo.Value = dateTimeFrom.Value.AddDays(1);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void dateTimeTo_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        SaveEnable();

        DateTime dtFrom = dateTimeFrom.Value;
        DateTime dtTo = dateTimeTo.Value;

        if (dateTimeFrom.Value > dateTimeTo.Value)
        {
          // Mirror rule: an end before the start moves the start to one day before the end.
          dateTimeFrom.Value = dateTimeTo.Value.AddDays(-1);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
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
      ShowWizard(WizardMode.Convert);
    }

    /// <summary>
    /// Ctrl+S saves from any control wired to this handler.
    /// </summary>
    private void AnyKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Control && e.KeyCode == Keys.S)
      {
        Save();
      }
    }

    #region Auto save settings

    private void btnSaveChanges_Click(object sender, EventArgs e)
    {
      Save();
    }

    /// <summary>
    /// Removes every semicolon from the edited cell's text, so "A;B" is stored as "AB".
    /// </summary>
    private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        if (sender is DataGridView && (sender as DataGridView).CurrentCell != null && (sender as DataGridView).CurrentCell.Value != null)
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

    /// <summary>
    /// The valid list is rebuilt from basic and extended price lists on each painted cell.
    /// </summary>
    private void dgvPriceLists_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      var allValidPrices = new List<DatabaseRow>(validPrices);
      allValidPrices.AddRange(validExtendPrices);
      DataGridViewCellValidDecorate(e, allValidPrices);
    }

    private void dgvVatRates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
    }

    private void cbLogService_CheckedChanged(object sender, EventArgs e)
    {
      // The confirmation runs only when SaveEnable reports that saving is possible.
      if (SaveEnable())
      {
        CheckBox cb = (CheckBox)sender;
        if (!cb.Checked)
        {
          // Answering No re-checks the box; that raises this handler again with Checked true, so
          // no second prompt appears.
          if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "LogServiceDisableMessage"), "Log service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            cb.Checked = true;
        }
      }
    }

    private void cbSetDeliveryAddressInOrder_CheckedChanged(object sender, EventArgs e)
    {
      SaveEnable();
    }

    private void btnStylesheetBrowse_Click(object sender, EventArgs e)
    {
      // The dialog starts at the path already typed, and the text box changes only when the user
      // confirms.
      fbdStylesheetLocation.SelectedPath = txtStylesheetTemplatesLocation.Text;
      fbdStylesheetLocation.RootFolder = Environment.SpecialFolder.Desktop;

      if (fbdStylesheetLocation.ShowDialog(this) == DialogResult.OK)
        txtStylesheetTemplatesLocation.Text = fbdStylesheetLocation.SelectedPath;
    }

    #endregion Auto save settings

  }


}
