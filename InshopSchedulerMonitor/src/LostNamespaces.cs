// Namespaces that the monitor only imports and that nothing declares.
namespace Quaretix.InShop.Designer.DbMaker { }
