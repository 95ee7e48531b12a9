using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.StatusBar
{
    /// <summary>
    /// Modul stavoveho radku hlavniho okna ("StatusBar"): nacte se a zobrazi pri startu (ModuleManager.CreatePermanentModules)
    /// na spodnim okraji klientske casti, kterou mu hlavni okno da; texty do nej posila metodami modulu (MethodInvoker)
    /// hlavni okno jmenem modulu, lista filtru a razeni seznamu (UpdateStatusLabelInfo) jeho GUID. Nema polozky menu, stromu ani nastroju.
    /// </summary>
    public class StatusBar : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.PermanentModeAutoLoad; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.StatusPanelBottom; }
        }

        public UserControl ClientInstance
        {
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return false; }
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
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            InstanceInfo.Instance = new StatusBarControl();
            return true;
        }

        /// <summary>
        /// Stavovy radek se ukotvi na spodni okraj dane klientske casti hlavniho okna.
        /// </summary>
        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Bottom;
            clientArea.Controls.Add(InstanceInfo.Instance);
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.Dispose();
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
