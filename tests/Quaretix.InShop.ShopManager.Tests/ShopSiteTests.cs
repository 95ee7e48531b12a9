/*
 * Drives the shop manager's test site through its Request operations. eval and render cover
 * template expressions and links, register and action cover the catalogue module, and page renders
 * a page template at a catalogue level. The tests share one ShopSiteFixture, and each test that
 * needs the catalogue module registers it again.
 */
using System;
using Xunit;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// The shop manager as the shop's pages drive it: template expressions, the modules folder's catalogue module
	/// registered and its actions dispatched, and a page template of the shop's tags rendered from the catalogue.
	/// </summary>
	public class ShopSiteTests : IClassFixture<ShopSiteFixture>
	{
		private readonly ShopSiteFixture _Site;

		public ShopSiteTests(ShopSiteFixture site)
		{
			_Site = site;
		}

		private void registerCatalogue()
		{
			// "True|" is the reply to a successful registration.
			Assert.Equal("True|", _Site.Request("op=register&module=" + ShopSiteFixture.CatalogueModule));
		}

		[Fact]
		public void TemplateExpressionsGiveTheirBranch()
		{
			Assert.Equal("True", _Site.Request("op=eval&expr=" + Uri.EscapeDataString("2 + 3 > 4")));
			Assert.Equal("False", _Site.Request("op=eval&expr=" + Uri.EscapeDataString("2 + 3 > 6")));
			string html = _Site.Request("op=render&template=" + Uri.EscapeDataString("~/layout/templates/test/expression.ascx"));
			// Trimming and removing carriage returns lets the three rendered lines compare equal
			// whatever line endings the template has.
			Assert.Equal("[greater]\n[smaller]\n[5]", html.Trim().Replace("\r", string.Empty));
		}

		[Fact]
		public void ProductLinkWithoutFriendlyUrlIsThePlainShopUrl()
		{
			string html = _Site.Request("op=render&template=" + Uri.EscapeDataString("~/layout/templates/test/producturl.ascx"));
			Assert.Contains("/scripts/shop.aspx?action=DoViewProductDetail&ProductID=5", html);
		}

		[Fact]
		public void ModuleOfTheModulesFolderIsRegisteredAndGetsItsActions()
		{
			registerCatalogue();
			// A known action answers with pipe-separated fields: True, then its page name, an
			// empty field and the level ID, for example True|productlist||<level>.
			Assert.Equal("True|productlist||" + _Site.IDKompakty, _Site.Request("op=action&name=DoChangeLevel&level=" + _Site.IDKompakty));
			string unknown = _Site.Request("op=action&name=DoSomethingUnknown");
			// An unknown action answers False, with the error name EInShopModuleActionIsNotExists
			// between pipes.
			Assert.StartsWith("False|", unknown);
			Assert.Contains("|EInShopModuleActionIsNotExists|", unknown);
		}

		[Fact]
		public void PageTemplateWithShopTagsRendersTheCatalogue()
		{
			registerCatalogue();
			string html = _Site.Request("op=page&level=" + _Site.IDKompakty + "&template=" + Uri.EscapeDataString("~/layout/templates/test/page.ascx"));
			Assert.DoesNotContain("ERROR", html);
			Assert.Contains("<h1>Kompakty</h1>", html);
			Assert.Contains("<p class=\"sum\">5</p>", html);
			Assert.Contains("<ul class=\"levels\"><li>Foto</li><li>Knihy</li></ul>", html);
			Assert.Contains("<ul class=\"products\"><li>CAM-1: Fotoaparát</li><li>CAM-2: Kompakt</li></ul>", html);
			Assert.Contains(">Home</a>", html);
			Assert.Contains("<ul class=\"sublevels\"><li>Foto(Kompakty)</li><li>Knihy</li></ul>", html);
			// the category tree: the departments with the category under Foto, each a link of its level's page
			Assert.Contains("level=" + _Site.IDFoto + "\">Foto</a><ul><li>", html);
			Assert.Contains("level=" + _Site.IDKompakty + "\">Kompakty</a></li></ul></li>", html);
			Assert.Contains("level=" + _Site.IDKnihy + "\">Knihy</a>", html);
		}

		[Fact]
		public void LinkTextWithBracesKeepsThemBesideItsTagsValue()
		{
			registerCatalogue();
			string html = _Site.Request("op=page&level=" + _Site.IDKompakty + "&template=" + Uri.EscapeDataString("~/layout/templates/test/link.ascx"));
			// The braces of the link text stay as literal text in front of the tag's value and are
			// not read as an expression.
			Assert.Contains(">Akce {sleva 10 %}: Kompakty</a></p>", html);
		}
	}
}
