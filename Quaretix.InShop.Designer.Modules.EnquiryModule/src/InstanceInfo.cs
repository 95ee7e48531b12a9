namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    /// <summary>
    /// Process-wide static state of the module: the Designer's infrastructure and invoker given to
    /// EnquiryModule.InitInfrastructure, and the one shared screen made by CreatingInstance.
    /// </summary>
    class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
