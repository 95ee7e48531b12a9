using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Quaretix.InShop.ShopSite.Tests
{
	/// <summary>
	/// The shop site under the xsp4 stand-in: its pages from the template set, friendly URLs both ways, the error page
	/// of an unknown action, the captcha handler and the statistics page with its chart.
	/// </summary>
	public class ShopSiteTests : IClassFixture<ShopSiteFixture>
	{
		private readonly ShopSiteFixture _Site;

		public ShopSiteTests(ShopSiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void HomePageRendersCategoryTreeAndProductListFromTemplate()
		{
			string html = _Site.GetHtml("/scripts/shop.aspx");
			Assert.Contains("<title>Obchod s fotoaparáty</title>", WebUtility.HtmlDecode(html));
			Assert.Contains("<a href=\"/inshop/Foto/\">Foto</a>", html);
			Assert.Contains("<a href=\"/inshop/Knihy/\">Knihy</a>", html);
			Assert.Contains("<li><a href=\"/inshop/Kompakty/Fotoaparat-Optio.html\">Fotoaparát Optio</a></li><li><a href=\"/inshop/Kompakty/Kompakt-Lumix.html\">Kompakt Lumix</a></li>", html);
			Assert.Contains("<a href=\"/inshop/Fotografie/Kniha-o-fotografii.html\">Kniha o fotografii</a>", html);
		}

		[Fact]
		public void FriendlyProductUrlShowsProductAndNativeUrlRedirectsToIt()
		{
			string html = _Site.GetHtml("/Kompakty/Fotoaparat-Optio.html");
			Assert.Contains("<h1>Fotoaparát Optio</h1>", html);
			Assert.Contains("<p class=\"code\">CAM-1</p>", html);
			// the category's friendly URL gives its page with the category tree opened to it
			html = _Site.GetHtml("/Kompakty/");
			Assert.Contains("<h1>Kompakty</h1>", html);
			Assert.Contains("<a href=\"/inshop/Kompakty/\">Kompakty</a></li></ul>", html);

			byte[] body;
			HttpWebResponse native = _Site.Get("/scripts/shop.aspx?action=DoViewProductDetail&ProductID=" + _Site.IDOptio, out body);
			Assert.Equal(HttpStatusCode.Found, native.StatusCode);
			Assert.EndsWith("/inshop/Kompakty/Fotoaparat-Optio.html", native.Headers["Location"]);
			native = _Site.Get("/scripts/shop.aspx?action=DoChangeLevel&Level=" + _Site.IDFotografie, out body);
			Assert.EndsWith("/inshop/Fotografie/", native.Headers["Location"]);
		}

		[Fact]
		public void UnknownActionGivesErrorPage()
		{
			string html = _Site.GetHtml("/scripts/shop.aspx?action=DoSomethingUnknown");
			Assert.Contains("<h1>Stránku nelze zobrazit</h1>", WebUtility.HtmlDecode(html));
			Assert.Contains("EInShopModuleActionIsNotExists", html);
			Assert.DoesNotContain("class=\"products\"", html);
		}

		[Fact]
		public void CaptchaHandlerReturnsImage()
		{
			byte[] body;
			HttpWebResponse response = _Site.Get("/scripts/captcha.ashx?prefix=enquiry", out body);
			Assert.Equal("image/jpeg", response.ContentType);
			using (Image image = Image.FromStream(new MemoryStream(body)))
				Assert.True(image.Width > 0 && image.Height > 0);
		}

		[Fact]
		public void StatisticsPageWritesChartPngAndImageMap()
		{
			string html = _Site.GetHtml("/scripts/stats.aspx");
			Match map = Regex.Match(html, "<map name=\"ProductsChart\\$map\">.*?</map>");
			Assert.True(map.Success, html);
			Assert.Contains("href=\"shop.aspx?action=DoChangeLevel&amp;level=" + _Site.IDKompakty + "\"", map.Value);
			Assert.Contains("<img src=\"charts/0-products.png\" alt=\"Výrobky\" usemap=\"#ProductsChart$map\"/>", html);
			string png = Path.Combine(_Site.SiteFolder, "scripts", "charts", "0-products.png");
			Assert.Equal(map.Value, File.ReadAllText(png + ".map"));
			byte[] body;
			HttpWebResponse served = _Site.Get("/scripts/charts/0-products.png", out body);
			Assert.Equal("image/png", served.ContentType);
			using (Image image = Image.FromStream(new MemoryStream(body)))
				Assert.Equal(new Size(400, 300), image.Size);
		}
	}
}
