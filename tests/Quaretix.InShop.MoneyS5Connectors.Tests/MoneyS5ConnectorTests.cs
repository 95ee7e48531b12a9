/*
 * Runs the MoneyS5Connector against a SQL database created from the stubs schema. It reads
 * articles and customers from the database's e-shop views into shop XML, and writes one shop order
 * into its ObjednavkaPrijata table. Config extends the shared SqlConnectorTestData configuration
 * with a log folder, delivery and payment mappings, two read entities, and one write entity whose
 * XSLT emits an INSERT with its column values. The first test drives the connector in this order:
 * ExecuteImport, ReadAll for each element, WriteEntityTransferStarts, then ExecuteExport and
 * WriteOrder. The second test checks that MoneyS5Setuper.Valid accepts that database and rejects
 * one without the views.
 */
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

namespace Quaretix.InShop.MoneyS5Connectors.Tests
{
	/// <summary>
	/// The Money S5 connector against the e-shop views of the accounting database stand-in (stubs/MoneySxDatabase),
	/// started as the exchange starts a continuous connector: ExecuteImport/ExecuteExport, then its reader and writer.
	/// </summary>
	public class MoneyS5ConnectorTests
	{
		private static Configuration Config(string moneyConnection, string dir)
		{
			Configuration cfg = SqlConnectorTestData.Config(moneyConnection);
			// a log folder as the Designer gives it (the connector keeps its temporary files beside it)
			cfg.LogService.Folder = dir + "\\Log\\MoneyS5\\";
			// the shop's delivery 1 and payment 2 are Money's PPL and cash on delivery
			cfg.DeliveryMethodsMapping = new List<Mapping> { new Mapping("1", "PPL") };
			cfg.PaymentTypesMapping = new List<Mapping> { new Mapping("2", "DOB") };

			// Both queries read only this e-shop's rows changed since the last transfer. ORDER BY
			// 1 sorts on the first selected column, so the rows come back in a fixed order.
			const string changed = " WHERE GUIeShop = @eShopGUID AND Modify_Date >= @LastTransfer ORDER BY 1";
			// Read takes the element name, the query with a {0} slot, the relation table, the
			// column list and the template of one element.
			cfg.Channels.Import.Entites.Add(Entity("ImportCatalogue", Read("PRODUCT", "SELECT {0} FROM S5JET_SCS5_ViewArtikly" + changed, "Products", "GUIArtikl, Kod, Nazev, Cena",
				"<PRODUCT UniqueID=\"{x:TranslateExternalID(" + Col("GUIArtikl") + ", 'Products', '')}\" CatalogueNumber=\"{" + Col("Kod") + "}\" Name=\"{" + Col("Nazev") + "}\" Price=\"{" + Col("Cena") + "}\"/>")));
			cfg.Channels.Import.Entites.Add(Entity("ImportCustomer", Read("CUSTOMER", "SELECT {0} FROM S5JET_SCS5_ViewZakaznici" + changed, "Customers", "GUIZakaznik, Nazev, Email",
				"<CUSTOMER UniqueID=\"{x:TranslateExternalID(" + Col("GUIZakaznik") + ", 'Customers', '')}\" Name=\"{" + Col("Nazev") + "}\" Email=\"{" + Col("Email") + "}\"/>")));

			// orders: the delivery and payment pair of Money's e-shop view, the total with VAT as the e-shop prices are
			cfg.Channels.Export.Entites.Add(Entity("ExportOrder", Write("ORDER", "<xsl:template match=\"ORDER\"><Table Name=\"ObjednavkaPrijata\">" +
				"<Command>INSERT INTO ObjednavkaPrijata (ID, Cislo, Obchod_ID, Zakaznik_ID, DopravaPlatba_ID, CelkemSDPH) VALUES (@ID, @Cislo, @Obchod, @Zakaznik, @DopravaPlatba, @Celkem)</Command><Rows><Columns Name=\"r\">" +
				"<Column Name=\"ID\" Value=\"{x:TranslateInShopIDAsNewID(@UniqueID, 'Orders')}\"/><Column Name=\"Cislo\" Value=\"{@Number}\"/><Column Name=\"Obchod\" Value=\"{x:GetGUIDeShop()}\"/>" +
				"<Column Name=\"Zakaznik\" Value=\"{x:TranslateInShopID(@CustomerID, 'Customers', '')}\"/><Column Name=\"DopravaPlatba\" Value=\"{x:TranslateDeliveryPayment(@DeliveryMethod, @PaymentMethod)}\"/>" +
				"<Column Name=\"Celkem\"><xsl:attribute name=\"Value\"><xsl:choose><xsl:when test=\"x:GetShopPricesWithVat()\"><xsl:value-of select=\"@TotalPriceWithVat\"/></xsl:when>" +
				"<xsl:otherwise><xsl:value-of select=\"@TotalPrice\"/></xsl:otherwise></xsl:choose></xsl:attribute></Column></Columns></Rows></Table></xsl:template>")));
			return cfg;
		}

		[Fact]
		public void ArticlesAndCustomerAreReadFromTheEShopViewsAndAnOrderIsWrittenBack()
		{
			string dir = ConnectorRun.NewFolder("moneys5-");
			// The accounting data lives in one database built from the stubs schema; the relation
			// records live in a separate shop database.
			string moneyConnection = ShopTestDatabase.Create("MoneyS5_", Path.Combine("stubs", "MoneySxDatabase"));
			ShopRelationDatabase relations = new ShopRelationDatabase(new DBEngine(ShopTestDatabase.Create("MoneyS5Shop_")), "Products", "Customers", "Orders");
			MoneyS5Connector connector = new MoneyS5Connector(Config(moneyConnection, dir), relations, null) { ImportProduct = Mode.All, ImportCustomer = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);

			connector.ExecuteImport();
			List<XmlElement> products = ReadAll(connector, "PRODUCT");
			List<XmlElement> customers = ReadAll(connector, "CUSTOMER");
			// After this call the shop database must hold the ImportCatalogue last-transfer key in
			// SVR_Garbage, as checked below.
			connector.WriteEntityTransferStarts();

			Assert.Empty(run.Errors);
			Assert.Equal(new[] { "ZID-01", "STL-01" }, products.Select(p => p.GetAttribute("CatalogueNumber")));
			Assert.Equal(new[] { "Židle", "Stůl" }, products.Select(p => p.GetAttribute("Name")));
			// The customer's shop ID is kept so that the order below can refer to the customer.
			string customerID = Assert.Single(customers).GetAttribute("UniqueID");
			Assert.Equal("c0000000-0000-0000-0000-000000000001", relations.GetRecordByInShopID(customerID, "Customers").ExternalID);
			Assert.NotNull(relations.Shop.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM SVR_Garbage WHERE strKey = 'LAST_TRANSFER_MoneyS5Connector_ImportCatalogue'", null));

			connector.ExecuteExport();
			// WriteOrder takes pairs of attribute name and value. The two totals, 5603.31 and
			// 6780, differ, so the CelkemSDPH column shows which one the template chose.
			bool inserted = WriteOrder(connector, dir, "UniqueID", "0123456789abcdef0123456789abcdef", "Number", "2024000018", "CustomerID", customerID,
				"DeliveryMethod", "1", "PaymentMethod", "2", "TotalPrice", "5603.31", "TotalPriceWithVat", "6780");

			Assert.Empty(run.Errors);
			Assert.True(inserted);
			// ObjednavkaPrijata has to hold exactly one row.
			DataRow row = Assert.Single(new DBEngine(moneyConnection).ExecuteDataset(CommandType.Text, "SELECT * FROM ObjednavkaPrijata").Tables[0].Rows.Cast<DataRow>());
			Assert.Equal("2024000018", row["Cislo"]);
			Assert.Equal("c0000000-0000-0000-0000-000000000001", row["Zakaznik_ID"]);
			// Delivery 1 and payment 2 map to PPL and DOB, and TranslateDeliveryPayment resolves
			// that pair to this DopravaPlatba ID.
			Assert.Equal("d0000000-0000-0000-0000-000000000001", row["DopravaPlatba_ID"]);
			// 6780 means GetShopPricesWithVat returned true, so the total with VAT was written.
			Assert.Equal(6780m, row["CelkemSDPH"]);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void SetupRefusesADatabaseWithoutTheEShopViews()
		{
			string dir = ConnectorRun.NewFolder("moneys5-");
			string moneyConnection = ShopTestDatabase.Create("MoneyS5_", Path.Combine("stubs", "MoneySxDatabase"));
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "MoneyS5"));
			Configuration cfg = Config(moneyConnection, dir);
			cfg.Channels.Import.Locations.SourceFileLocationFromDB = dir;
			ConfigurationManager.Save(cfg, path);
			// Valid returns error messages, and an empty list means the setup accepts the saved
			// configuration.
			Assert.Empty(new MoneyS5Setuper(path).Valid());

			// Pointing the export binding's SQLDB at the shop database, which has no e-shop views,
			// makes Valid report a single connection error naming that database.
			cfg.Channels.Export.Binding.GetParameterByName("SQLDB").Value = new SqlConnectionStringBuilder(ShopTestDatabase.Create("MoneyS5Shop_")).InitialCatalog;
			ConfigurationManager.Save(cfg, path);
			Assert.StartsWith("Nelze se připojit k DB JetSoft MoneyS5(SQLDB:MoneyS5Shop_", Assert.Single(new MoneyS5Setuper(path).Valid()));
			Directory.Delete(dir, true);
		}
	}
}
