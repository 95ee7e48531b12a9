using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Modul ciselniku ("CodebookContainer"), ktery ostatni moduly volaji jmenem (MethodInvoker): vyber vlastnosti zbozi
    /// (GetPropertySelect). Vlastni ovladaci prvek, polozky menu, stromu ani nastroju nema.
    /// </summary>
    public class CodebookContainer : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{B4D17C2E-5A86-4E39-8F0B-27C9E1A4D563}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.PermanentMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.NoLayout; }
        }

        public UserControl ClientInstance
        {
            get { return null; }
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
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            return true;
        }

        public bool DisposingInstance()
        {
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }
    }
}
