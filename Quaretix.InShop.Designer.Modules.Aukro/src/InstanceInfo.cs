/*
 * Holds static handles to the module control, the invoker, the infrastructure and the module,
 * which the other classes read. It also builds the config section name, for example Modules.Aukro
 * for a module named Aukro.
 */
using Quaretix.InShop.Modules.Aukro;
using System;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }

       }
}
