namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Hold of the Money S3 module on the Designer: set by MoneyConnectorModule.InitInfrastructure (and by the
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
