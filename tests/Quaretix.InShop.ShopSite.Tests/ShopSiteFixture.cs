using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;

namespace Quaretix.InShop.ShopSite.Tests
{
	/// <summary>
	/// The shop site (a copy of the built ShopSite folder) at /inshop under the xsp4 stand-in, on a fresh shop database
	/// with the site's start data and a small catalogue: the department Foto, its categorization Fotoaparáty and
	/// category Kompakty with two cameras; the department Knihy, Odborné and Fotografie with a book; and an
	/// administrator (create-admin.csx makes one for the shipped site).
	/// </summary>
	public class ShopSiteFixture : IDisposable
	{
		public readonly string SiteFolder;
		public readonly string BaseUrl;
		public const string AdminName = "spravce", AdminPassword = "Heslo-spravce-1";
		public readonly int IDRoot, IDKompakty, IDFotografie, IDOptio;
		private readonly Process _Server;

		public ShopSiteFixture()
		{
			string connection = ShopTestDatabase.Create("ShopSiteWeb_", Path.Combine("Database", "Shop"), Path.Combine("Database", "StartData"), Path.Combine("Database", "ShopSite"));
			string root = Path.GetDirectoryName(typeof(ShopSiteFixture).Assembly.Location);
			while (!Directory.Exists(Path.Combine(root, "ShopSite", "bin")))
				root = Path.GetDirectoryName(root);

			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(root, "ShopSite", "bin", "BusinessConfig"));
			DBEngine db = new DBEngine(connection);
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheInMemoryBase"), settings);
			core.ActiveLanguage = core.GetLanguage("CS");
			Level kompakty = ShopTestSite.NewLevel(ShopTestSite.NewLevel(ShopTestSite.NewLevel(core.GetLevelRoot(), "Foto"), "Fotoaparáty"), "Kompakty");
			Level fotografie = ShopTestSite.NewLevel(ShopTestSite.NewLevel(ShopTestSite.NewLevel(core.GetLevelRoot(), "Knihy"), "Odborné"), "Fotografie");
			IDRoot = core.GetLevelRoot().IDLevel;
			IDKompakty = kompakty.IDLevel;
			IDFotografie = fotografie.IDLevel;
			IDOptio = ShopTestSite.NewProduct(core, kompakty, "CAM-1", "Fotoaparát Optio");
			ShopTestSite.NewProduct(core, kompakty, "CAM-2", "Kompakt Lumix");
			ShopTestSite.NewProduct(core, fotografie, "BOOK-1", "Kniha o fotografii");
			Account admin = core.CreateAccount();
			admin.Username = AdminName;
			admin.Password = AdminPassword;
			admin.IDRole = (int)EnumRole.Administrator;
			admin.Save();
			// the site's process has the database to itself
			db.Dispose();
			System.Data.SqlClient.SqlConnection.ClearAllPools();

			SiteFolder = Path.Combine(Path.GetTempPath(), "shopsite-web-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// the site without its build's intermediates and what it wrote when it ran
			ShopTestSite.CopyFolder(Path.Combine(root, "ShopSite"), SiteFolder, "obj", "charts", "ContinuityURL");
			string config = Path.Combine(SiteFolder, "bin", "config", "config.xml");
			ShopTestSite.WriteConfig(config, config, connection);

			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string xsp = Path.Combine(root, "stubs", "Xsp4", "bin", "Debug");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(xsp, "Xsp4StandIn.exe") + "\" --port " + port
				+ " --address 127.0.0.1 --applications \"/inshop:" + SiteFolder + "\" --nonstop");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.WorkingDirectory = SiteFolder;
			start.EnvironmentVariables["MONO_PATH"] = xsp;
			// the site watches no files (Mono's ASP.NET would restart it when its files change)
			start.EnvironmentVariables["MONO_MANAGED_WATCHER"] = "disabled";
			_Server = new Process();
			_Server.StartInfo = start;
			System.Threading.ManualResetEvent listening = new System.Threading.ManualResetEvent(false);
			// the server's output is read to its end, so that it never waits on a full pipe
			_Server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.StartsWith("Listening on port")) listening.Set(); };
			_Server.ErrorDataReceived += (sender, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
			_Server.Start();
			_Server.BeginOutputReadLine();
			_Server.BeginErrorReadLine();
			listening.WaitOne(60000);
			BaseUrl = "http://127.0.0.1:" + port + "/inshop";
		}

		/// <summary>
		/// A GET of the site (path from /inshop), redirects not followed; the body as bytes.
		/// </summary>
		public HttpWebResponse Get(string path, out byte[] body)
		{
			return Send(path, null, null, out body);
		}

		/// <summary>
		/// A request of the site as a visitor with the cookies (the shop's session): a GET, or a POST of the form
		/// (name=value&amp;...) when given; redirects not followed.
		/// </summary>
		public HttpWebResponse Send(string path, string form, CookieContainer cookies, out byte[] body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
			request.AllowAutoRedirect = false;
			request.Timeout = 120000;
			request.CookieContainer = cookies;
			if (form != null)
			{
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] data = System.Text.Encoding.UTF8.GetBytes(form);
				using (Stream stream = request.GetRequestStream())
					stream.Write(data, 0, data.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException ex) when (ex.Response != null)
			{
				response = (HttpWebResponse)ex.Response;
			}
			using (MemoryStream copy = new MemoryStream())
			{
				response.GetResponseStream().CopyTo(copy);
				body = copy.ToArray();
			}
			// closed, so that the connection serves the next request
			response.Close();
			return response;
		}

		public string GetHtml(string path, string form = null, CookieContainer cookies = null)
		{
			byte[] body;
			Send(path, form, cookies, out body);
			return System.Text.Encoding.UTF8.GetString(body);
		}

		public void Dispose()
		{
			try
			{
				_Server.Kill();
				_Server.WaitForExit(10000);
			}
			catch (InvalidOperationException)
			{
			}
			try
			{
				Directory.Delete(SiteFolder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
