// Namespaces that the module's files only import and that nothing it uses declares.
namespace Quaretix.InShop.Designer.Modules.Shell { }
namespace Quaretix.InShop.Designer.Runtime { }
namespace Quaretix.InShop.Designer.ModuleInterfaces { }
namespace Quaretix.InShop.Designer.Dialogs { }
namespace Quaretix.InShop.Designer.Framework.Controls { }
namespace Quaretix.InShop.Designer.Modules.Scheduler.Controls.TaskEdit { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.InShop.CacheManager { }
namespace Quaretix.InShop.ComponentLibrary.BCL { }
namespace Quaretix.InShop.DB.DbSql { }
