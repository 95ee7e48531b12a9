using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Stubs.ShopWebServices;
using Xunit;

// WinForms, the modules' static InstanceInfo and the connectors' process-wide protocol: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Modules.DataConnectorModules.Tests
{
	/// <summary>
	/// The Designer as frmMain builds it (DesignerFixture of the ContentPanel tests), laid out as installed: the tests'
	/// folder (bin/Debug) is its exe's, bin/ its application root with Modules/ (the connector modules, their library,
	/// the connectors, DataExchange.exe), DataConnectors/, ExchangeClient/ and languages/; its user folders (Config/config.xml, LocalUser, Temp) and the connectors'
	/// documents (the registry's common documents) in a folder of its own. A fresh shop database on the SQL Server stand-in with an
	/// administrator logged in, English texts, SQLConfig, and the shop web services stand-in named in config.xml.
	/// </summary>
	public class ConnectorDesigner : IDisposable
	{
		public const string ServerPassword = "vymena";
		public static readonly string Bin = Path.GetDirectoryName(typeof(ConnectorDesigner).Assembly.Location);
		public static readonly string ApplicationRoot = Path.GetDirectoryName(Bin);
		public readonly string Root;
		public readonly string ShopData;
		public readonly string ShopConnection;
		public readonly DesignerInfrastructure Infrastructure;
		public readonly ModuleManager Manager;
		private readonly SoapListener _shop;
		private readonly string _previousDirectory;

		public ConnectorDesigner()
		{
			ModulesFolder.Resolve();
			Root = Path.Combine(Path.GetTempPath(), "connmodules-" + Guid.NewGuid().ToString("N"));
			ShopData = Path.Combine(Root, "shop-data");
			Directory.CreateDirectory(Path.Combine(Root, "Config"));
			// the connectors' documents (the common documents of the registry)
			CommonDocumentsFolder.Set(Path.Combine(Bin, "registry"), Path.Combine(Root, "common"));
			// the working folder, where Money S3's connector and its reader helper keep InShop4\AgendaInfo.txt (their
			// common documents under Mono)
			_previousDirectory = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Root;

			ShopConnection = ShopTestDatabase.Create("ConnectorModules_");
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ShopConnection);
			DBEngine db = new DBEngine(ShopConnection);
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = "S3cret-pass";
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();
			ShopTestDatabase.AddCzechLanguageAndProfile(db);

			int port = FreePort();
			_shop = new SoapListener(port);
			_shop.Add(new ExchangeService(ShopData, "exchange", ServerPassword));
			_shop.Add(new MailService(ShopData, "exchange", ServerPassword));
			_shop.Add(new EsClearLogService(ShopData, "exchange", ServerPassword));
			_shop.Start();

			// the Designer's config file, which the exchange (ExchangeClientControl.InitCore) reads again
			string configFile = Path.Combine(Root, "Config", "config.xml");
			File.WriteAllText(configFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config>" +
				"<Section Name=\"Shop.Directories.BusinessCore\"><Value Key=\"Config\">" + Path.Combine(Bin, "BusinessConfig") + "</Value></Section>" +
				"<Section Name=\"Shop.Cache\"><Value Key=\"DiskImplementationName\">CacheInFileBlocks</Value><Value Key=\"MemoryImplementationName\">CacheInMemoryBase</Value></Section>" +
				"<Section Name=\"Shop.DatabaseLayer.Config\"><Value Key=\"CSCount\">1</Value></Section>" +
				"<Section Name=\"Shop.DatabaseLayer.ConnectionString.0\"><Value Key=\"CS\">Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%</Value>" +
				"<Value Key=\"SQLSERVER\">" + builder.DataSource + "</Value><Value Key=\"DATABASENAME\">" + builder.InitialCatalog + "</Value>" +
				"<Value Key=\"UID\">" + builder.UserID + "</Value><Value Key=\"PWD\">" + builder.Password + "</Value><Value Key=\"ShopName\">Test shop</Value></Section>" +
				"<Section Name=\"Shop.Connection.0\"><Value Key=\"WWWAddress\">http://127.0.0.1:" + port + "</Value><Value Key=\"ServerUser\">exchange</Value>" +
				"<Value Key=\"ServerPassword\">" + ServerPassword + "</Value><Value Key=\"FtpIsEnabled\">0</Value></Section></Config>");
			ConfigManager config = new ConfigManager();
			config.LoadConfig(configFile);

			string languages = Path.Combine(ApplicationRoot, "Languages");
			Directory.CreateDirectory(languages);
			File.Copy(Path.Combine(Bin, "English.dll"), Path.Combine(languages, "English.dll"), true);
			LanguageManager languageManager = new LanguageManager { LanguageDirectory = languages };
			languageManager.LoadLanguages();
			languageManager.SelectLanguage("en-US");

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = ApplicationRoot + Path.DirectorySeparatorChar;
			paths.Modules = Path.Combine(ApplicationRoot, "Modules");
			paths.Config = Root;
			paths.LocalUser = Path.Combine(Root, "LocalUser");
			paths.Temp = Path.Combine(Root, "Temp");
			paths.Log = Path.Combine(Root, "Log");
			foreach (string folder in new[] { paths.LocalUser, paths.Temp, paths.Log })
				Directory.CreateDirectory(folder);

			Manager = new ModuleManager();
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");
			Manager.MenuStrip = new MenuStrip();
			Manager.ToolStripContainer = new ToolStripContainer();
			Manager.LeftToolStrip = new ToolStrip();
			Manager.BottomToolStrip = new ToolStrip();
			Manager.RightToolStrip = new ToolStrip();

			SQLConfig sqlConfig = new SQLConfig(db);
			Quaretix.InShop.Designer.GUI.Components.FormPlacementManager placements = new Quaretix.InShop.Designer.GUI.Components.FormPlacementManager();
			placements.DBEngine = db;
			placements.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(db, core.LogModule, core.Cache, config, core, languageManager, paths, new ConfigManager(true), placements, sqlConfig, null, Manager);
			Infrastructure.WarehouseIndex = 0;
			Infrastructure.HelpProvider = new HelpProvider();
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.Session = core.Login("admin", "S3cret-pass");
			sqlConfig.AccountID = Infrastructure.Session.IDAccount;
			sqlConfig.LoadConfig();
			// the active profile and language as frmMain sets them: the default profile, the default language
			foreach (Quaretix.InShop.LayoutModule.Profile profile in new Quaretix.InShop.LayoutModule.LayoutModule(db, core.LogModule, core.Cache, core).GetProfiles())
				if (profile.IsDefault)
					core.ActiveProfile = profile;
			Infrastructure.DefaultLanguage = core.GetDefaultLanguage();
			Infrastructure.ActiveLanguage = Infrastructure.DefaultLanguage;
			// the connector settings live in SQLConfig (as the Designer's start and the scheduler's tasks set it)
			SqlSettingsProvider.SqlConfig = sqlConfig;

			Manager.LoadModules();
		}

		private static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public DataTable Query(string sql)
		{
			return Infrastructure.DbEngine.ExecuteDataset(CommandType.Text, sql).Tables[0];
		}

		/// <summary>
		/// Pumps the window messages (as the scheduler's exchange task does) until done says so or the time is up.
		/// </summary>
		public static bool WaitFor(Func<bool> done, int seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				if (DateTime.Now > end)
					return false;
				Thread.Sleep(50);
				Application.DoEvents();
			}
			return true;
		}

		public void Dispose()
		{
			_shop.Dispose();
			Environment.CurrentDirectory = _previousDirectory;
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	/// <summary>
	/// The modules' assemblies are only in Modules/ (as in the Designer), and the tests reach their types too: they are
	/// resolved from there once the fixture starts (so the test classes name them only inside their methods' bodies;
	/// xunit reads the classes' signatures before).
	/// </summary>
	internal static class ModulesFolder
	{
		internal static void Resolve()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
			{
				string name = new AssemblyName(args.Name).Name;
				foreach (string ext in new[] { ".dll", ".exe" })
				{
					string file = Path.Combine(ConnectorDesigner.ApplicationRoot, "Modules", name + ext);
					if (File.Exists(file))
						return Assembly.LoadFrom(file);
				}
				return null;
			};
		}
	}

	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<ConnectorDesigner>
	{
	}
}
