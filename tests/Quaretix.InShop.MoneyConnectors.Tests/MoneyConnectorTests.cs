/*
 * Drives MoneyConnector and MoneySetuper against a copied program and data folder. The tests check
 * the import of stock and addresses, the export of an order, the failure on a wrong password, and
 * how the setup reads agendas and saves e-shops and agendas. The constructor copies the data tree
 * and MonS3ReaderExecutor.exe into a fresh temporary folder, writes money.ini pointing at the data
 * and makes that folder the process working directory. Dispose restores the directory and deletes
 * the folder. Config gives both channels the same program, parameters and folders, plus three
 * exchange entities whose stylesheets Entity assembles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Tests;
using Xunit;
using Record = Quaretix.InShop.DataConnectors.Relations.Record;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.MoneyConnectors.Tests
{
	/// <summary>
	/// The Money S3 connector with the stand-in of the program (stubs/MonS3ReaderExecutor): the program is started for
	/// the export of its stock and address book and for the import of orders, and its reader helper lists the agendas.
	/// </summary>
	public class MoneyConnectorTests : IDisposable
	{
		/// <summary>
		/// Opening of every stylesheet. The x prefix binds the connector's XSLT extension functions
		/// and is kept out of the output.
		/// </summary>
		private const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:x=\"xslExtension\" exclude-result-prefixes=\"x\">";
		/// <summary>
		/// dir is the test's temporary root. program and data are the copied executable and its
		/// data folder. previousDirectory is restored in Dispose.
		/// </summary>
		private readonly string dir, program, data, previousDirectory;

		/// <summary>A copy of the Money S3 stand-in with its data folder (the exchange changes it); the working folder is
		/// the test's, where the connector and the helper keep InShop4\AgendaInfo.txt (common documents under Mono).</summary>
		public MoneyConnectorTests()
		{
			// A GUID in the name gives each test, which xUnit runs on a new instance, a folder of
			// its own.
			dir = Path.Combine(Path.GetTempPath(), "moneys3-" + Guid.NewGuid().ToString("N"));
			string bin = Path.GetDirectoryName(typeof(MoneyConnectorTests).Assembly.Location);
			program = Path.Combine(dir, "Money", "Money.exe");
			data = Path.Combine(dir, "Money", "Data");
			foreach (string file in Directory.GetFiles(Path.Combine(bin, "MoneyS3", "Data"), "*", SearchOption.AllDirectories))
			{
				// Cuts the source root and its separator off the path to get the relative one,
				// e.g. bin/MoneyS3/Data/Agenda01/x.xml becomes Agenda01/x.xml under data.
				string copy = Path.Combine(data, file.Substring(Path.Combine(bin, "MoneyS3", "Data").Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			// The helper executable is copied as Money.exe, which both channels start as their
			// binding address.
			File.Copy(Path.Combine(bin, "MonS3ReaderExecutor.exe"), program);
			// The ini file names the data folder. Each channel passes its path as IniFile
			// metadata.
			File.WriteAllText(Path.Combine(dir, "Money", "money.ini"), "[Money]\nData=" + data + "\n");
			previousDirectory = Environment.CurrentDirectory;
			// The working directory is switched only after every copy, and the change holds for
			// the whole process.
			Environment.CurrentDirectory = dir;
		}

		public void Dispose()
		{
			// Restored before the delete so the folder is no longer the working directory when it
			// is removed.
			Environment.CurrentDirectory = previousDirectory;
			Directory.Delete(dir, true);
		}

		private static ExchangeEntity Entity(string name, string function, string source, string target, string table, string template)
		{
			// One enabled route that writes target through the stylesheet built from template and
			// records relations in table.
			Route route = new Route { IsEnable = true, TargetDataFile = target, DefaultRelationTable = table, Stylesheet = XslHead + template + "</xsl:stylesheet>" };
			Transform transform = new Transform(source) { IsEnable = true };
			transform.Routes.Add(route);
			// The exchange query is " /fc" plus the function code, e.g. E_ZAS gives " /fcE_ZAS".
			ExchangeEntity entity = new ExchangeEntity { Name = name, Exchange = new Exchange { Query = " /fc" + function } };
			entity.Transfers.Add(transform);
			return entity;
		}

		/// <summary>Both channels start the program for agenda 01, year 2024 and e-shop 1, as the setup saves them.</summary>
		private Configuration Config(string password)
		{
			Configuration cfg = new Configuration();
			foreach (Channel channel in new[] { cfg.Channels.Import, cfg.Channels.Export })
			{
				channel.Binding.Address = program;
				channel.Binding.Timeout = 60;
				// The agenda, year, password and e-shop arguments go into the same order on both
				// channels. Only the password varies between tests.
				channel.Binding.Parameters.Add(new Parameter("/a", "01"));
				channel.Binding.Parameters.Add(new Parameter("/r", "2024"));
				channel.Binding.Parameters.Add(new Parameter("/p", password));
				// The e-shop parameter carries a third value, "i01", which MoneySetuper later
				// reads back as e-shop 1.
				channel.Binding.Parameters.Add(new Parameter("/f", "fi", "i01"));
				channel.Binding.Metadata.Add(new Metadata(MetadataTypes.IniFile, "ini", Path.Combine(dir, "Money", "money.ini")));
				channel.Locations.DataLocation = data;
				channel.Locations.StylesheetLocation = dir;
			}
			// Money's e-shop folders of the agenda
			cfg.Channels.Import.Locations.SourceDataLocation = Path.Combine(data, "eShop", "Export");
			// Import reads the agenda's eShop/Export folder and writes into the shop folder.
			// Export reads the shop folder and writes into eShop/Import.
			cfg.Channels.Import.Locations.TargetDataLocation = Path.Combine(dir, "shop");
			cfg.Channels.Export.Locations.SourceDataLocation = Path.Combine(dir, "shop");
			cfg.Channels.Export.Locations.TargetDataLocation = Path.Combine(data, "eShop", "Import");
			// All three exchange folders are created up front, so no run meets a missing folder.
			foreach (string folder in new[] { Path.Combine(dir, "shop"), Path.Combine(data, "eShop", "Export"), Path.Combine(data, "eShop", "Import") })
				Directory.CreateDirectory(folder);

			// Each stock item becomes a PRODUCT. Its ID is built from the card and store GUIDs,
			// and its VAT rate is computed from the price without and with VAT.
			cfg.Channels.Import.Entites.Add(Entity("ImportProduct", "E_ZAS", "Zasoby.xml", "Catalogue.xml", "Products",
				"<xsl:template match=\"/MoneyData\"><CATALOGUE><xsl:for-each select=\"SeznamZasoba/Zasoba\">" +
				"<PRODUCT UniqueID=\"{x:CreateProductInShopID(KmKarta/GUID, Sklad/GUID)}\" CatalogueNumber=\"{KmKarta/Zkrat}\" Name=\"{KmKarta/Popis}\" VatRate=\"{x:ComputeVatRate(PC/Cena1/Cena, PC/Cena1/CenaSDPH)}\"/>" +
				"</xsl:for-each></CATALOGUE></xsl:template>"));
			// Each address book entry becomes an ACCOUNT whose ID is translated from its GUID
			// through the Customers relations, with the name split into first name and surname.
			cfg.Channels.Import.Entites.Add(Entity("ImportCustomer", "E_ADR", "Adresar.xml", "Customers.xml", "Customers",
				"<xsl:template match=\"/MoneyData\"><ACCOUNTS><xsl:for-each select=\"SeznamFirem/Firma\">" +
				"<ACCOUNT UniqueID=\"{x:TranslateExternalID(GUID, 'Customers', '')}\" FirstName=\"{x:GetFirstName(Nazev)}\" Surname=\"{x:GetSurname(Nazev)}\" Email=\"{EMail}\"/>" +
				"</xsl:for-each></ACCOUNTS></xsl:template>"));
			// The empty xsl:if outputs nothing. It only calls CreateTransferRecord, which keys
			// each order by its number for GetTransferRecordByName later.
			cfg.Channels.Export.Entites.Add(Entity("ExportOrder", "I_OBJ", "Orders.xml", "Objednavky.xml", "Orders",
				"<xsl:template match=\"/ORDERS\"><MoneyData><SeznamObjPrij><xsl:for-each select=\"ORDER\"><xsl:if test=\"x:CreateTransferRecord(@UniqueID, '', @Number)\"/>" +
				"<ObjPrij><Doklad><xsl:value-of select=\"@Number\"/></Doklad><DodOdb><ObchNazev><xsl:value-of select=\"@Customer\"/></ObchNazev></DodOdb></ObjPrij>" +
				"</xsl:for-each></SeznamObjPrij></MoneyData></xsl:template>"));
			return cfg;
		}

		[Fact]
		public void StockAndAddressBookAreExportedByMoneyAndAnOrderIsImportedIntoIt()
		{
			XmlRelationDatabase relations = new XmlRelationDatabase();
			// Empty tables under the three relation table names the routes use.
			foreach (string table in new[] { "Products", "Customers", "Orders" })
				relations.Tables.Add(new Table { Name = table, Records = new List<Record>() });
			MoneyConnector connector = new MoneyConnector(Config("money"), relations, null) { ImportProduct = Mode.All, ImportCustomer = Mode.All, ExportOrder = Mode.All };
			// Collects the connector's errors, failures and per-action results.
			ConnectorRun run = new ConnectorRun(connector);

			connector.ExecuteImport();

			Assert.Empty(run.Errors);
			Assert.Equal(States.Success, run.Result(ActionsIdentifier.Import));
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(dir, "shop", "Catalogue.xml"));
			// Products appear in the order the program exported them.
			Assert.Equal(new[] { "ZID-01", "STL-01" }, catalogue.SelectNodes("/CATALOGUE/PRODUCT/@CatalogueNumber").Cast<XmlNode>().Select(n => n.Value));
			Assert.Equal(new[] { "21", "21" }, catalogue.SelectNodes("/CATALOGUE/PRODUCT/@VatRate").Cast<XmlNode>().Select(n => n.Value));
			XmlDocument accounts = new XmlDocument();
			accounts.Load(Path.Combine(dir, "shop", "Customers.xml"));
			XmlElement account = (XmlElement)accounts.SelectSingleNode("/ACCOUNTS/ACCOUNT");
			// Joined again with a space, the two parts must give back the full name from the
			// address book.
			Assert.Equal("Jana Nováková", account.GetAttribute("FirstName") + " " + account.GetAttribute("Surname"));
			// Money's GUID is kept against the shop ID made from it
			Assert.Equal("{9C8D7E6F-0000-0000-0000-000000000001}", relations.GetRecordByInShopID(account.GetAttribute("UniqueID"), "Customers").ExternalID);

			// the shop's order goes to Money, which reports it imported
			File.WriteAllText(Path.Combine(dir, "shop", "Orders.xml"), "<ORDERS><ORDER UniqueID=\"0123456789abcdef0123456789abcdef\" Number=\"2024000017\" Customer=\"Jana Nováková\"/></ORDERS>");
						// Export runs on the same connector and ConnectorRun once Orders.xml sits
						// in the shop folder, which is the export's source.
						connector.ExecuteExport();

			Assert.Empty(run.Errors);
			Assert.Equal(States.Success, run.Result(ActionsIdentifier.Export));
			// Found by order number in Orders, the record made by CreateTransferRecord.
			TransferRecord record = connector.Configuration.Channels.Export.Entites[0].Transfers[0].GetTransferRecordByName("2024000017", "Orders");
			Assert.Equal(States.Success, record.TransferState);
			XmlDocument received = new XmlDocument();
			// The program writes the received order into Agenda01's ObjednavkyPrijate.xml and
			// gives it its own number, OP0001, in CisloMoney.
			received.Load(Path.Combine(data, "Agenda01", "ObjednavkyPrijate.xml"));
			Assert.Equal("2024000017", received.SelectSingleNode("//ObjPrij[@CisloMoney='OP0001']/Doklad").InnerText);
			// the report has been read and removed
			Assert.Empty(Directory.GetFiles(Path.Combine(data, "eShops", "Agenda.01", "Documents", "Report")));
		}

		[Fact]
		public void AWrongPasswordLeavesTheImportWithoutData()
		{
			// With the password "bad" the program produces no export files, so the import fails
			// when selecting data.
			MoneyConnector connector = new MoneyConnector(Config("bad"), new XmlRelationDatabase(), null) { ImportProduct = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);
			connector.ExecuteImport();

			// Throws if no failure was reported.
			ExecutedFailEventArgs failure = run.Failed.First();
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, failure.ActionIdentifier);
			Assert.Equal("Aplikace Money nevyexportovala požadované datové soubory.", failure.Exception.Message);
		}

		[Fact]
		public void TheReaderHelperListsTheAgendasOfTheDataFolder()
		{
			// the reader library is only passed on to the helper
			string library = Path.Combine(dir, "Solitea");
			Directory.CreateDirectory(library);
			// An empty file is enough, because the library is only passed on.
			File.WriteAllText(Path.Combine(library, "MonS3Reader_64.dll"), "");

			// GetAgends takes the program, password, library folder and data folder. Assert.Single
			// requires exactly one agenda.
			MoneySetuper.MoneyAgenda agenda = Assert.Single(MoneySetuper.GetAgends(program, "money", library, data));
			Assert.Equal("Nábytek Novák s.r.o.", agenda.Name);
			Assert.Equal(new DateTime(2024, 12, 31), agenda.Years.Single().DateTo);
			// The agenda must use the e-shop connector numbered 1, the same e-shop the channels
			// pass.
			Assert.True(MoneySetuper.IsAgendaUseEshopConnector(agenda, 1));
			Assert.Equal("CEN01", agenda.PriceList.Single().ID);

			// Assert.Throws<Exception> passes only if the exception's type is exactly Exception,
			// not a subclass.
			Exception refused = Assert.Throws<Exception>(() => MoneySetuper.GetAgends(program, "bad", library, data));
			Assert.Equal("Špatné heslo do Money S3.", refused.Message);
		}

		[Fact]
		public void TheSetupOfASavedConfigurationKeepsItsEShop()
		{
			// Configuration.NamePattern formatted with "Money" gives the file name inside dir.
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "Money"));
			ConfigurationManager.Save(Config("money"), path);

			// e-shop 1 is saved as "/f" "i01"; saving the setup again writes back what it read
			Assert.Equal(1, new MoneySetuper(path).MoneyIShopID);
		}

		[Fact]
		public void AnAgendaMoneyDoesNotListIsSavedAndHasNoPriceLists()
		{
			string library = Path.Combine(dir, "Solitea");
			Directory.CreateDirectory(library);
			File.WriteAllText(Path.Combine(library, "MonS3Reader_64.dll"), "");
			// Adds the library folder, a log file and a home currency to the configuration before
			// it is saved for the setup to read.
			Configuration cfg = Config("money");
			foreach (Channel channel in new[] { cfg.Channels.Import, cfg.Channels.Export })
			{
				channel.Locations.DllFileLocation = library;
				channel.Binding.Metadata.Add(new Metadata(MetadataTypes.LogFile, "log", Path.Combine(dir, "report")));
			}
			cfg.PreferenceSection.Add(new Preference("ExternalHomeCurrency") { Value = "CZK" });
			string path = Path.Combine(dir, string.Format(Configuration.NamePattern, "Money"));
			ConfigurationManager.Save(cfg, path);

			// Money's data hold only agenda 01
			MoneySetuper setuper = new MoneySetuper(path) { Agenda = "02" };
			// The agenda is saved as "02" even though the data hold only agenda 01.
			setuper.Save();

			Assert.Equal("02", new MoneySetuper(path).Agenda);
			// the price lists read again for it are empty
			MoneySetuper.MoneyAgenda agenda = new MoneySetuper.MoneyAgenda();
			// A new MoneyAgenda reads both price list kinds for agenda 02 and e-shop 1. Both come
			// back empty rather than throwing.
			Assert.Empty(agenda.GetBasicPriceLists("02", 1, program, "money", library, data));
			Assert.Empty(agenda.GetExtendedPriceListsWihoutBasic("02", 1, program, "money", library, data));
		}
	}
}
