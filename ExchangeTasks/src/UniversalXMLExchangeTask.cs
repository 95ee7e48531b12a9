/*
 * Supplies the Universal XML connector's parts to the generic BaseExchangeTask: the connector
 * manager, the running-view control and the individual settings. InstanceInfo.Infrastructure is
 * set when the manager or the view is created, and cleared when the view is disposed.
 */
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks;
using Quaretix.InShop.Designer.Modules.UniversalXMLConnectorModule;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.UniversalXML;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class UniversalXMLExchangeTask : BaseExchangeTask<UniversalXMLConnectorManager, UniversalXMLConnectorManagerSettingsIndividual>
    {
        public UniversalXMLExchangeTask()
        {
            _taskNameTextKey = "UniversalXMLTask";
        }
        protected override UniversalXMLConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            // The manager is bound to the current warehouse, which is passed as its index in text
            // form.
            return new UniversalXMLConnectorManager(infrastructure, infrastructure.WarehouseIndex.ToString());
        }
        protected override IESExecutorControl<UniversalXMLConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            ViewRunning result = new ViewRunning();
            result.Infrastructure = infrastructure;
            return result;
        }
        protected override void disposeExecutorControl(IESExecutorControl<UniversalXMLConnectorManager> ctrl)
        {
            // Clears the shared infrastructure before the view is disposed, undoing what
            // createConnectorManager and createExecutorControl set.
            InstanceInfo.Infrastructure = null;
            ((ViewRunning)ctrl).Dispose();
        }
        protected override UniversalXMLConnectorManagerSettingsIndividual getSettings()
        {
            // Returns the individual part of the Universal XML settings from the manager held in
            // _DCManager.
            return _DCManager.UniversalXMLSettings.Individual;
        }
    }
}
