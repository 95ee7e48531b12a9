// Namespaces the module's files only import (or alias) and that nothing declares: stale imports of earlier versions
// of the Designer, the exchange and the connector framework. Nothing of them is used; declaring them keeps those
// using lines valid.
namespace Quaretix.Common.GUI.Components { }
namespace Quaretix.InShop.Categories { }
namespace Quaretix.InShop.DataConnectors.Customers { }
namespace Quaretix.InShop.DataConnectors.Orders { }
namespace Quaretix.InShop.DataExchange.DataConnectors.ImportMethods { }
namespace Quaretix.InShop.DataExchange.DataConnectors.Interfaces { }
namespace Quaretix.InShop.DataExchange.DataConnectors.Money.BusinessConfig { }
namespace Quaretix.InShop.DataExchange.DataConnectors.Money.MoneyPriceLists { }
namespace Quaretix.InShop.DataExchange.DataSourceReader.DataLoggers { }
namespace Quaretix.InShop.DataExchange.Exchanging.GUI.Models { }
namespace Quaretix.InShop.DataExchange.Log { }
namespace Quaretix.InShop.Designer.App.Module { }
namespace Quaretix.InShop.Designer.Infrastructure { }
namespace Quaretix.InShop.Designer.Modules.DCManager.DCManagerAddForm { }
namespace Quaretix.InShop.Desktop.DataAccess.Core { }
namespace Quaretix.InShop.Exchange.GUI.Controls.Annotations { }
namespace Quaretix.InShop.InfrastructureLayer { }
namespace Quaretix.InShop.Interfaces.DataConnectors { }
