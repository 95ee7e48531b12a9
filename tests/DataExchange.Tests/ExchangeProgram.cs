using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Stubs.ShopWebServices;

namespace Quaretix.InShop.DataExchange.Tests
{
	/// <summary>
	/// DataExchange.exe on a copy of its application root: config.xml points at a fresh shop database (with the
	/// administrator "admin") and at the shop web services stand-in; the program's user data (log.txt, protocols)
	/// goes to its own folder.
	/// </summary>
	public sealed class ExchangeProgram : IDisposable
	{
		public const string AdminPassword = "tajne-heslo";
		public const string ServerPassword = "vymena";

		public readonly string Root;
		public readonly string ShopData;
		public readonly DBEngine Db;
		private readonly SoapListener _shop;

		public ExchangeProgram()
		{
			Root = Path.Combine(Path.GetTempPath(), "dataexchange-" + Guid.NewGuid().ToString("N"));
			CopyDirectory(Path.Combine(RepositoryRoot(), "DataExchange", "bin"), Root);
			ShopData = Path.Combine(Root, "shop-data");
			string connection = ShopTestDatabase.Create("DataExchange_");
			Db = new DBEngine(connection);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Root, "Debug", "BusinessConfig"));
			BusinessCore core = new BusinessCore(Db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = AdminPassword;
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();

			int port = FreePort();
			_shop = new SoapListener(port);
			_shop.Add(new ExchangeService(ShopData, "exchange", ServerPassword));
			_shop.Start();

			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connection);
			string config = File.ReadAllText(Path.Combine(Root, "Config", "config.xml"))
				.Replace("127.0.0.1,1433", builder.DataSource)
				.Replace("<Value Key=\"DATABASENAME\">shop</Value>", "<Value Key=\"DATABASENAME\">" + builder.InitialCatalog + "</Value>")
				.Replace("http://127.0.0.1:8095", "http://127.0.0.1:" + port)
				.Replace("<Value Key=\"ServerPassword\"></Value>", "<Value Key=\"ServerPassword\">" + ServerPassword + "</Value>");
			File.WriteAllText(Path.Combine(Root, "Config", "config.xml"), config);
		}

		internal static string RepositoryRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(ExchangeProgram).Assembly.Location));
			while (!Directory.Exists(Path.Combine(dir.FullName, "DataExchange")))
				dir = dir.Parent;
			return dir.FullName;
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static void CopyDirectory(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(from))
				CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		/// <summary>The program's folder (Data/Out, Data/In and the .osf batches are relative to it).</summary>
		public string ProgramDir
		{
			get { return Path.Combine(Root, "Debug"); }
		}

		/// <summary>The program's own data: log.txt and Logs/ (the exchange protocols).</summary>
		public string UserDataDir
		{
			get { return Path.Combine(Root, "userdata"); }
		}

		/// <summary>
		/// Writes a batch file of commands (each "name =type;title;1;url" filled up to the 23 fields).
		/// </summary>
		public string WriteBatch(string name, params string[] commands)
		{
			using (StreamWriter writer = new StreamWriter(Path.Combine(ProgramDir, name)))
				foreach (string command in commands)
					writer.WriteLine(command + ";;;;;0;0;0;0;0;0;0;0;0;0;0;0;0;0;0");
			return name;
		}

		/// <summary>
		/// Runs DataExchange.exe with the arguments (and suppresserrormessages, so it closes on its own); returns its
		/// exit code.
		/// </summary>
		public int Run(params string[] arguments)
		{
			return RunTyping(null, null, arguments);
		}

		/// <summary>
		/// Runs DataExchange.exe as Run does; once a field shows fieldText, types into it as its user does: a click
		/// into it, the text typed at its end, Enter (xdotool on the tests' X server).
		/// </summary>
		public int RunTyping(string fieldText, string typed, params string[] arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "DataExchange.exe " + string.Join(" ", arguments) + " suppresserrormessages");
			start.WorkingDirectory = ProgramDir;
			start.UseShellExecute = false;
			start.EnvironmentVariables["XDG_DATA_HOME"] = UserDataDir;
			using (Process process = Process.Start(start))
			{
				string field = string.Empty;
				while (fieldText != null && field.Length == 0 && !process.WaitForExit(1000))
					field = Xdotool("search --name \"" + fieldText + "\"").Split('\n')[0].Trim();
				// the window settles (its first focus) before the user types
				if (field.Length > 0 && !process.WaitForExit(1000))
				{
					Xdotool("mousemove --window " + field + " 5 5 click 1");
					Xdotool("key End");
					Xdotool("type " + typed);
					// Enter once the field has taken the text (again while the field stays open)
					while (!process.WaitForExit(1000) && Xdotool("search --name \"" + fieldText + "\"").Trim().Length > 0)
						Xdotool("key Return");
				}
				if (!process.WaitForExit(180000))
				{
					process.Kill();
					throw new TimeoutException("DataExchange.exe did not end");
				}
				return process.ExitCode;
			}
		}

		private static string Xdotool(string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>The program's log (log.txt in its user data).</summary>
		public string Log
		{
			get
			{
				string[] logs = Directory.GetFiles(UserDataDir, "log.txt", SearchOption.AllDirectories);
				return logs.Length == 0 ? string.Empty : File.ReadAllText(logs[0]);
			}
		}

		public DataTable Query(string sql, params SqlParameter[] parameters)
		{
			return Db.ExecuteDataset(CommandType.Text, sql, parameters).Tables[0];
		}

		public void Dispose()
		{
			_shop.Dispose();
			Db.Dispose();
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}
}
