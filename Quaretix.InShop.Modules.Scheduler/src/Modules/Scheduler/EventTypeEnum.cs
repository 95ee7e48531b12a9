/*
 * Declares the scheduler event kinds, with fixed numeric values 0 to 3.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Modules.Scheduler
{
	public enum EventTypeEnum { TaskRun = 0, TaskDone = 1, TaskError = 2, ServiceInfo = 3 }

}
