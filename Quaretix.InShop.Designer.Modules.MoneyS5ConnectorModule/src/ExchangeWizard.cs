using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
    /// <summary>
    /// Exchange wizard of the Money S5 module: for an import its options (SettingForImport), then the running page of
    /// the import or export (ViewRunning).
    /// </summary>
    public class ExchangeWizard : ExchangeWizard<MoneyS5ConnectorManager>
    {
        public ExchangeWizard(WizardMode mode, MoneyS5ConnectorManager connectorManager, UserRights userRights)
            : base(mode, connectorManager, userRights)
        {
        }

        protected override void AddPages()
        {
            if (Mode == WizardMode.Import)
                AddWizardPage(new SettingForImport());
            AddWizardPage(new ViewRunning(Mode == WizardMode.Import));
        }
    }
}
