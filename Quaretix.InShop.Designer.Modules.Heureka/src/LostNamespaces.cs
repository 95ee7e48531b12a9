// A namespace that HeurekaInfrastructure.cs imports and whose types are not part of the suite's fragments; nothing of it
// is used, declaring it keeps the using line valid.
namespace Quaretix.InShop.Misc.Web { }
