namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// The wizard module's hold on the Designer: set by WizardModule.InitInfrastructure, read by the wizard
    /// framework (DefaultWizard, NaviPanel) and the wizards' pages for texts, help and error reports. Instance is the
    /// module's control while the module is shown (WizardModule.Show and CreatingInstance create it,
    /// DisposingInstance drops it).
    /// </summary>
    public class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
        public static ModuleControl Instance;
    }
}
