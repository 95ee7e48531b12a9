// Stand-in of UltiDev Cassini Web Server for ASP.NET 2.0, the local web server of the Designer's local preview (011),
// a Windows program and service that can't be had here. It does what the preview asks of it:
//   UltiDevCassinWebServer2.exe /register <folder> <AppID> <default document>
//       registers the folder as the application AppID (kept in applications.txt beside the program); a missing folder
//       is refused with "VerifyFolder", a missing default document with "VerifyDefaultDoc" (the preview reads these).
//   UltiDevCassinWebServer2.exe /service
//       the service: the explorer on http://localhost:7756/, whose GoToApplication.aspx?AppID=<AppID> starts the xsp4
//       stand-in (Xsp4StandIn.exe beside this program) on a free port with the ASP.NET application the registered
//       folder belongs to (the nearest folder upward holding web.config, else the folder itself, served as /<its name>)
//       and redirects to the default document in the registered folder there. GET /Stop ends the service and its web
//       servers.
//   UltiDevCassinWebServer2.exe /stop
//       asks the running service to stop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.CassiniWebServer
{
	public static class Program
	{
		/// <summary>
		/// Port of the explorer (the address the preview opens).
		/// </summary>
		public const int ExplorerPort = 7756;

		private static readonly Dictionary<string, Application> running = new Dictionary<string, Application>(StringComparer.OrdinalIgnoreCase);

		private class Application
		{
			public string Folder;
			/// <summary>The address path of the default document in the registered folder.</summary>
			public string Page;
			public int Port;
			public Process Server;
		}

		public static int Main(string[] args)
		{
			if (args.Length == 4 && args[0] == "/register")
				return register(args[1], args[2], args[3]);
			if (args.Length == 1 && args[0] == "/service")
				return service();
			if (args.Length == 1 && args[0] == "/stop")
				return stop();
			Console.WriteLine("usage: UltiDevCassinWebServer2.exe /register <folder> <AppID> <default document> | /service | /stop");
			return 2;
		}

		private static string ProgramFolder
		{
			get { return Path.GetDirectoryName(typeof(Program).Assembly.Location); }
		}

		private static string RegistrationsFile
		{
			get { return Path.Combine(ProgramFolder, "applications.txt"); }
		}

		#region Registration

		private static int register(string folder, string appId, string defaultDocument)
		{
			folder = folder.Trim();
			if (!Directory.Exists(folder))
			{
				Console.WriteLine("VerifyFolder: the folder " + folder + " does not exist.");
				return 1;
			}
			if (!File.Exists(Path.Combine(folder, defaultDocument)))
			{
				Console.WriteLine("VerifyDefaultDoc: the default document " + defaultDocument + " is not in " + folder + ".");
				return 1;
			}
			List<string> lines = new List<string>();
			if (File.Exists(RegistrationsFile))
				foreach (string line in File.ReadAllLines(RegistrationsFile))
					if (!line.StartsWith(appId + "|", StringComparison.OrdinalIgnoreCase))
						lines.Add(line);
			lines.Add(appId + "|" + Path.GetFullPath(folder) + "|" + defaultDocument);
			File.WriteAllLines(RegistrationsFile, lines.ToArray());
			return 0;
		}

		/// <summary>
		/// The registered application AppID (folder, default document), else null.
		/// </summary>
		private static string[] registration(string appId)
		{
			if (File.Exists(RegistrationsFile))
				foreach (string line in File.ReadAllLines(RegistrationsFile))
				{
					string[] parts = line.Split('|');
					if (parts.Length == 3 && string.Equals(parts[0], appId, StringComparison.OrdinalIgnoreCase))
						return parts;
				}
			return null;
		}

		#endregion

		#region Service

		private static int service()
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + ExplorerPort + "/");
			listener.Prefixes.Add("http://127.0.0.1:" + ExplorerPort + "/");
			listener.Start();
			Console.WriteLine("Cassini stand-in listening on http://localhost:" + ExplorerPort + "/");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string path = context.Request.Url.AbsolutePath;
				if (path.Equals("/Stop", StringComparison.OrdinalIgnoreCase))
				{
					lock (running)
						foreach (Application application in running.Values)
							stopServer(application);
					answer(context, 200, "stopped", null);
					listener.Stop();
					return 0;
				}
				ThreadPool.QueueUserWorkItem(_ => explorer(context));
			}
		}

		private static void explorer(HttpListenerContext context)
		{
			try
			{
				if (!context.Request.Url.AbsolutePath.Equals("/GoToApplication.aspx", StringComparison.OrdinalIgnoreCase))
				{
					answer(context, 404, "Not found", null);
					return;
				}
				string appId = context.Request.QueryString["AppID"];
				string[] registered = appId == null ? null : registration(appId);
				if (registered == null)
				{
					answer(context, 404, "The application " + appId + " is not registered.", null);
					return;
				}
				Application application = start(appId, registered[1], registered[2]);
				answer(context, 302, "", "http://127.0.0.1:" + application.Port + application.Page);
			}
			catch (Exception ex)
			{
				answer(context, 500, ex.ToString(), null);
			}
		}

		/// <summary>
		/// The application's web server, started (again, when its folder changed or it ended) and ready.
		/// </summary>
		private static Application start(string appId, string folder, string defaultDocument)
		{
			string site = folder;
			for (string up = folder; up != null; up = Path.GetDirectoryName(up))
				if (File.Exists(Path.Combine(up, "web.config"))) { site = up; break; }
			string vpath = "/" + Path.GetFileName(site);
			lock (running)
			{
				Application application;
				if (running.TryGetValue(appId, out application) && (application.Folder != folder || application.Server.HasExited))
				{
					stopServer(application);
					application = null;
				}
				if (application == null)
				{
					application = new Application { Folder = folder, Port = freePort() };
					ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --address 127.0.0.1 --applications \"{2}:{3}\" --nonstop",
						Path.Combine(ProgramFolder, "Xsp4StandIn.exe"), application.Port, vpath, site));
					info.UseShellExecute = false;
					info.EnvironmentVariables["MONO_PATH"] = ProgramFolder;
					application.Server = Process.Start(info);
					running[appId] = application;
				}
				application.Page = vpath + folder.Substring(site.Length).Replace(Path.DirectorySeparatorChar, '/') + "/" + defaultDocument;
				waitForPort(application);
				return application;
			}
		}

		private static void waitForPort(Application application)
		{
			DateTime deadline = DateTime.Now.AddSeconds(60);
			while (DateTime.Now < deadline && !application.Server.HasExited)
			{
				if (listens(application.Port))
					return;
				Thread.Sleep(200);
			}
			throw new InvalidOperationException("The web server of " + application.Folder + " did not start.");
		}

		private static void stopServer(Application application)
		{
			try
			{
				if (!application.Server.HasExited)
					application.Server.Kill();
			}
			catch (InvalidOperationException)
			{
			}
		}

		private static int freePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>
		/// Something accepts connections on the port of 127.0.0.1.
		/// </summary>
		public static bool listens(int port)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, port);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		private static void answer(HttpListenerContext context, int status, string text, string location)
		{
			context.Response.StatusCode = status;
			if (location != null)
				context.Response.RedirectLocation = location;
			byte[] body = System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		private static int stop()
		{
			if (!listens(ExplorerPort))
				return 0;
			using (WebClient client = new WebClient())
				client.DownloadString("http://127.0.0.1:" + ExplorerPort + "/Stop");
			return 0;
		}

		#endregion
	}
}
