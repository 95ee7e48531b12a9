namespace Quaretix.InShop.Designer.Modules.SMSSenderModule
{
    /// <summary>
    /// Static holder shared by the module and its control, so there is one module state per process.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
