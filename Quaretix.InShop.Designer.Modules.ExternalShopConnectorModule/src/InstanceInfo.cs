/*
 * Static holder for the module's shared host objects, filled by
 * ExternalShopConnectorModule.InitInfrastructure; GetSQLConfigModuleSectionName builds
 * "Modules.<module name>" from ModuleInstance.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule
{
  public class InstanceInfo
  {
    public static ModuleControl Instance ;
    public static InterModuleMethodInvoker Invoker ;
    public static DesignerInfrastructure Infrastructure ;
    public static IDesignerModule ModuleInstance;

    public static String GetSQLConfigModuleSectionName ()
    {
      return String.Format ( "Modules.{0}" , ModuleInstance.ModuleName );
    }
  }
}
