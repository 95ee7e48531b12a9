/*
 * Holds static references shared across the connector, and builds a configuration section name
 * from the registered module's name.
 */
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // ModuleInstance must be set before this call, or it throws; a module named X yields
            // "Modules.X".
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
