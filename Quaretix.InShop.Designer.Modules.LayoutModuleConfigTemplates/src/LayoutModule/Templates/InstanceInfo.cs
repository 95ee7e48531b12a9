using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Templates
{
    /// <summary>
    /// Static holder shared across the module; every field starts null and stays null until
    /// assigned, so readers must run after module initialization.
    /// </summary>
    internal class InstanceInfo
    {
        /// <summary>
        /// Instance hrky
        /// </summary>
        public static ModuleControl Instance = null;

        /// <summary>
        /// Instance pro cross module communication
        /// </summary>
        public static InterModuleMethodInvoker Invoker = null;

        /// <summary>
        /// Info o inicializaci
        /// </summary>
        public static DesignerInfrastructure Infrastructure = null;

        /// <summary>
        /// Inicializator z base layer
        /// </summary>
        public static IDesignerModule ModuleInstance = null;

        public static string GetSQLConfigModuleSectionName()
        {
            // Needs ModuleInstance set first, else NullReferenceException; a module named "Layout"
            // gives "Modules.Layout".
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
