// A namespace that 008 imports and that nothing declares.
namespace Quaretix.InShop.Designer.BusinessLayer { }
