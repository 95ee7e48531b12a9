/*
 * Plugs the skin layout settings screen into the Designer host as a single-instance module.
 * InitInfrastructure must run before CreateTreeItems, because the tree entry is built from the
 * infrastructure and module instance stored in the static InstanceInfo. CreatingInstance builds
 * one ModuleControl and keeps it in InstanceInfo, and Show docks it. DisposingInstance saves the
 * control's settings, disposes it and clears the reference, so the next CreatingInstance starts
 * fresh.
 */
using System;
using System.Text;

using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

using Quaretix.InShop.Utils.SharedUtils;

using Quaretix.InShop.Utils.Core;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public class LayoutModuleConfigSkins : IRestrictedDesignerModule
    {
        #region Methods for IDesignerModule

        public System.Guid ModuleUniqueID
        {
            // Builds a new Guid from the same fixed string on every call, so every call returns an
            // equal value.
            get { return new Guid("{4DA283AF-F7F1-4445-868B-40DFC243E9EF}"); }
        }

        public string ModuleName
        {
            // Uses the runtime type, so a derived class would report its own name.
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleInstanceModule; }
        }


        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.SplitedLayout; }
        }

        public UserControl ClientInstance
        {
            get
            {
                // Null before CreatingInstance and again after DisposingInstance.
                if (InstanceInfo.Instance == null)
                    return null;
                else
                    return InstanceInfo.Instance;
            }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure,
                                        IDesignerModule moduleInstance,
                                        InterModuleMethodInvoker invoker)
        {
            // Stored statically, so every object of this module class shares them, and a later
            // call replaces the earlier values.
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;

            // The web-font wizard stands on the wizard framework of 085, which reads the Designer
            // through the wizard module's InstanceInfo; only the wizard module sets it, and that
            // module is not built, so this module hands over its infrastructure if none is set.
            if (Quaretix.InShop.Designer.Modules.WizardModule.InstanceInfo.Infrastructure == null)
                Quaretix.InShop.Designer.Modules.WizardModule.InstanceInfo.Infrastructure = infrastructure;
        }

        public void CreateMenuItems(Quaretix.InShop.Designer.Modules.Menu.MenuItems menuItems)
        {

        }


        public void CreateTreeItems(Quaretix.InShop.Designer.Modules.Menu.TreeItems treeItems)
        {
            string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Skins.ToolTip");
            string keywords = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.Skins.Keywords");
            string[] keywordsArray = null;
            // Commas, with or without a following space, become semicolons before the split: "a,
            // b,c;d" becomes ["a","b","c","d"]. An empty or missing string leaves keywordsArray
            // null.
            if (!string.IsNullOrEmpty(keywords))
                keywordsArray = keywords.Replace(", ", ";").Replace(',', ';').Split(new char[] { ';' });

            treeItems.Items.Add(new Menu.TreeItemInfo(
                                                        InstanceInfo.ModuleInstance.ModuleUniqueID,
                                                        600100100, 600, 100,
                                                        InstanceInfo.Infrastructure.LanguageManager.GetString(1091),
                                                        tooltip,
                                                        keywordsArray,
                                                        global::Quaretix.InShop.Designer.Modules.Properties.Resources.vzhled_prodejny));
        }

        public void CreateToolBars(Quaretix.InShop.Designer.Modules.Menu.ToolBars toolBars)
        {
        }

        

        public bool CreatingInstance()
        {
            // An existing control is reused rather than replaced; the method always reports
            // success.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // clientArea is not used. This expects CreatingInstance to have run; with Instance
            // null, the Dock access throws.
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Locks on the control object itself, which serialises this block with any other
                // code that locks the same object.
                lock (InstanceInfo.Instance)
                {

                    // Settings are saved while the control is still alive. Clearing the reference
                    // afterwards makes ClientInstance return null and lets CreatingInstance build
                    // a new control.
                    InstanceInfo.Instance.SaveSettings(true);
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new MethodInvoker is created for each call, and methodName and parameters are
            // passed on to it unchanged.
            MethodInvoker a = new MethodInvoker();
            return a.InvokeMethod(methodName, parameters);
        }

        

        #endregion Methods for IDesignerModule

        /// <summary>
        /// Defaults to two entries; the setter lets callers replace the whole array.
        /// </summary>
        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };
    }
}
