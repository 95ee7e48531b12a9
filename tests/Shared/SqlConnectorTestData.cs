using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// Configuration pieces of the connectors over the Money database stand-in (stubs/MoneySxDatabase) and the way the
	/// exchange reads a continuous connector. Linked into the 006 and 030 test projects.
	/// </summary>
	public static class SqlConnectorTestData
	{
		public const string EShop = "6f1d7e2a-3b4c-4d5e-8f90-a1b2c3d4e5f6";
		public const string XslHead = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:x=\"xslExtension\" exclude-result-prefixes=\"x\">";

		public static string Col(string name)
		{
			return "Columns/Column[@Name='" + name + "']/@Value";
		}

		/// <summary>The connection to the accounting database, as the setup stores it in both bindings.</summary>
		public static Configuration Config(string moneyConnection)
		{
			SqlConnectionStringBuilder money = new SqlConnectionStringBuilder(moneyConnection);
			Configuration cfg = new Configuration();
			foreach (Channel channel in new[] { cfg.Channels.Import, cfg.Channels.Export })
			{
				channel.Binding.Parameters.Add(new Parameter("SQLServerName", money.DataSource));
				channel.Binding.Parameters.Add(new Parameter("SQLInstanceName", ""));
				channel.Binding.Parameters.Add(new Parameter("SQLLocalAtribute", "False"));
				channel.Binding.Parameters.Add(new Parameter("SQLAuthorization", "True"));
				channel.Binding.Parameters.Add(new Parameter("SQLID", money.UserID));
				channel.Binding.Parameters.Add(new Parameter("SQLPassword", money.Password));
				channel.Binding.Parameters.Add(new Parameter("SQLDB", money.InitialCatalog));
				channel.Binding.Parameters.Add(new Parameter("eShopGUID", EShop));
				channel.Binding.Parameters.Add(new Parameter("eShopName", "ESHOP"));
			}
			return cfg;
		}

		/// <summary>
		/// An import element: the list of the records' shop IDs (made by the connector's ID translation, keyed by the
		/// first column), then each row of the query turned into the shop's element.
		/// </summary>
		public static TransformElement Read(string file, string query, string table, string columns, string item)
		{
			TransformElement element = new TransformElement { SourceDataFile = file, IsEnable = true };
			element.RouteElements.Add(new RouteElement { IsEnable = true, Stylesheet = XslHead + "<xsl:template match=\"/Table\">" + item + "</xsl:template></xsl:stylesheet>" });
			element.InputQuery = new TransformElementInput
			{
				Query = query,
				ColumnHashTable = columns.Split(',')[0],
				Column = columns,
				Route = new RouteElement { IsEnable = true, Stylesheet = XslHead + "<xsl:template match=\"/Table\"><LIST><xsl:for-each select=\"Columns/Column\"><ITEM UniqueID=\"{x:TranslateExternalID(@Value, '" + table + "', '')}\"/></xsl:for-each></LIST></xsl:template></xsl:stylesheet>" }
			};
			return element;
		}

		public static ExchangeEntity Entity(string name, params TransformElement[] elements)
		{
			return new ExchangeEntity { Name = name, TransferElements = new List<Transfer>(elements) };
		}

		/// <summary>An export element: the stylesheet turns the shop's element into rows of one SQL command.</summary>
		public static TransformElement Write(string file, string template)
		{
			TransformElement element = new TransformElement { SourceDataFile = file, IsEnable = true };
			element.RouteElements.Add(new RouteElement { IsEnable = true, Stylesheet = XslHead + template + "</xsl:stylesheet>" });
			return element;
		}

		/// <summary>One order handed to the connector's writer as the exchange hands over the shop's exported orders.</summary>
		public static bool WriteOrder(IContinuousDataAccessProvider connector, string dir, params string[] attributes)
		{
			File.WriteAllText(Path.Combine(dir, "exchange.xml"), "<EXCHANGE><ORDER Property=\"ORDER\"/></EXCHANGE>");
			IXmlInshopDocumentWriter writer = connector.GetXmlWriter();
			writer.StartWriteWithMode(false, false, false, "ORDER", new ExchConfig(Path.Combine(dir, "exchange.xml"), "ORDER"));
			XmlElement order = writer.CreateElement("ORDER");
			for (int i = 0; i < attributes.Length; i += 2)
				order.SetAttribute(attributes[i], attributes[i + 1]);
			bool inserted = writer.InsertElement(order);
			writer.Save();
			return inserted;
		}

		/// <summary>One file of the exchange: a reader of its own loads it and hands over its records.</summary>
		public static List<XmlElement> ReadAll(IContinuousDataAccessProvider connector, string file)
		{
			IXmlInshopDocumentReader reader = connector.GetXmlReader();
			reader.Load("C:\\exchange\\" + file + ".xml");
			List<XmlElement> nodes = new List<XmlElement>();
			for (int i = 0; i < reader.RecordNodes.Count; i++)
				nodes.Add((XmlElement)reader.getNode(i));
			reader.Release();
			return nodes;
		}
	}
}
