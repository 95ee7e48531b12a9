// Namespaces the module's files only import and that nothing declares: stale imports of earlier versions of the
// Designer, the exchange and the connector framework. Nothing of them is used; declaring them keeps those using
// lines valid.
namespace InstanceInfo.Infrastructure { }
namespace Quaretix.InShop.BusinessLayer.XMLDataSerializerLib { }
namespace Quaretix.InShop.Codebooks { }
namespace Quaretix.InShop.Common.UI { }
namespace Quaretix.InShop.DBEngine.Configuration { }
namespace Quaretix.InShop.DataConnectors.Log.Protocol { }
namespace Quaretix.InShop.DataConnectors.XMLDataStoreLib { }
namespace Quaretix.InShop.DataExchange.ConfigManager { }
namespace Quaretix.InShop.Designer.ConfigWizard.StandardWizards { }
namespace Quaretix.InShop.Designer.Exchanges.Configuration { }
namespace Quaretix.InShop.Designer.Modules.BasicDesignerFunctionalities { }
namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Explorers { }
namespace Quaretix.InShop.Designer.Users { }
namespace Quaretix.InShop.Dialogs { }
namespace Quaretix.InShop.MoneyS5 { }
