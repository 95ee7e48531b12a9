// Namespaces the discussion files import and whose types are not part of the suite's fragments; nothing of them is
// used, declaring them keeps the using lines valid.
namespace InShopModuleInterface { }
namespace DynSql { }
namespace InshopDiscussion.Sources.Module.Custom { }
namespace InshopDiscussion.Sources.Module.Wap { }
namespace InshopDiscussion.Sources.Module.Config { }
namespace Quaretix.InShop.GlobalConstants { }
namespace Quaretix.InShop.ModulConfig { }
namespace Quaretix.InShop.MyShop.DataAccess { }
namespace Quaretix.InShop.ShopManager.Backoffice.Module.Discussion { }
namespace Quaretix.InShop.SharedUtils.Files { }
namespace Quaretix.InShop.SharedUtils.Html { }
namespace Quaretix.InShop.Misc.Database.Filters { }
namespace Quaretix.InShop.Misc.Exceptions.DB { }
namespace Quaretix.InShop.Misc.Exceptions.Users { }
namespace Quaretix.InShop.Misc.Exceptions.StoreProduct { }
