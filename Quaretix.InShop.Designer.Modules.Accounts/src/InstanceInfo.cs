/*
 * Holds static state for the accounts module that is shared across the module: fixed identifiers,
 * the module control, the invokers, the designer infrastructure and the module instance.
 */
using System;

namespace Quaretix.InShop.Designer.Modules
{
    class InstanceInfo
    {
        public static System.Guid OrdersModuleGuid = new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}");        
        public static int OrdersTreeItemID = 700100;

        public static string GetSQLConfigModuleSectionName()
        {
            // ModuleInstance must be set before this is called. For a module named "X" this
            // returns "Modules.X".
            return string.Format("Modules.{0}", InstanceInfo.ModuleInstance.ModuleName);
        }


        public static AccountsModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
