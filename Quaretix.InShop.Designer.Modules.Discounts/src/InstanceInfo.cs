/*
 * Holds static module-wide references and builds the module's SQL configuration section name from
 * them.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.Discounts
{
    class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// ModuleInstance must be assigned first; a module named Orders yields "Modules.Orders".
        /// </summary>
        public static string GetSQLConfigModuleSectionName() {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
