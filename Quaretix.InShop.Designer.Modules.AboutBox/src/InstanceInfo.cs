namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Staticke objekty modulu AboutBox: InitInfrastructure je nastavi pri nacteni modulu, CreatingInstance vytvori Instance.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
