using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Exchange wizard of the Money S3 module: the options of the import or export (SettingForImport,
    /// SettingForExport), then its running page (ViewRunning).
    /// </summary>
    public class ExchangeWizard : ExchangeWizard<MoneyConnectorManager>
    {
        public ExchangeWizard(WizardMode mode, MoneyConnectorManager connectorManager, UserRights userRights)
            : base(mode, connectorManager, userRights)
        {
        }

        protected override void AddPages()
        {
            if (Mode == WizardMode.Import)
                AddWizardPage(new SettingForImport());
            else
                AddWizardPage(new SettingForExport());
            AddWizardPage(new ViewRunning(Mode == WizardMode.Import));
        }
    }
}
