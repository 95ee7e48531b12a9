/*
 * Declares delegate types for building wizard accessories from the designer infrastructure and for
 * returning a page table, plus the enum of external shops.
 */
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop {
    public delegate Accessories GetAccessories(DesignerInfrastructure infrastructure);
    public delegate System.Collections.Hashtable GetPages();

    public enum ExternalShopNames
    {
        None = 0,
        EshopRychle = 1
    }
}
