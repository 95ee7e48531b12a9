// Stand-in of Windows' service manager for the scheduler service (004), which can't be had here: Mono's
// System.ServiceProcess.ServiceController answers every question with NotImplementedException, and the service runs
// under Debian's mono-service (README), which registers it nowhere. The service manager here knows the one service the
// scheduler's installer installs, "InShopScheduler", while mono-service hosts it, that is while the service's remoting
// port (2233, SchedulerService.config, where its clients connect) takes connections: then it is running. Otherwise no
// such service is known, as Windows answers for a service that isn't installed. The service manager can't start or
// stop what mono-service hosts: those requests are refused (start it with the README's mono-service command, stop it
// by its lock file).
using System;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;

namespace Stubs.SchedulerServiceManager
{
	public static class SchedulerService
	{
		public const string ServiceName = "InShopScheduler";
		/// <summary>The display name the service's installer (004 MyServiceInstaller) gives it.</summary>
		public const string DisplayName = "Služba plánovače Quaretix InShopu";
		/// <summary>The service's remoting port (SchedulerService.config).</summary>
		public const int RemotingPort = 2233;

		/// <summary>Whether mono-service hosts the service: its remoting port takes a connection.</summary>
		public static bool Runs()
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect("127.0.0.1", RemotingPort);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		/// <summary>The status of the named service; InvalidOperationException, as Windows' ServiceController throws, for
		/// a service the service manager doesn't know.</summary>
		public static ServiceControllerStatus Status(string name)
		{
			if (!string.Equals(name, ServiceName, StringComparison.OrdinalIgnoreCase) || !Runs())
				throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
			return ServiceControllerStatus.Running;
		}

		public static void Refuse(string action, string name)
		{
			Status(name);
			throw new InvalidOperationException("Cannot " + action + " " + name + " service on computer '.': mono-service hosts it, not a service manager.");
		}

		public static void WaitForStatus(string name, ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.Now + timeout;
			while (Status(name) != desiredStatus)
			{
				if (DateTime.Now > end)
					throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(250);
			}
		}
	}
}
