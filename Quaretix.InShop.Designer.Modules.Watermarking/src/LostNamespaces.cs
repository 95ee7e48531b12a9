// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace Quaretix.InShop.Designer.Modules.Common { }
namespace Quaretix.InShop.DBManager { }
namespace Quaretix.InShop.Designer.DBEngine { }
namespace Quaretix.InShop.Misc.Common { }
