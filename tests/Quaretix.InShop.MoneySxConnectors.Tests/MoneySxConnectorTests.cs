using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.Tests;
using static Quaretix.InShop.Tests.SqlConnectorTestData;
using Xunit;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.MoneySxConnectors.Tests
{
	/// <summary>
	/// The Money S4/S5 connector against the stand-in of the accounting program's database (stubs/MoneySxDatabase), started
	/// as the exchange starts a continuous connector: ExecuteImport/ExecuteExport, then its reader and writer.
	/// </summary>
	public class MoneySxConnectorTests
	{
		private static Configuration Config(string moneyConnection, string dir)
		{
			Configuration cfg = SqlConnectorTestData.Config(moneyConnection);
			cfg.LanguagesMapping = new List<Mapping>();
			cfg.FlagsTypesMapping = new List<Mapping>();
			cfg.OwnFieldsMapping = new List<Mapping>();
			// a log folder as the Designer gives it (the connector keeps its temporary files beside it)
			cfg.LogService.Folder = dir + "\\Log\\MoneySx\\";
			cfg.LogService.IsEnable = true;
			cfg.Channels.Export.Binding.Parameters.Add(new Parameter("ExportUserID", "9a9b9c9d-0000-0000-0000-000000000001"));
			cfg.Channels.Export.Binding.Parameters.Add(new Parameter("ExportSchemaKodCustommer", "eshop_adr"));
			cfg.Channels.Export.Binding.Parameters.Add(new Parameter("ExportSchemaKodOrder", "eshop_obj"));

			// products: the catalogue number chosen by the connector's mapping, the shop ID kept in the relation table
			const string changed = " WHERE Parent_ID = @eShopGUID AND Deleted = 0 AND Modify_Date >= @LastTransfer ORDER BY ID";
			cfg.Channels.Import.Entites.Add(Entity("ImportCatalogue", Read("PRODUCT", "SELECT {0} FROM CSW_EObchod_Artikl" + changed, "Products", "ID, Kod, Katalog, Carovykod, Nazev, Cena",
				"<PRODUCT UniqueID=\"{x:TranslateExternalID(" + Col("ID") + ", 'Products', '')}\" CatalogueNumber=\"{x:MapCatalogueNumberFromDB(" + Col("Kod") + ", " + Col("Katalog") + ", " + Col("Carovykod") + ", '')}\" Name=\"{" + Col("Nazev") + "}\" Price=\"{" + Col("Cena") + "}\"/>")));
			cfg.Channels.Import.Entites.Add(Entity("ImportCustomer", Read("CUSTOMER", "SELECT {0} FROM CSW_EObchod_Zakaznik" + changed, "Customers", "ID, Kod, Jmeno, Prijmeni, Email",
				"<CUSTOMER UniqueID=\"{x:TranslateExternalID(" + Col("ID") + ", 'Customers', '')}\" Name=\"{x:GetSafeName('', false(), " + Col("Jmeno") + ", true(), " + Col("Prijmeni") + ", true(), '', false())}\" Email=\"{" + Col("Email") + "}\"/>")));

			// orders: one received order in Money, under the import schema and user of the settings
			cfg.Channels.Export.Entites.Add(Entity("ExportOrder", Write("ORDER", "<xsl:template match=\"ORDER\"><Table Name=\"ObjednavkaPrijata\">" +
				"<Command>INSERT INTO ObjednavkaPrijata (ID, Cislo, Obchod_ID, Zakaznik_ID, SchemaKod, Uzivatel_ID, CelkemSDPH) VALUES (@ID, @Cislo, @Obchod, @Zakaznik, @Schema, @Uzivatel, @Celkem)</Command><Rows><Columns Name=\"r\">" +
				"<Column Name=\"ID\" Value=\"{x:TranslateInShopIDAsNewID(@UniqueID, 'Orders')}\"/><Column Name=\"Cislo\" Value=\"{@Number}\"/><Column Name=\"Obchod\" Value=\"{x:GetGUIDeShop()}\"/>" +
				"<Column Name=\"Zakaznik\" Value=\"{x:TranslateInShopID(@CustomerID, 'Customers', '')}\"/><Column Name=\"Schema\" Value=\"{x:GetExportSchemaKodOrder()}\"/>" +
				"<Column Name=\"Uzivatel\" Value=\"{x:GetExportUserID()}\"/><Column Name=\"Celkem\" Value=\"{@TotalPriceWithVat}\"/></Columns></Rows></Table></xsl:template>")));
			return cfg;
		}

		[Fact]
		public void ArticlesAndCustomerAreReadFromMoneyAndAnOrderIsWrittenBack()
		{
			string dir = ConnectorRun.NewFolder("moneysx-");
			string moneyConnection = ShopTestDatabase.Create("MoneySx_", Path.Combine("stubs", "MoneySxDatabase"));
			ShopRelationDatabase relations = new ShopRelationDatabase(new DBEngine(ShopTestDatabase.Create("MoneySxShop_")), "Products", "Customers", "Orders");
			MoneySxConnector connector = new MoneySxConnector(Config(moneyConnection, dir), relations, null) { ImportProduct = Mode.All, ImportCustomer = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);

			// the import as the exchange runs it: the connector is started, then its readers hand over element by element
			connector.ExecuteImport();
			List<XmlElement> products = ReadAll(connector, "PRODUCT");
			List<XmlElement> customers = ReadAll(connector, "CUSTOMER");
			connector.WriteEntityTransferStarts();

			Assert.Empty(run.Errors);
			Assert.Equal(new[] { "Židle", "Stůl" }, products.Select(p => p.GetAttribute("Name")));
			Assert.Equal(new[] { "ZID-01", "STL-01" }, products.Select(p => p.GetAttribute("CatalogueNumber")));
			Assert.Equal("5490.00", products[1].GetAttribute("Price"));
			XmlElement customer = Assert.Single(customers);
			Assert.Equal("Jana Nováková", customer.GetAttribute("Name"));
			// the shop IDs made for the Money records are kept in the relation tables
			Assert.Equal("a0000000-0000-0000-0000-000000000002", relations.GetRecordByInShopID(products[1].GetAttribute("UniqueID"), "Products").ExternalID);
			string customerID = customer.GetAttribute("UniqueID");
			Assert.Equal("c0000000-0000-0000-0000-000000000001", relations.GetRecordByInShopID(customerID, "Customers").ExternalID);
			// the start of the transfer is the next run's "last transfer", kept in the shop database
			Assert.NotNull(relations.Shop.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM SVR_Garbage WHERE strKey = 'LAST_TRANSFER_MoneySxConnector_ImportCustomer'", null));

			// the export: one order of that customer, through the connector's writer into Money
			connector.ExecuteExport();
			bool inserted = WriteOrder(connector, dir, "UniqueID", "0123456789abcdef0123456789abcdef", "Number", "2024000017", "CustomerID", customerID, "TotalPriceWithVat", "6780");

			Assert.Empty(run.Errors);
			Assert.True(inserted);
			DataRow row = Assert.Single(new DBEngine(moneyConnection).ExecuteDataset(CommandType.Text, "SELECT * FROM CSW_EObchod_Objednavka o JOIN ObjednavkaPrijata p ON p.ID = o.ID").Tables[0].Rows.Cast<DataRow>());
			Assert.Equal("2024000017", row["Cislo"]);
			Assert.Equal("c0000000-0000-0000-0000-000000000001", row["ObchAdresa_ID"]);
			Assert.Equal(EShop.ToUpper(), row["Obchod_ID"]);
			Assert.Equal("ESHOP_OBJ", row["SchemaKod"]);
			Assert.Equal(6780m, row["CelkemSDPH"]);
			// the new Money ID of the order is kept against the shop's order
			Assert.Equal(row["ID"], relations.GetRecordByInShopID("0123456789abcdef0123456789abcdef", "Orders").ExternalID);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void SetupRefusesADatabaseThatIsNotMoney()
		{
			string dir = ConnectorRun.NewFolder("moneysx-");
			string moneyConnection = ShopTestDatabase.Create("MoneySx_", Path.Combine("stubs", "MoneySxDatabase"));
			string shopConnection = ShopTestDatabase.Create("MoneySxShop_");
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "MoneySx"));
			Configuration cfg = Config(moneyConnection, dir);
			cfg.Channels.Import.Locations.SourceFileLocationFromDB = dir;

			ConfigurationManager.Save(cfg, path);
			Assert.DoesNotContain(new MoneySxSetuper(path).Valid(), m => m.StartsWith("Nelze se připojit"));

			// the shop's own database given as the accounting database
			cfg.Channels.Export.Binding.GetParameterByName("SQLDB").Value = new SqlConnectionStringBuilder(shopConnection).InitialCatalog;
			ConfigurationManager.Save(cfg, path);
			Assert.Contains(new MoneySxSetuper(path).Valid(), m => m.StartsWith("Nelze se připojit k DB MoneySx(SQLDB:MoneySxShop_"));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void SetupOfASavedConfigurationKeepsItsExportUserAndImportSchemas()
		{
			string dir = ConnectorRun.NewFolder("moneysx-");
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "MoneySx"));
			ConfigurationManager.Save(Config(ShopTestDatabase.Create("MoneySx_", Path.Combine("stubs", "MoneySxDatabase")), dir), path);

			// the user and both schemas are in the file, so the setup does not ask for them again
			Assert.DoesNotContain(new MoneySxSetuper(path).Valid(), m => m.Contains("ID uživatele") || m.Contains("importního schematu"));
			Directory.Delete(dir, true);
		}
	}
}
