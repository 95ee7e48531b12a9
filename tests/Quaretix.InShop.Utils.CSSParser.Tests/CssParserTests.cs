/*
 * Checks the CSS parser's read/write cycle, its named update commands, variables, at-rule
 * placement, the EnhCSSParser overlay of own CSS on a template, and ColorCssValue parsing and
 * evaluation. Parse sets the layout options and then assigns InnerText, whose setter parses the
 * text and whose getter writes it back. The shared Sheet holds one of each construct the tests
 * address: a comment, an @import, a variable, an @media block, a rule whose selector stands on its
 * own line, and a grouped selector with a quoted font list.
 */
using System.Collections.Generic;
using System.Drawing;
using Quaretix.InShop.Utils.CSSParser;
using Xunit;

namespace Quaretix.InShop.Utils.CSSParser.Tests
{
	public class CssParserTests
	{
		const string Sheet = "/* hlavni styly */\r\n@import url('fonts.css');\r\n@cssvar_main: #ff0000;\r\n"
			+ "@media screen and (max-width: 600px) {\r\n\t.menu { display: none; }\r\n}\r\n"
			+ ".header\r\n{\r\n\tcolor: @cssvar_main;\r\n\tbackground: #ffffff url('img/top.png') no-repeat left top;\r\n}\r\n"
			+ "h1, h2 { font-family: \"Open Sans\", Arial; margin: 0 auto; }\r\n";

		/// <summary>
		/// Split mode separates grouped selectors. Non-split mode instead sets OneRowStyle, and the
		/// update tests expect rules written in single-line form in that mode. The options are
		/// assigned before InnerText, whose setter does the parsing.
		/// </summary>
		static CSSParser Parse(string css, bool split)
		{
			CSSParser parser = new CSSParser();
			parser.SplitMoreSelectors = split;
			parser.OneRowStyle = !split;
			parser.InnerText = css;
			return parser;
		}

		[Fact]
		public void StylesheetParsesAndWritesBackEquivalently()
		{
			CSSParser parser = Parse(Sheet, true);
			// The comment is kept as the first style, and RawData holds the text between the
			// comment delimiters.
			Assert.Equal(StyleType.Comment, parser.Styles[0].ElementType);
			Assert.Equal(" hlavni styly ", parser.Styles[0].RawData);
			Assert.Equal(new[] { "@import", "@media" }, parser.AtRules.ConvertAll(r => r.Name).ToArray());
			Assert.Equal(".menu { display: none; }", parser.AtRules[1].BlockData);
			Assert.Equal("#ff0000", parser.Variables["@cssvar_main"].RawValue);
			Assert.Equal("#ff0000", parser.GetElement(".header", "color").Evaluate(parser.Variables));
			// "h2" is found on its own because split mode separates "h1, h2" into single
			// selectors.
			Assert.Equal("\"Open Sans\", Arial", parser.GetElementData("h2", "font-family"));
			Assert.Equal("0 auto", parser.GetElementData("h1", "margin"));

			// Writing, parsing again and writing once more must give identical text, so the output
			// is a fixed point of the parser.
			string written = parser.InnerText;
			CSSParser again = Parse(written, true);
			Assert.Equal(written, again.InnerText);
			Assert.Equal(parser.Styles.Count, again.Styles.Count);
			Assert.Equal("#ff0000", again.GetElement(".header", "color").Evaluate(again.Variables));
			Assert.Equal("#ffffff url('img/top.png') no-repeat left top", again.GetElementData(".header", "background"));
		}

		/// <summary>
		/// The command text is a name followed by ";key=value" pairs, so no value can contain a
		/// semicolon. The keys "style" and "element" fill properties, and every other key goes
		/// through AddParam, which receives "elements" twice in the insertstyle case.
		/// </summary>
		static CssUpdateCommand Command(string text)
		{
			string[] parts = text.Split(';');
			CssUpdateCommand command = new CssUpdateCommand(parts[0], null, null);
			for (int i = 1; i < parts.Length; i++)
			{
				// Splitting at the first '=' only keeps any later '=' inside the value.
				string[] kv = parts[i].Split(new[] { '=' }, 2);
				if (kv[0] == "style") command.StyleName = kv[1];
				else if (kv[0] == "element") command.ElementName = kv[1];
				else command.AddParam(kv[0], kv[1]);
			}
			return command;
		}

		[Theory]
		[InlineData("replaceurl;element=background;search=img/;replacewith=images/", "url('images/top.png')", "img/", 1)]
		[InlineData("addprefixtourl;style=.header;element=background;prefix=/skin/", "url('/skin/img/top.png')", "url('img", 1)]
		[InlineData("setcolor;style=.header;element=background;color=#000000", "background: #000000 url(", "#ffffff", 1)]
		[InlineData("rename;style=.header;element=color;targetname=border-color", "border-color: @cssvar_main", "{ color: @", 0)]
		[InlineData("renamestyle;style=.header;targetname=.top", ".top {", ".header", 0)]
		[InlineData("appendelement;style=h1, h2;elementname=padding;elementvalue=1px", "padding: 1px;", null, 0)]
		[InlineData("insertstyle;stylename=.footer;elements=color: gray;elements=margin: 0", ".footer { color: gray; margin: 0; }", null, 0)]
		[InlineData("addimportrule;data=url('more.css')", "@import url('more.css');", null, 0)]
		[InlineData("separateselectors;style=h1, h2", "h2 { font-family", "h1, h2", 0)]
		[InlineData("onelineselector", "a, b {", "a,\n", 1)]
		[InlineData("removeremark;contains=hlavni", ".header", "hlavni", 1)]
		[InlineData("move;style=h1, h2;before=.header", "auto; } \n.header {", null, 0)]
		public void UpdateCommandChangesWhatItNames(string command, string expected, string gone, int affected)
		{
			// The extra rule puts "a," and "b" on separate lines for the onelineselector case.
			// Line endings are normalised so the expected strings can use \n alone.
			CSSParser parser = Parse(Sheet + "a,\r\nb { color: blue; }\r\n", false);
			BatchUpdateCommandResult result = parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { Command(command) });
			string css = parser.InnerText.Replace("\r\n", "\n");
			// The remarks become the failure message, so a rejected command shows why.
			Assert.True(result.Result, string.Join(",", result.Remarks));
			Assert.Contains(expected, css);
			if (gone != null) Assert.DoesNotContain(gone, css);
			Assert.Equal(affected, result.AffectedItems);
		}

		[Fact]
		public void UnknownCommandIsReportedNotThrown()
		{
			CSSParser parser = Parse(Sheet, false);
			// Both commands fail, and both remarks are reported, so processing continues past the
			// first failure. The remarks follow the form name[style:element]=message, and the
			// element part is empty here.
			BatchUpdateCommandResult result = parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { Command("frobnicate;style=.header"), Command("renamestyle;style=.none;targetname=.x") });
			Assert.False(result.Result);
			Assert.Equal(new[] { "frobnicate[.header:]=unknown command", "renamestyle[.none:]=style not found" }, result.Remarks.ToArray());
		}

		[Fact]
		public void RenamedRuleIsAddressedByItsNewName()
		{
			CSSParser parser = Parse(Sheet, false);
			Assert.True(parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { Command("renamestyle;style=.header;targetname=.top") }).Result);
			BatchUpdateCommandResult result = parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { Command("renamestyle;style=.top;targetname=.head") });
			Assert.True(result.Result, string.Join(", ", result.Remarks));
			int count = parser.Styles.Count;
			// CreateStyle returns the existing rule instead of adding a new one, which the
			// unchanged count confirms.
			Assert.Same(parser.GetStyle(".head"), parser.CreateStyle(".head"));
			Assert.Null(parser.GetStyle(".header"));
			Assert.Equal(count, parser.Styles.Count);
		}

		[Fact]
		public void RepeatedVariableTakesTheLaterValueAndTextParsesAgain()
		{
			// When a variable is defined twice, the later definition wins.
			CSSParser parser = Parse("@cssvar_main: #ff0000;\r\n@cssvar_main: #00ff00;\r\n.a { color: @cssvar_main; }\r\n", false);
			Assert.Equal("#00ff00", parser.GetElement(".a", "color").Evaluate(parser.Variables));
			// Assigning InnerText again replaces the variables with those read from the new text.
			parser.InnerText = Sheet;
			Assert.Equal("#ff0000", parser.Variables["@cssvar_main"].RawValue);
			EnhCSSParser css = new EnhCSSParser();
			css.OriginalCss = Sheet;
			css.SplitMoreSelectors = false;
			Assert.Equal("#ff0000", css.Variables["@cssvar_main"].RawValue);
		}

		[Fact]
		public void QuotedValueDoesNotHideLaterRules()
		{
			// The quotes inside url('x.png') must not hide the @import that follows, and the last
			// declaration of b is read even without a closing semicolon.
			CSSParser parser = Parse("a { background: url('x.png'); }\r\n@import url('more.css');\r\nb {\r\n\tcolor: red\r\n}\r\n", false);
			Assert.Equal("url('more.css')", parser.AtRules[0].RawData);
			Assert.Equal("red", parser.GetElementData("b", "color"));
		}

		[Theory]
		[InlineData(".a { color: red; }\r\n@import url('more.css');\r\n/* <css><x/></css> */\r\n")]
		[InlineData("/* hlavni styly */\r\n/* <css><x/></css> */\r\n@import url('more.css');\r\n.a { color: red; }\r\n")]
		[InlineData("/* <css><x/></css> */\r\n@import url('more.css');\r\n")]
		public void AtRulesAreWrittenRightAfterTheConfigComment(string css)
		{
			Assert.Contains("</css> */\n@import url('more.css');\n", Parse(css, false).InnerText.Replace("\r\n", "\n"));
			EnhCSSParser own = new EnhCSSParser();
			own.OwnCss = css;
			Assert.Contains("</css> */\n@import url('more.css');\n", own.DifCss.Replace("\r\n", "\n"));
		}

		[Fact]
		public void OverlayKeepsTemplateRulesTheOwnCssDoesNotTouch()
		{
			// OwnCss overrides template values element by element. ExportCss merges both sources,
			// while DifCss holds only the rules that the own CSS sets.
			EnhCSSParser css = new EnhCSSParser();
			css.OriginalCss = ".a { color: red; }\r\n.b { margin: 0; }\r\n";
			css.OwnCss = ".a { color: blue; }\r\n";
			Assert.Equal("blue", css.GetElementData(".a", "color"));
			Assert.Equal("0", css.GetElementData(".b", "margin"));
			Assert.Contains("margin: 0;", css.ExportCss());
			Assert.Contains("color: blue;", css.DifCss);
			Assert.DoesNotContain(".b", css.DifCss);
		}

		[Fact]
		public void ExportKeepsTheBodyOfAMediaRule()
		{
			EnhCSSParser css = new EnhCSSParser();
			css.OriginalCss = Sheet;
			css.OwnCss = ".a { color: blue; }\r\n";
			Assert.Contains(".menu { display: none; }", css.ExportCss());
		}

		[Theory]
		[InlineData("#ff0000")]
		[InlineData("#F00")]
		[InlineData("rgb(255,0,0)")]
		[InlineData("rgba(255,0,0,1)")]
		[InlineData("red")]
		public void ColourValuesParse(string value)
		{
			// All five notations must give the same opaque red as "#ff0000".
			ColorCssValue color = new ColorCssValue(value);
			Assert.False(color.IsInvalid);
			Assert.True(ColorCssValue.equalColors(Color.FromArgb(255, 255, 0, 0), color.Color));
			Assert.True(color.EqualsValue(new ColorCssValue("#ff0000")));
		}

		[Fact]
		public void ColourAlphaInvalidAndHslFunctions()
		{
			// Half of 255 is 127.5, which the test expects as an alpha of 128.
			Assert.Equal(128, new ColorCssValue("rgba(0,0,0,0.5)").Color.A);
			Assert.True(new ColorCssValue("#12").IsInvalid);
			Assert.True(new ColorCssValue("rgb(300,0,0)").IsInvalid);
			Dictionary<string, CssVariable> vars = new Dictionary<string, CssVariable>();
			vars.Add("@base", new CssVariable { Name = "@base", RawValue = "#000000" });
			// Lightening black by 50% is expected to give the mid grey #808080.
			Assert.Equal("#808080", new ColorCssValue("lighten(@base, 50%)").Evaluate(vars));
		}

		[Fact]
		public void UnknownColourNameIsInvalid()
		{
			Assert.True(new ColorCssValue("nonsense").IsInvalid);
			Assert.False(new ColorCssValue("transparent").IsInvalid);
			// An invalid colour must not compare equal to the keyword "inherit".
			Assert.False(new ColorCssValue("nonsense").EqualsValue(new ColorCssValue("inherit")));
		}

		[Theory]
		[InlineData("fade(@base, 50%)", "rgba(255,0,0,0.50)")]
		[InlineData("fadein(@base, 30%)", "rgba(255,0,0,0.70)")]
		[InlineData("fadeout(fade(@base, 50%), 20%)", "rgba(255,0,0,0.70)")]
		[InlineData("darken(@base, 0%)", "#ff0000")]
		public void ColourFadeFunctionsKeepAlpha(string value, string expected)
		{
			Dictionary<string, CssVariable> vars = new Dictionary<string, CssVariable>();
			vars.Add("@base", new CssVariable { Name = "@base", RawValue = "#ff0000" });
			// The fade functions are expected to write rgba with two decimal places, while darken
			// by 0% keeps the hex form.
			Assert.Equal(expected, new ColorCssValue(value).Evaluate(vars));
		}
	}
}
