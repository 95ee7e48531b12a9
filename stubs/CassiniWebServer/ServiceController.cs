// Part of the stand-in of the local preview's web server (stubs/CassiniWebServer): the preview's (011) view of the
// server's Windows service. Windows' service manager can't be had (Mono's System.ServiceProcess.ServiceController
// answers every question with NotImplementedException), so the preview's namespace gets this class of the same name
// with the members the preview calls: the service "UltiDev Cassini Web Server for ASP.NET 2.0" is this program's
// /service; it runs while the explorer port 7756 accepts connections, Start() starts it.
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Stubs.CassiniWebServer;

namespace PreviewModule
{
	public class ServiceController
	{
		public const string CassiniServiceName = "UltiDev Cassini Web Server for ASP.NET 2.0";

		public ServiceController(string name)
		{
			if (!string.Equals(name, CassiniServiceName, StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
		}

		public ServiceControllerStatus Status
		{
			get { return Program.listens(Program.ExplorerPort) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
		}

		public void Start()
		{
			ProcessStartInfo info = new ProcessStartInfo(typeof(Program).Assembly.Location, "/service");
			info.UseShellExecute = false;
			Process.Start(info);
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus)
		{
			while (Status != desiredStatus)
				Thread.Sleep(250);
		}
	}
}
