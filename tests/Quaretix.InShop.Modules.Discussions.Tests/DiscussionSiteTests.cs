/*
 * Runs the discussions module inside the shop manager's test site and checks its page actions over
 * HTTP: posting, listing, replying, unsubscribing, voting and reCAPTCHA checks. The fixture picks
 * a free loopback port and puts the verify URL and secret into the base site's settings. It then
 * starts RecaptchaStandIn on that port, copies the module assembly into the site's modules folder
 * and prepares the database once. Each test class instance registers the module before its test
 * sends requests. Answers come back as pipe-separated text whose first field is True or False. All
 * tests share one site and database, so they compare counts before and after, or read the newest
 * row, instead of expecting empty tables.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.ShopManager.Tests;
using Stubs.RecaptchaStandIn;
using Xunit;

namespace Quaretix.InShop.Modules.Discussions.Tests
{
	/// <summary>
	/// The shop manager's test site with the discussions module in its modules folder, the product discussion forum
	/// shown in the shop's profile (as the Designer's discussions module enables it), the merchant's text of a refused
	/// address, and the site's reCAPTCHA settings pointed at the stand-in.
	/// </summary>
	public class DiscussionSiteFixture : ShopSiteFixture, IDisposable
	{
		/// <summary>
		/// File name of the module assembly, used both to find it next to the test assembly and in
		/// the register request.
		/// </summary>
		public const string DiscussionModule = "Quaretix.InShop.Modules.Discussions.dll";
		/// <summary>
		/// Given both to the site settings and to RecaptchaStandIn, so the service checks requests
		/// against the same secret the site sends.
		/// </summary>
		public const string RecaptchaSecret = "shop-secret";
		/// <summary>
		/// The one token RecaptchaStandIn is built to accept as solved; the tests expect any other
		/// token to be refused.
		/// </summary>
		public const string SolvedRecaptcha = "solved-captcha-token";
		/// <summary>
		/// Key of the product with catalogue number CAM-1, read once in the constructor and used by
		/// every post, listing and ballot.
		/// </summary>
		public readonly int IDProduct;
		private readonly RecaptchaStandIn _Recaptcha;

		/// <summary>
		/// The port is chosen before the base constructor runs, because the verify URL built from
		/// it must already be in the settings handed to the base class.
		/// </summary>
		public DiscussionSiteFixture() : this(freePort())
		{
		}

		private DiscussionSiteFixture(int recaptchaPort) : base(new Hashtable()
			{
				{ "GoogleRecaptcha.VerifyUrl", "http://127.0.0.1:" + recaptchaPort + RecaptchaStandIn.VerifyPath },
				{ "GoogleRecaptcha.SecretKey", RecaptchaSecret }
			})
		{
			// The service binds the port freePort released, and it is started before any test
			// request can ask for verification.
			_Recaptcha = new RecaptchaStandIn(recaptchaPort, RecaptchaSecret, SolvedRecaptcha);
			_Recaptcha.Start();
			// The register request looks for the module in the site's bin/Modules folder;
			// File.Copy without overwrite throws if the file is already there.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DiscussionSiteFixture).Assembly.Location), DiscussionModule),
				Path.Combine(SiteFolder, "bin", "Modules", DiscussionModule));
			BusinessCore core = CreateCore();
			// Czech is made active so the refusal text saved below is stored for that language,
			// which the invalid-email test expects back.
			core.ActiveLanguage = core.GetLanguage("CS");
			// The profile with the highest intIDProfile is taken as the shop's profile and made
			// active on this core.
			Profile profile = new Profile(core, Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text, "SELECT MAX(intIDProfile) FROM LAY_Profile")));
			core.ActiveProfile = profile;
			// Adds that profile to the PRODUCTDISCUSSION forum and saves the forum, so the product
			// discussion is shown in that profile.
			Forum forum = new DiscussionCore(core).GetForum("PRODUCTDISCUSSION");
			forum.AddProfile(profile);
			forum.Save();
			// The {0} placeholder receives the refused address, which produces the exact message
			// the first test compares.
			UserText invalidEmail = new UserText(core, "Disc_InvalidEmail");
			invalidEmail.SetTextValue("Adresa {0} není platná.", core.ActiveLanguage);
			invalidEmail.Save();
			IDProduct = Convert.ToInt32(core.DBEngineMod.ExecuteScalar(CommandType.Text,
				"SELECT P.intIDProduct FROM Product P INNER JOIN ProductBase B ON B.intIDProductBase = P.intIDProductBase WHERE B.strCatalogueNumber = 'CAM-1'"));
		}

		/// <summary>
		/// Binding to port 0 lets the operating system assign a free loopback port. The number is
		/// read from the bound endpoint, and the listener is stopped so RecaptchaStandIn can bind
		/// that port itself.
		/// </summary>
		private static int freePort()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			return port;
		}

		/// <summary>
		/// The discussion page with the action and its parameters, and the template when given.
		/// </summary>
		public string Discussion(string query)
		{
			// The query goes to discussion.aspx unchanged, so callers must escape their own
			// values.
			return Site.Get("discussion.aspx", query);
		}

		public object Scalar(string sql)
		{
			return CreateCore().DBEngineMod.ExecuteScalar(CommandType.Text, sql);
		}

		public int PostCount()
		{
			// Counts rows across all products and all tests, so callers compare it only with a
			// count taken earlier in the same test.
			return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DISC_Discussion"));
		}

		/// <summary>
		/// Hides the base Dispose. Because the class lists IDisposable again, xUnit's call through
		/// the interface reaches this method, which stops the verification service before the site
		/// is torn down.
		/// </summary>
		public new void Dispose()
		{
			_Recaptcha.Dispose();
			base.Dispose();
		}
	}

	public class DiscussionSiteTests : IClassFixture<DiscussionSiteFixture>
	{
		/// <summary>
		/// Layout template, given relative to the site root, that renders each post as an li item;
		/// the listing assertions match its markup.
		/// </summary>
		private const string Listing = "~/layout/templates/test/discussions.ascx";
		private readonly DiscussionSiteFixture _Site;

		public DiscussionSiteTests(DiscussionSiteFixture site)
		{
			_Site = site;
			// xUnit builds a new class instance for every test, so registration runs before each
			// one, and a repeated registration must also answer True|.
			Assert.Equal("True|", _Site.Request("op=register&module=" + DiscussionSiteFixture.DiscussionModule));
		}

		/// <summary>
		/// Posts to the fixture's product with a fixed name and body. Email and subject are
		/// escaped, while more is appended raw and can carry extra parameters such as ParentID.
		/// </summary>
		private string post(string email, string subject, string more = "")
		{
			return _Site.Discussion("action=AddItemToDiscussion&ProductID=" + _Site.IDProduct + "&Name=Jana&Email=" + Uri.EscapeDataString(email)
				+ "&Subject=" + Uri.EscapeDataString(subject) + "&Body=" + Uri.EscapeDataString("Jak dlouho vydrzi baterie?") + more);
		}

		private int lastPost()
		{
			// Highest post key; it identifies the caller's post only when read right after that
			// post succeeded.
			return Convert.ToInt32(_Site.Scalar("SELECT MAX(intIDDiscItem) FROM DISC_Discussion"));
		}

		[Fact]
		public void PostWithAnInvalidEmailIsRefusedAndAValidOneIsListed()
		{
			int before = _Site.PostCount();
			// A refused address answers False with the form name, an empty code and the merchant's
			// text with the address filled in, and the post count stays the same.
			Assert.Equal("False|discform||Adresa jana.example.cz není platná.|", post("jana.example.cz", "Baterie"));
			Assert.Equal(before, _Site.PostCount());

			Assert.StartsWith("True|", post("jana@example.cz", "Baterie"));
			string listing = _Site.Discussion("action=GetDiscussions&ProductID=" + _Site.IDProduct + "&template=" + Uri.EscapeDataString(Listing));
			Assert.DoesNotContain("ERROR", listing);
			Assert.Contains("<li>Baterie: Jak dlouho vydrzi baterie? (Jana)</li>", listing);
		}

		[Fact]
		public void PostsMissingAnObligedEntryOrCarryingLinksAreNotSaved()
		{
			int before = _Site.PostCount();
			// An empty subject is reported on the form as a missing entry, while a [url] tag is
			// reported as a spam error; neither adds a row.
			Assert.StartsWith("False|discform|EMissingEntry|", post("jana@example.cz", string.Empty));
			Assert.StartsWith("False|error|ESpamForm|", post("jana@example.cz", "Levne [url]http://example.cz[/url]"));
			Assert.Equal(before, _Site.PostCount());
		}

		[Fact]
		public void ReplyIsListedUnderItsPostWhoseAuthorUnsubscribes()
		{
			Assert.StartsWith("True|", post("petr@example.cz", "Objektiv"));
			int question = lastPost();
			// ParentID ties this post to the question just saved, making it a reply.
			Assert.StartsWith("True|", post("obchod@example.cz", "Re: Objektiv", "&ParentID=" + question));
			int reply = lastPost();
			Assert.Equal(question, Convert.ToInt32(_Site.Scalar("SELECT intIDParentItem FROM DISC_Discussion WHERE intIDDiscItem = " + reply)));
			string listing = _Site.Discussion("action=GetDiscussions&ProductID=" + _Site.IDProduct + "&template=" + Uri.EscapeDataString(Listing));
			// The reply's item must follow its question's item directly in the listing.
			Assert.Contains("<li>Objektiv: Jak dlouho vydrzi baterie? (Jana)</li><li>Re: Objektiv:", listing);

			// the reply gave the asking post the code its author unsubscribes by
			string code = Convert.ToString(_Site.Scalar("SELECT strGUID FROM DISC_Discussion WHERE intIDDiscItem = " + question));
			Assert.NotEqual(string.Empty, code);
			// The unsubscribe request names the post by this code, not by its key.
			Assert.StartsWith("True|", _Site.Discussion("action=DiscUnsubscribe&id=" + code));
			// Unsubscribing clears intSendReply on the question's row.
			Assert.Equal(0, Convert.ToInt32(_Site.Scalar("SELECT intSendReply FROM DISC_Discussion WHERE intIDDiscItem = " + question)));
		}

		[Fact]
		public void VisitorVotesOnAPostOnce()
		{
			Assert.StartsWith("True|", post("jana@example.cz", "Pouzdro"));
			int id = lastPost();
			Assert.StartsWith("True|", _Site.Discussion("action=VoteDiscItem&ID=" + id + "&BltVoice=1"));
			// The second vote from the same visitor is refused, so sum and count both stay at 1,
			// read back as 1:1.
			Assert.StartsWith("False|error|EBallotMultiple|", _Site.Discussion("action=VoteDiscItem&ID=" + id + "&BltVoice=1"));
			Assert.Equal("1:1", Convert.ToString(_Site.Scalar("SELECT CAST(intBltSuma AS nvarchar(10)) + ':' + CAST(intBltCount AS nvarchar(10)) FROM DISC_Discussion WHERE intIDDiscItem = " + id)));
		}

		[Fact]
		public void ProductBallotCountsOncePerVisitor()
		{
			Assert.StartsWith("True|", _Site.Discussion("action=AddBallot&ProductID=" + _Site.IDProduct + "&Mark=4"));
			Assert.StartsWith("False|error|EBallotMultiple|", _Site.Discussion("action=AddBallot&ProductID=" + _Site.IDProduct + "&Mark=5"));
			// Reads the first BLT_Ballot row: 1 voice, sum 4 and one mark-4 vote show that the
			// second ballot with Mark=5 was not counted.
			Assert.Equal("1:4:1", Convert.ToString(_Site.Scalar("SELECT CAST(intVoices AS nvarchar(10)) + ':' + CAST(intSuma AS nvarchar(10)) + ':' + CAST(intMark4 AS nvarchar(10)) FROM BLT_Ballot")));
		}

		[Fact]
		public void RecaptchaIsVerifiedByTheService()
		{
			// The solved token passes, a guessed one fails with the service's error code as the
			// last field, and a request without any token fails.
			Assert.StartsWith("True|", _Site.Discussion("action=validategooglerecaptcha&g-recaptcha-response=" + DiscussionSiteFixture.SolvedRecaptcha));
			Assert.EndsWith("|invalid-input-response", _Site.Discussion("action=validategooglerecaptcha&g-recaptcha-response=guess"));
			Assert.StartsWith("False|", _Site.Discussion("action=validategooglerecaptcha"));
		}
	}
}
