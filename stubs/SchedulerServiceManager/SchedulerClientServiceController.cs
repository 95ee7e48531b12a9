// Part of the service manager's stand-in for the scheduler service (stubs/SchedulerServiceManager): the Designer's
// client of the service (016, TaskServiceController) asks it through this class of its namespace, with the members the
// client calls, whether the service is installed and running before it connects to the service's remoting object.
using System.IO;
using System.ServiceProcess;
using Stubs.SchedulerServiceManager;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
	public class ServiceController
	{
		public ServiceController(string name)
		{
			ServiceName = name;
		}

		public string ServiceName { get; private set; }

		public ServiceControllerStatus Status
		{
			get { return SchedulerService.Status(ServiceName); }
		}

		/// <summary>The services the service manager knows: the scheduler service where the build lays it out or while
		/// mono-service hosts it.</summary>
		public static ServiceController[] GetServices()
		{
			return SchedulerService.Runs() || File.Exists(SchedulerService.ServicePath) ? new[] { new ServiceController(SchedulerService.ServiceName) } : new ServiceController[0];
		}
	}
}
