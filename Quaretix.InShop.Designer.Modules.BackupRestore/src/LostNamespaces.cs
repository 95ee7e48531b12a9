// Namespaces that the module's files only import and that nothing it uses declares.
namespace Quaretix.InShop.Designer.LanguageManager { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.InShop.CacheManager { }
namespace Quaretix.InShop.Designer.Warehouses { }
