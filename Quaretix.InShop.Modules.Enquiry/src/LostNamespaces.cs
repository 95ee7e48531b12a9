// Namespaces the enquiry files import and whose types are not part of the suite's fragments; nothing of them is used,
// declaring them keeps the using lines valid.
namespace Quaretix.InShop.ZModuleInterface { }
namespace Quaretix.Tags { }
namespace Quaretix.InShop.UserManager { }
namespace Quaretix.InShop.Helpers { }
