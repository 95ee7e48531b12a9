using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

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

        /// <summary>
        /// Polozka stromu agend vybrana uzivatelem nebo odkazem: ukaze se jeji agenda.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            if (InstanceInfo.Instance != null && treeItemInfo != null)
                InstanceInfo.Instance.ShowAgenda(treeItemInfo.ItemID);
        }

        /// <summary>
        /// Po zmene ciselniku jinde (import konektoru) nacte jmenovane ciselniky znovu, napr. "Manufacturers,Properties".
        /// </summary>
        public void Refresh(string codebooks)
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.RefreshCodebooks(codebooks);
        }
    }
}
