using System;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Staticke objekty modulu CodebookContainer, nastavene pri nacteni modulu (InitInfrastructure) a vytvoreni jeho
    /// instance (CreatingInstance).
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance = null;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Text jazykoveho souboru podle cisla, neni-li v nem, defaultText.
        /// </summary>
        public static string GetText(int id, string defaultText)
        {
            string text = Infrastructure != null && Infrastructure.LanguageManager != null ? Infrastructure.LanguageManager.GetString(id) : null;
            return String.IsNullOrEmpty(text) ? defaultText : text;
        }

        /// <summary>
        /// Text jazykoveho souboru podle klice "CodebookContainer.key", neni-li v nem, defaultText.
        /// </summary>
        public static string GetText(string key, string defaultText)
        {
            string text = Infrastructure != null && Infrastructure.LanguageManager != null ? Infrastructure.LanguageManager.GetString("CodebookContainer." + key) : null;
            return String.IsNullOrEmpty(text) ? defaultText : text;
        }
    }
}
