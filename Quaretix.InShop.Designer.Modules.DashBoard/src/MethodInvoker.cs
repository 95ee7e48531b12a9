/*
 * Exposes DashBoard module entry points that other modules reach through ModuleMethodInvoker.
 * Suspend and Resume flip the shared InstanceInfo.Suspended flag, CheckAgendsStatus passes the
 * call to the current InstanceInfo, and ReloadSQLConfig reloads the SQL configuration when
 * infrastructure exists.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Entities.Settings;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.BusinessLayer;




namespace Quaretix.InShop.Designer.Modules.DashBoard
{
  #region M e t h o d    I n v o k e r    i n t e r f a c e   i m p l e m e n t a t i o n

  public class MethodInvoker : ModuleMethodInvoker
  {
    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {
    }

    public void ActiveLanguageChanged(Language language)
    {
      if (InstanceInfo.Instance != null) {
      }
    }

    public void CheckAgendsStatus()
    {
      InstanceInfo.Instance.CheckAgendsStatus();
    }

    public void Suspend()
    {
      InstanceInfo.Suspended = true;
    }

    public void Resume()
    {
      InstanceInfo.Suspended = false;
    }

    public void ReloadSQLConfig()
    {
      // When Infrastructure is null, the reload is skipped instead of failing.
      if (InstanceInfo.Infrastructure != null)
        InstanceInfo.Infrastructure.SQLConfig.LoadConfig();
    }
  }

  #endregion
}
