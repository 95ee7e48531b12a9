/*
 * Plugs the accounting connector into the Designer as a singleton module that keeps one settings
 * panel, ModuleControl, in the shared InstanceInfo. InitInfrastructure stores the infrastructure,
 * the invoker and the module instance. It must run before CreateTreeItems and CreatingInstance,
 * which read what it stored. CreatingInstance must run before Show, which uses the panel without a
 * null check. DisposingInstance saves the panel's settings and drops it. Calls from other modules
 * go through InvokeMethod to a MethodInvoker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// The Designer module of the Money S3 connector: its settings panel (ModuleControl) under the tree item of the
    /// accounting programs, with the exchange wizard and the history of the exchanges.
    /// </summary>
    public class MoneyConnectorModule : IRestrictedDesignerModule
    {
        public string[] FunctionClasses { get; set; } = new string[] { "MANAGER.ES.RUN", "MANAGER.ES.SETTING", "MANAGER.ES.HISTORY" };

        public Guid ModuleUniqueID
        {
            // A new Guid is parsed from the same text on every get, so all calls return equal
            // values.
            get { return new Guid("3B5E9D17-64C2-4F8A-A0E1-7D2C9B4F6A10"); }
        }

        public string ModuleName
        {
            // This is the runtime type name, here "MoneyConnectorModule". CreateTreeItems also
            // uses it as the prefix of the tooltip key.
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.Singleton; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ClientAreaStandard; }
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

        public void CreateTreeItems(TreeItems treeItems)
        {
            // With the name above, the key looked up is "MoneyConnectorModule.ToolTip". The
            // numeric arguments of the tree item are passed as they stand.
            string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString(this.ModuleName + ".ToolTip");
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 100510, 100501, 30, "Money S3", tooltip, Properties.Resources.money_16));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // An existing panel is reused, so a repeated call keeps its state. The method always
            // reports success.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            InstanceInfo.Instance.Dock = DockStyle.Fill;
            InstanceInfo.Instance.BackColor = Color.FromName("Control");
            // Settings are reloaded on every Show, so the panel shows what is stored.
            InstanceInfo.Instance.LoadSettings();
            return true;
        }

        public bool DisposingInstance()
        {
            // Settings are saved before Dispose, while the panel can still be used. The field is
            // cleared even when it was already null, so the next CreatingInstance builds a fresh
            // panel.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.SaveSettings();
                InstanceInfo.Instance.Dispose();
            }
            InstanceInfo.Instance = null;
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            try
            {
                // Any exception from the invoked method is logged through ProtocolSender and
                // turned into null. A caller therefore can't tell a failure from a method that
                // returned null.
                return new MethodInvoker().InvokeMethod(methodName, parameters);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
                return null;
            }
        }
    }
}
