namespace Quaretix.InShop.Modules.Catalogue
{
    /// <summary>
    /// The catalogue module of the shop: its categories (levels) and products as the shop's
    /// templates list them.
    /// </summary>
    public class CatalogueModule : IInShopModule
    {
        public string GetModuleName() { return "CatalogueModule"; }
        public string GetModuleDescription() { return "Categories and products of the shop's catalogue"; }
        public string GetAuthor() { return "Quaretix"; }
        public string GetCompany() { return "Quaretix"; }
        public string GetCopyright() { return "Quaretix"; }
        public int GetMajorVersion() { return 1; }
        public int GetMinorVersion() { return 0; }
        public string GetActivationKey() { return string.Empty; }
    }
}
