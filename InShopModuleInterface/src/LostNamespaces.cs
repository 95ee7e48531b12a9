// Namespaces that the contract's files import and whose types are not part of the suite's fragments (IInShopCollection
// stands in the root namespace Quaretix); nothing of them is used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.BusinessLayer.DBStorage { }
namespace Quaretix.InShop.Collections { }
