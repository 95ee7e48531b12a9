using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Exchange wizard of the Pohoda module: the running page of the import or export (ViewRunning).
    /// </summary>
    public class ExchangeWizard : ExchangeWizard<PohodaConnectorManager>
    {
        public ExchangeWizard(WizardMode mode, PohodaConnectorManager connectorManager, UserRights userRights)
            : base(mode, connectorManager, userRights)
        {
        }

        protected override void AddPages()
        {
            AddWizardPage(new ViewRunning(Mode == WizardMode.Import));
        }
    }
}
