namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    /// <summary>
    /// Static state of the module, filled by WatermarkingModule.InitInfrastructure; the settings controls read the
    /// Designer's infrastructure from here.
    /// </summary>
    class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
