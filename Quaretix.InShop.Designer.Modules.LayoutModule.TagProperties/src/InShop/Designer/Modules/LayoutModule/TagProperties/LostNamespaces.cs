// Namespaces that the module's files only import and that nothing it uses declares.
namespace Quaretix.InShop.UI { }
namespace Quaretix.InShop.ApplicationDesigner { }
namespace Quaretix.InShop.Designer.LinkCaller { }
namespace Quaretix.InShop.LanguageManager { }
