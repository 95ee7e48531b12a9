namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Static state of the external tools module; the module sets it (InitInfrastructure, CreatingInstance) before
    /// any of its parts reads it.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
