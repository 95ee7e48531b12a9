namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Staticke objekty modulu CodebookContainer, nastavene pri nacteni modulu (InitInfrastructure).
    /// </summary>
    internal class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
