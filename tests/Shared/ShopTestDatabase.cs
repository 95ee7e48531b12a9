using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// A fresh shop database on the SQL Server stand-in (SHOP_TEST_CONNECTION, set by stubs/start-for-tests.sh), built
	/// from the repository's Database/Shop/*.sql through DBEngine. Linked into each test project that needs one.
	/// </summary>
	public static class ShopTestDatabase
	{
		/// <summary>Creates the database under a catalog named catalogPrefix + 8 random hex digits; returns its connection string.</summary>
		public static string Create(string catalogPrefix)
		{
			return Create(catalogPrefix, Path.Combine("Database", "Shop"));
		}

		/// <summary>The same from the scripts of other folders of the repository, in turn (e.g. a stand-in's database).</summary>
		public static string Create(string catalogPrefix, params string[] scriptFolders)
		{
			string server = Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION");
			if (string.IsNullOrEmpty(server))
				throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh starts the SQL Server stand-in)");
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(server);
			builder.InitialCatalog = catalogPrefix + Guid.NewGuid().ToString("N").Substring(0, 8);

			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(ShopTestDatabase).Assembly.Location));
			while (!Directory.Exists(Path.Combine(dir.FullName, scriptFolders[0])))
				dir = dir.Parent;
			using (DBEngine db = new DBEngine(builder.ConnectionString))
				foreach (string scriptFolder in scriptFolders)
				{
					string[] scripts = Directory.GetFiles(Path.Combine(dir.FullName, scriptFolder), "*.sql");
					Array.Sort(scripts, StringComparer.Ordinal);
					foreach (string script in scripts)
						foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
							if (batch.Trim().Length > 0)
								db.ExecuteNonQuery(CommandType.Text, batch);
				}
			return builder.ConnectionString;
		}

		/// <summary>The shop's language Czech with its currency CZK, the default profile in it (as a shop set up by the
		/// Designer has them).</summary>
		public static void AddCzechLanguageAndProfile(DBEngine db)
		{
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObject (strExternalID, strUniqueID) VALUES ('CZK', 'CZK'); " +
				"INSERT INTO Currency (intIDISObject, strCode, strSymbol, bitIsRoot) VALUES (SCOPE_IDENTITY(), 'CZK', 'Kč', 1); " +
				"INSERT INTO ISObject (strExternalID, strUniqueID) VALUES ('CS', 'CS'); " +
				"INSERT INTO [Language] (intIDISObject, strName, intIDCurrency, bitIsDefault) VALUES (SCOPE_IDENTITY(), 'Čeština', (SELECT MAX(intIDCurrency) FROM Currency), 1); " +
				"INSERT INTO ISObject (strExternalID, strUniqueID) VALUES ('Obchod', 'Obchod'); " +
				"INSERT INTO LAY_Profile (intIDISObject, strName, bitIsDefault) VALUES (SCOPE_IDENTITY(), 'Obchod', 1); " +
				"INSERT INTO LAY_ProfileLanguage (intIDProfile, intIDLanguage, bitIsDefault) VALUES ((SELECT MAX(intIDProfile) FROM LAY_Profile), (SELECT MAX(intIDLanguage) FROM [Language]), 1)");
		}
	}
}
