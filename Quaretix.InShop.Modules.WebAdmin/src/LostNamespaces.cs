// Namespaces the web administration files import and whose types are not part of the suite's fragments; nothing of
// them is used, declaring them keeps the using lines valid. (CustomModuleClasses.cs's import of
// Quaretix.InShop.GlobalConstants is dropped: a namespace of that name would hide the class Misc.GlobalConstants that
// WebAdmin.cs names.)
namespace Quaretix.InShop.Desktop { }
