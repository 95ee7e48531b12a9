/*
 * Implements the designer module contract for the local preview and keeps its state in
 * InstanceInfo. InitInfrastructure must run before CreateTreeItems, which reads the module
 * instance and the language manager from there. CreatingInstance makes one ModuleControl, Show
 * docks it, and DisposingInstance saves its settings and releases it so the next creation starts
 * fresh.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.Menu;

namespace PreviewModule
{
    /// <summary>
    /// Module entry point of the local preview of the shop: one view in the content area, opened from its tree item;
    /// creating the view prepares the local site (ModuleControl) and shows it. Needs MANAGER.SETTING.
    /// </summary>
    public class LocalPreviewModule : IRestrictedDesignerModule
    {
        /// <summary>
        /// Passed as the tree item's ID when the item is added in CreateTreeItems.
        /// </summary>
        public const int PreviewTreeItemID = 1011;

        /// <summary>
        /// Function classes checked for access to the module; the setter lets the list be replaced.
        /// </summary>
        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        public Guid ModuleUniqueID
        {
            // A new Guid object on each call, but always the same value.
            get { return new Guid("{0B7C3E11-5D2A-4C69-8E40-A1F6D93B2C75}"); }
        }

        public string ModuleName
        {
            get { return "PreviewModule"; }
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
            // Null before CreatingInstance and again after DisposingInstance.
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

        /// <summary>
        /// The module adds no menu items and no toolbars; it is reached only through its tree item.
        /// </summary>
        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            // The caption is the language manager's text for Language.Pomoc, and the picture is
            // the nahled_obchodu_nadpis resource.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, PreviewTreeItemID, -1, 950,
                InstanceInfo.Infrastructure.LanguageManager.GetString((int)Language.Pomoc), string.Empty,
                PreviewModul.Properties.Resources.nahled_obchodu_nadpis));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // Repeated calls reuse the control that already exists.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // Relies on CreatingInstance having run; otherwise Instance is null and this line
            // throws.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose, while the control is still usable.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
                // Cleared so that the next CreatingInstance builds a new control rather than
                // reusing the disposed one.
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new ModuleMethodInvoker is created for each call.
            return new ModuleMethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
