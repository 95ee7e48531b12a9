/*
 * Plugs an enquiry screen into the designer shell, keeping its state in the static InstanceInfo.
 * InitInfrastructure stores the shell's infrastructure, invoker and module reference, which
 * CreateTreeItems later reads. CreatingInstance builds one ModuleControl and Show docks it.
 * DisposingInstance saves its settings, disposes it and clears the slot so the next
 * CreatingInstance builds a fresh one.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public class EnquiryModule : IRestrictedDesignerModule
    {
        #region IDesignerModule Members

        /// <summary>
        /// Function class names this module reports as restricted; the setter lets the default list
        /// be replaced.
        /// </summary>
        public string[] FunctionClasses { get; set; } = new string[] {
           "MANAGER.MARKETING",
           "MANAGER.MARKETING.CHANGE",
           "MANAGER.SETTING",
           "MANAGER.SETTING.CHANGE"
        };

        /// <summary>
        /// Parsed from the same literal on every read, so the module's identity never changes.
        /// </summary>
        Guid IDesignerModule.ModuleUniqueID
        {
            get
            {
                return new Guid("{A1BD0C09-FC05-41b7-A0C1-0EC7B341AA57}");
            }
        }

        string IDesignerModule.ModuleName
        {
            get
            {
                // Uses the runtime type, so this yields "EnquiryModule" and a subclass would
                // report its own name.
                return this.GetType().Name;
            }
        }

        DesignerModuleInstanceType IDesignerModule.InstanceType
        {
            get
            {
                return DesignerModuleInstanceType.SingleInstance;
            }
        }

        DesignerModuleLayoutType IDesignerModule.LayoutType
        {
            get
            {
                return DesignerModuleLayoutType.Layout;
            }
        }

        /// <summary>
        /// Null until CreatingInstance has run, and again after DisposingInstance.
        /// </summary>
        UserControl IDesignerModule.ClientInstance
        {
            get
            {
                if (InstanceInfo.Instance == null)
                    return null;
                else
                    return InstanceInfo.Instance;
            }
        }

        bool IDesignerModule.CanDispose
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Must run before CreateTreeItems, which dereferences the stored infrastructure and module
        /// instance.
        /// </summary>
        void IDesignerModule.InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        void IDesignerModule.CreateMenuItems(MenuItems menuItems)
        {
        }

        void IDesignerModule.CreateTreeItems(TreeItems treeItems)
        {
            string toolTip = InstanceInfo.Infrastructure.LanguageManager.GetString("EnquiryModule.AgendTreeItem1.ToolTip");
            // The caption is looked up by a numeric resource id, the tooltip by a string key.
            treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1105, 100001, 10, InstanceInfo.Infrastructure.LanguageManager.GetString(3220), toolTip, (Image)Properties.Resources.anketa_strom));
        }

        void IDesignerModule.CreateToolBars(ToolBars toolBars)
        {
        }

        bool IDesignerModule.CreatingInstance()
        {
            // Creates only when the slot is empty, so repeated calls reuse the existing control.
            if (InstanceInfo.Instance == null)
                InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        bool IDesignerModule.Show(ScrollableControl clientArea)
        {
            // Assumes CreatingInstance already filled the slot; otherwise this throws.
            InstanceInfo.Instance.Dock = DockStyle.Fill;

            return true;
        }

        bool IDesignerModule.DisposingInstance()
        {
            if (InstanceInfo.Instance != null)
            {
               // Settings are saved first because the control cannot be used once disposed.
               InstanceInfo.Instance.SaveSettings();
               InstanceInfo.Instance.Dispose();
            }
            // Cleared even when already null, so a later CreatingInstance always starts from an
            // empty slot.
            InstanceInfo.Instance = null;

            return true;
        }

        object IDesignerModule.InvokeMethod(string methodName, params object[] parameters)
        {
            // A new invoker per call, so nothing carries over between invocations.
            MethodInvoker methodInvoker = new MethodInvoker();

            return methodInvoker.InvokeMethod(methodName, parameters);
        }
        #endregion
    }


}
