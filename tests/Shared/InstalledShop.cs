using System;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// A shop database made as the Designer's setup wizard makes it (WizardPage7): the installer's script
	/// UpgradeDB/installdb.sql of the build with the keys of installdb.sql.rep, run on the SQL Server stand-in
	/// (SHOP_TEST_CONNECTION) through the wizard's CommandExecutor, and the shop's login of installdb.sql.rep, which the
	/// wizard saves in the config.
	/// </summary>
	public static class InstalledShop
	{
		/// <summary>Creates the shop under a catalog named catalogPrefix + 8 random hex digits; returns its connection string.</summary>
		public static string Create(string catalogPrefix)
		{
			string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
			SqlConnectionStringBuilder login = new SqlConnectionStringBuilder(server);
			CommandExecutor installer = new CommandExecutor();
			installer.ConnectionString = string.Format("Data Source={0};User ID={1};Password={2}", login.DataSource, login.UserID, login.Password);
			// the application root of the tests, as the Designer's: the folder above the tests' bin/Debug
			installer.LoadCommandsFromFile(Path.Combine(Path.GetDirectoryName(typeof(InstalledShop).Assembly.Location), "..", "UpgradeDB", "installdb.sql"));
			installer.ReplaceTable["<DBNAME>"] = catalogPrefix + Guid.NewGuid().ToString("N").Substring(0, 8);
			installer.ExecuteCommands();

			SqlConnectionStringBuilder shop = new SqlConnectionStringBuilder();
			shop.DataSource = login.DataSource;
			shop.InitialCatalog = (string)installer.ReplaceTable["<DBNAME>"];
			shop.UserID = (string)installer.ReplaceTable["<UID>"];
			shop.Password = (string)installer.ReplaceTable["<PWD>"];
			return shop.ConnectionString;
		}
	}
}
