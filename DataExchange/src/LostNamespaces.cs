// Namespaces that the exchange program's files (045, 095) only import and that nothing declares: stale imports of
// earlier versions of the program and of the exchange engine (whose types are in Quaretix.InShop.DataExchange and
// Quaretix.InShop.DataTransfer).
namespace BaseExchanger { }
namespace DataExchanger { }
namespace ExchangeClientControl { }
namespace Quaretix.Win32API { }
namespace Quaretix.Util { }
namespace Quaretix.Internal { }
namespace Quaretix.i3.ServerOTA.FourOTAServer { }
namespace Quaretix.InShop.DataExchanger.Client { }
namespace Quaretix.InShop.DataTransfer.Product { }
namespace Quaretix.InShop.WinApps.Business { }
namespace Quaretix.InShop.ResourceManager { }
namespace Quaretix.InShop.CommonDataTypes { }
namespace Quaretix.InShop.DesignerExchange { }
namespace Quaretix.InShop.ProtocolLayer { }
namespace Quaretix.InShop.Services { }
namespace Quaretix.InShop.Services.Core { }
namespace Quaretix.InShop.Services.Localization { }
namespace Quaretix.InShop.BusinessLayer.ExternalControlData { }
namespace Quaretix.InShop.Misc.Logging.Core { }
namespace Quaretix.InShop.DataExchange.Parcels { }
