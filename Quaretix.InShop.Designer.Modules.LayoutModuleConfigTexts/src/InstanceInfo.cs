namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Static holder shared by the module, its control and the TextGroupControls other modules embed.
	/// </summary>
	internal class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;
	}
}
