// Namespaces that 008's files import and that nothing declares.
namespace Quaretix.InShop.Designer.BusinessLayer { }
namespace Quaretix.InShop.Designer.Images { }
