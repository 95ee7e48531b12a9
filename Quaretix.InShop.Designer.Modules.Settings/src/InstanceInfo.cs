/*
 * Holds static references that MethodInvoker reads, and builds a configuration section name from
 * the module instance's name.
 */
namespace Quaretix.InShop.Designer.Modules.Settings
{
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static Designer.Modules.InterModuleMethodInvoker Invoker;
		public static Designer.Modules.DesignerInfrastructure Infrastructure;
		public static Designer.Modules.IDesignerModule ModuleInstance;

		public static string GetSQLConfigModuleSectionName()
		{
			// ModuleInstance must be assigned before this is called, or it throws.
			return string.Format("Modules.{0}", ModuleInstance.ModuleName);
		}
	}
}
