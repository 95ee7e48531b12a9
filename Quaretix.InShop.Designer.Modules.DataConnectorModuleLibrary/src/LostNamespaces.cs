// Namespaces the library's files only import and that nothing declares (a stale import of an earlier logging
// library; the log classes are in Quaretix.InShop.Misc.Logging).
namespace Quaretix.InShop.Logging { }
