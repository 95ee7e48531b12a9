// Namespaces that the module's files only import and that nothing it uses declares.
namespace Quaretix.InShop.BusinessLayer.ClientBuilder.LayoutModule { }
