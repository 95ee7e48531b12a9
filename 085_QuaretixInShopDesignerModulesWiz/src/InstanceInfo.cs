namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// The wizard module's hold on the Designer: set by WizardModule.InitInfrastructure, read by the wizard
    /// framework (DefaultWizard, NaviPanel) for texts, help and error reports.
    /// </summary>
    public class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
