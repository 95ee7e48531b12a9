// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace Quaretix.InShop.BusinessLayer.Infrastructure { }
namespace Quaretix.InShop.BusinessLayer.JSonModule { }
namespace Quaretix.InShop.DialogsLib { }
namespace Quaretix.InShop.Designer.Dialogs.OrderGiftsDialogs { }
namespace Quaretix.InShop.LayoutModuleConfigTagProperties { }
namespace Quaretix.InShop.Designer.Modules.LayoutModule.TextConfig.Controls.HelperForms { }
