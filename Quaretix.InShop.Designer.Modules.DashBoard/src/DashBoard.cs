/*
 * Registers the dashboard as a designer main-tab module and provides its widgets.
 * InitInfrastructure must run first because it fills the shared InstanceInfo state that the
 * tree-item and instance methods read. The host then creates the control with CreatingInstance,
 * docks it and loads widgets in Show, and releases the control and the infrastructure copy in
 * DisposingInstance. CreateWidgets returns five widget descriptors; each creates its own control
 * when first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
 

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
    public class DashBoard : IDesignerModule, IDashBoardWidgetProvider
    {
        # region DynamicParametersEnum
        public enum DynamicParametersEnum
        {
            EAN = 0,
            ProductNo = 1,
            UserField1 = 2,
            UserField2 = 3,
            UserField3 = 4
        }
        #endregion

        #region IDesignerModule Members

        public Guid ModuleUniqueID
        {
            // The GUID is fixed, so the module has the same identity on every run.
            get { return new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8AAA}"); }
        }

        public string ModuleName
        {
            get { return this.GetType().Name; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.MainTab; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.None; }
        }

        public UserControl ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null) return null;
                else
                    return (InstanceInfo.Instance as UserControl);
            }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            // Only the first call clones the infrastructure. Later calls keep that copy until
            // DisposingInstance clears it, but they still replace the invoker and module instance.
            if (InstanceInfo.Infrastructure == null)
            {
                InstanceInfo.Infrastructure = infrastructure.Clone();
            }
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(Menu.MenuItems menuItems)
        {
        }

        #region Language key's
        /// <summary>
        /// Builds the language key for keywords and splits the translated text. For example,
        /// "Dashboard.AgendTreeItem" becomes "Dashboard.AgendTreeItem.Keywords". If the key already
        /// contains "keywords" in any letter case, it is used unchanged.
        /// </summary>
        private string[] getKeywords(string key)
        {
            if (!key.ToLower().Contains("keywords"))
            {
                if (!key.EndsWith(".")) key += ".";
                key += "Keywords";
            }

            string sKeywords = InstanceInfo.Infrastructure.LanguageManager.GetString(key);
            if (!string.IsNullOrEmpty(sKeywords))
            {
                // Both ", " and "," become ";", so "a, b,c" splits into [a, b, c]. Other spacing
                // stays part of the words.
                sKeywords = sKeywords.Replace(", ", ";").Replace(',', ';');
                string[] keywordsArr = sKeywords.Split(';');
                return keywordsArr;
            }
            // A missing or empty translation gives null, not an empty array.
            return null;
        }
        #endregion

        public void CreateTreeItems(Modules.Menu.TreeItems treeItems)
        {
            string menuText = InstanceInfo.Infrastructure.LanguageManager.GetString("Dashboard.AgendTreeItem");
            string tooltip = InstanceInfo.Infrastructure.LanguageManager.GetString("Dashboard.AgendTreeItem.ToolTip");
            string[] keywords = getKeywords("Dashboard.AgendTreeItem");
            // The module's own GUID is used, read from the instance stored by InitInfrastructure.
            Modules.Menu.TreeItemInfo tableItem = new Menu.TreeItemInfo(
                InstanceInfo.ModuleInstance.ModuleUniqueID,
                111151,
                -1,
                -1000,
                menuText,
                tooltip,
                keywords,
                Properties.Resources.home_16x16
                );

            tableItem.IsHidden = false;
            treeItems.Items.Add(tableItem);
        }

        public void CreateToolBars(Menu.ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // The control is created only once and is reused until DisposingInstance clears it.
            if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
            return true;
        }

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // Returns false if CreatingInstance has not run or the instance has been disposed.
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.Dock = DockStyle.Fill;                
                InstanceInfo.Instance.LoadWidgets();
                return true;
            }
            else return false;
        }

        public bool DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
                // The lock is taken on the control itself. Code that also locks on that object
                // waits until disposal has finished and the reference is cleared.
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            if (InstanceInfo.Infrastructure != null)
            {
                // The cloned infrastructure is released and cleared, so the next
                // InitInfrastructure clones a fresh copy.
                InstanceInfo.Infrastructure.Dispose(false);
                InstanceInfo.Infrastructure = null;
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // A new invoker is created for each call. No state is kept between invocations.
            MethodInvoker methodInvoker = new MethodInvoker();
            return methodInvoker.InvokeMethod(methodName, parameters);
        }

        #endregion

        /// <summary>
        /// Widgets are returned in list order: server, payment info, catalogue, orders, messages.
        /// </summary>
        public IDashBoardWidget[] CreateWidgets()
        {
            List<IDashBoardWidget> widgets = new List<IDashBoardWidget>();
            IDashBoardWidget widget = new ServerWidgetInfo();
            widgets.Add(widget);

            widget = new PaymentInfoWidgetInfo();
            widgets.Add(widget);

            widget = new CatalogueWidgetInfo();
            widgets.Add(widget);

            widget = new OrdersWidgetInfo();
            widgets.Add(widget);

            widget = new MessagesWidgetInfo();
            widgets.Add(widget);

            return widgets.ToArray();
        }
    }
}
