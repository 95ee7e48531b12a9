// Stand-in of Windows' service manager for the scheduler service (004), which can't be had here: Mono's
// System.ServiceProcess.ServiceController answers every question with NotImplementedException, and the service runs
// under Debian's mono-service (README), which registers it nowhere. The service manager here knows the one service the
// scheduler's installer installs, "InShopScheduler", as installed where the build lays it out (InshopSchedulerService.exe
// in bin/ of the caller's application root, the folder above the caller's own, as the Designer's bin/Debug and the
// scheduler's bin/bin are) and as running while mono-service hosts it, that is while the service's remoting port (2233,
// SchedulerService.config, where its clients connect) takes connections; stopped otherwise. Elsewhere no such service is
// known, as Windows answers for a service that isn't installed. It starts and stops the service with what the README
// uses: start runs the README's mono-service command (in the background, on the caller's display) and waits until the
// service runs; stop ends the process named in the README's lock file and waits until the remoting port closes.
using System;
using System.Diagnostics;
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
		/// <summary>The lock file of the README's mono-service command, which names the process hosting the service.</summary>
		public const string LockFile = "/tmp/InshopSchedulerService.lock";
		/// <summary>How long start and stop wait for the service (the installer's default timeout).</summary>
		private static readonly TimeSpan StartStopTimeout = TimeSpan.FromSeconds(120);

		/// <summary>The service where the build lays it out: bin/InshopSchedulerService.exe of the caller's application
		/// root.</summary>
		public static string ServicePath
		{
			get
			{
				string root = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
				return Path.Combine(Path.Combine(root, "bin"), "InshopSchedulerService.exe");
			}
		}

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
			if (string.Equals(name, ServiceName, StringComparison.OrdinalIgnoreCase))
			{
				if (Runs())
					return ServiceControllerStatus.Running;
				if (File.Exists(ServicePath))
					return ServiceControllerStatus.Stopped;
			}
			throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
		}

		/// <summary>Starts the stopped service as the README does (mono-service --no-daemon in the service's folder, its
		/// lock file, MONO_IOMAP=all, in a session of its own) and waits until it runs.</summary>
		public static void Start(string name)
		{
			if (Status(name) != ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Cannot start service " + name + " on computer '.': an instance of the service is already running.");
			string bin = Path.GetDirectoryName(ServicePath);
			ProcessStartInfo info = new ProcessStartInfo("/bin/sh", string.Format("-c \"exec setsid mono-service --no-daemon '-d:{0}' '-l:{1}' '{2}' >/dev/null 2>&1 </dev/null\"", bin, LockFile, ServicePath))
			{
				UseShellExecute = false,
			};
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process service = Process.Start(info))
			{
				DateTime end = DateTime.Now + StartStopTimeout;
				while (!Runs())
				{
					if (service.WaitForExit(250))
						throw new InvalidOperationException("Cannot start service " + name + " on computer '.': mono-service ended with " + service.ExitCode + " (a lock file " + LockFile + " left by a service that ended otherwise keeps it from starting).");
					if (DateTime.Now > end)
						throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
				}
			}
		}

		/// <summary>Stops the running service: ends (SIGTERM, as mono-service is told to stop) the process named in the
		/// lock file and waits until the remoting port closes.</summary>
		public static void Stop(string name)
		{
			if (Status(name) != ServiceControllerStatus.Running)
				throw new InvalidOperationException("Cannot stop " + name + " service on computer '.': the service has not been started.");
			if (!File.Exists(LockFile))
				throw new InvalidOperationException("Cannot stop " + name + " service on computer '.': " + LockFile + " doesn't name the process hosting it.");
			using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM " + File.ReadAllText(LockFile).Trim()) { UseShellExecute = false }))
			{
				kill.WaitForExit();
				if (kill.ExitCode != 0)
					throw new InvalidOperationException("Cannot stop " + name + " service on computer '.': kill ended with " + kill.ExitCode + ".");
			}
			DateTime end = DateTime.Now + StartStopTimeout;
			while (Runs())
			{
				if (DateTime.Now > end)
					throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(250);
			}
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
