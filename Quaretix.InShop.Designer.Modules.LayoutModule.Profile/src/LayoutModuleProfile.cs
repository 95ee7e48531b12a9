/*
 * Registers the profile settings module with the designer host: a fixed module GUID, a left-panel
 * desktop layout, two function classes and two navigation tree entries. State is shared through
 * the static InstanceInfo. InitInfrastructure must therefore run before CreateTreeItems, which
 * reads the language manager and module instance. CreatingInstance must run before Show, which
 * uses the created ModuleControl. DisposingInstance saves settings, disposes the control and
 * clears it, so a later CreatingInstance builds a fresh one.
 */
using System;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Text;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    public class LayoutModuleProfile : IRestrictedDesignerModule
    {
        /// <summary>
        /// A new Guid is built on every read, but always from the same literal, so comparisons
        /// between reads hold.
        /// </summary>
        public Guid ModuleUniqueID { get { return new Guid("{7FB5CD47-CD44-4e56-9894-DCE832E87CAA}"); } }

        public string ModuleName { get { return this.GetType().Name; } }

        public DesignerModuleInstanceType InstanceType { get { return DesignerModuleInstanceType.LeftPanelModule; } }

        public DesignerModuleLayoutType LayoutType { get { return DesignerModuleLayoutType.DesktopModule; } }

        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        /// <summary>
        /// Returns the shared ModuleControl, or null when none has been created yet or after
        /// DisposingInstance has cleared it.
        /// </summary>
        public System.Windows.Forms.UserControl ClientInstance { get { if (InstanceInfo.Instance == null) return null; else return InstanceInfo.Instance; } }

        public bool CanDispose { get { return true; } }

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
            string strTooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Main.ToolTip");
            // Both entries take their labels from numbered language-manager strings and their
            // tooltips from strings looked up by key.
            treeItems.Items.Add(new TreeItemInfo(
                                             InstanceInfo.ModuleInstance.ModuleUniqueID,
                                             600,
                                             -1,
                                             700,
                                              InstanceInfo.Infrastructure.LanguageManager.GetString(1090),
                                              strTooltip,
                                              Properties.Resources.konfiguracni_parametry));

            strTooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.MainShopSettings.ToolTip");

            // Passes 600, the value the first entry passes as its second argument, in its third
            // argument position.
            treeItems.Items.Add(new TreeItemInfo(
                                                InstanceInfo.ModuleInstance.ModuleUniqueID,
                                                600100900,
                                                600,
                                                50,
                                                InstanceInfo.Infrastructure.LanguageManager.GetString(2612), 
                                                strTooltip,
                                                Properties.Resources.profil_prodejny
                                                )
                                );
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        /// <summary>
        /// Creates the control only once; repeated calls reuse the existing instance and still
        /// return true.
        /// </summary>
        public bool CreatingInstance()
        {
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        /// <summary>
        /// Locks on the control while saving and disposing it. Settings are saved before Dispose so
        /// they are written while the control still exists, and the reference is cleared so that
        /// later calls see no instance.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings();
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }

            return true;
        }
        /// <summary>
        /// Delegates by name to a new MethodInvoker on every call and returns whatever it returns.
        /// </summary>
        public object InvokeMethod(string methodName, params object[] parameters)
        {

            MethodInvoker methodInvoker = new MethodInvoker();

            return methodInvoker.InvokeMethod(methodName, parameters);

        }
    }
}
