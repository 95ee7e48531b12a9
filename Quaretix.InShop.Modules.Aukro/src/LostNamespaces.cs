// Namespaces the auction files import and whose types are not part of the suite's fragments; nothing of them is used,
// declaring them keeps the using lines valid.
namespace ZCore { }
namespace Quaretix.InShop.Misc.Db { }
namespace Quaretix.InShop.Misc.Log4Net { }
namespace Quaretix.Log4Net { }
namespace Quaretix.InShop.Interfaces { }
namespace Quaretix.InShop.BusinessLayer.Exchange { }
namespace Quaretix.InShop.BusinessLayer.TemplateGen { }
