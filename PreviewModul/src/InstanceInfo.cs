using Quaretix.InShop.Designer.Modules;

namespace PreviewModule
{
    /// <summary>
    /// Static state of the module, filled by LocalPreviewModule.InitInfrastructure.
    /// </summary>
    class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
