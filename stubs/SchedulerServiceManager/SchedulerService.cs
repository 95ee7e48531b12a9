// Stand-in of Windows' service manager for the scheduler service (004), which can't be had here: Mono's
// System.ServiceProcess.ServiceController answers every question with NotImplementedException, and the service runs
// under Debian's mono-service (README), which registers it nowhere. The service manager here knows the one service the
// scheduler's installer installs, "InShopScheduler", while mono-service hosts it, that is while the service's remoting
// port (2233, SchedulerService.config, where its clients connect) takes connections: then it is running. Otherwise no
// such service is known, as Windows answers for a service that isn't installed. The service manager can't start or
// stop what mono-service hosts: those requests are refused (start it with the README's mono-service command, stop it
// by its lock file).
using System;
using System.IO;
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

		/// <summary>The account the service runs under: the owner of the socket listening on its remoting port
		/// (/proc/net/tcp, /proc/net/tcp6), by its name in /etc/passwd; null while nothing listens there.</summary>
		public static string Account()
		{
			string port = ":" + RemotingPort.ToString("X4");
			foreach (string table in new[] { "/proc/net/tcp", "/proc/net/tcp6" })
			{
				if (!File.Exists(table))
					continue;
				foreach (string line in File.ReadAllLines(table))
				{
					// sl local_address rem_address st ... uid: a listening socket has the state 0A
					string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length > 7 && fields[1].EndsWith(port) && fields[3] == "0A")
						return UserName(fields[7]);
				}
			}
			return null;
		}

		private static string UserName(string uid)
		{
			foreach (string entry in File.ReadAllLines("/etc/passwd"))
			{
				string[] fields = entry.Split(':');
				if (fields.Length > 2 && fields[2] == uid)
					return fields[0];
			}
			return uid;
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
