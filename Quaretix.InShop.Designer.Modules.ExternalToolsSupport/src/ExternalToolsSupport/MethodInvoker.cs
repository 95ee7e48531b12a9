using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Methods the Designer and other modules call on the external tools module.
    /// </summary>
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// The module's tree item was selected: its page is shown.
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            InstanceInfo.Instance.ShowPage(treeItemInfo.ItemID);
        }
    }
}
