using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Metody modulu volane jmenem z jinych modulu.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        /// <summary>
        /// Vyber vlastnosti (parametru) zbozi, napr. pro podminku filtru nebo sloupec mrizky.
        /// </summary>
        public IPropertySelector GetPropertySelect()
        {
            return new PropertySelector();
        }
    }
}
