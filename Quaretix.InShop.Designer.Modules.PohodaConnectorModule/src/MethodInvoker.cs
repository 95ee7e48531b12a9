using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        /// <summary>
        /// The module has a single tree item, shown by the module manager; nothing more to do.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }

        public void ActiveLanguageChanged(BusinessLayer.Language language)
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.ChangeLanguage();
        }
    }
}
