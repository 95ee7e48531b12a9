// Namespaces that the shop manager's files import and whose types are not part of the suite's fragments; nothing of
// them is used, declaring them keeps the using lines valid. (Imports of namespaces named like a class the files use,
// Quaretix.InShop.BusinessCore, .CacheManager, .ConfigManager, .DBEngine and ShopManager.Modules.*, were dropped from
// the files instead: such a namespace would hide the class.)
namespace Quaretix.InShop.BusinessLayer.Infrastructure { }
namespace DbEngine.DbDefs { }
namespace Dynamics { }
namespace DynSql.Model { }
namespace InShopModuleInterface { }
namespace Layout { }
namespace PersonalPages { }
namespace ShopModulePerformanceCounters { }
namespace Quaretix.BL.Api { }
namespace Quaretix.Diagnostics.CounterGeneration { }
namespace Quaretix.Framework.SystemExtensions { }
namespace Quaretix.InShop.Base.Business { }
namespace Quaretix.InShop.BusinessLayer.BL.Configuration { }
namespace Quaretix.InShop.BusinessLayer.GlobalInterfaces { }
namespace Quaretix.InShop.BusinessLayer.Globalization { }
namespace Quaretix.InShop.BusinessLayer.SQLServer { }
namespace Quaretix.InShop.Components { }
namespace Quaretix.InShop.Controls.ShopMenu { }
namespace Quaretix.InShop.DataExchange.SearchEngines { }
namespace Quaretix.InShop.DatabaseLayer.DBCommon { }
namespace Quaretix.InShop.DatabaseLayer.SQLServer { }
namespace Quaretix.InShop.EventsModule { }
namespace Quaretix.InShop.Globals { }
namespace Quaretix.InShop.Layout { }
namespace Quaretix.InShop.LayoutModule.Entities { }
namespace Quaretix.InShop.Localization { }
namespace Quaretix.InShop.Misc.BusinessObjectBase.Bl.Exchanger { }
namespace Quaretix.InShop.Misc.CacheManager { }
namespace Quaretix.InShop.Misc.DataExports.BaseExchanger { }
namespace Quaretix.InShop.Misc.Debug { }
namespace Quaretix.InShop.Misc.Encoder { }
namespace Quaretix.InShop.Misc.Exchanger.DataExchanger { }
namespace Quaretix.InShop.Misc.Files { }
namespace Quaretix.InShop.Misc.General.Logging { }
namespace Quaretix.InShop.Misc.Handlers.EventModules { }
namespace Quaretix.InShop.Misc.Helpers { }
namespace Quaretix.InShop.Misc.Online { }
namespace Quaretix.InShop.Misc.Performance { }
namespace Quaretix.InShop.Misc.PerformanceCounters { }
namespace Quaretix.InShop.Misc.Preview { }
namespace Quaretix.InShop.Misc.PromiseKeep { }
namespace Quaretix.InShop.Misc.ResourceProvider { }
namespace Quaretix.InShop.Misc.SchedulerTasks { }
namespace Quaretix.InShop.Misc.Security { }
namespace Quaretix.InShop.Misc.SharedUtils { }
namespace Quaretix.InShop.Misc.StatLog.DataProvider { }
namespace Quaretix.InShop.Misc.Text { }
namespace Quaretix.InShop.Misc.UrlPath { }
namespace Quaretix.InShop.Misc.XmlSerializer { }
namespace Quaretix.InShop.Modules.DataExchanger { }
namespace Quaretix.InShop.Modules.Interfaces { }
namespace Quaretix.InShop.Modules.PerformanceCountersProvider { }
namespace Quaretix.InShop.Modules.SchedulerTasks { }
namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules { }
namespace Quaretix.InShop.Shared { }
namespace Quaretix.InShop.ShopManager.AppChecks.Misc { }
namespace Quaretix.InShop.StatLogger { }
namespace Quaretix.InShop.UrlRewriteMicropipeline { }
namespace Quaretix.InShop.Web { }
namespace Quaretix.Misc { }
namespace Quaretix.WebToolkit.Core.CrossCutting { }
namespace Quaretix.WebToolkit.Core.DbToolsHelpers { }
// ShopManager.Templates.cs imports the static members of a class of the statistics logger that no part declares; none of them
// is used there, so the class stands empty.
namespace Quaretix.InShop.Modules.StatLog { internal static class Deduplicator { } }
// TempProductReservations/_cs (the file with the reservation action kinds, built under its own name) imports these.
namespace Quaretix.InShop.BusinessLayer.BusinessEntities.Collections { }
// ShopManager.ErrorsAndFilters.cs names a data context of the dynamic SQL in a using alias for a documentation reference only.
namespace Quaretix.InShop.BusinessLayer.DynSql { internal class DynamicDataContext { } }
// ShopManager.EntryValidation.cs logs the reservation table's database errors under this category; it is the severity the same
// errors have elsewhere (LogErrorAsync(..., 7, "TempProductReservations", ...)).
namespace Quaretix.InShop.Logging { internal enum Category { DATABASE = 7 } }
