using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
    /// <summary>
    /// Modul ciselniku ("CodebookContainer"), ktery ostatni moduly volaji jmenem a klicem (MethodInvoker): vyber
    /// vlastnosti zbozi (GetPropertySelect), nove nacteni ciselniku po importu (Refresh). Ve strome agend ma agendy
    /// ciselniku (Agendas), na ktere odkazuje obsahovy panel; vybrana agenda se ukaze v okne modulu (ModuleControl).
    /// </summary>
    public class CodebookContainer : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{FDFE6679-F551-4773-96A9-3E84B009E92F}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.WholeForm; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        public UserControl ClientInstance
        {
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

        /// <summary>
        /// Agendy ciselniku a skupina GDPR (888000000) v nastaveni, kde je i nastaveni GDPR modulu nastaveni.
        /// </summary>
        public void CreateTreeItems(TreeItems treeItems)
        {
            if (!InstanceInfo.Infrastructure.IsAccessGranted("MANAGER.SETTING|MANAGER.SETTING.CHANGE"))
                return;
            string gdpr = InstanceInfo.GetText("AgendTreeItem.GDPR", "Ochrana osobních údajů (GDPR)");
            treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, Agendas.GDPRTreeItemId, Agendas.SettingsTreeItemId, 920, gdpr, gdpr, null));
            foreach (Agenda agenda in Agendas.All)
                treeItems.Items.Add(new TreeItemInfo(ModuleUniqueID, agenda.TreeItemId, agenda.ParentItemId, agenda.Rank, agenda.Title, agenda.ToolTip, null));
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
            InstanceInfo.Instance.LoadData();
            return true;
        }

        /// <summary>
        /// Nastaveni seznamu se ulozi s koncem instance.
        /// </summary>
        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker invoker = new MethodInvoker();
            return invoker.InvokeMethod(methodName, parameters);
        }
    }
}
