/*
 * Tests on the shop database collection: login rules for accounts, the values kept under string
 * keys by writeSVRGarbage with typed synchronous and asynchronous reads, and languages and
 * currencies saved and then read back by code.
 */
using System;
using System.Threading.Tasks;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	/// <summary>
	/// xUnit does not run tests of one collection in parallel, so these tests use the database one
	/// at a time.
	/// </summary>
	[Collection("ShopDatabase")]
	public class CoreTests
	{
		private readonly ShopDatabaseFixture _Db;

		public CoreTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		/// <summary>
		/// Accounts are created as admins; the disabled flag lets one of them be refused at login.
		/// </summary>
		private static void NewAccount(BusinessCore core, string username, string password, bool disabled)
		{
			Account account = core.CreateAccount();
			account.Username = username;
			account.Password = password;
			account.IDRole = (int)EnumRole.Admin;
			account.Disabled = disabled;
			account.Save();
		}

		[Fact]
		public void LoginChecksAccountPasswordAndState()
		{
			BusinessCore core = _Db.CreateCore();
			NewAccount(core, "admin1", "S3cret-pass", false);
			NewAccount(core, "blocked", "S3cret-pass", true);

			// A successful login also sets core.UserSession to the admin's session.
			Session session = core.Login("admin1", "S3cret-pass");
			Assert.Equal(core.GetAccount("admin1").IDAccount, session.IDAccount);
			Assert.True(core.UserSession.UserAccount.IsAdmin);
			Assert.Throws<EUserAlreadyLogin>(() => core.Login("admin1", "S3cret-pass"));

			// A separate core holds no session, so each failing login here reports its own reason.
			BusinessCore other = _Db.CreateCore();
			Assert.Throws<EInvalidPassword>(() => other.Login("admin1", "wrong"));
			Assert.Throws<EAccountNotFound>(() => other.Login("nobody", "S3cret-pass"));
			Assert.Throws<EDisabledAccount>(() => other.Login("blocked", "S3cret-pass"));
			// The anonymous account exists, but logging in as it with an empty password counts as
			// a wrong password.
			Assert.Throws<EInvalidPassword>(() => other.Login("anonymous", string.Empty));
			Assert.True(other.GetAnonymousAccount().IsAnonymous);
			// None of the failed logins leaves a session on the core.
			Assert.Null(other.UserSession);
		}

		[Fact]
		public async Task ServerGarbageValuesRoundTrip()
		{
			BusinessCore core = _Db.CreateCore();
			DateTime when = new DateTime(2024, 2, 29, 13, 14, 15, 16);
			core.writeSVRGarbage("Test.Date", when);
			core.writeSVRGarbage("Test.Count", 5);
			// Writing the same key again replaces its value, so 7 is read back rather than 5.
			core.writeSVRGarbage("Test.Count", 7);
			await core.writeSVRGarbageAsync("Test.Flag", true);

			Assert.Equal(when, core.readSVRGarbageDate("Test.Date", DateTime.MinValue));
			Assert.Equal(7, await core.readSVRGarbageIntAsync("Test.Count", 0));
			Assert.True(core.readSVRGarbageBool("Test.Flag", false));
			// The static reader takes the database engine directly and so works without a core
			// instance.
			Assert.Equal(when, await BusinessCore.readSVRGarbageDateAsync(core.DBEngineMod, "Test.Date", DateTime.MinValue));
			// A missing key reads as null, and the typed readers return the default passed in (3).
			Assert.Null(core.readSVRGarbage("Test.Missing"));
			Assert.Equal(3, core.readSVRGarbageInt("Test.Missing", 3));
		}

		[Fact]
		public void LanguagesAndCurrenciesAreReadFromTheDatabase()
		{
			BusinessCore core = _Db.CreateCore();
			Currency czk = new Currency(core);
			czk.Code = "CZK";
			czk.Symbol = "Kč";
			czk.IsRoot = true;
			czk.Save();
			Language cs = new Language(core);
			cs.Name = "Čeština";
			cs.Code = "CS";
			cs.IsDefault = true;
			cs.Currency = czk;
			cs.Save();
			Language en = new Language(core);
			en.Name = "English";
			en.Code = "EN";
			en.Save();

			LanguageCollection languages = core.GetLanguages();
			Assert.Equal(2, languages.Count);
			// Codes are looked up ignoring case ("en", "czk").
			Assert.Equal("English", core.GetLanguage("en").Name);
			Assert.Equal(cs.IDLanguage, core.GetDefaultLanguageID());
			// The default language carries the currency assigned to it.
			Assert.Equal("CZK", core.GetDefaultLanguage().Currency.Code);
			Assert.Equal(en.IDLanguage, ((Language)languages.FindByUniqueID(en.UniqueID)).IDLanguage);
			Assert.Equal(1, core.GetCurrencies().Count);
			Assert.Equal("Kč", core.GetCurrency("czk").Symbol);
		}
	}
}
