using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.ExternalToolsSupport.Properties;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    /// <summary>
    /// Designer module of the external tools of the shop: the live chat, the OpenSearch description, the RSS feed and
    /// the social networks' buttons, each a page (ISettingsInterface) with an agenda tree item among the marketing
    /// modules. Shown to users with the setting rights; the pages edit only with MANAGER.SETTING.CHANGE. All state
    /// lives in the static InstanceInfo, so every member works on one shared control.
    /// </summary>
    public class ExternalToolsSupportModule : IRestrictedDesignerModule
    {
        public static readonly Guid ModuleID = new Guid("{5C2E8A41-7B3D-4F96-A0E1-6D9B2C4F8E17}");

        /// <summary>
        /// Parent of the tree items: the marketing modules' node.
        /// </summary>
        private const int MarketingTreeItemId = 100001;

        public const int LiveChatTreeItemId = 1105130;
        public const int OpenSearchTreeItemId = 1105131;
        public const int RSSTreeItemId = 1105132;
        public const int SocialNetworksTreeItemId = 1105133;

        public Guid ModuleUniqueID { get { return ModuleID; } }

        public string ModuleName { get { return this.GetType().Name; } }

        public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.Single; } }

        public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.ClientArea; } }

        public UserControl ClientInstance { get { return InstanceInfo.Instance; } }

        public bool CanDispose { get { return true; } }

        public string[] FunctionClasses { get; set; } = { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        /// <summary>
        /// One tree item per page; the caption is the page's title ("&lt;Page&gt;.AgendTreeItem" of the language pack).
        /// </summary>
        public void CreateTreeItems(TreeItems treeItems)
        {
            addTreeItem(treeItems, LiveChatTreeItemId, 50, "LiveChatSetting", Resources.livechat);
            addTreeItem(treeItems, OpenSearchTreeItemId, 51, "OpenSearch", Resources.search);
            addTreeItem(treeItems, RSSTreeItemId, 52, "RSS", Resources.search_rss_nadpis);
            addTreeItem(treeItems, SocialNetworksTreeItemId, 53, "SocialNetworks", Resources.thumb_up);
        }

        private static void addTreeItem(TreeItems treeItems, int itemId, int rank, string page, System.Drawing.Image image)
        {
            string text = InstanceInfo.Infrastructure.LanguageManager.GetString(page + ".AgendTreeItem");
            if (string.IsNullOrEmpty(text))
                text = page;
            string tip = InstanceInfo.Infrastructure.LanguageManager.GetString(page + ".AgendTreeItem.ToolTip");
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, itemId, MarketingTreeItemId, rank, text, tip, image));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        /// <summary>
        /// Pending changes are saved (after the control's question) before the control goes.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.AskAndSave();
                InstanceInfo.Instance.Dispose();
            }
            InstanceInfo.Instance = null;
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }
    }
}
