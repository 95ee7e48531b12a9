// Namespaces that Slider.cs imports and that nothing of the suite declares (DBEngine is a class of the database layer,
// not a namespace); nothing of them is used, declaring them keeps the using lines valid.
namespace Quaretix.InShop.DBEngine { }
namespace Quaretix.InShop.Designer.BusinessConfig { }
namespace Quaretix.InShop.Designer.Codebooks.Dialogs { }
namespace Quaretix.InShop.Designer.Interfaces { }
namespace Quaretix.InShop.Designer.GUI.Components.Tooltips { }
