using System;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// A shop database as the Designer's setup makes it: the installer (009 InshopInstaller, as frmMain runs it for a
	/// configured shop without a database) runs UpgradeDB/installdb.sql of the application root (the folder above the
	/// tests, where the build lays it: the schema with the shop's start data) on the SQL Server stand-in
	/// (SHOP_TEST_CONNECTION). Linked into the test projects that need one; they reference 009.
	/// </summary>
	public static class ShopInstall
	{
		/// <summary>Installs the database under a catalog named catalogPrefix + 8 random hex digits, without an account;
		/// returns its connection string.</summary>
		public static string Create(string catalogPrefix)
		{
			string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(server);
			builder.InitialCatalog = catalogPrefix + Guid.NewGuid().ToString("N").Substring(0, 8);

			ConfigManager config = new ConfigManager();
			string section = "Shop.DatabaseLayer.ConnectionString.0";
			config.WriteValue(section, "CS", "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%");
			config.WriteValue(section, "SQLSERVER", builder.DataSource, true);
			config.WriteValue(section, "DATABASENAME", builder.InitialCatalog);
			config.WriteValue(section, "UID", builder.UserID, true);
			config.WriteValue(section, "PWD", builder.Password, true);
			string configPath = Path.Combine(Path.GetTempPath(), builder.InitialCatalog + ".config.xml");
			config.SaveConfig(configPath);
			new InshopInstaller(configPath, "0", string.Empty, string.Empty).RunInstall(string.Empty, string.Empty, 4, 0, 0);
			File.Delete(configPath);
			return builder.ConnectionString;
		}
	}
}
