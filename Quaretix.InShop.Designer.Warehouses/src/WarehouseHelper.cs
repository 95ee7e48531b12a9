/*
 * Loads the warehouse list when constructed and lets the user choose a warehouse, either at
 * startup or later. At startup the choice can be made without a dialog: when there is one
 * warehouse, or when the config says not to show the dialog and the stored index is in range.
 * Otherwise a WarehouseSelection dialog runs. After OK, edited warehouses are saved and each new
 * one gets a database from an install script, with progress shown in a wait form. The chosen index
 * and the show-again flag are then written to config.xml.
 */
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WaitForm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Warehouses
{
  public class WarehouseHelper
  {
    /// <summary>
    /// Handlers receive the dialog once it is visible, through frm_Shown, so callers can adjust it.
    /// </summary>
    public delegate void OnFormShown(WarehouseSelection frm);
    public event WarehouseHelper.OnFormShown FormShown;
    private DesignerInfrastructure infrastructure;
    private List<FullWarehouseInfo> warehouses;
    /// <summary>
    /// Cached result of the "Warehouses.Add" app setting, shared by all instances; null until it is
    /// first read.
    /// </summary>
    private static bool? _addNewWarehouseEnabled;
    public List<FullWarehouseInfo> Warehouses => warehouses;

    public WarehouseHelper(DesignerInfrastructure infrastructure)
    {
      this.infrastructure = infrastructure;
      ReadWarehouses();
    }

    /// <summary>
    /// Keeps the existing list object, so a reference taken from Warehouses stays the same list
    /// after a reload.
    /// </summary>
    public void ReadWarehouses()
    {
      if (warehouses == null)
        warehouses = new List<FullWarehouseInfo>();
      FullWarehouseInfo.ReadWareHouses(warehouses, this.infrastructure);
    }

    public bool SelectWarehouse(
      out FullWarehouseInfo warehouseInfo,
      out int index,
      bool starting)
    {
      warehouseInfo = (FullWarehouseInfo) null;
      index = -1;
      // An empty list at startup ends with an error dialog and false, but when not starting the
      // dialog still opens so warehouses can be added.
      if (warehouses.Count == 0 & starting)
      {
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1970), infrastructure.LanguageManager.GetString(1971), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      // A single warehouse at startup is returned at once, and no config values are written.
      if (warehouses.Count == 1 & starting)
      {
        warehouseInfo = warehouses[0];
        index = 0;
        return true;
      }
      using (WarehouseSelection warehouseSelection = new WarehouseSelection(infrastructure, warehouses))
      {
        warehouseSelection.Shown += new EventHandler(frm_Shown);
        warehouseSelection.ShowDialogCheckBoxEnabled = true;
        // The dialog is skipped only when the flag is "0" and a stored index exists. For example,
        // a stored "2" with three warehouses returns warehouses[2], while "5" or a non-number
        // falls through to the dialog.
        if (starting && infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime") == "0" && infrastructure.ConfigManager.ValueExists("Shop.BusinessLayer.Login", "SelectedWarehouse"))
        {
          if (!int.TryParse(infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"), out index))
            index = -1;
          if (index >= 0 && index <= warehouses.Count - 1)
          {
            warehouseInfo = warehouses[index];
            return true;
          }
        }
        if (warehouseSelection.ShowDialog() == DialogResult.OK)
        {
          warehouseInfo = warehouseSelection.SelectedWarehouse;
          // The index comes from the selected warehouse's Tag, not from a search of the list.
          index = (int) warehouseInfo.Tag;
          if (warehouseSelection.DataChanged)
            SaveWarehouses();
          string configuration1 = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime");
          string configuration2 = infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse");
          // Config is written only when something changed. For example, a stored "1" while the
          // user unchecks the box gives true != false, so it is saved.
          if (configuration1 == "1" != warehouseSelection.ShowDialogNextTime || configuration2 != index.ToString())
          {
            try
            {
              // The show-again flag is kept only while the dialog still has its checkbox enabled;
              // the index is always written.
              if (warehouseSelection.ShowDialogCheckBoxEnabled)
                infrastructure.ConfigManager.WriteValue("Shop.BusinessLayer.Login", "ShowSelectWarehouseDialogNextTime", warehouseSelection.ShowDialogNextTime ? "1" : "0");
              infrastructure.ConfigManager.WriteValue("Shop.BusinessLayer.Login", "SelectedWarehouse", index.ToString());
              infrastructure.ConfigManager.SaveConfig(Path.Combine(infrastructure.DesignerPaths.Config, "Config\\config.xml"));
            }
            catch (UnauthorizedAccessException ex)
            {
              // Admins, or users who cannot elevate, only see the error. Others may restart
              // elevated, and this thread exits if that restart succeeds.
              if (OSSecurity.IsAdmin() || !OSSecurity.RightsElevationAllowed)
              {
                MessageBox.Show(ex.Message, infrastructure.LanguageManager.GetString(3786), MessageBoxButtons.OK, MessageBoxIcon.Hand);
              }
              else
              {
                if (MessageBox.Show(infrastructure.LanguageManager.GetString(3523) + "\n" + ex.Source + "\n" + ex.Message, infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes && OSSecurity.RestartElevated(false))
                  Application.ExitThread();
              }
            }
          }
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Saving comes first, so newly added warehouses are stored before their databases are created.
    /// </summary>
    private void SaveWarehouses()
    {
      FullWarehouseInfo.SaveWarehouses(warehouses, infrastructure);
      CreateNewWarehouses();
    }

    public static string CreateHash(string inpPassword)
    {
      return Quaretix.InShop.DataExchange.InshopInstaller.PasswordHash(inpPassword);
    }

    private void CreateNewWarehouses()
    {
      // New warehouses are counted first, so no wait form appears when none were added.
      int num = 0;
      foreach (FullWarehouseInfo warehouse in warehouses)
      {
        if (warehouse.IsNew)
          ++num;
      }
      if (num == 0)
        return;
      using (WaitFormHelper wfh = new WaitFormHelper(infrastructure, false))
      {
        wfh.SetInfoLabel(infrastructure.LanguageManager.GetString(1991));
        wfh.Show();
        CommandExecutor cmdEx = new CommandExecutor();
        cmdEx.Tag = wfh;
        cmdEx.Progress += new CommandExecutor.OnProgress(cmdEx_Progress);
        // The script is loaded once; only the replacement values change for each warehouse.
        cmdEx.LoadCommandsFromFile(Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, "UpgradeDB\\installdb.sql"));
        for (int index = 0; index <= warehouses.Count - 1; ++index)
        {
          if (warehouses[index].IsNew)
          {
            cmdEx.ConnectionString = string.Format("Data Source={0}; User ID={1};Password={2}", warehouses[index].DBServerName, warehouses[index].ServerLogin, warehouses[index].ServerPassword);
            // ReplaceTable persists across loop passes, so each placeholder is overwritten for
            // every new warehouse.
            if (cmdEx.ReplaceTable.ContainsKey("<DBNAME>"))
              cmdEx.ReplaceTable["<DBNAME>"] = warehouses[index].DatabaseName;
            else
              cmdEx.ReplaceTable.Add("<DBNAME>", warehouses[index].DatabaseName);
            // Single quotes are doubled so the login can sit inside an SQL string literal.
            cmdEx.ReplaceTable["<USERLOGIN>"] = warehouses[index].UserLogin.Replace("'", "''");
            // The script receives the password hash, not the plain password.
            cmdEx.ReplaceTable["<USERPASSWORD>"] = CreateHash(warehouses[index].UserPassword);
            wfh.SetInfoLabel(string.Format(infrastructure.LanguageManager.GetString(1990), warehouses[index].WarehouseName));
            try
            {
              cmdEx.ExecuteCommands();
            }
            catch (Exception ex)
            {
              // A failure is reported with the command that was running, and the loop goes on to
              // the next warehouse.
              StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2028), string.Format(infrastructure.LanguageManager.GetString(2029), ex.ToString(), cmdEx.ActualCommand), MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
            }
          }
        }
      }
    }

    /// <summary>
    /// The sender's Tag holds the WaitFormHelper assigned in CreateNewWarehouses.
    /// </summary>
    private void cmdEx_Progress(object sender, int index, int max)
    {
      ((WaitFormHelper) ((CommandExecutor) sender).Tag).SetProgressBarMaxValue(max);
      ((WaitFormHelper) ((CommandExecutor) sender).Tag).SetProgressBarValue(index);
    }

    private void frm_Shown(object sender, EventArgs e)
    {
      if (FormShown == null)
        return;
      FormShown((WarehouseSelection) sender);
    }

    public static bool AddNewEnabled => getAddNewWarehouseEnabled();

    /// <summary>
    /// Read once, then cached. The values "disabled", "0" and "false", in any letter case, turn
    /// adding off; a missing setting or any other value leaves it on.
    /// </summary>
    private static bool getAddNewWarehouseEnabled()
    {
      if (_addNewWarehouseEnabled.HasValue)
        return _addNewWarehouseEnabled.Value;
      bool flag = true;
      object appSetting = System.Configuration.ConfigurationManager.AppSettings["Warehouses.Add"];
      if (appSetting != null && (appSetting.ToString().ToLower() == "disabled" | appSetting.ToString().ToLower() == "0" | appSetting.ToString().ToLower() == "false"))
        flag = false;
      _addNewWarehouseEnabled = new bool?(flag);
      return flag;
    }
  }
}
