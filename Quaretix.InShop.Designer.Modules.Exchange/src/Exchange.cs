using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// The Exchange module: the Designer's exchange with the shop server, which the other modules call by its name
    /// ("Exchange") or by its GUID (the settings and the shop texts, MethodInvoker). It has no menu, tree item or control of its own; each exchange runs in the exchange
    /// window (ExchangeForm) signed in with the Designer's session.
    /// </summary>
    public class Exchange : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"); }
        }

        public string ModuleName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Created on the first call and kept: an exchange it started reports to its caller after the call returned.
        /// </summary>
        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.PermanentMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.None; }
        }

        public UserControl ClientInstance
        {
            get { return null; }
        }

        public bool CanDispose
        {
            get { return false; }
        }

        /// <summary>
        /// The exchange window (ExchangeForm without parameters) takes the infrastructure from InstanceInfo.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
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

        /// <summary>
        /// Calls the module's method; an exception of the method reaches the caller as it was thrown (the callers
        /// catch ERemoteExchangeRunning and ELocalExchangeRunning), not wrapped by the reflection call.
        /// </summary>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            try
            {
                return new MethodInvoker().InvokeMethod(methodName, parameters);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
