/*
 * Tests of the SQL side of data exchange against a throwaway test database. Rows of an outside
 * table are read as an XML document through XSLT routes. XML elements are written back as SQL
 * commands produced by another stylesheet, one transaction per element. SqlConnector and
 * CustomerReader give the abstract base classes the smallest overrides they need: the connector
 * keeps its DBEngine and reads the last-transfer time from the stored value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.SQLDataAccessProvider;
using Quaretix.InShop.Tests;
using Xunit;

namespace Quaretix.InShop.DataConnectors.Tests
{
	/// <summary>
	/// A connector over an SQL database (as the Money S5/Sx connectors are), keeping its last-transfer times in SVR_Garbage.
	/// </summary>
	public class SqlConnector : SqlDataConnector
	{
		/// <summary>
		/// The one database through which both reading and writing go; every SQL provider the
		/// connector creates is bound to it.
		/// </summary>
		private readonly DBEngine _Db;

		public SqlConnector(Configuration configuration, DBEngine db) : base(configuration, null, null) { _Db = db; }

		/// <summary>
		/// Only the SQL provider is used here, so the generic provider is null.
		/// </summary>
		protected override DataProvider GetDataProvider() { return null; }
		public override SQLDataProvider GetSqlDataProvider() { return new SQLDataProvider { DBEngine = _Db }; }
		public override DBEngine GetDbEngine() { return _Db; }
		/// <summary>
		/// Reads the entity's stored last-transfer time from SVR_Garbage through DBLastTransfer.
		/// SetTransferStart does nothing.
		/// </summary>
		public override SqlDateTime getLastTransfer(DBEngine dbManager, DataConnector connector, string entityName) { return DBLastTransfer.getLastTransfer(dbManager, connector, entityName); }
		public override string LastTransferEntitiesName { get; set; }
		public override SqlDateTime LastTransfer { get; set; }
		public override SqlDateTime LastTransferNow { get; set; }
		public override void SetTransferStart(string entity, SqlDateTime startTime) { }
	}

	public class CustomerReader : SqlAsXmlDocumentReader
	{
		public CustomerReader(SqlDataConnector connector) : base(connector) { }
		/// <summary>
		/// Fills {0} of the query with the column list. For example, "SELECT {0} FROM ExtCustomer
		/// ORDER BY Code" with "Code, Name" becomes "SELECT Code, Name FROM ExtCustomer ORDER BY
		/// Code".
		/// </summary>
		public override string getFormatedQuery(string Query, string Column) { return string.Format(Query, Column); }
		/// <summary>
		/// The queries take no parameters, so the array is empty rather than null.
		/// </summary>
		public override void CreateSqlParameters() { SqlParametrs = new SqlParameter[0]; }
		public override string getLastTransferParameterValue() { return string.Empty; }
		public override string getSqlParametrToLog() { return string.Empty; }
	}

	public class SqlDocumentTests
	{
		private const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">";

		/// <summary>
		/// Creates a fresh test database with the given prefix and adds two outside tables keyed by
		/// Code: ExtCustomer with two rows, and an empty ExtCustomerCopy that the export writes
		/// into.
		/// </summary>
		private static DBEngine CreateDatabase()
		{
			DBEngine db = new DBEngine(ShopTestDatabase.Create("DataConnectorsTest_"));
			// the outside system's tables
			db.ExecuteNonQuery(CommandType.Text, "CREATE TABLE ExtCustomer (Code nvarchar(20) NOT NULL PRIMARY KEY, Name nvarchar(100) NOT NULL)");
			db.ExecuteNonQuery(CommandType.Text, "CREATE TABLE ExtCustomerCopy (Code nvarchar(20) NOT NULL PRIMARY KEY, Name nvarchar(100) NOT NULL)");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ExtCustomer (Code, Name) VALUES ('C1', 'Alice')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO ExtCustomer (Code, Name) VALUES ('C2', 'Bob')");
			return db;
		}

		/// <summary>
		/// Wraps a template body in the stylesheet header and closing tag, and attaches it as the
		/// only route of an enabled element whose source is CUSTOMER.
		/// </summary>
		private static TransformElement Element(string stylesheet)
		{
			TransformElement element = new TransformElement { SourceDataFile = "CUSTOMER", IsEnable = true };
			element.RouteElements.Add(new RouteElement { IsEnable = true, Stylesheet = XslHead + stylesheet + "</xsl:stylesheet>" });
			return element;
		}

		/// <summary>
		/// The exporter builds its elements through the writer.
		/// </summary>
		private static XmlElement Copy(SqlAsXmlDocumentWriter writer, XmlElement source)
		{
			// Copies only the name and the attributes, not any child nodes. The element is created
			// by the writer, so InsertElement can take it.
			XmlElement element = writer.CreateElement(source.Name);
			foreach (XmlAttribute attribute in source.Attributes)
				element.SetAttribute(attribute.Name, attribute.Value);
			return element;
		}

		[Fact]
		public void TableIsReadAsXmlAndWrittenBackInTransactions()
		{
			string dir = Path.Combine(Path.GetTempPath(), "sqldoc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DBEngine db = CreateDatabase();
			Configuration cfg = new Configuration();
			cfg.LogService.Folder = dir;
			// reading: a list of the customers' codes, then each customer row turned into the shop's CUSTOMER element
			TransformElement read = Element("<xsl:template match=\"/Table\"><CUSTOMER UniqueID=\"{Columns/Column[@Name='Code']/@Value}\" Name=\"{Columns/Column[@Name='Name']/@Value}\"/></xsl:template>");
			// The input query lists the rows in Code order, and its route turns the columns into
			// ITEM elements. The element's own template then turns each row into a CUSTOMER whose
			// UniqueID and Name come from the Code and Name columns.
			read.InputQuery = new TransformElementInput { Query = "SELECT {0} FROM ExtCustomer ORDER BY Code", ColumnHashTable = "Code", Column = "Code, Name",
				Route = new RouteElement { IsEnable = true, Stylesheet = XslHead + "<xsl:template match=\"/Table\"><LIST><xsl:for-each select=\"Columns/Column\"><ITEM UniqueID=\"{@Value}\"/></xsl:for-each></LIST></xsl:template></xsl:stylesheet>" } };
			ExchangeEntity import = new ExchangeEntity { Name = "ImportCustomer", TransferElements = new List<Transfer>() };
			import.TransferElements.Add(read);
			cfg.Channels.Import.Entites.Add(import);
			// writing: each CUSTOMER as an INSERT; the second customer also repeats its key, so its transaction fails
			ExchangeEntity export = new ExchangeEntity { Name = "ExportCustomer", TransferElements = new List<Transfer>() };
			export.TransferElements.Add(Element("<xsl:template match=\"CUSTOMER\"><Table Name=\"ExtCustomerCopy\"><Command>INSERT INTO ExtCustomerCopy (Code, Name) VALUES (@Code, @Name)</Command><Rows>" +
				"<Columns Name=\"r\"><Column Name=\"Code\" Value=\"{@UniqueID}\"/><Column Name=\"Name\" Value=\"{@Name}\"/></Columns>" +
				"<xsl:if test=\"@UniqueID='C2'\"><Columns Name=\"r\"><Column Name=\"Code\" Value=\"{@UniqueID}\"/><Column Name=\"Name\" Value=\"again\"/></Columns></xsl:if>" +
				"</Rows></Table></xsl:template>"));
			cfg.Channels.Export.Entites.Add(export);
			// OnlyChange makes the reader mark the document with Mode "changes" and start from the
			// stored last transfer.
			SqlConnector connector = new SqlConnector(cfg, db) { ImportCustomer = Mode.OnlyChange };

			CustomerReader reader = new CustomerReader(connector);
			reader.Load("C:\\data\\CUSTOMER.xml");
			Assert.Equal("changes", reader.DocumentElement.GetAttribute("Mode"));
			Assert.Equal(2, reader.RecordNodes.Count);
			// Rows arrive in Code order, so node 0 is C1 and node 1 is C2. Both nodes stay
			// readable after Release.
			XmlElement alice = (XmlElement)reader.getNode(0);
			XmlElement bob = (XmlElement)reader.getNode(1);
			reader.Release();
			Assert.Equal("Alice", alice.GetAttribute("Name"));
			Assert.Equal("C2", bob.GetAttribute("UniqueID"));
			// a changes-only read starts from the stored last transfer, which is kept from now on
			Assert.Equal(SqlDateTime.MinValue, connector.LastTransfer);
			// The stored key joins the connector's class name and the entity name.
			Assert.NotNull(db.ExecuteScalar("", CommandType.Text, "SELECT strValue FROM SVR_Garbage WHERE strKey = 'LAST_TRANSFER_SqlConnector_ImportCustomer'", null));

			File.WriteAllText(Path.Combine(dir, "exchange.xml"), "<EXCHANGE><CUSTOMER Property=\"CUSTOMER\"/></EXCHANGE>");
			SqlAsXmlDocumentWriter writer = new SqlAsXmlDocumentWriter(connector);
			// The exchange file maps CUSTOMER to itself and is passed as the writer's
			// configuration for that element.
			writer.StartWriteWithMode(false, false, false, "CUSTOMER", new ExchConfig(Path.Combine(dir, "exchange.xml"), "CUSTOMER"));
			// C1 yields one INSERT, which is committed. C2's template emits two rows with the same
			// key, so the second insert breaks the primary key and InsertElement returns false.
			Assert.True(writer.InsertElement(Copy(writer, alice)));
			Assert.False(writer.InsertElement(Copy(writer, bob)));
			writer.Save();

			DataSet copy = db.ExecuteDataset(CommandType.Text, "SELECT Code, Name FROM ExtCustomerCopy");
			// Only the C1 row is left: C2's failed transaction took its first insert with it.
			DataRow row = Assert.Single(copy.Tables[0].Rows.Cast<DataRow>());
			Assert.Equal("C1", row["Code"]);
			Assert.Equal("Alice", row["Name"]);
			Directory.Delete(dir, true);
		}
	}
}
