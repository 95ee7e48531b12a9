/*
 * Tests WarehouseHelper's shop selection against a Designer config in a new temporary folder.
 * CreateInfrastructure saves the given shops through FullWarehouseInfo.SaveWarehouses. Select
 * attaches the test's code to FormShown, so the dialog is driven from inside while SelectWarehouse
 * blocks, and a timer closes any leftover form after a minute. After each selection a fresh
 * ConfigManager reads config.xml so the assertions see what was written to disk. The second test
 * also connects to the newly created database to check the stored password hash and a
 * business-layer login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Warehouses.Tests
{
	/// <summary>
	/// The shop selection over the Designer's config, with its dialog driven from WarehouseHelper.FormShown; a shop
	/// added in the dialog gets its database on the SQL Server stand-in.
	/// </summary>
	public class WarehouseHelperTests
	{
		/// <summary>
		/// The test assembly's folder; its parent becomes ApplicationRoot and its BusinessConfig
		/// subfolder feeds the business core.
		/// </summary>
		private static readonly string Bin = Path.GetDirectoryName(typeof(WarehouseHelperTests).Assembly.Location);
		/// <summary>
		/// Read in the static initializer: if the variable is unset, the type fails to initialize
		/// and every test in the class fails with that message.
		/// </summary>
		private static readonly SqlConnectionStringBuilder Server = new SqlConnectionStringBuilder(
			Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION") ?? throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh)"));

		/// <summary>
		/// Each call uses a new config folder with a GUID in its name, and logs go to the same
		/// folder.
		/// </summary>
		private static DesignerInfrastructure CreateInfrastructure(params string[] shops)
		{
			DesignerPaths paths = new DesignerPaths { ApplicationRoot = Path.GetDirectoryName(Bin), Config = Path.Combine(Path.GetTempPath(), "WarehousesTest_" + Guid.NewGuid().ToString("N")) };
			paths.Log = paths.Config;
			Directory.CreateDirectory(Path.Combine(paths.Config, "Config"));
			// Only a ConfigManager, a LanguageManager and the paths are passed; no database is
			// opened here.
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, new ConfigManager(), null, new LanguageManager(), paths, null, null, null, null, null);
			List<FullWarehouseInfo> warehouses = new List<FullWarehouseInfo>();
			foreach (string shop in shops)
				warehouses.Add(new FullWarehouseInfo { WarehouseName = shop, DBServerName = Server.DataSource, DatabaseName = shop.Replace(' ', '_') });
			FullWarehouseInfo.SaveWarehouses(warehouses, infrastructure);
			return infrastructure;
		}

		/// <summary>
		/// A separate ConfigManager loads the file from disk, so values that were only changed in
		/// memory would not pass.
		/// </summary>
		private static ConfigManager SavedConfig(DesignerInfrastructure infrastructure)
		{
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(infrastructure.DesignerPaths.Config, "Config", "config.xml"));
			return config;
		}

		/// <summary>
		/// Returns SelectWarehouse's result, with the chosen shop and its index in the out
		/// parameters.
		/// </summary>
		private static bool Select(WarehouseHelper helper, bool starting, Action<WarehouseSelection> drive, out FullWarehouseInfo selected, out int index)
		{
			// a dialog left open (an error message) is closed after a minute, so the test fails instead of hanging
			Timer guard = new Timer { Interval = 60000 };
			// The open forms are copied to a list first, because closing a form changes
			// Application.OpenForms during the loop.
			guard.Tick += (sender, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close(); };
			guard.Start();
			// The handler stays attached after the call returns, so each test uses its own helper.
			helper.FormShown += frm => drive(frm);
			try
			{
				return helper.SelectWarehouse(out selected, out index, starting);
			}
			finally
			{
				// Disposing the timer stops it, so no later test's forms get closed by it.
				guard.Dispose();
			}
		}

		[Fact]
		public void SecondShopOfTheConfigIsOfferedAndRemembered()
		{
			DesignerInfrastructure infrastructure = CreateInfrastructure("Main shop", "Second shop");
			WarehouseHelper helper = new WarehouseHelper(infrastructure);
			// The shops are listed in the order they were saved.
			Assert.Equal(new[] { "Main shop", "Second shop" }, helper.Warehouses.Select(w => w.WarehouseName));

			FullWarehouseInfo selected;
			int index;
			bool result = Select(helper, true, dialog =>
			{
				ListBox list = (ListBox)dialog.Controls.Find("lbWarehouses", true)[0];
				Assert.Equal(2, list.Items.Count);
				// Index 1 is "Second shop"; the dialog's accept button then ends the selection.
				list.SelectedIndex = 1;
				dialog.AcceptButton.PerformClick();
			}, out selected, out index);

			Assert.True(result);
			Assert.Equal(1, index);
			Assert.Equal("Second shop", selected.WarehouseName);
			// The choice is remembered as its index "1", not by name.
			Assert.Equal("1", SavedConfig(infrastructure).ReadValue("Shop.BusinessLayer.Login", "SelectedWarehouse"));
		}

		[Fact]
		public void ShopAddedInTheDialogGetsItsDatabaseWithItsAdministrator()
		{
			DesignerInfrastructure infrastructure = CreateInfrastructure("Main shop");
			// An 8-character random suffix gives each run its own database name.
			string database = "AddedShop_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			FullWarehouseInfo selected;
			int index;
			// chosen on demand (at the start a single shop is taken without asking)
			bool result = Select(new WarehouseHelper(infrastructure), false, dialog =>
			{
				// Field names and values are paired by position, so both arrays must stay in the
				// same order.
				string[] names = { "tbName", "tbServer", "tbDatabase", "tbServerLogin", "tbServerPassword", "tbUserLogin", "tbUserPassword" };
				string[] values = { "Added shop", Server.DataSource, database, Server.UserID, Server.Password, "owner", "0wner-pass" };
				for (int i = 0; i < names.Length; i++)
					dialog.Controls.Find(names[i], true)[0].Text = values[i];
				((Button)dialog.Controls.Find("btnAdd", true)[0]).PerformClick();
				// Accepts after the add, so the newly added shop is the one returned.
				dialog.AcceptButton.PerformClick();
			}, out selected, out index);

			Assert.True(result);
			// The added shop comes after "Main shop", so its index is 1, the count becomes 2 and
			// its connection string is stored in section number 1.
			Assert.Equal(1, index);
			ConfigManager config = SavedConfig(infrastructure);
			Assert.Equal("2", config.ReadValue("Shop.DatabaseLayer.Config", "CSCount"));
			Assert.Equal(database, config.ReadValue("Shop.DatabaseLayer.ConnectionString.1", "DATABASENAME"));

			// the password is stored salted, as the business layer hashes it, not as its bare MD5
			SqlConnectionStringBuilder added = new SqlConnectionStringBuilder(Server.ConnectionString) { InitialCatalog = database };
			// Connects straight to the new database to read the stored hash, without the business
			// layer.
			using (SqlConnection connection = new SqlConnection(added.ConnectionString))
			using (SqlCommand command = new SqlCommand("SELECT strHashPassword FROM Account WHERE strUsername = 'owner'", connection))
			{
				connection.Open();
				// Only the prefix of the hash is checked; the salt and the hash value differ on
				// each run.
				Assert.StartsWith("PBKDF2$10000$", (string)command.ExecuteScalar());
			}

			// the first login leaves that hash as it is (only a bare MD5 is rehashed), and the business layer checks it
			new InshopInstaller(Path.Combine(infrastructure.DesignerPaths.Config, "Config", "config.xml"), "1", "owner", "0wner-pass").CheckPasswordsRehashed();
			// A business core over the new database with the same BusinessConfig settings. The
			// login must succeed with the password typed in the dialog and must return an admin
			// account.
			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			SqlConnectionStringBuilder shop = new SqlConnectionStringBuilder(Server.ConnectionString) { InitialCatalog = database };
			BusinessCore core = new BusinessCore(new DBEngine(shop.ConnectionString), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			Assert.True(core.Login("owner", "0wner-pass").UserAccount.IsAdmin);
		}
	}
}
