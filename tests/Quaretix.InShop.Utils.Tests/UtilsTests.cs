/*
 * Checks general helpers: the JSON parser and JSONObject, loading an external category tree from
 * an XML service definition plus CSV data, text helpers, typed XML attribute access, and the HTML
 * filter. Each test is independent. The category tests write their input files to a fresh temp
 * folder first.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Utils.ExternalServicesTools;
using Quaretix.InShop.Utils.JSON;
using Xunit;

namespace Quaretix.InShop.Utils.Tests
{
	public class UtilsTests
	{
		/// <summary>
		/// Like NewFolder in the connector tests, each call makes a unique folder, but these tests
		/// do not delete it afterwards.
		/// </summary>
		private static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "utils-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void JsonParserReadsNestedObjectsArraysAndEscapes()
		{
			// The escaped quotes inside the string must come back as plain quote characters.
			JSONObject o = JSONParser.Parse2("{\n \"name\": \"a \\\"b\\\"\",\n \"count\": 3,\n \"inner\": { \"ok\": true },\n \"list\": [1, 2]\n}");
			Assert.Equal("a \"b\"", o["name"]);
			Assert.Equal(3, Convert.ToInt32(o["count"]));
			Assert.Equal(true, ((JSONObject)o["inner"])["ok"]);
			Assert.Equal(2, ((Array)o["list"]).Length);
		}

		[Fact]
		public void JsonObjectFromDictionaryListsItsKeysAndWritesDecimalsInFull()
		{
			JSONObject o = new JSONObject(new System.Collections.Generic.Dictionary<string, object> { { "price", 12.345m } });
			Assert.Equal(new[] { "price" }, o.Keys);
			// Serialising the dictionary and parsing the text again must keep 12.345, so the
			// decimal is written out in full.
			Assert.Equal(12.345, Convert.ToDouble(JSONParser.Parse2(o.ToString())["price"]));
		}

		[Fact]
		public void JsonParserReadsArraysSpreadOverLines()
		{
			JSONObject o = JSONParser.Parse2("{\n \"empty\": [\n ],\n \"ids\": [\n  1,\n  2\n ]\n}");
			Assert.Empty((Array)o["empty"]);
			// Assert.Equal compares the boxed elements, so the numbers must come back as int, not
			// another numeric type.
			Assert.Equal(new object[] { 1, 2 }, (object[])o["ids"]);
		}

		[Fact]
		public void CategoryTreeLoadsCsvServiceAndLinksParents()
		{
			string dir = TempDir();
			string def = Path.Combine(dir, "services.xml");
			// The definition names the service "test", and the test expects LoadFromXml to find it
			// when asked for "TEST".
			File.WriteAllText(def, "<SERVICES><SERVICE name=\"test\"><url>http://127.0.0.1/cats.csv</url><format>csv</format>"
				+ "<csvdef><hasheader>1</hasheader><delimiter>;</delimiter><encoding>utf-8</encoding>"
				+ "<idcolname>ID</idcolname><namecolname>NAME</namecolname><pathcolname>PATH</pathcolname></csvdef></SERVICE></SERVICES>");
			string data = Path.Combine(dir, "cats.csv");
			// The '#' line is expected to be skipped. The quoted fields keep their semicolons, and
			// the path levels are separated by " | ".
			File.WriteAllText(data, "ID;NAME;PATH\n1;Elektro;Elektro\n# komentář\n2;\"Televize; LCD\";\"Elektro | Televize; LCD\"\n", new UTF8Encoding(false));

			ExternalCategorizationService service = new ExternalCategorizationService();
			Assert.True(service.LoadFromXml(def, "TEST"));
			ExternalCategoryTree tree = ExternalCategoryTree.LoadFromDataFile(data, service);

			ExternalCategory root = Assert.Single(tree.RootItems);
			ExternalCategory child = Assert.Single(tree.getChildItems(root));
			Assert.Equal("Televize; LCD", child.Name);
			// ParentID comes from the path: "Elektro | Televize; LCD" places the child under row
			// 1.
			Assert.Equal("1", child.ParentID);
		}

		[Fact]
		public void CategoryTreeFillsAMissingLevelWithoutBlockingTheRealAncestor()
		{
			string dir = TempDir();
			string def = Path.Combine(dir, "services.xml");
			File.WriteAllText(def, "<SERVICES><SERVICE name=\"test\"><url>http://127.0.0.1/cats.csv</url><format>csv</format>"
				+ "<csvdef><hasheader>1</hasheader><delimiter>;</delimiter><encoding>utf-8</encoding>"
				+ "<idcolname>ID</idcolname><namecolname>NAME</namecolname><pathcolname>PATH</pathcolname></csvdef></SERVICE></SERVICES>");
			string data = Path.Combine(dir, "cats.csv");
			// Row 3's path passes through "Televize", which has no row of its own.
			File.WriteAllText(data, "ID;NAME;PATH\n1;Elektro;Elektro\n3;LCD;Elektro | Televize | LCD\n", new UTF8Encoding(false));

			ExternalCategorizationService service = new ExternalCategorizationService();
			Assert.True(service.LoadFromXml(def, "TEST"));
			ExternalCategoryTree tree = ExternalCategoryTree.LoadFromDataFile(data, service);

			ExternalCategory root = Assert.Single(tree.RootItems);
			ExternalCategory level = Assert.Single(tree.getChildItems(root));
			ExternalCategory leaf = Assert.Single(tree.getChildItems(level));
			Assert.Equal("Televize", level.Name);
			// The level created only to fill the path is not assignable, while both rows from the
			// file stay assignable.
			Assert.False(level.IsAssignable);
			Assert.True(root.IsAssignable);
			Assert.True(leaf.IsAssignable);
		}

		[Fact]
		public void DiacriticRemoverGivesPlainLetters()
		{
			Assert.Equal("Prilis zlutoucky kun", DiacriticRemover.RemoveDiacritic("Příliš žluťoučký kůň"));
		}

		[Fact]
		public void WordBreakerSplitsByVocabularyWithHyphen()
		{
			WordBreaker breaker = new WordBreaker("vlastnost");
			Assert.True(breaker.HasSplits);
			// Positions lists the split points, and the left part carries the hyphen.
			SplitWordResult r = breaker.SplitWordAt(breaker.Positions[0]);
			Assert.Equal("vlast-", r.LeftPart);
			Assert.Equal("nost", r.RightPart);
		}

		[Fact]
		public void AddressFormatterDropsSeparatorsOfEmptyParts()
		{
			// A "[?, ]" separator appears here only between non-empty parts, and the "[!...]"
			// separator disappears together with its empty part.
			Assert.Equal("Dlouhá 1, Praha", AddressFormatter.Format("{0}[?, ]{1}[?, ]{2}[!\nIČ ]{3}", new object[] { "Dlouhá 1", "Praha", "", "" }));
		}

		[Fact]
		public void StaticFunctionsReadAndWriteTypedAttributesThroughXmlFormatter()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<item price=\"12.5\" />");
			Assert.Equal(12.5, (double)StaticFunctions.GetAttributeValue(doc.DocumentElement, "price", typeof(double), 0.0));
			Assert.Equal(7, (int)StaticFunctions.GetAttributeValue(doc.DocumentElement, "missing", typeof(int), 7));
			// The DateTime is expected to be written as ISO 8601 without fractions or a time zone.
			StaticFunctions.SetAttributeValue(doc.DocumentElement, "when", new DateTime(2020, 1, 31, 13, 45, 0));
			Assert.Equal("2020-01-31T13:45:00", StaticFunctions.GetAttributeValue(doc.DocumentElement, "when"));
			// int.MinValue is expected to format as null.
			Assert.Null(XmlFormatter.FormatWithNull(int.MinValue));
		}

		[Fact]
		public void SafeHtmlKeepsAllowedMarkupOnly()
		{
			bool modified = false;
			string html = "<P onclick=\"x()\">Hi <b>there</b><script>alert(1)</script> <a href=\"javascript:alert(1)\">x</a></P>";
			// Both arguments are ref: the filtered text replaces html, and modified reports
			// whether anything changed.
			SafeHtml.AdvancedFilter(ref html, ref modified);
			Assert.True(modified);
			Assert.DoesNotContain("script", html);
			Assert.DoesNotContain("onclick", html);
			Assert.Contains("<b>there</b>", html);
			Assert.Contains("href=\"#blocked\"", html);
		}
	}
}
