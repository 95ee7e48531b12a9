/*
 * Fits PohodaConnectorManager and its settings into BaseExchangeTask. Both create hooks first
 * store the infrastructure in InstanceInfo.Infrastructure, and disposeExecutorControl clears it
 * before disposing the view. getSettings reads the settings from the base class's _DCManager.
 */
using Quaretix.InShop.Designer.Modules.PohodaConnectorModule;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataConnectors;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class PohodaExchangeTask : BaseExchangeTask<PohodaConnectorManager, PohodaConnectorManagerSettings>
    {
        public PohodaExchangeTask()
        {
            _taskNameTextKey = "PohodaTask";
        }

        protected override PohodaConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            // The warehouse index is passed to the manager as a string.
            return new PohodaConnectorManager(infrastructure, infrastructure.WarehouseIndex.ToString());
        }

        protected override IESExecutorControl<PohodaConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            ViewRunning ctrl = new ViewRunning();
            ctrl.Infrastructure = infrastructure;
            return ctrl;
        }

        /// <summary>
        /// The cast assumes ctrl is the ViewRunning made by createExecutorControl. Any other
        /// implementation would throw InvalidCastException.
        /// </summary>
        protected override void disposeExecutorControl(IESExecutorControl<PohodaConnectorManager> ctrl)
        {
            InstanceInfo.Infrastructure = null;
            ((ViewRunning)ctrl).Dispose();
        }

        protected override PohodaConnectorManagerSettings getSettings()
        {
            return _DCManager.Settings;
        }
    }
}
