/*
 * Binds the generic exchange task base class to the MoneySx connector manager and its settings
 * type. Both factory methods first store the infrastructure in the static
 * MoneySxConnectorModule.InstanceInfo, and disposing the executor control clears it again.
 */
namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
  public class MoneySxExchangeTask : BaseExchangeTask<DataExchange.DataConnectors.MoneySx.MoneySxConnectorManager, DataExchange.DataConnectors.MoneySx.MoneySxConnectorManagerSettings>
  {
    public MoneySxExchangeTask()
      : base()
    {
      // Key under which the base class looks up the task's display name.
      _taskNameTextKey = "MoneySxTask";
    }    
    override protected DataExchange.DataConnectors.MoneySx.MoneySxConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
    {
      Modules.MoneySxConnectorModule.InstanceInfo.Infrastructure = infrastructure;
      // The warehouse index is passed to the manager as a string.
      return new DataExchange.DataConnectors.MoneySx.MoneySxConnectorManager(infrastructure, infrastructure.WarehouseIndex.ToString());
    }
    override protected DataConnectorModuleLibrary.IESExecutorControl<DataExchange.DataConnectors.MoneySx.MoneySxConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
    {
      Modules.MoneySxConnectorModule.InstanceInfo.Infrastructure = infrastructure;
      MoneySxConnectorModule.ViewRunning ctrl = new MoneySxConnectorModule.ViewRunning();
      ctrl.Infrastructure = infrastructure;
      return ctrl;
    }
    override protected void disposeExecutorControl(DataConnectorModuleLibrary.IESExecutorControl<DataExchange.DataConnectors.MoneySx.MoneySxConnectorManager> ctrl)
    {
      // The static reference is cleared before the view is disposed.
      Modules.MoneySxConnectorModule.InstanceInfo.Infrastructure = null;
      (ctrl as MoneySxConnectorModule.ViewRunning).Dispose();
    }
    override protected DataExchange.DataConnectors.MoneySx.MoneySxConnectorManagerSettings getSettings()
    {
      // Settings come from the manager held in the base class's _DCManager field.
      return _DCManager.Settings;
    }
  }
}
