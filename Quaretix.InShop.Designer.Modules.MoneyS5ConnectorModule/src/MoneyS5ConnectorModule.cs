/*
 * Hosts one shared ModuleControl in the designer's client area and adds a tree entry for it.
 * InitInfrastructure stores the infrastructure, invoker and module instance in InstanceInfo, and
 * CreateTreeItems reads those values back, so it depends on InitInfrastructure having run first.
 * CreatingInstance builds the control only when none exists. Show docks the control and loads its
 * settings, so it expects CreatingInstance to have run. DisposingInstance saves the settings,
 * disposes the control and clears it. InvokeMethod hands named calls to a MethodInvoker and logs
 * any exception.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Users;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    public class MoneyS5ConnectorModule : IRestrictedDesignerModule
    {
        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.ES.RUN", "MANAGER.ES.SETTING", "MANAGER.ES.HISTORY" };

        #region Common

        public Guid ModuleUniqueID
        {
            get
            {
                // A fixed GUID, so the module keeps one identity; CreateTreeItems reads it back
                // through InstanceInfo.ModuleInstance.
                return new Guid("9E9151BD-67BE-4F8B-9D02-A5AD5BCBF069");
            }
        }

        public string ModuleName
        {
            get
            {
                // Taken from the runtime type, so a subclass would change this name and with it
                // the language key prefix used in CreateTreeItems.
                return this.GetType().Name;
            }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.Singleton;
            }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get
            {
                return DesignerModuleLayoutType.ClientAreaStandard;
            }
        }
        #endregion

        #region ClientControl

        public UserControl ClientInstance
        {
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }
        #endregion

        #region IDesignerModule Members

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
            return;
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
            var tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(this.ModuleName + @".AgendTreeItem1.ToolTip");
            
            // The tooltip key is built from ModuleName, while the caption comes from a fixed key
            // in the ESTextTable table.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100512, 100501, 10, InstanceInfo.Infrastructure.LanguageManager.GetString(@"ESTextTable", @"MoneyS5MoneyConnectorModule.ModuleName"), tooltip, Properties.Resources.money_16));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
            return;
        }

        public bool CreatingInstance()
        {
            // Repeated calls reuse the existing control instead of replacing it.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.BackColor = Color.FromName(@"Control");
            // Settings are reloaded on every Show and written back in DisposingInstance.
            InstanceInfo.Instance.LoadSettings();

            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Saved before Dispose, while the control is still usable.
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
            }
            // Cleared in every case, so the next CreatingInstance builds a fresh control.
            InstanceInfo.Instance = null;
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {

            try
            {
                MethodInvoker method = new MethodInvoker();
                return method.InvokeMethod(methodName, parameters);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                // Callers get null both on failure and when the invoked method itself returns
                // null.
                return null;
            }
        }
        #endregion

    }
}
