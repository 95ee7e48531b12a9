/*
 * Fits MoneyConnectorManager and its settings into BaseExchangeTask by supplying its factory
 * hooks. Both create hooks first store the infrastructure in InstanceInfo.Infrastructure.
 * disposeExecutorControl clears that value before it disposes the view. getSettings reads the
 * settings from the base class's _DCManager.
 */
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataConnectors;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class MoneyExchangeTask : BaseExchangeTask<MoneyConnectorManager, MoneyConnectorManagerSettings>
    {
        public MoneyExchangeTask()
        {
            _taskNameTextKey = "MoneyTask";
        }

        protected override MoneyConnectorManager createConnectorManager(DesignerInfrastructure infrastructure)
        {
            InstanceInfo.Infrastructure = infrastructure;
            // The warehouse index is passed to the manager as a string.
            return new MoneyConnectorManager(infrastructure, infrastructure.WarehouseIndex.ToString());
        }

        protected override IESExecutorControl<MoneyConnectorManager> createExecutorControl(DesignerInfrastructure infrastructure)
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
        protected override void disposeExecutorControl(IESExecutorControl<MoneyConnectorManager> ctrl)
        {
            InstanceInfo.Infrastructure = null;
            ((ViewRunning)ctrl).Dispose();
        }

        protected override MoneyConnectorManagerSettings getSettings()
        {
            return _DCManager.Settings;
        }
    }
}
