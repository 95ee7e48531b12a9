/*
 * Registers the Orders module with the Designer. InitInfrastructure stores the infrastructure, the
 * invoker and the module instance in the shared InstanceInfo. CreateTreeItems adds one tree item
 * whose caption and tooltip come from the language manager. CreatingInstance, Show and
 * DisposingInstance build, place and tear down the order list, OrdersCodebook. InitInfrastructure
 * must run before the others, which read what it stored, and CreatingInstance must run before
 * Show.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// The Orders module: the order list in the client area (tree item 700100, the item other modules show it by,
    /// e.g. the Accounts module's "last order"), each order opened in its editor OrdersCodebookEdit.
    /// </summary>
    public class Orders : IRestrictedDesignerModule
    {
        public Guid ModuleUniqueID
        {
            // A new Guid is parsed from the same text on every get, so all calls return equal
            // values.
            get { return new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.Static; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.Codebook; }
        }

        public UserControl ClientInstance
        {
            get { return InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public string[] FunctionClasses { get; } = new string[] { "MANAGER.ORDERS", "MANAGER.ORDERS.CHANGE" };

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
            // The numeric arguments are passed as they stand. The caption is language string 1301,
            // and the tooltip is the string under OrdersModule.AgendTreeItem1.ToolTip.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 700100, -1, 200,
                InstanceInfo.Infrastructure.LanguageManager.GetString(1301),
                InstanceInfo.Infrastructure.LanguageManager.GetString("OrdersModule.AgendTreeItem1.ToolTip"),
                Properties.Resources.EditInformation));
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // A new list is always built, with no reuse check, and it receives the stored
            // infrastructure.
            InstanceInfo.Instance = new OrdersCodebook();
            InstanceInfo.Instance.Infrastructure = InstanceInfo.Infrastructure;
            return true;
        }

        public bool Show(ScrollableControl clientArea)
        {
            // The list is placed into the client area only while it has no parent. Later Show
            // calls leave it where it is.
            if (InstanceInfo.Instance.Parent == null)
                CodebookHelper.InstantiateCodebook(clientArea, true, InstanceInfo.Instance, InstanceInfo.Infrastructure, InstanceInfo.Invoker,
                    new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));
            return true;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // Saving, disposing and clearing the field happen under a lock on the list. After
                // this, a new CreatingInstance builds a fresh list.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.SaveSettings();
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // There is no try/catch here, so exceptions from the invoked method reach the caller.
            return new MethodInvoker().InvokeMethod(methodName, parameters);
        }
    }
}
