/*
 * Static fields shared across the module, such as the infrastructure whose shop info
 * GroupingStatusChecker reads.
 */
using System;
using Quaretix.InShop.Designer.Modules.AutoGroupingSettings.Wizard;

namespace Quaretix.InShop.Designer.Modules.AutoGroupingSettings
{
    class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Needs ModuleInstance to be set; a ModuleName of "X" gives "Modules.X".
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", InstanceInfo.ModuleInstance.ModuleName);
        }
    }
}
