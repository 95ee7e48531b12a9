// Namespaces the statistics files import and whose types are not part of the suite's fragments; nothing of them is
// used, declaring them keeps the using lines valid.
namespace ShopManager { }
namespace Quaretix.InShop.Charts { }
