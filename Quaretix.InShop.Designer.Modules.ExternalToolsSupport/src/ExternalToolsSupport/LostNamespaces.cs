// Namespaces that the module's files only import and that nothing it uses declares; nothing of them is used, declaring
// them keeps the using lines valid.
namespace Quaretix.InShop.Designer.Constants { }
namespace Quaretix.InShop.Designer.Codebooks.Constants { }
namespace Quaretix.InShop.Designer.Interfaces { }
