/*
 * Adapts the watermark view to the designer host and keeps all state in the static InstanceInfo.
 * InitInfrastructure stores the host services, CreatingInstance builds the single ModuleControl,
 * Show docks it and DisposingInstance drops it. The host must call InitInfrastructure before
 * CreateTreeItems, which reads the language manager and module instance from there.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    /// <summary>
    /// Module entry point of the watermark settings: one view in the content area, opened from its tree item under
    /// the settings. Viewing needs MANAGER.SETTING, editing MANAGER.SETTING.CHANGE (ModuleControl turns read-only
    /// without it).
    /// </summary>
    public class WatermarkingModule : IRestrictedDesignerModule
    {
        /// <summary>
        /// Tree item of the module and its parent, the settings (AboutBox's OSSET_ID).
        /// </summary>
        public const int WatermarkingTreeItemID = 2014;
        /// <summary>
        /// Parent under which the module's tree item is added.
        /// </summary>
        private const int SettingsTreeItemID = 2000;

        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        public Guid ModuleUniqueID
        {
            // A new Guid object is built on each call, always with the same value, so comparisons
            // by value hold.
            get { return new Guid("{6E2A0C14-3B5D-4F87-9A61-D2C40E7B1F93}"); }
        }

        public string ModuleName
        {
            get { return "Watermarking"; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleInstance; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        public UserControl ClientInstance
        {
            // Null before CreatingInstance and after DisposingInstance.
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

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
            // A null or empty translation falls back to the Czech default text.
            string text = InstanceInfo.Infrastructure.LanguageManager.GetString("WatermarkingModule.AgendTreeItem");
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, WatermarkingTreeItemID, SettingsTreeItemID, 950,
                string.IsNullOrEmpty(text) ? "Vodoznaky" : text,
                InstanceInfo.Infrastructure.LanguageManager.GetString("WatermarkingModule.AgendTreeItem.ToolTip"),
                Properties.Resources.tablet_thumb));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Later calls reuse the existing control, so it is not rebuilt until DisposingInstance
            // has run.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Assumes CreatingInstance already ran; if Instance is null, this line throws.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dispose();
                // Cleared so the next CreatingInstance builds a fresh control instead of reusing a
                // disposed one.
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // Each call creates a new ModuleMethodInvoker, so nothing carries over between calls.
            return new ModuleMethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
