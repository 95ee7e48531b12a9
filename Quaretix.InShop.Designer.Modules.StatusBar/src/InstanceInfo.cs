namespace Quaretix.InShop.Designer.Modules.StatusBar
{
    /// <summary>
    /// Staticke objekty modulu StatusBar: InitInfrastructure je nastavi pri nacteni modulu, CreatingInstance vytvori Instance.
    /// </summary>
    internal class InstanceInfo
    {
        public static StatusBarControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
