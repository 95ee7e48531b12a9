/*
 * Carries one settable string property and has no logic of its own.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile {
    public class DomainsForRemove {
        public string BareDomain { get; set; }
    }
}
