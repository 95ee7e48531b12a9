// Namespaces that the module's files only import and that nothing declares; nothing of them is used, declaring them
// keeps the using lines valid.
namespace Quaretix.InShop.Designer.Interfaces.Dialogs { }
namespace CommonConstants { }
namespace GUI.Components { }
namespace LanguageManager { }
namespace Quaretix.InShop.Designer.LanguageTexts.Errors { }
namespace Quaretix.InShop.Designer.LanguageTexts.ButtonText { }
namespace Quaretix.InShop.Designer.Forms { }
namespace Quaretix.InShop.Designer.BussinesLayer { }
