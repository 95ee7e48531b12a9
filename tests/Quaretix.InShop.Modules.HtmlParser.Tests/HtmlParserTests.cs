/*
 * Tests the HtmlParser module. HtmlToXhtml must turn broken HTML into markup that XmlDocument
 * accepts. parse builds an HtmlDocument whose getSource output and XPath-like SelectNodes are
 * checked. Functions.SplitSentences and SplitWords must stop at their limits. Each test makes its
 * own parser, so no state passes between tests.
 */
using System.Linq;
using System.Xml;
using Quaretix.InShop.Modules.HtmlParser;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using Xunit;

namespace Quaretix.InShop.Modules.HtmlParser.Tests
{
	public class HtmlParserTests
	{
		[Fact]
		public void UnclosedAndMisnestedHtmlBecomesWellFormedXhtml()
		{
			string xhtml = new Parser.HtmlParser().HtmlToXhtml(
				"<html><body><p>Jedna <b>tučně <i>obojí</b> konec<p>Druhý &amp; <br>řádek<ul><li>a<li>b</ul><img src=x.png><!--pozn--></body></html>", false);

			XmlDocument doc = new XmlDocument();
			// LoadXml throws on markup that is not well-formed, so this load is itself the first
			// check of the conversion.
			doc.LoadXml(xhtml);
			XmlNode first = doc.SelectSingleNode("/html/body/p[1]");
			// b and i come back as strong and em. The misnested </b> closes the open em first, so
			// em sits wholly inside strong.
			Assert.Equal("Jedna <strong>tučně <em>obojí</em></strong> konec", first.InnerXml);
			// The entity &amp; is decoded in the text value, and the br element splits the
			// paragraph's text into the two nodes joined here.
			Assert.Equal("Druhý & řádek", doc.SelectSingleNode("/html/body/p[2]/text()[1]").Value + doc.SelectSingleNode("/html/body/p[2]/text()[2]").Value);
			Assert.Equal(new[] { "a", "b" }, doc.SelectNodes("//li").Cast<XmlNode>().Select(n => n.InnerText).ToArray());
			// An img without alt gains an empty alt attribute.
			Assert.Equal("", doc.SelectSingleNode("//img/@alt").Value);
			Assert.Equal(" pozn ", doc.SelectSingleNode("//comment()").Value);
		}

		[Fact]
		public void ListItemAfterANestedListEndsThePreviousItem()
		{
			string xhtml = new Parser.HtmlParser().HtmlToXhtml("<ul><li>Ovoce<ul><li>jablka</li></ul><li>Zelenina</ul>", false);

			XmlDocument doc = new XmlDocument();
			// Wrapped in a root element so the converted fragment loads as one document.
			doc.LoadXml("<root>" + xhtml + "</root>");
			// The second li closes the first even though a nested ul lies between them, so both
			// items end up as siblings.
			Assert.Equal(new[] { "Ovoce", "Zelenina" }, doc.SelectNodes("/root/ul/li/text()[1]").Cast<XmlNode>().Select(n => n.Value.Trim()).ToArray());
			Assert.Equal("jablka", doc.SelectSingleNode("/root/ul/li[1]/ul/li").InnerText);
		}

		[Fact]
		public void TextWithLessThanSignsAmpersandsAndNumericEntitiesKeepsItsMarkup()
		{
			HtmlDocument doc = new Parser.HtmlParser().parse(
				"<p>Platí, když x<y <b>vždy</b> &#128512;</p><p><a href=\"shop.aspx?id=1&detail&lang=cz\">Detail</a></p>");
			string html = doc.getSource(true);
			// A bare < in text is written as &lt;, and the numeric entity comes out as the
			// character itself, a surrogate pair in the C# string.
			Assert.Contains("<p>Platí, když x&lt;y <b>vždy</b> \U0001F600</p>", html);
			// Bare ampersands inside an attribute value are escaped as &amp; on output.
			Assert.Contains("<a href=\"shop.aspx?id=1&amp;detail&amp;lang=cz\">Detail</a>", html);
		}

		[Fact]
		public void XPathWithConditionSelectsTheRightTags()
		{
			HtmlDocument doc = new Parser.HtmlParser().parse(
				"<html><body><ul><li class=on>A</li><li>B</li><li class='on'>C</li></ul><div id=box><p>P1</p><p class=x>P2</p></div></body></html>");
			// Matches both the unquoted and the single-quoted attribute value.
			Assert.Equal(new[] { "A", "C" }, doc.SelectNodes("/html/body/ul/li[@class='on']").Select(n => n.innerText).ToArray());
			Assert.Equal(new[] { "P2" }, doc.SelectNodes("/html/body/div[@id='box']/p[@class='x']").Select(n => n.innerText).ToArray());
			Assert.Empty(doc.SelectNodes("/html/body/ul/li[@class='off']"));
		}

		[Fact]
		public void XPathOrderingComparesAsNumbers()
		{
			HtmlDocument doc = new Parser.HtmlParser().parse(
				"<html><body><ul><li n=5>A</li><li n=20>B</li><li n=15.5>C</li><li n=x>D</li></ul></body></html>");
			// Values compare as numbers: 20 and 15.5 exceed 10 while 5 does not, although as
			// strings 5 would sort after 10. The non-numeric x is not selected.
			Assert.Equal(new[] { "B", "C" }, doc.SelectNodes("/html/body/ul/li[@n>'10']").Select(n => n.innerText).ToArray());
			// Again numeric: only 5 is at most 5, whereas the string 20 would sort before 5.
			Assert.Equal(new[] { "A" }, doc.SelectNodes("/html/body/ul/li[@n<='5']").Select(n => n.innerText).ToArray());
		}

		[Fact]
		public void XPathFromATagThroughAnIdNotInTheDocumentSelectsNothing()
		{
			HtmlDocument doc = new Parser.HtmlParser().parse("<html><body><div id=box><p>P1</p></div></body></html>");
			HtmlTag body = (HtmlTag)doc.SelectNodes("/html/body").First();
			// An absolute path called on a tag still starts at the document root.
			Assert.Equal(new[] { "P1" }, body.SelectNodes("/html/body/div[@id='box']/p").Select(n => n.innerText).ToArray());
			// A path through an id that no element has gives an empty result.
			Assert.Empty(body.SelectNodes("/html/body/div[@id='kosik']/p"));
		}

		[Fact]
		public void RelativeXPathThroughAnIdRunsFromTheTag()
		{
			HtmlDocument doc = new Parser.HtmlParser().parse("<html><body><div id=box><p>P1</p><p class=x>P2</p></div></body></html>");
			HtmlTag html = (HtmlTag)doc.SelectNodes("/html").First();
			HtmlTag body = (HtmlTag)html.SelectNodes("body").First();
			// A path without a leading slash starts at the tag it is called on.
			Assert.Equal(new[] { "P1", "P2" }, body.SelectNodes("div[@id='box']/p").Select(n => n.innerText).ToArray());
			Assert.Equal(new[] { "P2" }, html.SelectNodes("body/div[@id='box']/p[@class='x']").Select(n => n.innerText).ToArray());
		}

		[Fact]
		public void SentenceSplittingKeepsToItsLimits()
		{
			bool shortened;
			string text = "Ing. Novák přijel 5. 3. domů. Pak odešel! Byl to dlouhý den? Konec je ještě hodně daleko.";
			// With a limit of 2 the result holds two pieces and the last sentence is dropped,
			// which sets shortened. Each piece keeps its trailing space.
			string[] sentences = Functions.SplitSentences(text, 2, new Functions.SentenceSplitOptions(), 0, out shortened);
			Assert.Equal(new[] { "Ing. Novák přijel 5. 3. domů. Pak odešel! ", "Byl to dlouhý den? " }, sentences);
			Assert.True(shortened);

			// a separator closes no sentence of MinSentenceLen (6) characters or less
			Assert.Equal(new[] { "Ano. Ne. ", "Jo." }, Functions.SplitSentences("Ano. Ne. Jo.", 10, new Functions.SentenceSplitOptions(), 0, out shortened));
			// too little left after the last sentence: not shortened, the rest is kept
			string[] all = Functions.SplitSentences("První věta je tady. Druhá.", 1, new Functions.SentenceSplitOptions(), 0, out shortened);
			Assert.False(shortened);
			Assert.Equal(2, all.Length);
		}

		[Fact]
		public void WordSplittingKeepsToItsLimits()
		{
			bool shortened;
			// With a limit of 3, three words come back with their trailing separators, the comma
			// staying with dva, and shortened is set.
			string[] words = Functions.SplitWords("Jedna dva, tři čtyři pět šest sedm", 3, new Functions.WordsSplitOptions(), out shortened);
			Assert.Equal(new[] { "Jedna ", "dva, ", "tři " }, words);
			Assert.True(shortened);

			Functions.WordsSplitOptions numbers = new Functions.WordsSplitOptions();
			numbers.SplitNumbers = true;
			// With SplitNumbers set, the expected result keeps the space-separated digit groups
			// and the following unit together as one word.
			Assert.Equal(new[] { "cena ", "1 000 000 Kč ", "celkem" }, Functions.SplitWords("cena 1 000 000 Kč celkem", 10, numbers, out shortened));
		}
	}
}
