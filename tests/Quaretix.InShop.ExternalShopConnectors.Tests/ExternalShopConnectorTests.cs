/*
 * Runs the external shop connector's import end to end over a temp folder. Config creates source,
 * target and xsl folders, plus two entities whose XSLT stylesheets turn a product export and a
 * customer export into Catalogue.xml and Customers.xml in the target folder. The product export is
 * fetched over http from a one-shot listener started by Serve, while the customer export is read
 * from a file. The tests then check the run's reported results and the written XML. A second test
 * shows that a missing customer file fails the data-provider select step, so the import never
 * completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.Tests;
using Xunit;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.ExternalShopConnectors.Tests
{
	/// <summary>
	/// Import from another shop's XML export, given as a file path or an http address, as the module starts it.
	/// </summary>
	public class ExternalShopConnectorTests
	{
		/// <summary>
		/// Opening of every stylesheet. The x prefix binds the extension functions used in the
		/// templates, and exclude-result-prefixes keeps that namespace out of the written files.
		/// </summary>
		private const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:x=\"xslExtension\" exclude-result-prefixes=\"x\">";

		/// <summary>
		/// Builds one entity with one enabled transform of the named source file and one enabled
		/// route that writes the target file. The template is wrapped into a complete stylesheet.
		/// </summary>
		private static ExchangeEntity Entity(string name, string source, string target, string template)
		{
			Route route = new Route { IsEnable = true, TargetDataFile = target, Stylesheet = XslHead + template + "</xsl:stylesheet>" };
			Transform transform = new Transform(source) { IsEnable = true };
			transform.Routes.Add(route);
			ExchangeEntity entity = new ExchangeEntity { Name = name };
			entity.Transfers.Add(transform);
			return entity;
		}

		private static Configuration Config(string dir, string customers, string products)
		{
			Configuration cfg = new Configuration();
			cfg.PreferenceSection.Add(new Preference { Name = "ImportDataFromFiles", Value = "True" });
			Locations loc = cfg.Channels.Import.Locations;
			// All three folders are created before use, because the import writes into target.
			foreach (string name in new[] { "source", "target", "xsl" })
				Directory.CreateDirectory(Path.Combine(dir, name));
			loc.SourceDataLocation = Path.Combine(dir, "source");
			loc.TargetDataLocation = Path.Combine(dir, "target");
			loc.StylesheetLocation = Path.Combine(dir, "xsl");
			// Paths or addresses of the two exports; one may be null when its import is not
			// switched on.
			loc.SourceFileCustomerData = customers;
			loc.SourceFileProductData = products;
			// Products: each item's VatRate is computed from its net and gross price, e.g. 1000
			// and 1210 give 21.
			cfg.Channels.Import.Entites.Add(Entity("ImportProduct", "Zasoby.xml", "Catalogue.xml",
				"<xsl:template match=\"/shop\"><CATALOGUE><xsl:for-each select=\"item\"><PRODUCT CatalogueNumber=\"{@code}\" Name=\"{@name}\" VatRate=\"{x:ComputeVatRate(@price, @priceVat)}\"/></xsl:for-each></CATALOGUE></xsl:template>"));
			// Customers: the name attribute is split into first name and surname, the street into
			// street name and number, and the phone number yields its prefix.
			cfg.Channels.Import.Entites.Add(Entity("ImportCustomer", "Adresar.xml", "Customers.xml",
				"<xsl:template match=\"/customers\"><ACCOUNTS><xsl:for-each select=\"customer\"><ACCOUNT FirstName=\"{x:GetFirstName(@name)}\" Surname=\"{x:GetSurname(@name)}\" Street=\"{x:GetStreetName(@street)}\" Number=\"{x:GetStreetNumber(@street)}\" PhonePrefix=\"{x:GetPhonePrefix(@phone)}\"/></xsl:for-each></ACCOUNTS></xsl:template>"));
			return cfg;
		}

		private static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "eshop-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>Serves one file over http on 127.0.0.1 once; returns its address.</summary>
		private static string Serve(string content, out Thread server)
		{
			// Binding to port 0 lets the system pick a free port, which is read and then released
			// so the HttpListener can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// GetContext blocks until one request comes. That request, whatever its path, is
			// answered with the content as UTF-8, and then the listener is closed.
			server = new Thread(() =>
			{
				HttpListenerContext context = listener.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(content);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
				listener.Close();
			});
			server.Start();
			// The path is only for the caller; every path under the prefix gets the same answer.
			return "http://127.0.0.1:" + port + "/export/products.xml";
		}

		[Fact]
		public void ProductsFromAnAddressAndACustomerFromAFileAreImported()
		{
			string dir = NewFolder();
			string customers = Path.Combine(dir, "customers.xml");
			File.WriteAllText(customers, "<customers><customer name=\"Jana Nováková\" street=\"Dlouhá 12\" phone=\"+420601123456\"/></customers>");
			Thread server;
			string products = Serve("<shop><item code=\"ZID-01\" name=\"Židle\" price=\"1000\" priceVat=\"1210\"/><item code=\"KNI-01\" name=\"Kniha\" price=\"100\" priceVat=\"110\"/></shop>", out server);

			ExternalShopConnector connector = new ExternalShopConnector(Config(dir, customers, products), new XmlRelationDatabase(), null) { ImportProduct = Mode.All, ImportCustomer = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);
			connector.ExecuteImport();
			// Waits up to ten seconds for the server thread, which ends once it has answered the
			// download.
			server.Join(10000);

			Assert.Empty(run.Errors);
			Assert.Equal(States.Success, run.Result(ActionsIdentifier.Import));
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(dir, "target", "Catalogue.xml"));
			// In item order: 1000 to 1210 is a 21 percent rate, and 100 to 110 is 10 percent.
			Assert.Equal(new[] { "21", "10" }, catalogue.SelectNodes("/CATALOGUE/PRODUCT/@VatRate").Cast<XmlNode>().Select(n => n.Value));
			XmlDocument accounts = new XmlDocument();
			accounts.Load(Path.Combine(dir, "target", "Customers.xml"));
			XmlElement account = (XmlElement)accounts.SelectSingleNode("/ACCOUNTS/ACCOUNT");
			// The street value splits at the space into the name and 12, and +420601123456 gives
			// the prefix +420.
			Assert.Equal("Jana|Nováková|Dlouhá|12|+420", string.Join("|", new[] { "FirstName", "Surname", "Street", "Number", "PhonePrefix" }.Select(account.GetAttribute)));

			// the connector only imports
			Exception refused = Assert.Throws<Exception>(() => connector.ExecuteExport());
			// The refusal is a plain Exception with this exact message; Assert.Throws matches the
			// exception type exactly.
			Assert.Equal("Export is not supported!", refused.Message);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void AMissingSourceFileFailsTheSelect()
		{
			string dir = NewFolder();
			string missing = Path.Combine(dir, "no-such-export.xml");
			// Only the customer import runs, and no product source is given.
			ExternalShopConnector connector = new ExternalShopConnector(Config(dir, missing, null), new XmlRelationDatabase(), null) { ImportCustomer = Mode.All };
			ConnectorRun run = new ConnectorRun(connector);
			connector.ExecuteImport();

			ExecutedFailEventArgs failure = run.Failed.First();
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, failure.ActionIdentifier);
			Assert.Equal("File 'http://" + missing.ToLower() + "' is unavailable!", failure.Exception.Message);
			// After the failed select, the import step is never reported as completed.
			Assert.DoesNotContain(run.Completed, e => e.ActionIdentifier == ActionsIdentifier.Import);
			Directory.Delete(dir, true);
		}
	}
}
