using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Xunit;

// WinForms and the modules' static InstanceInfo: one Designer for all tests, run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The Designer's infrastructure as frmMain builds it (fresh shop database on the SQL Server stand-in from
	/// Database/Shop/*.sql, an administrator logged in, English texts, SQLConfig, form placements) and its ModuleManager after
	/// LoadModules over Modules/ next to the tests, which holds the ContentPanel and AboutBox DLLs. Calls to the core
	/// module ("core") are recorded in CoreCalls.
	/// </summary>
	public class DesignerFixture
	{
		public static readonly string Bin = Path.GetDirectoryName(typeof(DesignerFixture).Assembly.Location);
		public readonly DesignerInfrastructure Infrastructure;
		public readonly ModuleManager Manager;
		public readonly List<object[]> CoreCalls = new List<object[]>();

		public DesignerFixture()
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(CreateShopDatabase());
			DBEngine db = new DBEngine(builder.ConnectionString);

			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			BusinessCore core = new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Account admin = core.CreateAccount();
			admin.Username = "admin";
			admin.Password = "S3cret-pass";
			admin.IDRole = (int)EnumRole.Admin;
			admin.Save();

			string languages = Path.Combine(Bin, "Languages");
			Directory.CreateDirectory(languages);
			File.Copy(Path.Combine(Bin, "English.dll"), Path.Combine(languages, "English.dll"), true);
			LanguageManager languageManager = new LanguageManager { LanguageDirectory = languages };
			languageManager.LoadLanguages();
			languageManager.SelectLanguage("en-US");

			DesignerPaths paths = new DesignerPaths();
			paths.ApplicationRoot = Bin;
			paths.Modules = Path.Combine(Bin, "Modules");
			paths.Log = paths.Temp = Path.Combine(Path.GetTempPath(), "DesignerContentPanelTest");
			Directory.CreateDirectory(paths.Log);

			ConfigManager config = new ConfigManager(true);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", builder.DataSource);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", builder.InitialCatalog);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "ShopName", "Test shop");

			Manager = new ModuleManager();
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			Manager.CoreModuleUniqueID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");
			Manager.OnCoreActionArrived += (object sender, string methodName, ref object result, object[] parameters) =>
				CoreCalls.Add(new object[] { methodName }.Concat(parameters).ToArray());
			Manager.MenuStrip = new MenuStrip();

			SQLConfig sqlConfig = new SQLConfig(db);
			FormPlacementManager placement = new FormPlacementManager { DBEngine = db, SQLConfig = sqlConfig };
			Infrastructure = new DesignerInfrastructure(db, core.LogModule, core.Cache, config, core, languageManager, paths, null, placement, sqlConfig, null, Manager);
			Infrastructure.WarehouseIndex = 0;
			Infrastructure.HelpProvider = new HelpProvider();
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.Session = core.Login("admin", "S3cret-pass");
			Infrastructure.Session.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = Infrastructure.Session.IDAccount;
			sqlConfig.LoadConfig();

			LoggedIn();
			Manager.LoadModules();
		}

		/// <summary>
		/// The shop database; gives its connection string.
		/// </summary>
		protected virtual string CreateShopDatabase()
		{
			return ShopTestDatabase.Create("DesignerContentPanelTest_");
		}

		/// <summary>
		/// Runs after the login, before LoadModules, where frmMain sets the active profile and language.
		/// </summary>
		protected virtual void LoggedIn()
		{
		}

		/// <summary>
		/// Logs in as a new operator with only the given rights (AccountRight); the returned action logs the administrator
		/// back in.
		/// </summary>
		public Action LoginWithRights(params string[] functions)
		{
			BusinessCore core = Infrastructure.BusinessCore;
			Account user = core.CreateAccount();
			user.Username = "operator" + Guid.NewGuid().ToString("N").Substring(0, 6);
			user.Password = "Op3rator-pass";
			user.IDRole = (int)EnumRole.Customer;
			user.Save();
			foreach (string function in functions)
				core.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text, "INSERT INTO AccountRight (intIDAccount, strFunctionClass) VALUES (@id, @f)",
					new SqlParameter("@id", user.IDAccount), new SqlParameter("@f", function));
			Infrastructure.Session = core.Login(user.Username, "Op3rator-pass");
			Infrastructure.Session.UserNest = core.GetNest("Server");
			return () =>
			{
				Infrastructure.Session = core.Login("admin", "S3cret-pass");
				Infrastructure.Session.UserNest = core.GetNest("Server");
			};
		}
	}

	[CollectionDefinition("Designer")]
	public class DesignerCollection : ICollectionFixture<DesignerFixture>
	{
	}
}
