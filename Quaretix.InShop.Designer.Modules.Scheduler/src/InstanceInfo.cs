/*
 * Static state shared by the module's classes: the module control, invoker, designer
 * infrastructure, module instance and cached service status panel, each null until assigned.
 */
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    class InstanceInfo
    {
        /// <summary>
        /// zatim pouze jedna instance modulu
        /// </summary>
        public static ModuleControl Instance = null;

        public static InterModuleMethodInvoker Invoker = null;

        /// <summary>
        /// Infrastruktura...
        /// </summary>
        public static DesignerInfrastructure Infrastructure = null;

        public static IDesignerModule ModuleInstance = null;

        public static string GetSQLConfigModuleSectionName()
        {
            // A ModuleName of "Scheduler" gives "Modules.Scheduler"; ModuleInstance must be set
            // first.
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }

        public static MSServiceStatusPanel msServiceStatusPanel = null;
        
    }

}
