/*
 * Drives the shop site through HTTP requests made by the shared ShopSiteFixture and checks the
 * returned markup, status codes, redirect Location headers and files the site writes. GetHtml
 * gives a page as text. Get and Send also return the HttpWebResponse, so a test can see a 302 and
 * its Location instead of the page the redirect leads to. The optional form body and
 * CookieContainer arguments let a test post a form and keep one visitor's session across several
 * requests. IDs such as IDOptio come from the fixture, so the assertions do not depend on how the
 * database numbers its rows.
 */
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
	/// of an unknown action or object, the captcha handler, the statistics page with its chart, and the shop modules
	/// of its modules folder: the poll and its administration behind the sign-in request, the product's discussion and
	/// ratings, the administration's sign-in and discussion tree, and the statistics report.
	/// </summary>
	public class ShopSiteTests : IClassFixture<ShopSiteFixture>
	{
		/// <summary>
		/// xUnit creates one fixture for the whole class, so every test talks to the same site and
		/// sees data earlier tests wrote. This is why the later poll tests read the current counts
		/// from the page instead of assuming them.
		/// </summary>
		private readonly ShopSiteFixture _Site;

		/// <summary>
		/// xUnit passes in the class fixture; the tests keep no other state.
		/// </summary>
		public ShopSiteTests(ShopSiteFixture site)
		{
			_Site = site;
		}

		[Fact]
		public void HomePageRendersCategoryTreeAndProductListFromTemplate()
		{
			// The title is compared after HtmlDecode so that the accented text matches whether or
			// not the page writes it as entities. The link assertions compare raw markup.
			string html = _Site.GetHtml("/scripts/shop.aspx");
			Assert.Contains("<title>Obchod s fotoaparáty</title>", WebUtility.HtmlDecode(html));
			Assert.Contains("<a href=\"/inshop/Foto/\">Foto</a>", html);
			Assert.Contains("<a href=\"/inshop/Knihy/\">Knihy</a>", html);
			// Both Kompakty products must appear as neighbouring items with Optio first, so this
			// checks the order of the list and the exact item markup.
			Assert.Contains("<li><a href=\"/inshop/Kompakty/Fotoaparat-Optio.html\">Fotoaparát Optio</a></li><li><a href=\"/inshop/Kompakty/Kompakt-Lumix.html\">Kompakt Lumix</a></li>", html);
			Assert.Contains("<a href=\"/inshop/Fotografie/Kniha-o-fotografii.html\">Kniha o fotografii</a>", html);
		}

		[Fact]
		public void FriendlyProductUrlShowsProductAndNativeUrlRedirectsToIt()
		{
			// Paths passed to the fixture leave out the /inshop prefix that the page's own links
			// carry.
			string html = _Site.GetHtml("/Kompakty/Fotoaparat-Optio.html");
			Assert.Contains("<h1>Fotoaparát Optio</h1>", html);
			Assert.Contains("<p class=\"code\">CAM-1</p>", html);
			// the category's friendly URL gives its page with the category tree opened to it
			html = _Site.GetHtml("/Kompakty/");
			Assert.Contains("<h1>Kompakty</h1>", html);
			// The Kompakty link is followed directly by the end of its list, which shows the tree
			// is opened down to this category.
			Assert.Contains("<a href=\"/inshop/Kompakty/\">Kompakty</a></li></ul>", html);

			byte[] body;
			// The native product-detail address answers with 302 Found rather than the page.
			// Location ends in the same friendly URL that the category page links to.
			HttpWebResponse native = _Site.Get("/scripts/shop.aspx?action=DoViewProductDetail&ProductID=" + _Site.IDOptio, out body);
			Assert.Equal(HttpStatusCode.Found, native.StatusCode);
			Assert.EndsWith("/inshop/Kompakty/Fotoaparat-Optio.html", native.Headers["Location"]);
			// A level change on the native URL redirects the same way, to the category's friendly
			// folder URL.
			native = _Site.Get("/scripts/shop.aspx?action=DoChangeLevel&Level=" + _Site.IDFotografie, out body);
			Assert.EndsWith("/inshop/Fotografie/", native.Headers["Location"]);
		}

		[Fact]
		public void UnknownActionGivesErrorPage()
		{
			// The error page names the exception type in its text. The absent products list shows
			// the normal shop layout is not rendered around the error.
			string html = _Site.GetHtml("/scripts/shop.aspx?action=DoSomethingUnknown");
			Assert.Contains("<h1>Stránku nelze zobrazit</h1>", WebUtility.HtmlDecode(html));
			Assert.Contains("EInShopModuleActionIsNotExists", html);
			Assert.DoesNotContain("class=\"products\"", html);
		}

		[Fact]
		public void UnknownProductGivesErrorPageWithoutRedirect()
		{
			byte[] body;
			// ProductID 4711 is an ID the assertions expect not to exist. The answer is 200 with
			// the error page, not a redirect, and the message repeats the ID.
			HttpWebResponse native = _Site.Get("/scripts/shop.aspx?action=DoViewProductDetail&ProductID=4711", out body);
			Assert.Equal(HttpStatusCode.OK, native.StatusCode);
			string html = WebUtility.HtmlDecode(System.Text.Encoding.UTF8.GetString(body));
			Assert.Contains("<h1>Stránku nelze zobrazit</h1>", html);
			Assert.Contains("product 4711", html);
			// the root level has no friendly URL: its page itself, not a redirect to its native URL again
			native = _Site.Get("/scripts/shop.aspx?action=DoChangeLevel&level=" + _Site.IDRoot, out body);
			Assert.Equal(HttpStatusCode.OK, native.StatusCode);
			Assert.Contains("<ul class=\"products\">", System.Text.Encoding.UTF8.GetString(body));
			// an address that is neither a friendly URL nor a file: the site's page404.aspx
			Assert.Equal(HttpStatusCode.NotFound, _Site.Get("/Neznamo/Nic.html", out body).StatusCode);
			Assert.Contains("<h1>Stránka nenalezena</h1>", System.Text.Encoding.UTF8.GetString(body));
		}

		[Fact]
		public void ConfigValueOfAPropertyWithItsDefaultIsRendered()
		{
			// The footer text comes from a configuration property, and this expects that
			// property's default value in the page.
			Assert.Contains("<div class=\"footer\">Kontakt: obchod@example.com</div>", _Site.GetHtml("/scripts/shop.aspx"));
		}

		[Fact]
		public void VoteIsCountedAndShownOnTheHomePage()
		{
			// One CookieContainer carries the same visitor session through the home page, the vote
			// and the refused reset.
			CookieContainer visitor = new CookieContainer();
			string html = _Site.GetHtml("/scripts/shop.aspx", null, visitor);
			// The poll's ID is read from its hidden form field. Passing html as the Assert.True
			// message prints the whole page if the field is missing.
			Match poll = Regex.Match(html, "<input type=\"hidden\" name=\"enquiryid\" value=\"(\\d+)\" />");
			Assert.True(poll.Success, html);
			// The count starts at 0 only as long as nothing has voted in this shared site before.
			Assert.Contains("Poštou</label> <span class=\"count\">0</span>", html);

			// Posting answer=2 raises the count shown next to Poštou from 0 to 1 and leaves
			// Kurýrem at 0. So answer 2 is the Poštou option.
			html = _Site.GetHtml("/scripts/shop.aspx?action=EnquiryVote", "enquiryid=" + poll.Groups[1].Value + "&answer=2", visitor);
			Assert.Contains("Poštou</label> <span class=\"count\">1</span>", html);
			Assert.Contains("Kurýrem</label> <span class=\"count\">0</span>", html);
			Assert.Contains("<span class=\"message\">Děkujeme za váš hlas.</span>", html);

			// a visitor (the anonymous account Guest) may not reset the poll's counts
			_Site.GetHtml("/scripts/shop.aspx?action=ResetCount&ide=" + poll.Groups[1].Value, null, visitor);
			// The reset request's own answer is ignored. Only the next home page shows that the
			// count is still 1.
			Assert.Contains("Poštou</label> <span class=\"count\">1</span>", _Site.GetHtml("/scripts/shop.aspx", null, visitor));
		}

		[Fact]
		public void DiscussionPostIsListedOnTheProductPage()
		{
			CookieContainer visitor = new CookieContainer();
			Assert.Contains("Kompakt-Lumix.html", _Site.GetHtml("/Kompakty/", null, visitor));
			string product = _Site.GetHtml("/Kompakty/Fotoaparat-Optio.html", null, visitor);
			// The product page carries the product's ID in a hidden field, which is the value the
			// discussion post sends back.
			Assert.Contains("<input type=\"hidden\" name=\"ProductID\" value=\"" + _Site.IDOptio + "\" />", product);

			byte[] body;
			// The redirect field names the page to return to after the post. Uri.EscapeDataString
			// encodes the path and the accented body. The '@' of the address is written
			// pre-encoded.
			HttpWebResponse posted = _Site.Send("/scripts/shop.aspx?action=AddItemToDiscussion", "ProductID=" + _Site.IDOptio
				+ "&redirect=" + Uri.EscapeDataString("/inshop/Kompakty/Fotoaparat-Optio.html") + "&Name=Jana&Email=jana%40example.cz"
				+ "&Subject=Objektiv&Body=" + Uri.EscapeDataString("Má stabilizaci?"), visitor, out body);
			// A valid post answers with 302 to the address given in redirect, not with a page.
			Assert.Equal(HttpStatusCode.Found, posted.StatusCode);
			Assert.EndsWith("/inshop/Kompakty/Fotoaparat-Optio.html", posted.Headers["Location"]);
			// The post's subject, the poster's name and the text appear together in one list item.
			// Decoding first lets the accented body compare as plain text.
			product = WebUtility.HtmlDecode(_Site.GetHtml("/Kompakty/Fotoaparat-Optio.html", null, visitor));
			Assert.Contains("<li><strong>Objektiv</strong> (Jana): Má stabilizaci?</li>", product);
			// the category's cached product list after the post
			byte[] category;
			// Send with a null body fetches the category page again. The Lumix link must still be
			// listed after the post.
			Assert.Equal(HttpStatusCode.OK, _Site.Send("/Kompakty/", null, visitor, out category).StatusCode);
			Assert.Contains("Kompakt-Lumix.html", System.Text.Encoding.UTF8.GetString(category));
		}

		[Fact]
		public void DiscussionPostWithAWrongEmailIsRefusedWithTheShopsText()
		{
			CookieContainer visitor = new CookieContainer();
			// The address lacks '@', so the shop refuses the post and shows a message that quotes
			// the rejected value. No redirect field is sent, so the answer is the page itself.
			string html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=AddItemToDiscussion", "ProductID=" + _Site.IDOptio
				+ "&Name=Jana&Email=jana-example.cz&Subject=Objektiv&Body=Text", visitor));
			Assert.Contains("<p class=\"message\">E-mailová adresa jana-example.cz není platná.</p>", html);
		}

		[Fact]
		public void ProductRatingIsListedOnTheProductsRatingsPage()
		{
			CookieContainer visitor = new CookieContainer();
			string form = _Site.GetHtml("/scripts/shop.aspx?action=ShowProductRatingForm&ProductID=" + _Site.IDOptio, null, visitor);
			// The form posts to a path relative to the scripts folder, the same path the test
			// posts to next.
			Assert.Contains("<form class=\"rating\" method=\"post\" action=\"shop.aspx?action=AddProductRating\">", form);

			byte[] body;
			HttpWebResponse posted = _Site.Send("/scripts/shop.aspx?action=AddProductRating", "ProductID=" + _Site.IDOptio
				+ "&Name=Jana&Email=jana%40example.cz&Subject=Ostrost&Mark=4&Body=" + Uri.EscapeDataString("Dobré fotky i v šeru."), visitor, out body);
			Assert.Equal(HttpStatusCode.Found, posted.StatusCode);
			// After a rating, the redirect goes to the product's ratings list, whose query is
			// written in lower case.
			Assert.EndsWith("/inshop/scripts/shop.aspx?action=getratings&productid=" + _Site.IDOptio, posted.Headers["Location"]);
			string ratings = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=getratings&productid=" + _Site.IDOptio, null, visitor));
			// The pattern escapes '?' and the parentheses, and captures the relative link to the
			// single rating. That link is then requested under /scripts/ because it is relative to
			// that folder.
			Match rating = Regex.Match(ratings, "<li><a href=\"(shop.aspx\\?action=ShowProductRating&ID=\\d+)\">Ostrost</a> \\(Jana, 4/5\\): Dobré fotky i v šeru.</li>");
			Assert.True(rating.Success, ratings);
			Assert.Contains("<p class=\"rating\">Jana, 4/5</p>", _Site.GetHtml("/scripts/" + rating.Groups[1].Value, null, visitor));
		}

		[Fact]
		public void AdministrationsDiscussionListCarriesTheTreesScript()
		{
			CookieContainer admin = new CookieContainer();
			// The administration page is opened before signing in. As the sign-in test shows,
			// DoLogin then runs the administration queued at the login page.
			_Site.GetHtml("/scripts/shop.aspx?action=WebAdmin", null, admin);
			_Site.GetHtml("/scripts/shop.aspx?action=DoLogin", "UserName=" + ShopSiteFixture.AdminName + "&Password=" + ShopSiteFixture.AdminPassword, admin);
			string html = _Site.GetHtml("/scripts/shop.aspx?action=WebAdmin&SubAction=DiscussionList", null, admin);
			// The form's action writes '&' as &amp;, so the assertion uses the encoded form found
			// in the raw markup.
			Assert.Contains("<form method=\"post\" action=\"shop.aspx?action=WebAdmin&amp;SubAction=DiscussionList\"", html);
			Assert.Contains("window.__doPostBack = function", html);
			string scripts = string.Empty;
			// Each WebResource.axd script is fetched without its /inshop prefix, and its query has
			// &amp; decoded first. The texts are joined so the tree's toggle function can be
			// looked for in any of them.
			foreach (Match script in Regex.Matches(html, "<script src=\"/inshop(/WebResource.axd[^\"]+)\""))
				scripts += _Site.GetHtml(WebUtility.HtmlDecode(script.Groups[1].Value));
			Assert.Contains("function TreeView_ToggleExpand", scripts);
		}

		[Fact]
		public void AdministratorSignsInToTheAdministrationAndAWrongPasswordIsRefused()
		{
			CookieContainer visitor = new CookieContainer();
			string html = _Site.GetHtml("/scripts/shop.aspx?action=WebAdmin", null, visitor);
			// A visitor who has not signed in gets the sign-in form instead of the administration.
			Assert.Contains("<form class=\"login\" method=\"post\" action=\"shop.aspx?action=DoLogin\">", html);

			string signIn = "UserName=" + ShopSiteFixture.AdminName + "&Password=";
			// A wrong password ends on the error page, and the welcome heading of the
			// administration must not appear.
			html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=DoLogin", signIn + "wrong", visitor));
			Assert.Contains("<h1>Stránku nelze zobrazit</h1>", html);
			Assert.DoesNotContain("Vítejte v administraci obchodu", html);

			// the sign-in runs the administration queued at its login page
			html = _Site.GetHtml("/scripts/shop.aspx?action=DoLogin", signIn + ShopSiteFixture.AdminPassword, visitor);
			Assert.Contains("<h2>Vítejte v administraci obchodu</h2>", html);
			html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=WebAdmin&SubAction=EnquiryList", null, visitor));
			Assert.Contains("<h2>Ankety</h2>", html);
			// The poll's row links to its results. The pattern escapes '?', and the captured href
			// is requested under /scripts/.
			Match detail = Regex.Match(html, "<td>Jak chcete zboží doručit\\?</td><td><a href=\"(shop.aspx\\?action=WebAdmin&SubAction=EnquiryDetail&ide=\\d+)\">Výsledky</a></td>");
			Assert.True(detail.Success, html);
			html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/" + detail.Groups[1].Value, null, visitor));
			Assert.Contains("<td>Answer1</td><td>Kurýrem</td>", html);
			// Count2 is matched by any number, because votes from other tests in the shared site
			// may have raised it.
			Assert.Matches("<td>Count2</td><td>\\d+</td>", html);
		}

		[Fact]
		public void VisitorsPollResetAsksToSignInAndTheSignInRunsThePollAdministration()
		{
			CookieContainer visitor = new CookieContainer();
			string home = _Site.GetHtml("/scripts/shop.aspx", null, visitor);
			// The poll ID and the current Poštou count are read from the page, since earlier tests
			// may already have changed the count.
			string poll = Regex.Match(home, "name=\"enquiryid\" value=\"(\\d+)\"").Groups[1].Value;
			string posted = Regex.Match(home, "Poštou</label> <span class=\"count\">(\\d+)</span>").Groups[1].Value;
			string html = _Site.GetHtml("/scripts/shop.aspx?action=ResetCount&ide=" + poll, null, visitor);
			// The sign-in form shown for a refused reset posts to an absolute /inshop path. The
			// one shown by WebAdmin posts to a relative one.
			Assert.Contains("<form class=\"login\" method=\"post\" action=\"/inshop/scripts/shop.aspx?action=DoLogin\">", html);

			// the sign-in runs the poll administration queued by the refused reset; its link resets the counts
			html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=DoLogin", "UserName=" + ShopSiteFixture.AdminName
				+ "&Password=" + ShopSiteFixture.AdminPassword, visitor));
			Assert.Contains("<h2>Jak chcete zboží doručit?</h2>", html);
			// The results page shows the count read before signing in, so signing in did not reset
			// anything yet.
			Assert.Contains("<tr><td>Poštou</td><td>" + posted + "</td></tr>", html);
			Assert.Contains("<a href=\"shop.aspx?action=ResetCount&ide=" + poll + "\">Vynulovat</a>", html);
			// Following the reset link as the now signed-in visitor sets the Poštou count to 0.
			Assert.Contains("<tr><td>Poštou</td><td>0</td></tr>", _Site.GetHtml("/scripts/shop.aspx?action=ResetCount&ide=" + poll, null, visitor));
		}

		[Fact]
		public void StatisticsReportIsRenderedInTheShopsLayout()
		{
			// The query names the report, its start and its period. The result is decoded before
			// comparing because the title holds accented text.
			string html = WebUtility.HtmlDecode(_Site.GetHtml("/scripts/shop.aspx?action=StatisticsReport&report=ItemVisits&from=2024-03-01&period=month"));
			Assert.Contains("<title>Obchod s fotoaparáty</title>", html);
			Assert.Contains("<h1>Statistika ItemVisits</h1>", html);
			// A row starts with the product's name followed by its ID, and the header row names
			// the report's three value columns.
			Assert.Contains("<tr><td>Fotoaparát Optio</td><td>" + _Site.IDOptio + "</td>", html);
			Assert.Contains("<tr><th>VisitsCount</th><th>OrdersCount</th><th>OrdersPrice</th></tr>", html);
		}

		[Fact]
		public void CaptchaHandlerReturnsImage()
		{
			byte[] body;
			HttpWebResponse response = _Site.Get("/scripts/captcha.ashx?prefix=enquiry", out body);
			// The captcha handler answers with a JPEG. Decoding it through Image.FromStream proves
			// the body is a real image with a size, not just a header.
			Assert.Equal("image/jpeg", response.ContentType);
			using (Image image = Image.FromStream(new MemoryStream(body)))
				Assert.True(image.Width > 0 && image.Height > 0);
		}

		[Fact]
		public void StatisticsPageWritesChartPngAndImageMap()
		{
			string html = _Site.GetHtml("/scripts/stats.aspx");
			// The non-greedy .*? stops at the first </map>. Without RegexOptions.Singleline the
			// dot matches no newline, so the whole map must be on one line. The '$' in the map
			// name is escaped.
			Match map = Regex.Match(html, "<map name=\"ProductsChart\\$map\">.*?</map>");
			Assert.True(map.Success, html);
			Assert.Contains("href=\"shop.aspx?action=DoChangeLevel&amp;level=" + _Site.IDKompakty + "\"", map.Value);
			Assert.Contains("<img src=\"charts/0-products.png\" alt=\"Výrobky\" usemap=\"#ProductsChart$map\"/>", html);
			// The chart is written into the site's scripts/charts folder on disk. A .map file next
			// to the PNG holds exactly the map markup embedded in the page.
			string png = Path.Combine(_Site.SiteFolder, "scripts", "charts", "0-products.png");
			Assert.Equal(map.Value, File.ReadAllText(png + ".map"));
			byte[] body;
			// The written chart is also served over HTTP as image/png, and it is 400 by 300
			// pixels.
			HttpWebResponse served = _Site.Get("/scripts/charts/0-products.png", out body);
			Assert.Equal("image/png", served.ContentType);
			using (Image image = Image.FromStream(new MemoryStream(body)))
				Assert.Equal(new Size(400, 300), image.Size);
		}
	}
}
