// Namespaces that ModuleControl.cs and TextGroupControl.cs import and whose types are not part of the suite's
// fragments; nothing of them is used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.Languages { }
namespace Quaretix.InShop.DBEngine { }
namespace Quaretix.InShop.Logging { }
namespace Quaretix.InShop.CacheManager { }
namespace Quaretix.InShop.ConfigManager { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.InShop.Interfaces.ModuleInterfaces { }
namespace Quaretix.InShop.Designer.Modules.UserTextModule { }
namespace Quaretix.InShop.Designer.Modules.Localization { }
