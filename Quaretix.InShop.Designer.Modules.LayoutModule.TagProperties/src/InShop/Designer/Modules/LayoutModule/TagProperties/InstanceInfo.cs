using System;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Static state shared by the module, its panel and the method invoker; it holds one panel at a
    /// time because the module is a singleton.
    /// </summary>
    class InstanceInfo
    {
        /// <summary>Instance modulu</summary>
        public static ModuleControl Instance;
        /// <summary>Infrastruktura pro posílání zpráv</summary>
        public static Quaretix.InShop.Designer.Modules.InterModuleMethodInvoker Invoker;
        /// <summary>Infrastruktura designeru</summary>
        public static Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure;
        /// <summary>Instance modulu</summary>
        public static Quaretix.InShop.Designer.Modules.IDesignerModule ModuleInstance;
        /// <summary>Instance LayoutModule</summary>
        public static Quaretix.InShop.LayoutModule.LayoutModule LayoutModule;


        /// <summary>
        /// Vraci název tabulky a klíče pro konfiguraci modulu
        /// </summary>
        /// <returns>Nazev tabulky a hodnotu klice pro konfiguraci</returns>
        public static string GetSQLConfigModuleSectionName()
        {
            // The result depends on ModuleInstance, so it can only be called after
            // InitInfrastructure.
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
