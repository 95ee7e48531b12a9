/*
 * Holds static state shared by the module classes; every field stays null until InitInfrastructure
 * and CreatingInstance fill it in.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  class InstanceInfo
  {
    public static ModuleControl Instance;
    public static InterModuleMethodInvoker Invoker;
    public static DesignerInfrastructure Infrastructure;
    public static IDesignerModule ModuleInstance;

    public static string GetSQLConfigModuleSectionName()
    {
      // For example, the ModuleName "ExtraPay" gives "Modules.ExtraPay".
      return String.Format("Modules.{0}", ModuleInstance.ModuleName);
    }
  }
}
