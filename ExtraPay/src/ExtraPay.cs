/*
 * Registers a designer module that adds one tree item and fills the client area with a shared
 * ModuleControl. All state lives in the static fields of InstanceInfo. InitInfrastructure must run
 * before CreateTreeItems, which reads the language manager and module instance. CreatingInstance
 * must run before Show or ContentTreeNodeSelected, because both use InstanceInfo.Instance.
 * InvokeMethod passes each call to a new MethodInvoker, whose ContentTreeNodeSelected asks the
 * control to show its codebook. DisposingInstance disposes that control and clears it, so the next
 * CreatingInstance builds a new one.
 */
using System;
using System.Text;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Buttons;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public class ExtraPay : IRestrictedDesignerModule
  {
    public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

    public Guid ModuleUniqueID
    {
      // A new Guid is built on each read, but it is parsed from the same literal, so every read
      // gives an equal value.
      get { return new Guid("{A1BD0C09-FC05-41b7-A0C1-0EC7B3316058}"); }
    }

    public string ModuleName
    {
      get { return GetType().Name; }
    }

    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.WholeForm; }
    }

    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.ClientArea; } 
    }

    public UserControl ClientInstance
    {
      // This is null until CreatingInstance runs, and null again after DisposingInstance.
      get { return InstanceInfo.Instance; }
    }

    public bool CanDispose
    {
      get { return true; }
    }

    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
      // These fields are static, so every ExtraPay object, ModuleControl and MethodInvoker shares
      // them, and a later call overwrites them.
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    public void CreateMenuItems(MenuItems menuItems)
    {
    }

    public void CreateTreeItems(TreeItems treeItems)
    {
      // The tooltip is looked up by string key, while the item text below uses numeric id 2532.
      String hint = InstanceInfo.Infrastructure.LanguageManager.GetString("ExtraPayModule.AgendTreeItem1.ToolTip");

      treeItems.Items.Add(
            new TreeItemInfo(
                InstanceInfo.ModuleInstance.ModuleUniqueID,
                600000900,      // Agend Unique ID
                10002,          // image index
                50000,          // order in treeview in group
                InstanceInfo.Infrastructure.LanguageManager.GetString(2532), // text
                hint,
                global::ExtraPay.Properties.Resources.priplatky
            )
        );
    }

    public void CreateToolBars(ToolBars toolBars)
    {

    }

    public Boolean CreatingInstance()
    {
      // An existing control is reused, so repeated calls never create a second one; the method
      // always returns true.
      if (InstanceInfo.Instance == null)
        InstanceInfo.Instance = new ModuleControl();
      return true;
    }

    public Boolean Show(ScrollableControl clientArea)
    {
      // Only the docking is set. The clientArea argument is not used, and this throws if
      // CreatingInstance has not run.
      InstanceInfo.Instance.Dock = DockStyle.Fill;

      return true;
    }

    public Boolean DisposingInstance()
    {
      if (InstanceInfo.Instance != null)
      {
        lock (InstanceInfo.Instance)
        {
          InstanceInfo.Instance.Dispose();
          InstanceInfo.Instance = null;
        }
      }
      return true;
    }

    public Object InvokeMethod(string methodName, params Object[] parameters)
    {
      // A fresh invoker is created for every call; MethodInvoker declares no fields, so there is
      // no state to keep between calls.
      MethodInvoker invoker = new MethodInvoker();
      return invoker.InvokeMethod(methodName, parameters);
    }
  }

  public class MethodInvoker : ModuleMethodInvoker
  {
    public void Refresh()
    {
    }

    public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
    {
      // This requires InstanceInfo.Instance to exist, so CreatingInstance must already have run.
      InstanceInfo.Instance.ShowCodeBook();
    }
  }
}
