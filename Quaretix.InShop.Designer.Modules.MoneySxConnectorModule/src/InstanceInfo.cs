namespace Quaretix.InShop.Designer.Modules.MoneySxConnectorModule
{
    /// <summary>
    /// Hold of the Money S4/S5 module: set by the scheduler's exchange task, which runs ViewRunning without the Designer,
    /// for the run and cleared after it.
    /// </summary>
    public class InstanceInfo
    {
        public static DesignerInfrastructure Infrastructure;
    }
}
