/*
 * Receives designer notifications for this module: a language change is passed to the shared
 * module control, and tree-node selection is ignored.
 */
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
        }

        public void ActiveLanguageChanged(BusinessLayer.Language language)
        {
            // Skips the call while no control is stored in InstanceInfo.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.ChangeLanguage();
            }
        }
    }
}
