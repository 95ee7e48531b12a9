/*
 * Each instance copies the accounting program and its data file into a temporary folder, with a
 * PhDir.ini naming that copy's data and log folders. Config builds the connector Configuration in
 * code, so both channels start the program by command line with fixed folders. The import turns
 * the program's stock and address book answers into CATALOGUE, LEVELS and ACCOUNTS files. The
 * export turns a shop ORDERS file into a data pack sent to the program. The tests then check the
 * target files, the relation tables, the shop database and the program's own data file. Dispose
 * removes the whole folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.Tests;
using Xunit;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.PohodaConnectors.Tests
{
	/// <summary>
	/// The Pohoda connector with the stand-in of the program (stubs/PohodaStandIn): requests made from the connector's
	/// own stylesheets, the program started by its command line and INI, its responses turned into the shop's data
	/// and, on export, read back into the relation tables.
	/// </summary>
	public class PohodaConnectorTests : IDisposable
	{
		/// <summary>
		/// XslHead declares every prefix the route templates use, plus x for the connector's
		/// extension functions. exclude-result-prefixes omits only the prefixes used for reading,
		/// so dat and ord still appear in the export output.
		/// </summary>
		private const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:x=\"xslExtension\" " +
			"xmlns:rsp=\"http://www.stormware.cz/schema/version_2/response.xsd\" xmlns:lStk=\"http://www.stormware.cz/schema/version_2/list_stock.xsd\" " +
			"xmlns:stk=\"http://www.stormware.cz/schema/version_2/stock.xsd\" xmlns:lAdb=\"http://www.stormware.cz/schema/version_2/list_addBook.xsd\" " +
			"xmlns:adb=\"http://www.stormware.cz/schema/version_2/addressbook.xsd\" xmlns:typ=\"http://www.stormware.cz/schema/version_2/type.xsd\" " +
			"xmlns:dat=\"http://www.stormware.cz/schema/version_2/data.xsd\" xmlns:ord=\"http://www.stormware.cz/schema/version_2/order.xsd\" exclude-result-prefixes=\"x rsp lStk stk lAdb adb typ\">";
		private readonly string dir, program, unit;

		/// <summary>A copy of the stand-in as the installed program, with its folders named in PhDir.ini.</summary>
		public PohodaConnectorTests()
		{
			// xUnit creates a new instance for each test, so every test gets its own GUID-named
			// copy of the program.
			dir = Path.Combine(Path.GetTempPath(), "pohoda-" + Guid.NewGuid().ToString("N"));
			string bin = Path.Combine(Path.GetDirectoryName(typeof(PohodaConnectorTests).Assembly.Location), "Pohoda");
			program = Path.Combine(dir, "Pohoda", "Pohoda.exe");
			unit = Path.Combine(dir, "Pohoda", "Data", "StwPh_12345678_2024.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(unit));
			Directory.CreateDirectory(Path.Combine(dir, "Pohoda", "Log"));
			File.Copy(Path.Combine(bin, "Pohoda.exe"), program);
			File.Copy(Path.Combine(bin, "Data", "StwPh_12345678_2024.xml"), unit);
			// The INI has a single [Dirs] section whose Data and Log entries point at folders
			// inside this copy.
			File.WriteAllText(Path.Combine(dir, "Pohoda", "PhDir.ini"), "[Dirs]\nData=" + Path.GetDirectoryName(unit) + "\nLog=" + Path.Combine(dir, "Pohoda", "Log") + "\n");
		}

		public void Dispose()
		{
			// Deletes recursively, including the requests, answers and logs the run left behind.
			Directory.Delete(dir, true);
		}

		private static Transform Transfer(string id, string source, params Route[] routes)
		{
			Transform transform = new Transform(source) { ID = id, IsEnable = true };
			transform.Routes.AddRange(routes);
			return transform;
		}

		private static Route Route(string id, string target, string table, string template)
		{
			// Each route's template is wrapped between XslHead and the closing stylesheet tag to
			// form a complete stylesheet.
			return new Route { ID = id, IsEnable = true, TargetDataFile = target, DefaultRelationTable = table, Stylesheet = XslHead + template + "</xsl:stylesheet>" };
		}

		private static ExchangeEntity Entity(string name, string request, params Transform[] transfers)
		{
			ExchangeEntity entity = new ExchangeEntity { Name = name, Exchange = new Exchange() };
			// A null request adds no query parameter; the export entity is built this way.
			if (request != null)
				entity.Exchange.Parameters.Add(new QueryParameter { Value = request });
			entity.Transfers.AddRange(transfers);
			return entity;
		}

		/// <summary>The program's command line (/XML "user" "password" "ini") and INI metadata as the setup saves them.</summary>
		private Configuration Config(string password)
		{
			Configuration cfg = new Configuration();
			cfg.PreferenceSection.Add(new Preference { Name = "Ico", Value = "12345678" });
			cfg.PreferenceSection.Add(new Preference { Name = "ProductImportRequestType", Value = "ByInternetFlag" });
			cfg.PreferenceSection.Add(new Preference { Name = "UseStorageTreeAsLevels", Value = "True" });
			foreach (Channel channel in new[] { cfg.Channels.Import, cfg.Channels.Export })
			{
				// Both channels get the same layout under dir/import or dir/export, and every
				// folder is created up front.
				string name = channel == cfg.Channels.Import ? "import" : "export";
				Locations loc = channel.Locations;
				loc.TemplateLocation = Path.Combine(dir, name, "template");
				loc.RequestLocation = Path.Combine(dir, name, "request");
				loc.SourceDataLocation = Path.Combine(dir, name, "source");
				loc.TargetDataLocation = Path.Combine(dir, name, "target");
				loc.StylesheetLocation = Path.Combine(dir, name);
				foreach (string folder in new[] { loc.TemplateLocation, loc.RequestLocation, loc.SourceDataLocation, loc.TargetDataLocation })
					Directory.CreateDirectory(folder);
				channel.Binding.Address = program;
				channel.Binding.Timeout = 60;
				channel.Binding.Parameters.Add(new Parameter("/XML", ""));
				// With Format " \"{1}\"", each value is appended quoted after a space. The command
				// line becomes /XML "Admin" then the password, then the INI path under the
				// channel's template folder.
				channel.Binding.Parameters.Add(new Parameter("", "user", "Admin") { Format = " \"{1}\"" });
				channel.Binding.Parameters.Add(new Parameter("", "password", password) { Format = " \"{1}\"" });
				channel.Binding.Parameters.Add(new Parameter("", "ini", Path.Combine(loc.TemplateLocation, "PohodaIniFile.ini")) { Format = " \"{1}\"" });
				// The database metadata holds only the data file's name, not its path.
				channel.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "database", Path.GetFileName(unit)));
			}
			// requests go in and answers come back in the import's request and source folders; the export the other way
			cfg.Channels.Import.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "input_dir", cfg.Channels.Import.Locations.RequestLocation));
			cfg.Channels.Import.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "response_dir", cfg.Channels.Import.Locations.SourceDataLocation));
			cfg.Channels.Export.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "input_dir", cfg.Channels.Export.Locations.TargetDataLocation));
			cfg.Channels.Export.Binding.Metadata.Add(new Metadata(MetadataTypes.Uknow, "response_dir", cfg.Channels.Export.Locations.RequestLocation));

			// the stock items (their storages as the levels) and the address book from the program's answers
			cfg.Channels.Import.Entites.Add(Entity("ImportProduct", "ProductImportRequestTemplate",
				Transfer("Product", "ProductImportRequestTemplate.xml",
					Route("Products", "Catalogue.xml", "Products", "<xsl:template match=\"/\"><CATALOGUE><xsl:for-each select=\"//stk:stockHeader\">" +
						"<PRODUCT UniqueID=\"{x:CreateProductInShopID(stk:id, stk:storage)}\" CatalogueNumber=\"{stk:code}\" Name=\"{stk:name}\" Price=\"{stk:sellingPrice}\"/></xsl:for-each></CATALOGUE></xsl:template>"),
					Route("Levels", "Levels.xml", "Levels", "<xsl:template match=\"/\"><LEVELS><xsl:for-each select=\"//stk:storage\"><LEVEL Name=\"{.}\"/></xsl:for-each></LEVELS></xsl:template>")),
				// the levels' own transfer, off while the storages give the levels
				new Transform("LevelsImportRequestTemplate.xml") { ID = "Levels", CheckExistSourceDataFile = false }));
			cfg.Channels.Import.Entites.Add(Entity("ImportCustomer", "CustomerImportRequestTemplate",
				Transfer("Customer", "CustomerImportRequestTemplate.xml",
					Route("Customers", "Customers.xml", "Customers", "<xsl:template match=\"/\"><ACCOUNTS><xsl:for-each select=\"//adb:addressbookHeader\">" +
						"<ACCOUNT UniqueID=\"{x:TranslateExternalID(adb:id, 'Customers', '')}\" Name=\"{x:GetSafeCustomerName('', adb:identity/typ:address/typ:name)}\" Email=\"{adb:email}\"/></xsl:for-each></ACCOUNTS></xsl:template>"))));
			// the shop's orders as an import of the program, one data pack item per order
			cfg.Channels.Export.Entites.Add(Entity("ExportOrder", null,
				Transfer("Order", "Orders.xml",
					Route("Orders", "Orders.xml", "Orders", "<xsl:template match=\"/ORDERS\"><dat:dataPack id=\"Orders\" ico=\"{x:GetIco()}\" application=\"InShop\" version=\"2.0\">" +
						"<xsl:for-each select=\"ORDER\"><xsl:if test=\"x:CreateTransferRecord(@UniqueID, '', @Number)\"/><dat:dataPackItem id=\"{@UniqueID}\" version=\"2.0\">" +
						"<ord:order version=\"2.0\"><ord:orderHeader><ord:orderType>receivedOrder</ord:orderType><ord:numberOrder><xsl:value-of select=\"@Number\"/></ord:numberOrder></ord:orderHeader></ord:order>" +
						"</dat:dataPackItem></xsl:for-each></dat:dataPack></xsl:template>"))));
			return cfg;
		}

		[Fact]
		public void StockAndAddressBookAreImportedFromPohodaAndAnOrderIsSentToIt()
		{
			// The relation database sits on a newly created test shop database and covers the
			// Products, Customers and Orders tables.
			ShopRelationDatabase relations = new ShopRelationDatabase(new DBEngine(ShopTestDatabase.Create("PohodaShop_")), "Products", "Customers", "Orders");
			// Products and orders use mode All, while customers use OnlyChange, the mode checked
			// below through its stored stamp.
			PohodaConnector connector = new PohodaConnector(Config("pohoda"), relations, null) { ImportProduct = Mode.All, ImportCustomer = Mode.OnlyChange, ExportOrder = Mode.All };
			// ConnectorRun collects the connector's errors, failures and per-action results for
			// the asserts.
			ConnectorRun run = new ConnectorRun(connector);

			connector.ExecuteImport();

			Assert.Empty(run.Errors);
			Assert.Equal(States.Success, run.Result(ActionsIdentifier.Import));
			string target = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(target, "Catalogue.xml"));
			// only the stock items for the internet, as the product request asked
			Assert.Equal(new[] { "ZID-01", "STL-01" }, catalogue.SelectNodes("/CATALOGUE/PRODUCT/@CatalogueNumber").Cast<XmlNode>().Select(n => n.Value));
			Assert.True(File.Exists(Path.Combine(target, "Levels.xml")));
			XmlDocument accounts = new XmlDocument();
			accounts.Load(Path.Combine(target, "Customers.xml"));
			Assert.Equal("Jana Nováková", ((XmlElement)accounts.SelectSingleNode("/ACCOUNTS/ACCOUNT")).GetAttribute("Name"));
			// the changes-only request of the customers was stamped in the shop database
			Assert.NotNull(relations.Shop.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM SVR_Garbage WHERE strKey = 'LAST_TRANSFER_PohodaConnector_ImportCustomerTemp'", null));

			// The shop's order is written into the export source folder, where the Orders transfer
			// reads it.
			File.WriteAllText(Path.Combine(connector.Configuration.Channels.Export.Locations.SourceDataLocation, "Orders.xml"),
				"<ORDERS><ORDER UniqueID=\"0123456789abcdef0123456789abcdef\" Number=\"2024000017\"/></ORDERS>");
						connector.ExecuteExport();

			Assert.Empty(run.Errors);
			Assert.Equal(States.Success, run.Result(ActionsIdentifier.Export));
			// Pohoda's ID of the received order is kept against the shop's order
			Assert.Equal("1", relations.GetRecordByInShopID("0123456789abcdef0123456789abcdef", "Orders").ExternalID);
			XmlDocument accounting = new XmlDocument();
			accounting.Load(unit);
			// The order number from the shop now appears in the program's data file, read without
			// regard to namespaces.
			Assert.Equal("2024000017", accounting.SelectSingleNode("//*[local-name()='numberOrder']").InnerText);
		}

		[Fact]
		public void AFailedLoginIsReportedFromThePohodaLog()
		{
			// A wrong password, no shop database and only the product import, so the first data
			// request must fail.
			PohodaConnector connector = new PohodaConnector(Config("wrong"), new ShopRelationDatabase(null, "Products"), null) { ImportProduct = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);
			connector.ExecuteImport();

			// Exactly one failure arrives, at DataProviderSelectData, and its message is the login
			// error taken from the program's log.
			ExecutedFailEventArgs failure = Assert.Single(run.Failed);
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, failure.ActionIdentifier);
			Assert.Equal("Nepodařilo se přihlásit do účetní jednotky StwPh_12345678_2024.xml.", failure.Exception.Message);
		}
	}
}
