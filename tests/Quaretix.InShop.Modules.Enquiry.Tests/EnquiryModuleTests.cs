/*
 * Drives the enquiry (poll) module in process against the shared shop database, with no web
 * server. The static constructor sets the AppDomain paths HttpRuntime needs, so an HttpContext can
 * be built in a test. Visitor makes an anonymous core in Czech, NewEnquiry saves a poll, and
 * Module initializes the module over a mocked shop manager whose page cache is the _PageCache
 * table. Request sets a fake request from a given address, with one shared session. Votes go
 * through ProcessAction, and results are read back through ProcessTag, the page cache or a freshly
 * loaded Enquiry. Each test votes from its own remote address.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Moq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Tests;
using Quaretix.InShop.Modules.Enquiry;
using Xunit;

namespace Quaretix.InShop.Modules.Enquiry.Tests
{
	/// <summary>
	/// Joins the ShopDatabase collection, so xUnit never runs these tests in parallel with other
	/// tests of that collection.
	/// </summary>
	[Collection("ShopDatabase")]
	public class EnquiryModuleTests
	{
		private readonly ShopDatabaseFixture _Db;
		/// <summary>
		/// Plays the shop's page cache: the module writes result messages here through the mock,
		/// and tests read them back by key.
		/// </summary>
		private readonly Hashtable _PageCache = new Hashtable();

		static EnquiryModuleTests()
		{
			// HttpRuntime takes the application's physical and virtual path from these AppDomain
			// entries; setting them once per type lets HttpContext be built outside a web server.
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
		}

		public EnquiryModuleTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>A business core of an anonymous visitor in the shop's default language.</summary>
		private BusinessCore Visitor()
		{
			BusinessCore core = _Db.CreateCore();
			Language czech = core.GetLanguage("CS");
			// Creates Czech as the default language only when the database lacks it, so the first
			// test to run seeds it and the later ones reuse it.
			if (czech == null)
			{
				czech = new Language(core);
				czech.Name = "Čeština";
				czech.Code = "CS";
				czech.IsDefault = true;
				czech.Save();
			}
			core.ActiveLanguage = czech;
			// The anonymous account is the login the reset test expects to be refused.
			core.Login(core.GetAnonymousAccount());
			return core;
		}

		/// <summary>A visible poll (voting period 7 days) with two answers.</summary>
		internal static int NewEnquiry(BusinessCore core, bool captcha)
		{
			Enquiry enquiry = new Enquiry(core);
			enquiry.Title = "Doprava";
			enquiry.Question = "Jak chcete zboží doručit?";
			enquiry.Answer1 = "Kurýrem";
			enquiry.Answer2 = "Poštou";
			enquiry.Visibility = true;
			enquiry.Captcha = captcha;
			enquiry.Period = 7;
			enquiry.Save();
			// The key is read after Save; callers reload the poll by it to read its counts.
			return enquiry.IDEnquiry;
		}

		/// <summary>The module as the shop initializes it, over a shop manager keeping the page cache.</summary>
		private EnquiryModule Module(BusinessCore core)
		{
			Mock<IBaseShopManager> shop = new Mock<IBaseShopManager>();
			// Every config lookup returns the caller's default value, so the module runs on its
			// built-in settings.
			shop.Setup(s => s.GetConfigValue(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<Type>(), It.IsAny<object>()))
				.Returns((string config, string property, Type type, object defaultValue) => defaultValue);
			// Page cache writes and reads both go to _PageCache, shared by every module built in
			// the same test instance.
			shop.Setup(s => s.UpdatePageCache(It.IsAny<object>(), It.IsAny<object>())).Callback((object key, object value) => _PageCache[key] = value);
			shop.Setup(s => s.LoadDataFromPageCache(It.IsAny<string>())).Returns((string key) => _PageCache[key]);
			// Texts come back as their ids, which is why tests compare ids such as EInvalidCaptcha
			// instead of wording.
			shop.Setup(s => s.GetTextValue(It.IsAny<string>())).Returns((string id) => id);
			EnquiryModule module = new EnquiryModule();
			((IInShopModuleActionProcessor)module).Initialize(new InShopModuleInfrastructure(core.DBEngineMod, core.LogModule, core.Cache, core, null, shop.Object));
			return module;
		}

		/// <summary>
		/// One in-process session (20-minute timeout, cookie mode) used by every request of a test
		/// instance, so session data carries from one request to the next.
		/// </summary>
		private readonly HttpSessionStateContainer _Session = new HttpSessionStateContainer("visitor", new SessionStateItemCollection(),
			new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

		/// <summary>A request of the visitor from his address, bringing back the cookie the shop gave him.</summary>
		private class VisitorRequest : SimpleWorkerRequest
		{
			private readonly string _Address;
			private readonly string _Cookies;

			/// <summary>
			/// Every request is shop.aspx with query action=EnquiryVote, and its output goes to a
			/// StringWriter that nothing reads.
			/// </summary>
			public VisitorRequest(string address, HttpCookie cookie) : base("shop.aspx", "action=EnquiryVote", new StringWriter())
			{
				_Address = address;
				// Cookie header in name=value form, or no header when no cookie is given.
				_Cookies = cookie != null ? cookie.Name + "=" + cookie.Value : null;
			}

			public override string GetRemoteAddress()
			{
				return _Address;
			}

			public override string GetKnownRequestHeader(int index)
			{
				// Only the Cookie header is replaced; every other known header comes from the base
				// request.
				return index == HeaderCookie ? _Cookies : base.GetKnownRequestHeader(index);
			}
		}

		private HttpContext Request(string address, HttpCookie cookie)
		{
			HttpContext context = new HttpContext(new VisitorRequest(address, cookie));
			SessionStateUtility.AddHttpSessionStateToContext(context, _Session);
			return context;
		}

		private static InShopModuleActionProcessorResult Vote(EnquiryModule module, string parameters)
		{
			// Parameters must be in the &key=value& form that InShopModuleParametersTable is given
			// throughout these tests.
			return ((IInShopModuleActionProcessor)module).ProcessAction("EnquiryVote", new InShopModuleParametersTable(parameters));
		}

		[Fact]
		public void EnquiryTagsGiveTheVotesOfTheIncludedEnquiry()
		{
			BusinessCore core = Visitor();
			int id = NewEnquiry(core, false);
			EnquiryModule module = Module(core);
			HttpContext.Current = Request("10.1.2.3", null);
			// The vote's own result is not checked; the tag reads below show it was counted.
			Vote(module, "&answer=2&enquiryid=" + id + "&");

			// IncludeEnquiry selects the poll that the following GetEnquiry tags read.
			Assert.Equal(true, module.ProcessTag("IncludeEnquiry", new InShopModuleParametersTable("&enquiryid=" + id + "&")));
			Assert.Equal(true, module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=voted&")));
			Assert.Equal(1, module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=count2&")));
			// With the single vote on answer 2, its share is 1 of 1 votes, which gives a width of
			// 100.
			Assert.Equal(100, module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=widthcount2&")));
			Assert.Equal("Poštou", module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=Answer2&")));
		}

		[Fact]
		public void VoteWithAWrongCaptchaOrAnAnswerOutOfRangeIsNotCounted()
		{
			BusinessCore core = Visitor();
			int id = NewEnquiry(core, true);
			EnquiryModule module = Module(core);
			HttpContext.Current = Request("10.1.2.4", null);
			// Challenge made by EVBENIAAntiBot from the code 4711; a vote counts only with the
			// matching captchacode sent beside it.
			string challenge = new EVBENIAAntiBot().Encrypt("4711");
			Vote(module, "&answer=1&enquiryid=" + id + "&captchacode=1234&enquiry_challenge=" + challenge + "&");
			Assert.Equal("EInvalidCaptcha", _PageCache["enquiryresultmessage"]);
			// The right code with answer 11, beyond the poll's two answers, is not counted either.
			Vote(module, "&answer=11&enquiryid=" + id + "&captchacode=4711&enquiry_challenge=" + challenge + "&");
			// Count1 still reads int.MinValue, so nothing has been stored for answer 1.
			Assert.Equal(int.MinValue, new Enquiry(core, id).Count1);
			Assert.False(((IInShopModuleActionProcessor)module).ProcessAction("ValidateCaptcha", new InShopModuleParametersTable("&captchacode=1234&challenge=" + challenge + "&")).Result);

			// The same address can still vote after its refused attempts, and the valid vote sets
			// Count1 to 1.
			Vote(module, "&answer=1&enquiryid=" + id + "&captchacode=4711&enquiry_challenge=" + challenge + "&");
			Assert.Equal(1, new Enquiry(core, id).Count1);
		}

		[Fact]
		public void ResettingCountsNeedsALoginAndZeroesTheEnquiry()
		{
			BusinessCore core = Visitor();
			int id = NewEnquiry(core, false);
			HttpContext.Current = Request("10.1.2.5", null);
			Vote(Module(core), "&answer=1&enquiryid=" + id + "&");

			// The anonymous visitor asking for a reset is sent to the login page, and the count
			// keeps its vote.
			InShopModuleActionProcessorResult refused = ((IInShopModuleActionProcessor)Module(core)).ProcessAction("ResetCount", new InShopModuleParametersTable("&ide=" + id + "&"));
			Assert.Equal("login_request", refused.PageIdentifier);
			Assert.Equal(1, new Enquiry(core, id).Count1);

			// A separate core saves an account with the Admin role and logs in with it, so only
			// this core may reset.
			BusinessCore admin = _Db.CreateCore();
			Account account = admin.CreateAccount();
			account.Username = "enquiryadmin";
			account.Password = "S3cret-pass";
			account.IDRole = (int)EnumRole.Admin;
			account.Save();
			admin.Login("enquiryadmin", "S3cret-pass");
			InShopModuleActionProcessorResult reset = ((IInShopModuleActionProcessor)Module(admin)).ProcessAction("ResetCount", new InShopModuleParametersTable("&ide=" + id + "&"));
			// The reset answers with the static page and leaves the count at 0, not int.MinValue.
			Assert.Equal("staticpage", reset.PageIdentifier);
			Assert.Equal(0, new Enquiry(core, id).Count1);
		}

		[Fact]
		public void LoggedInCustomerIsRefusedTheResetOfCounts()
		{
			BusinessCore core = Visitor();
			int id = NewEnquiry(core, false);
			BusinessCore customer = _Db.CreateCore();
			// The account is saved without setting IDRole, so it is refused like the anonymous
			// visitor.
			Account account = customer.CreateAccount();
			account.Username = "enquirycustomer";
			account.Password = "S3cret-pass";
			account.Save();
			customer.Login("enquirycustomer", "S3cret-pass");
			InShopModuleActionProcessorResult refused = ((IInShopModuleActionProcessor)Module(customer)).ProcessAction("ResetCount", new InShopModuleParametersTable("&ide=" + id + "&"));
			Assert.Equal("login_request", refused.PageIdentifier);
			// The poll was never voted on, so its untouched count still reads int.MinValue.
			Assert.Equal(int.MinValue, new Enquiry(core, id).Count1);
		}

		[Fact]
		public void IncludedEnquiryIsTheNewestShownNowWithTextsOfTheDefaultLanguageWhenTheActiveHasNone()
		{
			BusinessCore core = Visitor();
			int shown = NewEnquiry(core, false);
			// A poll whose visibility window ended yesterday reports ALREADYDISPLAYED, so mode=new
			// must pass it over.
			Enquiry over = new Enquiry(core);
			over.Title = "Minulá anketa";
			over.VisibilityFrom = DateTime.Now.AddDays(-10);
			over.VisibilityTo = DateTime.Now.AddDays(-1);
			over.Save();
			Assert.Equal(Enquiry.EnumEnquiryAvailability.ALREADYDISPLAYED, over.Enabled);

			BusinessCore english = Visitor();
			Language en = english.GetLanguage("EN");
			// English is created without IsDefault, so Czech stays the default language, and the
			// poll has texts only in Czech.
			if (en == null)
			{
				en = new Language(english);
				en.Name = "English";
				en.Code = "EN";
				en.Save();
			}
			english.ActiveLanguage = en;
			EnquiryModule module = Module(english);
			HttpContext.Current = Request("10.1.2.6", null);
			// Under English the newest shown poll is still found, with its Czech title, and the
			// fresh address has not voted.
			Assert.Equal(true, module.ProcessTag("IncludeEnquiry", new InShopModuleParametersTable("&mode=new&")));
			Assert.Equal(shown, module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=IDEnquiry&")));
			Assert.Equal("Doprava", module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=Title&")));
			Assert.Equal(false, module.ProcessTag("GetEnquiry", new InShopModuleParametersTable("&Property=voted&")));
		}
	}
}
