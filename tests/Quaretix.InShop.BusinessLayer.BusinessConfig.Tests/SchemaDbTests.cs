/*
 * Checks that values edited in a settings schema are stored through an SQLConfig for account 3 in
 * a test database. They are then read back by a new SchemaSetuper over a freshly loaded config,
 * both as items and as schema XML with ItemImportMode attributes filled in.
 */
using System;
using System.IO;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Tests
{
	public class SchemaDbTests
	{
		private static SQLConfig LoadedConfig(DBEngine db)
		{
			// Every call loads the stored settings for account 3 anew, so the second setuper sees
			// only what was written to the database.
			SQLConfig config = new SQLConfig(db) { AccountID = 3 };
			config.LoadConfig();
			return config;
		}

		[Fact]
		public void SchemaValuesSavedToDatabaseAreReadBack()
		{
			string path = Path.Combine(Path.GetTempPath(), "schema-" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<EXPORT xmlns:s=\"" + SchemaSetuper.Namespace + "\"><PRODUCT s:AvailableValues=\"Always|OnlyNew\"><PRICE /></PRODUCT></EXPORT>");
			using (DBEngine db = new DBEngine(ShopTestDatabase.Create("BusinessConfigTest_")))
			{
				SQLConfig config = LoadedConfig(db);
				SchemaSetuper setuper = new SchemaSetuper(config);
				SchemaSetuperItem root = setuper.GeSchemaWithDBValues(path);
				Assert.Null(root.Items[0].DisplayValue);
				root.Items[0].DisplayValue = "OnlyNew";
				root.Items[0].Items[0].DisplayValue = "Always";
				setuper.SaveSchemaValuesToDb(path, root);
				// ApplyChanges runs before the reload, so the new SchemaSetuper reads the values
				// that were just saved.
				config.ApplyChanges();

				SchemaSetuper again = new SchemaSetuper(LoadedConfig(db));
				Assert.Equal("Always", again.GeSchemaWithDBValues(path).Items[0].Items[0].DisplayValue);
				// The returned XML keeps the schema's s: attributes and adds each saved value as
				// an ItemImportMode attribute.
				Assert.Equal("<PRODUCT s:AvailableValues=\"Always|OnlyNew\" ItemImportMode=\"OnlyNew\" xmlns:s=\"" + SchemaSetuper.Namespace + "\"><PRICE ItemImportMode=\"Always\" /></PRODUCT>",
					again.GetXmlSchemaWithDBValues(path).DocumentElement.FirstChild.OuterXml);
			}
		}
	}
}
