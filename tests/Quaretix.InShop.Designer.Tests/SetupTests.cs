/*
 * Drives setup against the server named in SHOP_TEST_CONNECTION. The wizard test calls
 * SQLInstaller.CheckConfig, which shows the wizard, while a timer on the same message loop fills
 * in its pages. It then reads the saved config and the new database, and finally checks versions
 * and the personal data key with InshopInstaller. The installer test writes a config by hand and
 * installs into an empty database. It then checks how CheckVersion ranks several versions against
 * the installed one, and logs in through a BusinessCore.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WizardPages;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Xunit;

// the wizard is driven through Application.OpenForms, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.Designer.Tests
{
	/// <summary>
	/// The setup on the SQL Server stand-in: the wizard's "existing server" path and the installer of a configured
	/// database that has no shop yet. The application root is the folder above the tests, as for the Designer, with
	/// UpgradeDB/installdb.sql made by the build.
	/// </summary>
	public class SetupTests
	{
		/// <summary>
		/// The test assembly's folder; its parent serves as the application root.
		/// </summary>
		private static readonly string Bin = Path.GetDirectoryName(typeof(SetupTests).Assembly.Location);
		/// <summary>
		/// Initialised once for the type. If the variable is missing, the initializer throws and
		/// every test in the class fails.
		/// </summary>
		private static readonly SqlConnectionStringBuilder Server = new SqlConnectionStringBuilder(
			Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION") ?? throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh)"));

		/// <summary>
		/// Unique folder with a Config subfolder, where the wizard saves config.xml.
		/// </summary>
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "DesignerSetupTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "Config"));
			return folder;
		}

		/// <summary>
		/// Opens a new connection for each query, to the given database with the server's
		/// credentials.
		/// </summary>
		private static object Scalar(string database, string sql)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Server.ConnectionString) { InitialCatalog = database };
			using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		[Fact]
		public void WizardCreatesShopDatabaseOnExistingServerAndSavesIt()
		{
			// Eight hex characters keep the store name, and the database name built from it,
			// unique per run.
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			// Expects DataSource in the form host,port and passes on the port part.
			Environment.SetEnvironmentVariable("SQLSERVER_STANDIN_PORT", Server.DataSource.Split(',')[1]);
			DesignerPaths paths = new DesignerPaths { ApplicationRoot = Path.GetDirectoryName(Bin), Config = NewFolder() };
			paths.Log = paths.Config;
			DesignerInfrastructure infrastructure = new DesignerInfrastructure(null, null, null, new ConfigManager(), null, new LanguageManager(), paths, null, null, null, null, null);

			// page 1 offers the stand-in as the local server; page 2 takes the SQL login and the store name
			DateTime deadline = DateTime.Now.AddSeconds(60);
			// Advanced at each page, so every page is filled in and confirmed only once, even
			// though the timer keeps ticking.
			int step = 0;
			// A Windows Forms timer ticks on the UI thread, so it keeps running inside the message
			// loop of the modal wizard.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				Wizard wizard = Application.OpenForms.OfType<Wizard>().FirstOrDefault(form => form.Visible);
				// Once the deadline passes, every open form is closed, so a stuck wizard ends
				// CheckConfig instead of blocking the run.
				if (DateTime.Now > deadline)
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						form.Close();
				if (wizard == null)
					return;
				// The current page is the first child of pnlPage.
				Control page = wizard.Controls.Find("pnlPage", true)[0].Controls.Cast<Control>().FirstOrDefault();
				if (step == 0 && page is WizardPage1)
				{
					step = 1;
					Assert.True(page.Controls.Find("rbServerExists", true).OfType<RadioButton>().Single().Checked);
					((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
				}
				else if (step == 1 && page is WizardPage2)
				{
					step = 2;
					((RadioButton)page.Controls.Find("rbSQL", true)[0]).Checked = true;
					page.Controls.Find("leLogin", true)[0].Text = Server.UserID;
					page.Controls.Find("lePassword", true)[0].Text = Server.Password;
					page.Controls.Find("leWarehouse", true)[0].Text = "Wizard test " + suffix;
					((Button)wizard.Controls.Find("btnNext", true)[0]).PerformClick();
				}
			};
			timer.Start();
			// Does not return until the wizard is finished or closed by the deadline.
			SQLInstaller.EnumInstallerResult result = new SQLInstaller(infrastructure).CheckConfig();
			timer.Dispose();

			Assert.Equal(SQLInstaller.EnumInstallerResult.OK, result);
			ConfigManager saved = new ConfigManager();
			saved.LoadConfig(Path.Combine(paths.Config, "Config", "config.xml"));
			// The store name with spaces turned into underscores and "_inshop" appended. For
			// example, "Wizard test ab12cd34" gives "Wizard_test_ab12cd34_inshop".
			string database = "Wizard_test_" + suffix + "_inshop";
			Assert.Equal(database, saved.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME"));
			Assert.Equal(Server.DataSource, saved.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER"));
			Assert.Equal("Wizard test " + suffix, saved.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "ShopName"));
			// Exactly one DB version row shows the install script ran.
			Assert.Equal(1, Convert.ToInt32(Scalar(database, "SELECT COUNT(*) FROM APP_Version WHERE strKey = 'DB'")));
			// no account but the visitors' Guest of the start data
			Assert.Equal(0, Convert.ToInt32(Scalar(database, "SELECT COUNT(*) FROM Account WHERE bitIsAnonymous = 0 AND strUsername <> N'Guest'")));

			// the Designer's start on it (frmMain.CheckVersion): up to date for the Designer's version, and the database holds
			// the personal data key, so with the key's password gone from the config the check answers missing (the
			// Designer asks for it) and a wrong one invalid
			string configPath = Path.Combine(paths.Config, "Config", "config.xml");
			XDocument config = XDocument.Load(configPath);
			// Removes the stored key password, so the checks below read the config without it.
			config.Descendants("Value").Where(value => (string)value.Attribute("Key") == "PersonalDataKeyPassword").Remove();
			config.Save(configPath);
			// No login and password are given, because only checks run on this installer.
			InshopInstaller installer = new InshopInstaller(configPath, "0", null, null);
			// The Designer's version is read from the built inshop.exe four folders up, so that
			// project must be built before the test.
			Version designer = AssemblyName.GetAssemblyName(Path.Combine(Bin, "..", "..", "..", "..", "inshop", "bin", "Debug", "inshop.exe")).Version;
			InshopInstaller.VersionInfo version = default(InshopInstaller.VersionInfo);
			Assert.Equal(EnumVersionStatus.UpToDate, installer.CheckVersion(designer.Major, designer.Minor, designer.Build, ref version));
			// The installer reads its password from the edited config, where it is gone, so the
			// check answers Missing.
			Assert.Equal(EnumCheckPersonalDataKeyPassword.Missing, installer.CheckPersonalDataKeyPassword(installer.PersonalDataKeyPassword));
			Assert.Equal(EnumCheckPersonalDataKeyPassword.Invalid, installer.CheckPersonalDataKeyPassword("wrong"));
			// The password still in the first loaded copy of the config is the right one.
			Assert.Equal(EnumCheckPersonalDataKeyPassword.Valid, installer.CheckPersonalDataKeyPassword(saved.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "PersonalDataKeyPassword")));
		}

		[Fact]
		public void InstallerInstallsEmptyDatabaseAndItsFirstLoginBecomesAdministrator()
		{
			string database = "InstallerTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			ConfigManager config = new ConfigManager();
			string section = "Shop.DatabaseLayer.ConnectionString.0";
			// CS is a template whose %NAME% parts match the keys written next.
			config.WriteValue(section, "CS", "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%");
			config.WriteValue(section, "SQLSERVER", Server.DataSource, true);
			config.WriteValue(section, "DATABASENAME", database);
			config.WriteValue(section, "UID", Server.UserID, true);
			config.WriteValue(section, "PWD", Server.Password, true);
			string configPath = Path.Combine(NewFolder(), "config.xml");
			config.SaveConfig(configPath);

			// The admin name and password given here are also passed to RunInstall below.
			InshopInstaller installer = new InshopInstaller(configPath, "0", "admin", "S3cret-pass");
			int progress = 0;
			// Keeps only the last reported step, which must pass 5 to show the install reported
			// progress.
			installer.OnProgressInstall += (value, max, description) => progress = value;
			InshopInstaller.VersionInfo version = default(InshopInstaller.VersionInfo);
			// The empty database is NotInstalled before the install.
			Assert.Equal(EnumVersionStatus.NotInstalled, installer.CheckVersion(4, 0, 0, ref version));
			installer.RunInstall("admin", "S3cret-pass", 4, 0, 2);
			Assert.True(progress > 5);

			// Against the installed 4.0.2: 4.0.2 is UpToDate, a higher build (4.0.3) needs a data
			// upgrade, a higher minor (4.7.10) a full upgrade, and 3.9.0 finds the database newer.
			Assert.Equal(EnumVersionStatus.UpToDate, installer.CheckVersion(4, 0, 2, ref version));
			Assert.Equal("4.0.2", version.ToString());
			Assert.Equal(EnumVersionStatus.NeedUpgradeData, installer.CheckVersion(4, 0, 3, ref version));
			Assert.Equal(EnumVersionStatus.NeedUpgrade, installer.CheckVersion(4, 7, 10, ref version));
			Assert.Equal(EnumVersionStatus.NewerDatabase, installer.CheckVersion(3, 9, 0, ref version));
			// Here null passes as Valid, unlike the wizard's database, which answers Missing to
			// the same check.
			Assert.Equal(EnumCheckPersonalDataKeyPassword.Valid, installer.CheckPersonalDataKeyPassword(null));

			Hashtable settings = new Hashtable();
			settings.Add("ConfigPath", Path.Combine(Bin, "BusinessConfig"));
			SqlConnectionStringBuilder shop = new SqlConnectionStringBuilder(Server.ConnectionString) { InitialCatalog = database };
			BusinessCore core = new BusinessCore(new DBEngine(shop.ConnectionString), new LogObject(), new CacheManager("CacheEmpty", "CacheEmpty"), settings);
			// A wrong password throws EInvalidPassword instead of returning a session.
			Assert.Throws<Quaretix.InShop.Misc.Exceptions.EInvalidPassword>(() => core.Login("admin", "wrong"));
			// The account given to the installer can log in, and it comes back as an
			// administrator.
			Assert.True(core.Login("admin", "S3cret-pass").UserAccount.IsAdmin);
		}
	}
}
