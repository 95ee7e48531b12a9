// Part of the service manager's stand-in for the scheduler service (stubs/SchedulerServiceManager): the scheduler's
// monitor (055, Program.Main "start|stop <service>") starts and stops the service through this class of its namespace,
// with the members the monitor calls.
using Stubs.SchedulerServiceManager;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
	public class ServiceController
	{
		private readonly string name;

		public ServiceController(string name)
		{
			this.name = name;
		}

		public void Start()
		{
			SchedulerService.Start(name);
		}

		public void Stop()
		{
			SchedulerService.Stop(name);
		}
	}
}
