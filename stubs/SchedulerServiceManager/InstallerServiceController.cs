// Part of the service manager's stand-in for the scheduler service (stubs/SchedulerServiceManager): the scheduler's
// installer (026, ServiceManipulate) asks it through this class of its namespace, with the members the installer
// calls, whether the service is installed and running (/ServiceStateRequired), and starts or stops it.
using System;
using System.ServiceProcess;
using Stubs.SchedulerServiceManager;

namespace Quaretix.InShop.Modules.Scheduler.Installer
{
	public class ServiceController
	{
		private readonly string name;

		public ServiceController(string name)
		{
			this.name = name;
		}

		public string DisplayName
		{
			get
			{
				SchedulerService.Status(name);
				return SchedulerService.DisplayName;
			}
		}

		public ServiceControllerStatus Status
		{
			get { return SchedulerService.Status(name); }
		}

		public void Start()
		{
			SchedulerService.Start(name);
		}

		public void Stop()
		{
			SchedulerService.Stop(name);
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			SchedulerService.WaitForStatus(name, desiredStatus, timeout);
		}
	}
}
