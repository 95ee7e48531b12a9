/*
 * Plugs a gifts screen into the designer. InitInfrastructure stores the infrastructure, invoker
 * and module in the static InstanceInfo, and CreateTreeItems then adds two tree entries.
 * CreatingInstance builds one shared ModuleControl, Show docks it and loads its settings, and
 * DisposingInstance saves, disposes and clears it. Calls must come in this order, because
 * CreateTreeItems reads InstanceInfo.Infrastructure and ModuleInstance, and Show uses
 * InstanceInfo.Instance without a null check. Calls by name go through a fresh MethodInvoker that
 * works on the same static control.
 */
namespace Quaretix.InShop.Designer.Modules.Gifts
{
    using Quaretix.InShop.Designer.Modules.Actions;
    using Quaretix.InShop.Designer.Modules.Menu;
    using System.Windows.Forms;
    using System;
    using Quaretix.InShop.Designer.Modules.Gifts.Properties;


    public class GiftsModule : IRestrictedDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get
            {
                // The value is fixed, so every call yields an equal Guid and the module keeps one
                // identity.
                return new Guid("{96338D3B-B40C-4FDA-8E9A-AABD62F45036}");
            }
        }
        public string ModuleName
        {
            get
            {
                return "GiftsModule";
            }
        }
        public DesignerModuleInstanceType InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.SingleDynamicWithBlackBox;
            }
        }
        public DesignerModuleLayoutType LayoutType
        {
            get
            {
                return DesignerModuleLayoutType.MDI;
            }
        }
        public UserControl ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null)
                    return null;
                return InstanceInfo.Instance;
            }
        }
        public bool CanDispose
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Only stores the arguments in shared static fields, which CreateTreeItems and
        /// InstanceInfo.GetSQLConfigModuleSectionName read later.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }
        public void CreateMenuItems(MenuItems menuItems)
        {
        }
        public void CreateTreeItems(TreeItems treeItems)
        {
            string Tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("GiftsModule.AgendTreeItem.Main.ToolTip");
            string Title = InstanceInfo.Infrastructure.LanguageManager.GetString("GiftsModule.AgendTreeItem.Main.Title");
            string Keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("GiftsModule.AgendTreeItem.Main.Keywords");

            string[] ArrOfKeywords = null;

            // A missing or empty keyword string leaves the array null instead of empty; otherwise
            // the split keeps any spaces, so "a, b" gives "a" and " b".
            if (!string.IsNullOrEmpty(Keywords))
                ArrOfKeywords = Keywords.Split(',');

            // Both entries share the title, tooltip, keywords, icon and version text, and differ
            // only in their three numeric arguments.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID
                , 710000100, 600000300, 400, Title, Tooltip, ArrOfKeywords,
                Resources.gift, "4.7.12", string.Empty, string.Empty));

            
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID
              , 710000101, 100001, 3900, Title, Tooltip, ArrOfKeywords,
              Resources.gift,
              "4.7.12",
              string.Empty, string.Empty));

        }
        public void CreateToolBars(ToolBars toolBars)
        {
        }
        public bool CreatingInstance()
        {
            // Reuses an existing control, so repeated calls keep a single instance and always
            // report success.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

            return true;
        }
        public bool Show(ScrollableControl clientArea)
        {
            // The control fills its parent and reloads its stored settings each time it is shown.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.LoadSettings();

            return true;
        }
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before disposal, and clearing the field afterwards lets a
                // later CreatingInstance build a fresh control.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings(false);
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }

            return true;
        }
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new invoker per call loses no state, because its methods act on the static
            // InstanceInfo.Instance.
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }

        /// <summary>
        /// Do kterych skupin patri - slouzi pro uzivatelsky dohled a rozdelovani prav mezi
        /// zamestnance.
        /// </summary>
        public string[] FunctionClasses { get; set; } = new[]
        {
            "MANAGER.MARKETING",
            "MANAGER.MARKETING.CHANGE",
            "MANAGER.SETTING",
            "MANAGER.SETTING.CHANGE"
        };
    }
}
