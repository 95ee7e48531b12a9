namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Static state shared by the whole module; LayoutModuleProfile.InitInfrastructure fills it
    /// before any form or control of the module reads it.
    /// </summary>
    internal class InstanceInfo
    {
        /// <summary>
        /// zatim pouze jedna instance modulu
        /// </summary>
        public static ModuleControl Instance = null;

        public static InterModuleMethodInvoker Invoker = null;

        public static DesignerInfrastructure Infrastructure = null;

        public static IDesignerModule ModuleInstance = null;
    }
}
