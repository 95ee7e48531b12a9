// Namespaces that the module's files only import and that nothing it uses declares.
namespace ZICore { }
namespace Quaretix.InShop.Designer.GUI.Commands { }
namespace Quaretix.InShop.Designer.Interfaces { }
