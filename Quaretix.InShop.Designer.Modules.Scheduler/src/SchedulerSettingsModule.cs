using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules.Menu;
using Shell = Quaretix.InShop.Designer.Modules.Shell;
using Quaretix.InShop.Designer.Runtime;
using Quaretix.InShop.Designer.Modules.Scheduler.Properties;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// All state lives in the static InstanceInfo, which the runs panel also reads.
    /// </summary>
    public class SchedulerSettingsModule : IRestrictedDesignerModule
    {
        #region IRestrictedDesignerModule Members

        public string[] FunctionClasses { get; set; } = 
        {
            "MANAGER.SETTING",
            "MANAGER.SETTING.CHANGE"
        };

        #endregion

        #region IDesignerModule Members

        #region Implementace

        public Guid ModuleUniqueID
        {
            // A fixed identifier, also used for the navigation tree item, so changing it changes
            // the module's identity.
            get { return new Guid("{1D518A66-CD77-405d-97EE-C0621487B444}"); }
        }

        public String ModuleName
        {
            // The class name prefixes the language keys, for example
            // "SchedulerSettingsModule.AgendTreeItem1", so renaming the class changes which texts
            // are found.
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Vraci typ instance modulu (poze svazany singleton).
        /// </summary>
        public DesignerModuleInstanceType InstanceType
        {
            // SingletonBound matches the single shared control kept in InstanceInfo.Instance.
            get { return DesignerModuleInstanceType.SingletonBound; }
        }

        /// <summary>
        /// Vraci typ rozlozeni modulu (pouze celookenni panel).
        /// </summary>
        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.Fullscreen; }
        }

        #endregion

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
            get { return true; }
        }

        /// <summary>
        /// Must run before CreateTreeItems and before any runs are loaded, since both read
        /// InstanceInfo.Infrastructure.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // implementovat infrastrukturu
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            string treeItemText = InstanceInfo.Infrastructure.LanguageManager.GetString(ModuleName + ".AgendTreeItem1");
            string treeItemTooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(ModuleName + ".AgendTreeItem1.ToolTip");
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 151005, -1, 3000, treeItemText, treeItemTooltip, Resources.PlannedTask_24x24));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        /// <summary>
        /// Metoda je volána ke svému zavolání před zobrazováním obsahu modulu.
        /// </summary>
        /// <returns>true pokud je vytvoření instance úspěšní; jinak false</returns>
        public bool CreatingInstance()
        {
            // The control is created only once and reused until DisposingInstance clears it.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        /// <summary>
        /// Zobrazuje ovládací panel pro zobrazení celé stránky.
        /// </summary>
        /// <param name="clientArea">Ovládací panel pro obsah modulu.</param>
        /// <returns>true pokud je obsah xml vyhovující; jinak false</returns>
        public bool Show(ScrollableControl clientArea)
        {
            // if everything goes well and control must be displayed return true;
            InstanceInfo.Instance.Dock = DockStyle.Fill;

            return true;
        }

        /// <summary>
        /// Metoda je volána ke svému zavolání po zavření obsahu modulu.
        /// </summary>
        /// <returns>true pokud je zavření a uvolnění obsahu modulu úspěšní; jinak false</returns>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dispose();
                // The reset lets the next CreatingInstance build a fresh control, and
                // ClientInstance returns null meanwhile.
                InstanceInfo.Instance = null;
            }

            return true;
        }

        /// <summary>
        /// Implementace rozhraní pro vyvolání vzdálené metody z jiného modulu.
        /// </summary>
        /// <param name="methodName">Název metody</param>
        /// <param name="parameters">Parametry metody (není přetěžování a skládaní parametrů</param>
        /// <returns></returns>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker methodInvoker = new MethodInvoker();
            // A new MethodInvoker is created on every call, so no state is kept between
            // invocations.
            return methodInvoker.InvokeMethod(methodName, parameters);
        }

        #endregion
    }
}
