/*
 * Tests module loading and rights checks against a shop database created for the test. CreateShop
 * builds a BusinessCore over that database, NewAccount and Grant seed accounts and AccountRight
 * rows, and LogIn wraps a logged-in session in a DesignerInfrastructure. The first test wires a
 * ModuleManager to the Modules folder beside the test assembly, then loads the modules, builds the
 * menu and calls a module method by name. It does these in that order because the menu and the
 * invoker work on what LoadModules found. The second test checks rights given to one account and
 * to the admin role.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// ModuleManager over the two test module DLLs in Modules/ (TestModules/), with an account whose rights come from
	/// the shop database on the SQL Server stand-in (built from Database/Shop/*.sql).
	/// </summary>
	public class ModuleManagerTests
	{
		/// <summary>
		/// Folder of the test assembly; the module DLLs and the BusinessConfig folder are looked up
		/// beside it.
		/// </summary>
		private static readonly string Bin = Path.GetDirectoryName(typeof(ModuleManagerTests).Assembly.Location);

		internal static BusinessCore CreateShop()
		{
			DBEngine db = new DBEngine(ShopTestDatabase.Create("DesignerModulesTest_"));
			Hashtable settings = new Hashtable();
			// The only setting passed to BusinessCore is ConfigPath.
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			return new BusinessCore(db, new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
		}

		internal static Account NewAccount(BusinessCore core, string username, EnumRole role, AccountGroup group)
		{
			Account account = core.CreateAccount();
			account.Username = username;
			// LogIn logs in with the same literal password, so the two must stay equal.
			account.Password = "S3cret-pass";
			account.IDRole = (int)role;
			// The group may be null, as in the second test, which gives an account with no access
			// group.
			account.AccessGroup = group;
			account.Save();
			return account;
		}

		internal static void Grant(BusinessCore core, string column, int id, string function)
		{
			// The column name is joined into the SQL text while id and function are parameters;
			// callers here pass intIDAccountGroup or intIDAccount, so one row grants one function
			// class to one group or one account.
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO AccountRight (" + column + ", strFunctionClass) VALUES (@id, @function)",
				new SqlParameter("@id", id), new SqlParameter("@function", function));
		}

		private static DesignerInfrastructure LogIn(BusinessCore core, string username, ModuleManager manager)
		{
			DesignerPaths paths = new DesignerPaths();
			paths.Log = Path.Combine(Path.GetTempPath(), "DesignerModulesTest");
			// Only the database, log, cache, business core, language manager, paths and module
			// manager are supplied. The manager may itself be null when only IsAccessGranted is
			// called.
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, null, core,
				new LanguageManager(), paths, null, null, null, null, manager);
			infrastructure.Session = core.Login(username, "S3cret-pass");
			return infrastructure;
		}

		[Fact]
		public void LoadsModulesShowsOnlyPermittedOneAndInvokesMethodByName()
		{
			BusinessCore core = CreateShop();
			AccountGroup sales = new AccountGroup(core);
			sales.Name = "Sales";
			sales.Save();
			// The right is granted in lower case, while TestOrders declares "MANAGER.ORDERS", so
			// the menu assertion below also shows that matching ignores case.
			Grant(core, "intIDAccountGroup", sales.IDAccountGroup, "manager.orders");
			NewAccount(core, "clerk", EnumRole.Customer, sales);

			ModuleManager manager = new ModuleManager();
			manager.CoreModuleName = "Designer";
			manager.ModulesDirectory = Path.Combine(Bin, "Modules");
			manager.MenuStrip = new MenuStrip();
			// The infrastructure is assigned before LoadModules and CreateMenuItems, and the
			// infrastructure holds this same manager.
			manager.DesignerInfrastructure = LogIn(core, "clerk", manager);
			manager.LoadModules();
			manager.CreateMenuItems();

			// Both modules load whatever the rights are; the names are sorted because load order
			// is not asserted.
			Assert.Equal(new[] { "TestOrders", "TestSettings" }, manager.Modules.Select(m => m.ModuleName).OrderBy(n => n).ToArray());
			// Only TestOrders gets a menu item, because the group holds neither of the
			// TestSettings functions.
			Assert.Equal(new[] { "TestOrders" }, manager.MenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

			// "greet" reaches Methods.Greet, which joins the module name, the argument and the
			// session's username. A module without a menu item can still be invoked.
			Assert.Equal("TestSettings greets Ann as clerk", manager.InterModuleMethodInvoker.InvokeModuleMethod("TestSettings", "greet", "Ann"));
			Assert.NotNull(manager.GetModuleInfo("TestSettings").ModuleInstance);
		}

		[Fact]
		public void AccessComesFromAccountOrGroupRightsAndAdminsHaveAll()
		{
			BusinessCore core = CreateShop();
			Account clerk = NewAccount(core, "clerk", EnumRole.Customer, null);
			Grant(core, "intIDAccount", clerk.IDAccount, "MANAGER.SETTING.CHANGE");
			NewAccount(core, "boss", EnumRole.Admin, null);

			DesignerInfrastructure infrastructure = LogIn(core, "clerk", null);
			// The argument is a pipe-separated list. The first entry is not granted and the second
			// matches the granted right in another case, so one matching entry is enough.
			Assert.True(infrastructure.IsAccessGranted("MANAGER.MARKETING.CHANGE|Manager.Setting.Change"));
			// A prefix of the granted "MANAGER.SETTING.CHANGE" is not granted.
			Assert.False(infrastructure.IsAccessGranted("MANAGER.SETTING"));

			// A second BusinessCore on the same database, log, cache and config table serves the
			// boss login.
			BusinessCore other = new BusinessCore(new DBEngine(core.DBEngineMod.ConnectionString), core.LogModule, core.Cache, core.ConfigTable);
			// The boss has no AccountRight rows, so access here comes from the Admin role alone.
			Assert.True(LogIn(other, "boss", null).IsAccessGranted("MANAGER.SETTING"));
		}
	}
}
