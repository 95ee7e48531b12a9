/*
 * Runs the web administration module inside the shop test site and checks the pages it renders for
 * a visitor who is not logged in and for an administrator. WebAdminSiteFixture copies the module
 * assembly into the site's bin/Modules folder and fetches scripts/shop.aspx without cookies.
 * WebAdminAdministratorFixture also copies the discussions module, gives the Guest account the
 * administrator role and inserts one discussion post. xUnit builds a new test class instance for
 * every test, so each constructor registers the module again on the shared site and expects
 * "True|" every time. Tests that change posts check the outcome in the database through a new
 * business core.
 */
using System;
using System.Data;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager.Tests;
using Xunit;

namespace Quaretix.InShop.Modules.WebAdmin.Tests
{
	/// <summary>
	/// The shop manager's test site with the web administration module in its modules folder, the shop's page
	/// scripts/shop.aspx and the administration's pages admin/pages.
	/// </summary>
	public class WebAdminSiteFixture : ShopSiteFixture
	{
		/// <summary>
		/// File name of the built assembly beside the test assembly, and of its copy in the site's
		/// modules folder.
		/// </summary>
		public const string WebAdminModule = "Quaretix.InShop.Modules.WebAdmin.dll";

		public WebAdminSiteFixture()
		{
			// The base constructor has already built the site folder and started the ASP.NET host
			// by this point, so the module only reaches bin/Modules afterwards; the tests register
			// it through the test page.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WebAdminSiteFixture).Assembly.Location), WebAdminModule),
				Path.Combine(SiteFolder, "bin", "Modules", WebAdminModule));
		}

		/// <summary>
		/// The shop's page with the request's query, as a new visitor.
		/// </summary>
		public string ShopPage(string query)
		{
			// A null cookie string sends no session cookie, so every call is a first visit;
			// whatever Site.Get sets through the reference is dropped.
			string cookies = null;
			return Site.Get("scripts/shop.aspx", query, ref cookies);
		}
	}

	/// <summary>
	/// The same site whose visitors' account is an administrator's, with the discussions module and a discussion
	/// post.
	/// </summary>
	public class WebAdminAdministratorFixture : WebAdminSiteFixture
	{
		/// <summary>
		/// Copied by this fixture but registered only by the tests that edit or filter posts.
		/// </summary>
		public const string DiscussionModule = "Quaretix.InShop.Modules.Discussions.dll";

		public WebAdminAdministratorFixture()
		{
			// Uses the same test output folder that the web administration module is copied from.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WebAdminSiteFixture).Assembly.Location), DiscussionModule),
				Path.Combine(SiteFolder, "bin", "Modules", DiscussionModule));
			// Guest is the account the site's visitors get, so raising its role lets every shop
			// page request act as an administrator without logging in.
			BusinessCore core = CreateCore();
			Account guest = core.GetAccount("Guest");
			guest.IDRole = (int)EnumRole.Administrator;
			guest.Save();
			// One post in forum 1. The discussion tests take the largest intIDDiscItem as its ID.
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO DISC_Discussion (intIDForum, strSubject, strAuthor) VALUES (1, 'Baterie', 'Jana')");
		}
	}

	public class WebAdminSiteTests : IClassFixture<WebAdminSiteFixture>
	{
		private readonly WebAdminSiteFixture _Site;

		public WebAdminSiteTests(WebAdminSiteFixture site)
		{
			_Site = site;
			// The test page's exact reply to a successful registration.
			Assert.Equal("True|", _Site.Request("op=register&module=" + WebAdminSiteFixture.WebAdminModule));
		}

		[Fact]
		public void WebAdminShowsTheLoginLayoutToAVisitor()
		{
			// No cookie and no login, so the module is expected to answer the enquiry list with
			// its login layout instead of the list.
			string page = _Site.ShopPage("action=WebAdmin&SubAction=EnquiryList");
			Assert.True(page.Contains("<body class=\"admin\">"), page);
			// Newlines are removed first so the match holds whatever line breaks the page puts
			// between the header div and its heading.
			Assert.Contains("<div class=\"header\"><h1>Administrace obchodu</h1>", page.Replace("\n", string.Empty));
			Assert.Contains("<form class=\"login\" method=\"post\" action=\"shop.aspx?action=DoLogin\">", page);
			// The polls heading of the requested list must not leak into the login page.
			Assert.DoesNotContain("<h2>Ankety</h2>", page);
		}
	}
}

namespace Quaretix.InShop.Modules.WebAdmin.Tests
{
	/// <summary>
	/// Same checks as an administrator: the fixture's Guest account holds the administrator role
	/// and a discussion post exists.
	/// </summary>
	public class WebAdminAdministratorTests : IClassFixture<WebAdminAdministratorFixture>
	{
		private readonly WebAdminAdministratorFixture _Site;

		public WebAdminAdministratorTests(WebAdminAdministratorFixture site)
		{
			_Site = site;
			Assert.Equal("True|", _Site.Request("op=register&module=" + WebAdminSiteFixture.WebAdminModule));
		}

		[Fact]
		public void AdministratorGetsTheAdminLayoutWithTheSubactionsPage()
		{
			// Without SubAction the module shows its welcome page and menu. Because Guest is an
			// administrator, the page has no login form.
			string page = _Site.ShopPage("action=WebAdmin");
			Assert.True(page.Contains("<h2>Vítejte v administraci obchodu</h2>"), page);
			Assert.Contains("<ul class=\"menu\">", page);
			Assert.DoesNotContain("action=DoLogin", page);

			// The fixture's post is listed as its subject followed by "(autor: " and its author.
			page = _Site.ShopPage("action=WebAdmin&SubAction=DiscussionList");
			Assert.Contains("<h2>Diskuse</h2>", page);
			Assert.True(page.Contains("Baterie(autor: Jana )"), page);
		}

		[Fact]
		public void AdministratorHidesADiscussionPost()
		{
			// The discussion administration subactions need the discussions module registered as
			// well.
			Assert.Equal("True|", _Site.Request("op=register&module=" + WebAdminAdministratorFixture.DiscussionModule));
			// The newest post's ID is used both for the link the page must offer and for the
			// request that hides the post.
			int id = Convert.ToInt32(_Site.CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT MAX(intIDDiscItem) FROM DISC_Discussion"));
			string page = _Site.ShopPage("action=WebAdmin&SubAction=AdminDiscussions");
			Assert.True(page.Contains("<td>Jana</td>"), page);
			Assert.Contains("SubAction=disablediscitem&parentid=" + id + "\"", page);

			// The response is ignored. Only the post's bitForbidden flag, read afresh from the
			// database, decides the test.
			_Site.ShopPage("action=WebAdmin&SubAction=disablediscitem&parentid=" + id);
			Assert.Equal(true, _Site.CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT bitForbidden FROM DISC_Discussion WHERE intIDDiscItem = " + id));
		}

		[Fact]
		public void AdministratorFiltersTheDiscussionPostsByTheirParent()
		{
			Assert.Equal("True|", _Site.Request("op=register&module=" + WebAdminAdministratorFixture.DiscussionModule));
			// the posts that reply to no other post
			string page = _Site.ShopPage("action=WebAdmin&SubAction=AdminDiscussions&filter=1&IDParentItem=0");
			Assert.True(page.Contains("<td>Jana</td>"), page);
		}

		[Fact]
		public void HiddenPostChainsToTheDiscussionAdministrationShopAction()
		{
			Assert.Equal("True|", _Site.Request("op=register&module=" + WebAdminAdministratorFixture.DiscussionModule));
			BusinessCore core = _Site.CreateCore();
			// A second post with its own author, so the ID query below can pick it out by author.
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO DISC_Discussion (intIDForum, strSubject, strAuthor) VALUES (1, 'Nabíječka', 'Petr')");
			int id = Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT MAX(intIDDiscItem) FROM DISC_Discussion WHERE strAuthor = 'Petr'"));

			// nextsubaction makes the module render the administration list after hiding the post,
			// so one response shows the list that follows the change.
			string page = _Site.ShopPage("action=WebAdmin&SubAction=disablediscitem&parentid=" + id + "&nextsubaction=AdminDiscussions");
			Assert.True(page.Contains("<h2>Příspěvky v diskusi</h2>"), page);
			Assert.Contains("<td>Petr</td>", page);
			Assert.Equal(true, _Site.CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT bitForbidden FROM DISC_Discussion WHERE intIDDiscItem = " + id));
		}

		[Fact]
		public void EnquiryWithoutAnswersShowsItsDetail()
		{
			BusinessCore core = _Site.CreateCore();
			// An enquiry needs an ISObject row first. The next insert takes the largest
			// intIDISObject, which is this row.
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO ISObject (intIDISObjectType, strTextID) VALUES (6010, 'Bez odpovedi')");
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO ENQ_Enquiry (intIDISObject, bitVisibility) SELECT MAX(intIDISObject), 1 FROM ISObject");
			int id = Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT MAX(intIDEnquiry) FROM ENQ_Enquiry"));
			// The question text is added for the newest language only. No answers are inserted, so
			// the detail page must render with empty results.
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, "INSERT INTO ENQ_EnquiryLangAttrs (intIDEnquiry, intIDLanguage, strQuestion) SELECT " + id + ", MAX(intIDLanguage), N'Nová anketa?' FROM [Language]");

			string page = _Site.ShopPage("action=WebAdmin&SubAction=EnquiryDetail&ide=" + id);
			Assert.True(page.Contains("<h2>Výsledky ankety</h2>"), page);
			// The accented letter is expected HTML-encoded as &#225; in the page.
			Assert.Contains("<td>Question</td><td>Nov&#225; anketa?</td>", page);
		}

		[Fact]
		public void OtherSubactionRunsAsAShopActionAndChainsToTheNextSubaction()
		{
			// DoChangeLevel belongs to the catalogue module, so that module is registered for this
			// test.
			Assert.Equal("True|", _Site.Request("op=register&module=" + ShopSiteFixture.CatalogueModule));
			// DoChangeLevel is not one of the module's own subactions, so it runs as a shop action
			// on the base fixture's Kompakty level, and nextsubaction then renders the discussion
			// list.
			string page = _Site.ShopPage("action=WebAdmin&SubAction=DoChangeLevel&level=" + _Site.IDKompakty + "&nextsubaction=DiscussionList");
			Assert.True(page.Contains("<h2>Diskuse</h2>"), page);
		}
	}
}
