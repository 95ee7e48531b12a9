/*
 * Entry point of the designer module. InitInfrastructure stores the infrastructure, invoker and
 * module instance in the static InstanceInfo, and CreateMenuItems, the import handler and the
 * wizard all read those statics, so it must run first. CreateMenuItems adds one import menu item,
 * whose click opens WizardExternalShop as a modal dialog owned by the module's client control. The
 * remaining lifecycle hooks do nothing and return true.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Interfaces;
using Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule
{
  public class ExternalShopConnectorModule : IDesignerModule
  {
    #region IDesignerModule Members
    public Guid ModuleUniqueID
    {
      get
      {
        // Builds a new Guid from the same literal on each call, so every call returns an equal
        // value.
        return new Guid("{7A085F21-4F31-4BB5-AC00-16D5EAF040BE}") ;
      }
    }

    public String ModuleName
    {
      get
      {
        return GetType ().Name ;
      }
    }

    public DesignerModuleInstanceType InstanceType
    {
      get
      {
        return DesignerModuleInstanceType.TargetModule ;
      }
    }

    public DesignerModuleLayoutType LayoutType
    {
      get
      {
        return DesignerModuleLayoutType.Integrated ;
      }
    }

    public UserControl ClientInstance
    {
      get
      {
        return InstanceInfo.Instance ;
      }
    }

    public bool CanDispose
    {
      get
      {
        return true ;
      }
    }

    public void InitInfrastructure ( DesignerInfrastructure infrastructure , IDesignerModule moduleInstance ,
                                     InterModuleMethodInvoker invoker )
    {
      InstanceInfo.Infrastructure = infrastructure ;
      InstanceInfo.Invoker = invoker ;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    public void CreateMenuItems ( Menu.MenuItems menuItems )
    {
      // The menu text comes from the language manager by numeric id, not from the ExternalShops
      // section the wizard uses.
      ToolStripMenuItem fileMenuItem = new ToolStripMenuItem ( InstanceInfo.Infrastructure.LanguageManager.GetString ( 4646 ) );
      fileMenuItem.Image = Properties.Resource.import_ico;
      fileMenuItem.Click += new EventHandler ( ImportMenuFrom_Click );

      // Registered under this module's own ID, read back through InstanceInfo.ModuleInstance.
      Menu.MenuItemInfo menuItem = new Menu.MenuItemInfo ( InstanceInfo.ModuleInstance.ModuleUniqueID , 1000 , 100 , 1 , fileMenuItem , Menu.MenuItemVisibility.EnableInAllContexts );
      menuItems.Items.Add ( menuItem );
    }

    public void ImportMenuFrom_Click(object sender, EventArgs e)
    {
      ExternalShop.WizardExternalShop wizard = new ExternalShop.WizardExternalShop();
      // ShowDialog blocks until the wizard closes, with the module's client control as owner.
      wizard.ShowDialog(InstanceInfo.ModuleInstance.ClientInstance);
    }

    public void CreateTreeItems ( Menu.TreeItems treeItems )
    {
    }

    public void CreateToolBars ( Menu.ToolBars toolBars )
    {
    }

    public bool CreatingInstance ()
    {
      return true ;
    }

    public bool Show ( ScrollableControl clientArea )
    {
      return true ;
    }

    public bool DisposingInstance ()
    {
      return true ;
    }

    /// <summary>
    /// Any exception from the invoker is logged through ProtocolSender and turned into null, so a
    /// caller cannot tell a failure from a method that returned null.
    /// </summary>
    public object InvokeMethod ( String methodName , params object[] parameters )
    {
      try
      {
        MethodInvoker invoker = new MethodInvoker ();
        return invoker.InvokeMethod ( methodName , parameters );
      }
      catch (Exception exp)
      {
        Codebooks.ProtocolSender.Instance.LogException ( exp , InstanceInfo.Infrastructure );
        return null;
      }
    }
    #endregion
  }
}
