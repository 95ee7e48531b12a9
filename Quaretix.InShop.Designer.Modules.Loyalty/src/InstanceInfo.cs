using System;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Just class holding static references to our module instance,
    /// infastructure, invoker.
    /// </summary>
    class InstanceInfo
    {
        public static ModuleControl               Instance;
        public static InterModuleMethodInvoker    Invoker;
        public static DesignerInfrastructure      Infrastructure;
        public static IDesignerModule             ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // This produces "Modules." followed by the module name. ModuleInstance must be
            // assigned before this is called.
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
