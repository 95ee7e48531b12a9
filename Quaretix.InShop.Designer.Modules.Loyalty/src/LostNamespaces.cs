// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace LanguageManager { }
namespace Quaretix.InShop.Misc.General.Context { }
namespace Quaretix.InShop.Designer.GUI.Forms.ProductDetailTabs { }
