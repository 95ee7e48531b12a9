/*
 * Handlers the host calls by name through BalikobotSettingModule.InvokeMethod; only RefreshData
 * has an effect.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.BalikobotSetting
{
    public class MethodInvoker : ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            int selectedNodeIndex = treeItemInfo.ItemID;
        }
        
        public void ActiveLanguageChanged(Language language)
        {
        }

        /// <summary>
        /// Does nothing while no control exists, such as before CreatingInstance or after
        /// DisposingInstance.
        /// </summary>
        public void RefreshData()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.RefreshData();
        }
    }
}
