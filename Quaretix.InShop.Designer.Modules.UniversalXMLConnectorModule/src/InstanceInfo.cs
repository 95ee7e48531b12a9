namespace Quaretix.InShop.Designer.Modules.UniversalXMLConnectorModule
{
    /// <summary>
    /// Hold of the universal XML module: set by the scheduler's exchange task, which runs ViewRunning without the
    /// Designer, for the run and cleared after it.
    /// </summary>
    public class InstanceInfo
    {
        public static DesignerInfrastructure Infrastructure;
    }
}
