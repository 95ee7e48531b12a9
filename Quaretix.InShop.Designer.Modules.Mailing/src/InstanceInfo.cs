/*
 * Static state shared by the whole module: the control, invoker, host infrastructure and module
 * instance, filled in by Mailing and read wherever the module needs host services.
 */
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Mailing.Properties;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // With ModuleName "Mailing" this returns "Modules.Mailing"; ModuleInstance must
            // already be set by InitInfrastructure, or this call throws.
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }

    }
}
