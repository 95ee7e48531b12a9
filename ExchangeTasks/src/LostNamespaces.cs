// Namespaces that the exchange tasks' files only import and that nothing they use declares.
namespace ManagerSchedulerTasks { }
namespace Languages { }
namespace Quaretix.Security.Authorization.BusinessLayer { }
namespace Quaretix.Security.Authorization.Codebooks { }
namespace Quaretix.Shop.DataTransfer { }
namespace Quaretix.InShop.Controls { }
namespace Quaretix.InShop.Data { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.InShop.Licence.Components { }
namespace Quaretix.InShop.GlobalSettings { }
namespace Quaretix.InShop.DataExchange.DataConnectors { }
namespace Quaretix.InShop.DataExchange.ExportProtocols { }
namespace Quaretix.InShop.Designer.Modules.Scheduler.Standard { }
namespace Quaretix.InShop.Shared { }
namespace Quaretix.InShop.Designer.Codebooks.Catalogue { }
namespace Quaretix.InShop.DataExchange.ExchangeModules { }
