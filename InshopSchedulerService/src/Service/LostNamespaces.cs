// Namespaces that the scheduler service only imports and that nothing declares.
namespace Quaretix.InShop.Misc.SchedulerService { }
namespace Quaretix.InShop.Modules.Communication { }
namespace Quaretix.inShop.Modules.Communication { }
