// Namespaces that the module's files only import and that nothing it uses declares.
namespace Quaretix.InShop.Designer.ExchangeClient.Delivery { }
namespace Quaretix.InShop.Designer.Interfaces { }
namespace Quaretix.InShop.Designer.Modules.Orders.WebPageResources { }
namespace Quaretix.InShop.Designer.SharedUtils.AuxForms { }
namespace Quaretix.InShop.Designer.SharedUtils.Validation { }
namespace Quaretix.InShop.ExchangeClientControl.Delivery { }
namespace Quaretix.InShop.Services.Orders.EET { }
