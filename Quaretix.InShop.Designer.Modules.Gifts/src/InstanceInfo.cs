/*
 * Static state shared by the module, its invoker and the control, filled by
 * GiftsModule.InitInfrastructure and CreatingInstance.
 */
namespace Quaretix.InShop.Designer.Modules.Gifts
{
    using Quaretix.InShop.Designer.Modules.Actions;

    internal class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// For ModuleName "GiftsModule" this returns "Modules.GiftsModule"; ModuleInstance must
        /// already be set.
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
