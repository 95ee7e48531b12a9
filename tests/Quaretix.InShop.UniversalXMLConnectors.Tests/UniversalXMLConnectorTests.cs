/*
 * Runs the UniversalXMLConnector end to end against temporary folders and a local HttpListener,
 * and checks the files, relation records, events and log it leaves behind. SetupChannel mutates
 * the channel into one entity whose query parameter carries the binding and whose transform owns
 * an enabled route, so each test needs only a binding, a route and its input. Imports fetch data
 * from a file URI or an HTTP server, and exports POST the transformed JSON to a server thread that
 * answers with a prepared reply. Every test subscribes to ExecuteCompleted and ExecuteFailed
 * before calling ExecuteImport or ExecuteExport, and reads its results after that call returns.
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
using Xunit;

// the framework's protocol (LogManager) is process-wide: one run at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaretix.InShop.UniversalXMLConnectors.Tests
{
	public class UniversalXMLConnectorTests
	{
		/// <summary>
		/// Every stylesheet in these tests starts with this header and appends its templates plus
		/// the closing tag. It binds the xslExtension prefix through which the XSLT calls connector
		/// functions such as TranslateExternalID and ReadOutputFileToString, and
		/// exclude-result-prefixes keeps that namespace declaration out of the generated output.
		/// </summary>
		private const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:xslExtension=\"xslExtension\" exclude-result-prefixes=\"xslExtension\">";

		/// <summary>
		/// The "N" format gives 32 hex digits without dashes, so each test gets its own folder.
		/// Tests delete it only as their last step, so a failed assertion leaves the folder on disk
		/// for inspection.
		/// </summary>
		private static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "unixml-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// A channel whose working folders lie under dir, with one entity and one source/target transform.
		/// </summary>
		private static Channel SetupChannel(Channel channel, string dir, string entity, string parameter, UniversalBinding binding, string source, Route route)
		{
			// The same channel instance is filled in and returned, so callers can keep using the
			// cfg.Channels reference or the return value. The entity names passed in
			// ("ImportCodebooks", "ExportInvoices") match the connector properties that each test
			// sets to Mode.All.
			foreach (string name in new[] { "source", "target", "xsl", "request", "template" })
				Directory.CreateDirectory(Path.Combine(dir, name));
			channel.Locations.SourceDataLocation = Path.Combine(dir, "source");
			channel.Locations.TargetDataLocation = Path.Combine(dir, "target");
			channel.Locations.StylesheetLocation = Path.Combine(dir, "xsl");
			channel.Locations.RequestLocation = Path.Combine(dir, "request");
			channel.Locations.TemplateLocation = Path.Combine(dir, "template");
			// The parameter value and its binding describe the exchange, and the source name
			// passed to Transform identifies the data file that the route transforms into its
			// TargetDataFile.
			QueryParameter qp = new QueryParameter { Value = parameter };
			qp.UniversalBindings.Add(binding);
			ExchangeEntity ee = new ExchangeEntity { Name = entity, Exchange = new Exchange() };
			ee.Exchange.Parameters.Add(qp);
			// Both the route and its transform are switched on here, so callers do not have to set
			// IsEnable on the routes they build.
			route.IsEnable = true;
			Transform transform = new Transform(source) { IsEnable = true };
			transform.Routes.Add(route);
			ee.Transfers.Add(transform);
			channel.Entites.Add(ee);
			return channel;
		}

		[Fact]
		public void ImportFromFolderRecordsShopAndExternalIDs()
		{
			string dir = NewFolder();
			// The input sits in its own folder outside source, and the binding reaches it through
			// a file URI, so the GET runs without a server.
			string external = Path.Combine(dir, "external");
			Directory.CreateDirectory(external);
			File.WriteAllText(Path.Combine(external, "products.xml"), "<products><product code=\"P-1\" name=\"Chair\"/><product code=\"P-2\" name=\"Table\"/></products>");

			Configuration cfg = new Configuration();
			// Logging is switched on so that the run's protocol file is written under the log
			// folder and can be checked at the end.
			cfg.LogService.IsEnable = true;
			cfg.LogService.Folder = Path.Combine(dir, "log");
			// The placeholder stays in the address for the connector to fill. Here the Timeout is
			// given explicitly, unlike the next test.
			UniversalBinding files = new UniversalBinding { Name = "files", ConnectionType = "WebService_GET", Address = new Uri(external).AbsoluteUri + "/{::output_file::}", Timeout = 5000 };
			// Each product becomes a PRODUCT whose UniqueID comes from TranslateExternalID(@code).
			// The relation records asserted below are expected to come from those calls.
			Route route = new Route { TargetDataFile = "Catalogue.xml", DefaultRelationTable = "Products", Stylesheet = XslHead +
				"<xsl:template match=\"/products\"><CATALOGUE><xsl:for-each select=\"product\"><PRODUCT UniqueID=\"{xslExtension:TranslateExternalID(@code)}\" Name=\"{@name}\"/></xsl:for-each></CATALOGUE></xsl:template></xsl:stylesheet>" };
			SetupChannel(cfg.Channels.Import, dir, "ImportCodebooks", "products", files, "products.xml", route);

			XmlRelationDatabase relations = new XmlRelationDatabase();
			// The table name matches the route's DefaultRelationTable, and the table starts with
			// an empty record list so every record found later was added by the run.
			relations.Tables.Add(new Table { Name = "Products", Records = new List<Quaretix.InShop.DataConnectors.Relations.Record>() });
			UniversalXMLConnector connector = new UniversalXMLConnector(cfg, relations, null) { ImportCodebooks = Mode.All };
			List<ExecutedCompletedEventArgs> completed = new List<ExecutedCompletedEventArgs>();
			List<ExecutedFailEventArgs> failed = new List<ExecutedFailEventArgs>();
			connector.ExecuteCompleted += (s, e) => completed.Add(e);
			connector.ExecuteFailed += (s, e) => failed.Add(e);
			connector.ExecuteImport();

			// Selecting the exceptions makes xUnit print them if any failure was raised.
			Assert.Empty(failed.Select(f => f.Exception));
			// Contains is used instead of Single, so other completion events in the same run do
			// not break the check.
			Assert.Contains(completed, e => e.ActionIdentifier == ActionsIdentifier.Import && e.IsExecuteCompleted && e.State == States.Success);
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(dir, "target", "Catalogue.xml"));
			XmlNodeList products = catalogue.SelectNodes("/CATALOGUE/PRODUCT");
			Assert.Equal(2, products.Count);
			// Each UniqueID written to the catalogue must resolve back through the Products table
			// to a record whose ExternalID is one of the two source codes.
			foreach (XmlElement product in products)
			{
				Quaretix.InShop.DataConnectors.Relations.Record record = relations.GetRecordByInShopID(product.GetAttribute("UniqueID"), "Products");
				Assert.NotNull(record);
				Assert.Contains(record.ExternalID, new[] { "P-1", "P-2" });
			}

			// the protocol of the run holds its messages
			string protocol = Directory.GetFiles(cfg.LogService.Folder, "LogProtocol.xml", SearchOption.AllDirectories).Single();
			string text = File.ReadAllText(protocol);
			Assert.Contains("P-2", text);
			Assert.Contains("Success", text);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ImportWithoutABindingTimeoutWaitsForTheDownload()
		{
			string dir = NewFolder();
			// HttpListener needs a concrete port in its prefix. Binding a TcpListener to port 0
			// lets the OS pick a free port, which is read and then released for the HttpListener.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// The server thread answers a single request. If the listener is closed before any
			// request arrives, GetContext throws HttpListenerException and the thread returns.
			Thread server = new Thread(() =>
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				// the external system takes a moment to produce its file
				Thread.Sleep(300);
				byte[] body = Encoding.UTF8.GetBytes("<products><product code=\"P-1\" name=\"Chair\"/></products>");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});
			server.Start();

			Configuration cfg = new Configuration();
			// no Timeout given: the binding keeps its default
			UniversalBinding files = new UniversalBinding { Name = "files", ConnectionType = "WebService_GET", Address = "http://127.0.0.1:" + port + "/{::output_file::}" };
			Route route = new Route { TargetDataFile = "Catalogue.xml", DefaultRelationTable = "Products", Stylesheet = XslHead +
				"<xsl:template match=\"/products\"><CATALOGUE><xsl:for-each select=\"product\"><PRODUCT UniqueID=\"{xslExtension:TranslateExternalID(@code)}\" Name=\"{@name}\"/></xsl:for-each></CATALOGUE></xsl:template></xsl:stylesheet>" };
			SetupChannel(cfg.Channels.Import, dir, "ImportCodebooks", "products", files, "products.xml", route);

			XmlRelationDatabase relations = new XmlRelationDatabase();
			relations.Tables.Add(new Table { Name = "Products", Records = new List<Quaretix.InShop.DataConnectors.Relations.Record>() });
			UniversalXMLConnector connector = new UniversalXMLConnector(cfg, relations, null) { ImportCodebooks = Mode.All };
			List<ExecutedFailEventArgs> failed = new List<ExecutedFailEventArgs>();
			connector.ExecuteFailed += (s, e) => failed.Add(e);
			// ExecuteImport runs synchronously. Join then waits up to 10 s for the server thread,
			// and Close unblocks GetContext if the connector never connected.
			connector.ExecuteImport();
			server.Join(10000);
			listener.Close();

			Assert.Empty(failed.Select(f => f.Exception));
			XmlDocument catalogue = new XmlDocument();
			catalogue.Load(Path.Combine(dir, "target", "Catalogue.xml"));
			// One PRODUCT in the catalogue shows the delayed body was read in full, not cut off by
			// the default timeout.
			Assert.Equal(1, catalogue.SelectNodes("/CATALOGUE/PRODUCT").Count);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Each case pairs a reply body with the state the export is expected to end in.
		/// </summary>
		[Theory]
		[InlineData("{\"status\":\"ok\"}", States.Success)]
		[InlineData("{\"status\":\"refused\"}", States.Failed)]
		public void ExportIsPushedOverHttpAndTheReplyJudged(string reply, States expected)
		{
			string dir = NewFolder();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// The server thread writes these fields, and the test reads them only after Join has
			// waited for that thread to finish.
			string received = null, contentType = null;
			Thread server = new Thread(() =>
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				contentType = context.Request.ContentType;
				using (StreamReader sr = new StreamReader(context.Request.InputStream))
					received = sr.ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes(reply);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});
			server.Start();

			Configuration cfg = new Configuration();
			// Method is a path appended to Address, with the placeholder filled from the
			// OutputFile metadata, which names sent.json.
			UniversalBinding push = new UniversalBinding { Name = "push", ConnectionType = "WebService_POST_JSON", Address = "http://127.0.0.1:" + port + "/", Method = "api/{::output_file::}" };
			push.Metadata.Add(new Metadata(MetadataTypes.OutputFile, "output_file", "sent.json"));
			// With text output the template prints JSON directly. For the single INVOICE below it
			// yields {"invoices":["2024001"]}, the exact body asserted after the run.
			Route route = new Route { TargetDataFile = "sent.json", TransformType = "XmlToJson", Stylesheet = XslHead + "<xsl:output method=\"text\"/>" +
				"<xsl:template match=\"/INVOICES\">{\"invoices\":[<xsl:for-each select=\"INVOICE\">\"<xsl:value-of select=\"@Number\"/>\"</xsl:for-each>]}</xsl:template></xsl:stylesheet>" };
			Channel channel = SetupChannel(cfg.Channels.Export, dir, "ExportInvoices", "invoices", push, "invoices.xml", route);
			File.WriteAllText(Path.Combine(channel.Locations.SourceDataLocation, "invoices.xml"), "<INVOICES><INVOICE Number=\"2024001\"/></INVOICES>");
			// the stylesheet that judges the saved reply prints the name of the resulting state
			File.WriteAllText(Path.Combine(channel.Locations.StylesheetLocation, "sent.xslt"), XslHead + "<xsl:output method=\"text\"/>" +
				"<xsl:template match=\"/\"><xsl:choose><xsl:when test=\"contains(xslExtension:ReadOutputFileToString('sent.json.res'), '&quot;ok&quot;')\">Success</xsl:when>" +
				"<xsl:otherwise>Failed</xsl:otherwise></xsl:choose></xsl:template></xsl:stylesheet>");

			UniversalXMLConnector connector = new UniversalXMLConnector(cfg, new XmlRelationDatabase(), null) { ExportInvoices = Mode.All };
			List<ExecutedCompletedEventArgs> completed = new List<ExecutedCompletedEventArgs>();
			List<ExecutedFailEventArgs> failed = new List<ExecutedFailEventArgs>();
			connector.ExecuteCompleted += (s, e) => completed.Add(e);
			connector.ExecuteFailed += (s, e) => failed.Add(e);
			connector.ExecuteExport();
			server.Join(10000);
			listener.Close();

			Assert.Empty(failed.Select(f => f.Exception));
			Assert.Equal("{\"invoices\":[\"2024001\"]}", received);
			// The content type confirms that the WebService_POST_JSON binding sent the body as
			// JSON.
			Assert.Equal("application/json", contentType);
			Assert.Equal(expected, completed.Single(e => e.ActionIdentifier == ActionsIdentifier.Export).State);
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ASecondPushOfTheSameFileSavesOnlyItsOwnShorterReply()
		{
			string dir = NewFolder();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// The first reply is longer than the second, which lets the final assertion detect any
			// leftover tail of the first reply in the saved file.
			string[] replies = { "{\"status\":\"refused\",\"reason\":\"closed\"}", "{\"status\":\"ok\"}" };
			Thread server = new Thread(() =>
			{
				// Requests are answered in the order they arrive, so the second push receives the
				// shorter "ok" reply.
				foreach (string reply in replies)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (HttpListenerException) { return; }
					// The request body is read and discarded so the whole request is consumed
					// before the reply is written.
					new StreamReader(context.Request.InputStream).ReadToEnd();
					byte[] body = Encoding.UTF8.GetBytes(reply);
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
			server.Start();

			Configuration cfg = new Configuration();
			UniversalBinding push = new UniversalBinding { Name = "push", ConnectionType = "WebService_POST_JSON", Address = "http://127.0.0.1:" + port + "/", Method = "api/{::output_file::}" };
			push.Metadata.Add(new Metadata(MetadataTypes.OutputFile, "output_file", "sent.json"));
			// The mirror binding differs from push only in its name and Method path. Both name
			// sent.json as their output file, so both replies go to the same sent.json.res.
			UniversalBinding mirror = new UniversalBinding { Name = "mirror", ConnectionType = "WebService_POST_JSON", Address = "http://127.0.0.1:" + port + "/", Method = "mirror/{::output_file::}" };
			mirror.Metadata.Add(new Metadata(MetadataTypes.OutputFile, "output_file", "sent.json"));
			Route route = new Route { TargetDataFile = "sent.json", TransformType = "XmlToJson", Stylesheet = XslHead + "<xsl:output method=\"text\"/>" +
				"<xsl:template match=\"/INVOICES\">{\"invoices\":[]}</xsl:template></xsl:stylesheet>" };
			Channel channel = SetupChannel(cfg.Channels.Export, dir, "ExportInvoices", "invoices", push, "invoices.xml", route);
			// Adding the mirror to the same query parameter makes one export push the same file
			// twice.
			channel.Entites[0].Exchange.Parameters[0].UniversalBindings.Add(mirror);
			File.WriteAllText(Path.Combine(channel.Locations.SourceDataLocation, "invoices.xml"), "<INVOICES/>");

			UniversalXMLConnector connector = new UniversalXMLConnector(cfg, new XmlRelationDatabase(), null) { ExportInvoices = Mode.All };
			connector.ExecuteExport();
			server.Join(10000);
			listener.Close();

			// The file must equal the 15-character second reply exactly. Any trailing text from
			// the longer first reply would make this assertion fail.
			Assert.Equal(replies[1], File.ReadAllText(Path.Combine(channel.Locations.TargetDataLocation, "sent.json.res")));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void PushToAnUnreachableServiceDoesNotFailOnTheMissingReply()
		{
			string dir = NewFolder();
			// The port is freed and nothing listens on it, so the POST cannot connect.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			Configuration cfg = new Configuration();
			UniversalBinding push = new UniversalBinding { Name = "push", ConnectionType = "WebService_POST_JSON", Address = "http://127.0.0.1:" + port + "/", Method = "api/{::output_file::}" };
			push.Metadata.Add(new Metadata(MetadataTypes.OutputFile, "output_file", "sent.json"));
			Route route = new Route { TargetDataFile = "sent.json", TransformType = "XmlToJson", Stylesheet = XslHead + "<xsl:output method=\"text\"/>" +
				"<xsl:template match=\"/INVOICES\">{\"invoices\":[]}</xsl:template></xsl:stylesheet>" };
			Channel channel = SetupChannel(cfg.Channels.Export, dir, "ExportInvoices", "invoices", push, "invoices.xml", route);
			File.WriteAllText(Path.Combine(channel.Locations.SourceDataLocation, "invoices.xml"), "<INVOICES/>");

			UniversalXMLConnector connector = new UniversalXMLConnector(cfg, new XmlRelationDatabase(), null) { ExportInvoices = Mode.All };
			List<ExecutedCompletedEventArgs> completed = new List<ExecutedCompletedEventArgs>();
			List<ExecutedFailEventArgs> failed = new List<ExecutedFailEventArgs>();
			connector.ExecuteCompleted += (s, e) => completed.Add(e);
			connector.ExecuteFailed += (s, e) => failed.Add(e);
			connector.ExecuteExport();

			// the connection error is logged and the export ends as Ignored, not failed on writing a missing reply
			Assert.Empty(failed.Select(f => f.Exception));
			// Single also asserts that exactly one export completion was raised.
			Assert.Equal(States.Ignored, completed.Single(e => e.ActionIdentifier == ActionsIdentifier.Export).State);
			Directory.Delete(dir, true);
		}
	}
}
