using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.DatabaseLayer;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Tests
{
	public class SchemaDbTests
	{
		/// <summary>A fresh database on the SQL Server stand-in (SHOP_TEST_CONNECTION), built from Database/Shop/*.sql.</summary>
		private static string CreateShopDatabase()
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Environment.GetEnvironmentVariable("SHOP_TEST_CONNECTION")
				?? throw new InvalidOperationException("SHOP_TEST_CONNECTION is not set (stubs/start-for-tests.sh)"));
			builder.InitialCatalog = "BusinessConfigTest_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(SchemaDbTests).Assembly.Location));
			while (!Directory.Exists(Path.Combine(dir.FullName, "Database", "Shop")))
				dir = dir.Parent;
			string[] scripts = Directory.GetFiles(Path.Combine(dir.FullName, "Database", "Shop"), "*.sql");
			Array.Sort(scripts, StringComparer.Ordinal);
			using (DBEngine db = new DBEngine(builder.ConnectionString))
				foreach (string script in scripts)
					foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
						if (batch.Trim().Length > 0)
							db.ExecuteNonQuery(CommandType.Text, batch);
			return builder.ConnectionString;
		}

		private static SQLConfig LoadedConfig(DBEngine db)
		{
			SQLConfig config = new SQLConfig(db) { AccountID = 3 };
			config.LoadConfig();
			return config;
		}

		[Fact]
		public void SchemaValuesSavedToDatabaseAreReadBack()
		{
			string path = Path.Combine(Path.GetTempPath(), "schema-" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<EXPORT xmlns:s=\"" + SchemaSetuper.Namespace + "\"><PRODUCT s:AvailableValues=\"Always|OnlyNew\"><PRICE /></PRODUCT></EXPORT>");
			using (DBEngine db = new DBEngine(CreateShopDatabase()))
			{
				SQLConfig config = LoadedConfig(db);
				SchemaSetuper setuper = new SchemaSetuper(config);
				SchemaSetuperItem root = setuper.GeSchemaWithDBValues(path);
				Assert.Null(root.Items[0].DisplayValue);
				root.Items[0].DisplayValue = "OnlyNew";
				root.Items[0].Items[0].DisplayValue = "Always";
				setuper.SaveSchemaValuesToDb(path, root);
				config.ApplyChanges();

				SchemaSetuper again = new SchemaSetuper(LoadedConfig(db));
				Assert.Equal("Always", again.GeSchemaWithDBValues(path).Items[0].Items[0].DisplayValue);
				Assert.Equal("<PRODUCT s:AvailableValues=\"Always|OnlyNew\" ItemImportMode=\"OnlyNew\" xmlns:s=\"" + SchemaSetuper.Namespace + "\"><PRICE ItemImportMode=\"Always\" /></PRODUCT>",
					again.GetXmlSchemaWithDBValues(path).DocumentElement.FirstChild.OuterXml);
			}
		}
	}
}
