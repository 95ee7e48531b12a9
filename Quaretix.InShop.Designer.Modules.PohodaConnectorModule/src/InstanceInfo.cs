namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Hold of the Pohoda module on the Designer: set by PohodaConnectorModule.InitInfrastructure (and by the
    /// scheduler's exchange task, which runs ViewRunning without the Designer).
    /// </summary>
    public class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
