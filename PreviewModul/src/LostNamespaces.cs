// Namespaces that the module's files only import and that nothing declares (or that its references don't hold);
// nothing of them is used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.Designer.Codebooks.Enums { }
namespace Quaretix.InShop.Designer.Codebooks.Messaging { }
namespace Quaretix.InShop.Designer.ConfigManager { }
namespace Quaretix.InShop.Designer.Infrastructure.Interfaces { }
namespace Quaretix.InShop.Designer.LanguageManager { }
namespace Quaretix.InShop.Designer.Warehouses { }
