// Namespaces the module's files only import and that nothing declares: stale imports of other Designer modules, of an
// older home of the autogrouping settings and of other products. Nothing of them is used; declaring them keeps those
// using lines valid.
namespace QuaretixToozlServices.Desktop.Utils { }
namespace Quaretix.InShop.Data.DataException { }
namespace Quaretix.InShop.Data.Helper { }
namespace Quaretix.InShop.Data.Implementation.XMLDataAdapters { }
namespace Quaretix.InShop.Data.Interfaces { }
namespace Quaretix.InShop.Designer.Core { }
namespace Quaretix.InShop.Designer.GUI.Helpers { }
namespace Quaretix.InShop.Designer.GUI.Lib { }
namespace Quaretix.InShop.Designer.Lib { }
namespace Quaretix.InShop.Designer.ToolFrameWork { }
namespace Quaretix.InShop.Designer.Modules.AutoGrouping.Forms { }
namespace Quaretix.InShop.Designer.Modules.AutoGrouping.Lib { }
namespace Quaretix.InShop.Designer.Modules.Cataloge.ExportCatalog { }
namespace Quaretix.InShop.Designer.Modules.OperateCustomer.Fields { }
namespace Quaretix.InShop.Designer.Modules.SettingsModule.SettingsEditor { }
namespace Quaretix.InShop.Infrastructure.Interfaces { }
