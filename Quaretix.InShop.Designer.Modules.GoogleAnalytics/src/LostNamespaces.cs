// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace Quaretix.InShop.ApplicationTemplate { }
namespace Quaretix.InShop.Designer.IActualContent { }
namespace Quaretix.InShop.Codebooks.StringExtension { }
namespace Quaretix.InShop.Designer.GUI.Controls.MasterDetail { }
