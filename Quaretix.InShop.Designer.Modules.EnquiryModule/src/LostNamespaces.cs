// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace Quaretix.InShop.Framework.Common.Utils { }
namespace Quaretix.InShop.Framework.Main { }
namespace Quaretix.InShop.Designer.GUI.Base { }
namespace LanguageManager { }
namespace Quaretix.Interfaces { }
namespace Quaretix.InShop.Logging { }
namespace Quaretix.InShop.Codebooks.DataLayer { }
namespace Quaretix.InShop.Infrastructure { }
namespace Quaretix.InShop.Designer.Modules.LayoutModuleConfigTexts { }
