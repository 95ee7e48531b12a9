// A namespace that the printing files import and that nothing declares.
namespace Quaretix.InShop.DataLayer { }
