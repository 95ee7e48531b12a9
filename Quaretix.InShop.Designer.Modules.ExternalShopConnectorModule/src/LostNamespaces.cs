// Namespaces the module's files only import (or alias) and that nothing declares: stale imports of other Designer
// modules and of earlier versions of the exchange. Nothing of them is used; declaring them keeps those using lines
// valid.
namespace Interfaces { }
namespace Quaretix.InShop.CategoriesManager { }
namespace Quaretix.InShop.DatabaseManager { }
namespace Quaretix.InShop.BusinessLayer.DomainOperation { }
namespace Quaretix.InShop.Reports.Report.GetData.Outputs { }
namespace Quaretix.InShop.Reports.Report.GetData.Variables { }
namespace Quaretix.InShop.Designer.Modules.Dialogs { }
namespace Quaretix.InShop.Designer.Modules.Domain { }
namespace Quaretix.InShop.Designer.Modules.ModifyModule { }
namespace Quaretix.InShop.Designer.Modules.ModelModule { }
namespace Quaretix.InShop.Designer.Modules.BillingModule { }
namespace Quaretix.InShop.Designer.Modules.OutputWelcome { }
namespace Quaretix.InShop.Designer.Modules.ModuleData { }
namespace Quaretix.InShop.Designer.Modules.ReportsModule { }
namespace Quaretix.InShop.Designer.Modules.ExternalShopConnectorModule.ExternalShop.Void { }
namespace Quaretix.InShop.Framework.Interface.DataExchange { }
