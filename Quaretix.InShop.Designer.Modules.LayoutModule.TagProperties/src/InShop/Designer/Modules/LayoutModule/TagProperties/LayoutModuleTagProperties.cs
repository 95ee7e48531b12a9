using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// The designer drives this class through its lifecycle: InitInfrastructure, CreatingInstance,
    /// Show and finally DisposingInstance.
    /// </summary>
    public class LayoutModuleTagProperties : IRestrictedDesignerModule, IDesignerModule
    {
        #region Interface IRestrictedDesignerModule member

        /// <summary>
        /// Pole náležení funkci podle operací
        /// </summary>
        public string[] FunctionClasses { get; set; } = new string[] {"MANAGER.SETTING", "MANAGER.SETTING.CHANGE" };

        #endregion


        #region Interface IDesignerModule member

        /// <summary>Jednoznačný identifikátor modulu</summary>
        public Guid ModuleUniqueID
        {
            // This fixed value identifies the module to the designer and is also passed as the
            // owner of its tree item, so it must not change.
            get { return new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}"); }
        }

        /// <summary>Název modulu</summary>
        public string ModuleName
        {
            // The class name is used as the module name and goes into the configuration section
            // name, so renaming the class moves its stored settings.
            get { return this.GetType().Name; }
        }

        /// <summary>Typ instance modulu</summary>
        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingletonInstance; }
        }

        /// <summary>Typ layoutu modulu - velký modul nebo malý modul?</summary>
        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.LargeModule; }
        }

        /// <summary>Instance klienta</summary>
        public UserControl ClientInstance
        {
            // This is null before CreatingInstance and after DisposingInstance.
            get { return InstanceInfo.Instance; }
        }

        /// <summary>Určuje zda je možné instanci modulu uvolnit</summary>
        public bool CanDispose
        {
            get { return true; }
        }

        /// <summary>
        /// Metoda pro inicializaci infrastruktury modulu. 
        /// </summary>
        /// <param name="infrastructure">Petřebné informace a služby pro modul</param>
        public void InitInfrastructure(DesignerInfrastructure infrastructure,
            IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        /// <summary>
        /// Metoda pro vytvoření položek nabídky modulu
        /// </summary>
        /// <param name="menuItems">Kolekce položek nabídky</param>
        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        /// <summary>
        /// Metoda pro vytvoření položek stromu v levém panelu
        /// </summary>
        /// <param name="treeItems">Kolekce stromu v levém panelu</param>
        public void CreateTreeItems(TreeItems treeItems)
        {
            // The LayoutModule field of InstanceInfo is never set in this class, yet SelectItem
            // relies on it.
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.ConfigParameters.ToolTip");
            string keywordsItem = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.ConfigParameters.Keywords");
            
            string[] keywords = null;
            // Keywords may be separated by commas or semicolons, e.g. "a, b,c" gives a, b and c;
            // no keywords leaves the array null.
            if (!string.IsNullOrEmpty(keywordsItem)) keywords = keywordsItem.Replace(", ", ";").Replace(',', ';').Split(';');
            
            treeItems.Items.Add(new TreeItemInfo(
                    InstanceInfo.ModuleInstance.ModuleUniqueID,
                    600100200,
                    600,
                    200,
                    InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModule.AgendTreeItem.ConfigParameters"),
                    toolTip,
                    keywords,
                    Resources.konfiguracni_parametry
                    ));
        }

        /// <summary>
        /// Metoda pro vytvoření nástrojových linek
        /// </summary>
        /// <param name="toolBars">Kolekce nástrojových linek</param>
        public void CreateToolBars(ToolBars toolBars)
        {
        }

        /// <summary>
        /// Metoda volaná při vytvoření instance modulu
        /// </summary>
        /// <returns>True, pokud se inicializace instance modulu zdařila</returns>
        public bool CreatingInstance()
        {
            // The existing panel is reused, matching the singleton instance type.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        /// <summary>
        /// Metoda volaná při zobrazení instance modulu
        /// </summary>
        /// <param name="clientArea">Rozměry klientské oblasti</param>
        /// <returns>True, pokud se inicializace instance modulu zdařila</returns>
        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            // Settings load every time the panel is shown, but they are saved only when it is
            // disposed.
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        /// <summary>Metoda volaná při ukončení instance modulu</summary>
        /// <returns>True, pokud se uvolnění instance modulu zdařilo</returns>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Settings are saved before Dispose, and the field is cleared last, so later
                // invoker calls see null and do nothing.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings();
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        /// <summary>Metoda volaná pro volání metod modulu z jiného modulu</summary>
        /// <param name="methodName">Název metody</param>
        /// <param name="parameters">Parametry metody</param>
        /// <returns>Návratová hodnota metody</returns>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new invoker is made for each call; it keeps no state of its own and works through
            // InstanceInfo.
            MethodInvoker mi = new MethodInvoker();
            return mi.InvokeMethod(methodName, parameters);
        }
        #endregion
    }
}
