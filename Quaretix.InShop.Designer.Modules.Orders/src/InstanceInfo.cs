using System;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Static state of the module, set in InitInfrastructure and read by its controls.
    /// </summary>
    class InstanceInfo
    {
        /// <summary>
        /// The Accounts module (096), which shows the customer of an order.
        /// </summary>
        public static readonly Guid AccountsModuleGuid = new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}");

        public static OrdersCodebook Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
