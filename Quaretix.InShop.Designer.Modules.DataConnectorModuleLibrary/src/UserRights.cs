namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Prava prihlaseneho uzivatele spoustet vymenu s ucetnim programem (MANAGER.ES.RUN) pro jednotlive agendy, ktere
    /// vymena meni: katalog, objednavky a zakazniky.
    /// </summary>
    public class UserRights
    {
        public UserRights(DesignerInfrastructure infrastructure)
        {
            bool run = infrastructure.IsAccessGranted("MANAGER.ES.RUN");
            CanRunCatalog = run && infrastructure.IsAccessGranted("MANAGER.CATALOGUE.CHANGE");
            CanRunOrders = run && infrastructure.IsAccessGranted("MANAGER.ORDERS.CHANGE");
            CanRunCustomers = run && infrastructure.IsAccessGranted("MANAGER.CUSTOMERS.CHANGE");
        }

        public bool CanRunCatalog { get; private set; }

        public bool CanRunOrders { get; private set; }

        public bool CanRunCustomers { get; private set; }
    }
}
