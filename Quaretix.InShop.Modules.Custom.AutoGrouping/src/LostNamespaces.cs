// Namespaces the module's files only import (or alias) and that nothing declares: stale imports of the module's older
// homes (the business layer, the shop framework) and of other products. Nothing of them is used; declaring them keeps
// those using lines valid. (Quaretix.DynSql and Quaretix.InShop.DynSql hide the class DynSql inside Quaretix.*, so
// AllGroupingOptions names EnumCompareOperator by its imported namespace.)
namespace BusinessConfig { }
namespace BusinessConfigModule { }
namespace BussinesLayer { }
namespace DynSql { }
namespace InShopModuleInterface.Shop { }
namespace ISAdminLib { }
namespace LayoutModule { }
namespace Logging { }
namespace ShopManager { }
namespace Quaretix.DynSql { }
namespace Quaretix.Framework.Data.Dynsql { }
namespace Quaretix.Framework.DynSql { }
namespace Quaretix.Framework.EngineCaching { }
namespace Quaretix.MT.Locale { }
namespace Quaretix.Util { }
namespace Quaretix.Web { }
namespace Quaretix.zUF { }
namespace Quaretix.InShop.BusinessLayer.BusinessModules { }
namespace Quaretix.InShop.BusinessLayer.Filters { internal static class ExpNode { } }
namespace Quaretix.InShop.BusinessLayer.Settings { }
namespace Quaretix.InShop.BusinessLayer.ShopManager { }
namespace Quaretix.InShop.Client { }
namespace Quaretix.InShop.Common.DB { }
namespace Quaretix.InShop.Components { }
namespace Quaretix.InShop.Core.Utils { }
namespace Quaretix.InShop.Data { }
namespace Quaretix.InShop.Database.Common { }
namespace Quaretix.InShop.DateAPI { }
namespace Quaretix.InShop.DynSql { }
namespace Quaretix.InShop.EventsModule { }
namespace Quaretix.InShop.Framework.Common.DB { }
namespace Quaretix.InShop.Framework.Core.Logging { }
namespace Quaretix.InShop.Framework.Core.Utils { }
namespace Quaretix.InShop.InShopModuleInterface { }
namespace Quaretix.InShop.IShopManagerLibrary { }
namespace Quaretix.InShop.Logging { }
namespace Quaretix.InShop.Misc.DataAccess { }
namespace Quaretix.InShop.Misc.General.Threading { }
namespace Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineModule { }
namespace Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineParameter { }
namespace Quaretix.InShop.Modules.ModulesEngine.NonCached.InlineResult { }
namespace Quaretix.InShop.Modules.ModulesEngine.NonCached.ModuleResult { }
namespace Quaretix.InShop.Shared.AppUtil { }
namespace Quaretix.InShop.Shared.Intf { }
namespace Quaretix.InShop.Templates { }
