/*
 * Tests compact snapshots of business objects. A product with text, double, int and nested object
 * attributes is written to XML and to JSON, and two snapshots are compared to list the properties
 * that differ.
 */
using System;
using System.Xml;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Compact.Tests
{
	public class CompactTests
	{
		private static ObjectAttribute Attr(string name, object value)
		{
			ObjectAttribute a = new ObjectAttribute();
			a.Name = name;
			a.Value = value;
			return a;
		}

		private static ISObjectBaseCompactObject Product()
		{
			ISObjectBaseCompactObject maker = CompactLayer.CreateISobjectBaseCompactObject();
			maker.UniqueID = "M1";
			maker.Version = 3;
			maker.Attributes.Add(Attr("Name", "ACME"));
			ISObjectBaseCompactObject product = CompactLayer.CreateISobjectBaseCompactObject();
			product.UniqueID = "P1";
			product.Version = 2;
			product.Attributes.Add(Attr("Name", "Tab\t\u0001\"x\""));
			product.Attributes.Add(Attr("Price", 12.5));
			// int.MinValue is written as a number in the XML but as null in the JSON.
			product.Attributes.Add(Attr("Stock", int.MinValue));
			product.Attributes.Add(Attr("Maker", maker));
			return product;
		}

		[Fact]
		public void SnapshotToXmlCleansTextAndNestsObjects()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ITEM");
			Product().ToXML(root);
			Assert.Equal("<ITEM UniqueID=\"P1\" Version=\"2\"><NAME>Tab\t\"x\"</NAME><PRICE>12.5</PRICE><STOCK>-2147483648</STOCK>"
				+ "<MAKER UniqueID=\"M1\" Version=\"3\"><NAME>ACME</NAME></MAKER></ITEM>", root.OuterXml);
		}

		[Fact]
		public void SnapshotToJsonWritesNullsAndVersionOfOuterObjectOnly()
		{
			// Only the outer object gets _version; the nested Maker is written with _uniqueid and
			// its attributes but no version.
			Assert.Equal("{ \"_uniqueid\": \"P1\", \"_version\": \"2\", \n\"Name\": \"Tab\\t\u0001\\\"x\\\"\", \n\"Price\": 12.5, \n\"Stock\": null, \n"
				+ "\"Maker\": { \"_uniqueid\": \"M1\",   \"Name\": \"ACME\"}\n}", Product().ToJSON().Replace(Environment.NewLine, "\n"));
		}

		[Fact]
		public void DiffComparesByTypeAndIdentity()
		{
			ISObjectBaseCompactObject original = Product();
			ISObjectBaseCompactObject changed = Product();
			changed.Attributes[1].Value = 13.0;
			((ISObjectBaseCompactObject)changed.Attributes[3].Value).Attributes[0].Value = "Other";
			// Count is reported although both values are 1 (a short on one side, an int under a
			// name in another case), while Maker is not reported even though its Name changed,
			// because its UniqueID stays the same.
			changed.Attributes.Add(Attr("Count", (short)1));
			original.Attributes.Add(Attr("count", 1));
			Assert.Equal(new[] { "Price", "Count" }, changed.getDifferentProperties(original));
		}
	}
}
