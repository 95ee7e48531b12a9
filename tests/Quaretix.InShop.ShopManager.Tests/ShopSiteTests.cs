/*
 * Tests that drive the shop manager through the test site's page and check the text each request
 * answers. Requests carry an op value and its inputs in the query, and the answer is compared as a
 * whole or searched for fragments. The class fixture is shared by every test, so database rows,
 * registered modules and compiled files left by one test are seen by the next. Tests that need the
 * catalogue module register it first rather than relying on the order tests run in. Some tests
 * write rows into the module and tag tables directly before making a request, then delete what
 * they added.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.CSharp;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules;
using Xunit;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// The shop manager as the shop's pages drive it: template expressions, the modules folder's catalogue module
	/// registered and its actions dispatched, and a page template of the shop's tags rendered from the catalogue.
	/// </summary>
	public class ShopSiteTests : IClassFixture<ShopSiteFixture>
	{
		/// <summary>
		/// One instance is shared by all tests of the class, so its database and site folder keep
		/// whatever earlier tests changed.
		/// </summary>
		private readonly ShopSiteFixture _Site;

		public ShopSiteTests(ShopSiteFixture site)
		{
			_Site = site;
		}

		private void registerCatalogue()
		{
			// "True|" means registration succeeded and the last-error text after the bar is empty.
			// Many tests call this, so registering an already registered module has to keep
			// answering True.
			Assert.Equal("True|", _Site.Request("op=register&module=" + ShopSiteFixture.CatalogueModule));
		}

		[Fact]
		public void TemplateExpressionsGiveTheirBranch()
		{
			// The expression is escaped because a raw "+" in a query reads as a space. 2 + 3 is 5,
			// which is greater than 4 but not greater than 6.
			Assert.Equal("True", _Site.Request("op=eval&expr=" + Uri.EscapeDataString("2 + 3 > 4")));
			Assert.Equal("False", _Site.Request("op=eval&expr=" + Uri.EscapeDataString("2 + 3 > 6")));
			string html = _Site.Request("op=render&template=" + Uri.EscapeDataString("~/layout/templates/test/expression.ascx"));
			// Trimming and dropping carriage returns make the comparison independent of the
			// template's outer whitespace and line endings.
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
			// The action answer is result|page identifier|exception type name|actual level. With
			// no exception the third field is empty, and the level echoes the one passed in.
			Assert.Equal("True|productlist||" + _Site.IDKompakty, _Site.Request("op=action&name=DoChangeLevel&level=" + _Site.IDKompakty));
			string unknown = _Site.Request("op=action&name=DoSomethingUnknown");
			Assert.StartsWith("False|", unknown);
			// An unknown action still answers rather than throwing: the result is False and the
			// third field names the exception type.
			Assert.Contains("|EInShopModuleActionIsNotExists|", unknown);
		}

		[Fact]
		public void ModuleIsRegisteredWithoutAListenerWhoseFileIsGone()
		{
			registerCatalogue();
			DBEngine db = _Site.CreateCore().DBEngineMod;
			// a module listening to the catalogue module's events, its file since removed from the modules folder
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleEventInterface (intModuleID, strClassName)"
				+ " SELECT intModuleID, N'Quaretix.InShop.Modules.ICatalogueEvents' FROM SMA_InShopModule WHERE strModuleFileName = N'" + ShopSiteFixture.CatalogueModule + "'");
			// The file name given here has no matching file in the modules folder.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModule (strModuleName, strModuleFileName) VALUES (N'Listener', N'Quaretix.InShop.Modules.Listener.dll')");
			// MAX(intModuleID) picks the module row inserted just above, provided module ids only
			// grow.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleActionProcessor (intModuleID, strClassName) SELECT MAX(intModuleID), N'Quaretix.InShop.Modules.Listener' FROM SMA_InShopModule");
			// The cross join is narrowed by both class names, and MAX takes the newest action
			// processor and event interface of that pair.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InshopModuleEventProcessor (intIDActionProcessor, intIDEventInterface, strInterface, intPriority)"
				+ " SELECT MAX(P.intActionProcessorID), MAX(I.intEventsInterfaceID), N'Quaretix.InShop.Modules.ICatalogueEvents', 0 FROM SMA_InShopModuleActionProcessor P, SMA_InShopModuleEventInterface I"
				+ " WHERE P.strClassName = N'Quaretix.InShop.Modules.Listener' AND I.strClassName = N'Quaretix.InShop.Modules.ICatalogueEvents'");
			// The second registration must still answer True with no error even though its
			// listener's file is absent.
			registerCatalogue();
			// Removes the listener's rows so that later tests see only the catalogue module.
			db.ExecuteNonQuery(CommandType.Text, "EXEC SMA_InShopModule_Delete N'Quaretix.InShop.Modules.Listener.dll'");
		}

		[Fact]
		public void ModuleIsNotRegisteredWhenAListenerFailsToRegister()
		{
			registerCatalogue();
			DBEngine db = _Site.CreateCore().DBEngineMod;
			// a module listening to the catalogue module's events whose action processor cannot be created
			string output = Path.GetDirectoryName(typeof(ShopSiteTests).Assembly.Location);
			// The listener is compiled against the module interface and catalogue assemblies from
			// the test output folder. It is written into the site's bin/Modules folder so that it
			// is a file of the modules folder.
			CompilerParameters options = new CompilerParameters(new[] { Path.Combine(output, "InShopModuleInterface.dll"),
				Path.Combine(output, ShopSiteFixture.CatalogueModule) }, Path.Combine(_Site.SiteFolder, "bin", "Modules", "BrokenListener.dll"));
			// BrokenListenerActions declares only a constructor with an int parameter, so it has
			// no parameterless constructor.
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
				"public class BrokenListener : Quaretix.InShop.Modules.Catalogue.CatalogueModule { }"
				+ " public class BrokenListenerActions : Quaretix.InShop.Modules.Catalogue.CatalogueActionProcessor { public BrokenListenerActions(int id) { } }");
			// A compile error would make the registration fail for an unrelated reason, so errors
			// are ruled out first.
			Assert.Empty(compiled.Errors);
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleEventInterface (intModuleID, strClassName)"
				+ " SELECT intModuleID, N'Quaretix.InShop.Modules.ICatalogueEvents' FROM SMA_InShopModule WHERE strModuleFileName = N'" + ShopSiteFixture.CatalogueModule + "'");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModule (strModuleName, strModuleFileName) VALUES (N'BrokenListener', N'BrokenListener.dll')");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleActionProcessor (intModuleID, strClassName) SELECT MAX(intModuleID), N'BrokenListener' FROM SMA_InShopModule");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InshopModuleEventProcessor (intIDActionProcessor, intIDEventInterface, strInterface, intPriority)"
				+ " SELECT MAX(P.intActionProcessorID), MAX(I.intEventsInterfaceID), N'Quaretix.InShop.Modules.ICatalogueEvents', 0 FROM SMA_InShopModuleActionProcessor P, SMA_InShopModuleEventInterface I"
				+ " WHERE P.strClassName = N'BrokenListener' AND I.strClassName = N'Quaretix.InShop.Modules.ICatalogueEvents'");
			// Only the result field is checked; the error text after the bar varies with the
			// failure.
			Assert.StartsWith("False|", _Site.Request("op=register&module=" + ShopSiteFixture.CatalogueModule));
			// the listener's link to the catalogue module's events is kept
			Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM SMA_InshopModuleEventProcessor E"
				+ " INNER JOIN SMA_InShopModuleActionProcessor P ON P.intActionProcessorID = E.intIDActionProcessor WHERE P.strClassName = N'BrokenListener'")));
			// Deletes the module rows and then the compiled file, so later registrations do not
			// meet the broken listener.
			db.ExecuteNonQuery(CommandType.Text, "EXEC SMA_InShopModule_Delete N'BrokenListener.dll'");
			File.Delete(Path.Combine(_Site.SiteFolder, "bin", "Modules", "BrokenListener.dll"));
		}

		/// <summary>
		/// An event interface that declares only the synchronous Changed; its name is the one
		/// passed to ProcessEventListAsync.
		/// </summary>
		public interface ITestEvents : IInshopEventProcessor
		{
			InShopModuleEventProcessorResult Changed(object Sender, InshopEventArgs EventArgs);
		}

		/// <summary>
		/// A stub processor whose members all return fixed answers; Changed returns a result tagged
		/// with the class's full name.
		/// </summary>
		public class TestEventProcessor : ITestEvents
		{
			public bool RegisterActionProcessor() { return true; }
			public bool Initialize(InShopModuleInfrastructure infrastructure) { return true; }
			public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters) { return null; }
			public List<InShopModuleActionInfo> GetSupportedActions() { return null; }
			public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers() { return null; }
			public string GetDescription() { return "Test events"; }
			public bool IsEnabled() { return true; }
			public bool RegisterEventProcessor() { return true; }
			public InShopModuleEventProcessorResult Changed(object Sender, InshopEventArgs EventArgs) { return new InShopModuleEventProcessorResult(GetType().FullName); }
		}

		[Fact]
		public void AsyncEventAnswersProcessorsWithoutTheAsyncMethodAsNotAsynchronous()
		{
			// Every dependency is null, so the outcome rests only on how ProcessEventListAsync
			// treats the processor list.
			InShopModuleManager manager = new InShopModuleManager(null, null, null, null, null, null, null, null);
			List<IInShopModuleActionProcessor> processors = new List<IInShopModuleActionProcessor> { new TestEventProcessor(), new TestEventProcessor() };
			// Two processors are passed so that the answer covers a list rather than a single one;
			// .Result waits for the task to finish.
			InShopModuleTotalEventProcessorResult total = manager.ProcessEventListAsync(processors, this, new InshopEventArgs(), "Changed", nameof(ITestEvents), null, null).Result;
			Assert.False(total.Result);
			// A false total with no error means a processor lacking the async method is treated as
			// not asynchronous, not as a failure.
			Assert.Null(total.ActionError);
		}

		[Fact]
		public void PageTemplateWithShopTagsRendersTheCatalogue()
		{
			registerCatalogue();
			// The page changes to the given level before it loads the template, so the shop's tags
			// render from Kompakty.
			string html = _Site.Request("op=page&level=" + _Site.IDKompakty + "&template=" + Uri.EscapeDataString("~/layout/templates/test/page.ascx"));
			// The page writes "ERROR" for an exception caught while loading and after the content
			// for a last error, so its absence rules out both.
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
			// The braces stay literal in the link text and are not read as a tag reference.
			Assert.Contains(">Akce {sleva 10 %}: Kompakty</a></p>", html);
		}

		[Fact]
		public void StatisticsSignInTakesNoAccountBuiltIntoTheCode()
		{
			// The credentials travel in the posted form, not the query. The answer is the sign-in
			// result followed by whether the user is a statistics administrator.
			Assert.Equal("False|False", _Site.Post("op=adminlogin", "UserName=inshop_admin&Password=" + Uri.EscapeDataString("<ADMIN_PASSWORD>")));
		}

		[Fact]
		public void DebugSwitchesOfTheQueryNeedASignedInAdministrator()
		{
			registerCatalogue();
			Account admin = _Site.CreateCore().CreateAccount();
			admin.Username = "debug-admin";
			admin.Password = "Heslo-debug-1";
			admin.IDRole = (int)EnumRole.Administrator;
			admin.Save();
			// The cookie string starts empty and is carried by ref through the following requests,
			// so the sign-in session applies to the later ones.
			string visitor = string.Empty;
			// Without a signed-in administrator, all three switches stay off although the query
			// sets them.
			Assert.Equal("False|False|False", _Site.Site.Get("test.aspx", "op=debug&DevelopMode=1&ShowTimes=1&pricelog=1", ref visitor));
			Assert.StartsWith("True|", _Site.Site.Get("test.aspx", "op=action&name=DoLogin&UserName=debug-admin&Password=Heslo-debug-1", ref visitor));
			// The same query after the administrator signs in turns all three on.
			Assert.Equal("True|True|True", _Site.Site.Get("test.aspx", "op=debug&DevelopMode=1&ShowTimes=1&pricelog=1", ref visitor));
		}

		[Fact]
		public void TagDefaultsAreReadInTheFormTheRegistrationStoresThem()
		{
			registerCatalogue();
			DBEngine db = _Site.CreateCore().DBEngineMod;
			// The new tag copies GetLevel's processor and types, so it is handled as GetLevel is,
			// but under its own name.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleTag (intTagProcessorID, strTagName, strTagDescription, intTagType, intPrecompilableType)"
				+ " SELECT intTagProcessorID, N'DefaultsTest', N'', intTagType, intPrecompilableType FROM SMA_InShopModuleTag WHERE strTagName = N'GetLevel'");
			// as the registration writes them: a date as its ticks (1 March 2024), a number in en-US format, a boolean as 1 or 0
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleTagParameter (intTagID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired)"
				+ " SELECT MAX(intTagID), N'Since', N'', N'System.DateTime', N'638448480000000000', 0 FROM SMA_InShopModuleTag");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleTagParameter (intTagID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired)"
				+ " SELECT MAX(intTagID), N'Ratio', N'', N'System.Single', N'1.5', 0 FROM SMA_InShopModuleTag");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO SMA_InShopModuleTagParameter (intTagID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired)"
				+ " SELECT MAX(intTagID), N'Shown', N'', N'System.Boolean', N'1', 0 FROM SMA_InShopModuleTag");
			// Each entry is name=type:value, formatted invariantly and sorted ordinally. That puts
			// Ratio before Shown before Since, because 'h' sorts before 'i'.
			Assert.Equal("Ratio=Single:1.5|Shown=Boolean:True|Since=DateTime:03/01/2024 00:00:00", _Site.Request("op=tagdefaults&name=DefaultsTest"));
		}

		[Fact]
		public void RestrictionsAreBoundWithTheOperatorOfTheGivenName()
		{
			BusinessCore core = _Site.CreateCore();
			SelectedProductCollection products = new SelectedProductCollection(core, "ProductsInLevel", core.GetLevel(_Site.IDKompakty, false));
			// "EboOr" names the operator that binds the restriction into the filter.
			ConditionParser.ApplyRestrictions(core, products, "IDProduct=" + _Site.IDCam1, "EboOr");
			// The first child of the filter root is the bind operator created for the restriction.
			Assert.Equal(EnumBindOperator.OR, ((FilterBindOperator)products.ViewFilter.FilterRoot.ChildItems[0]).EnumOperator);
		}

		[Fact]
		public void AddressCheckWithoutAnAddressGivesNoError()
		{
			DBEngine db = _Site.CreateCore().DBEngineMod;
			// A config tag whose checkvalidity property defaults to True; the check is then run
			// with no address at all.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'AddressCheckTest', N'' FROM TagGroups");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID)"
				+ " SELECT MAX(intIDTag), N'checkvalidity', N'', N'System.Boolean', N'True', N'checkvalidity' FROM Tag");
			Assert.Equal("valid", _Site.Request("op=address&config=AddressCheckTest"));
		}

		[Fact]
		public void RegistrationAsksCompanyFieldsOfACompanyAndNotOfAPerson()
		{
			registerCatalogue();
			BusinessCore core = _Site.CreateCore();
			DBEngine db = core.DBEngineMod;
			// Both Username and TaxID are marked as obligatory registration entries.
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO Tag (intIDTagGroups, strName, strDescription) SELECT MAX(intIDTagGroups), N'ObligedRegistrationEntries', N'' FROM TagGroups");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID)"
				+ " SELECT MAX(intIDTag), N'Username', N'', N'System.Boolean', N'True', N'Username' FROM Tag");
			db.ExecuteNonQuery(CommandType.Text, "INSERT INTO TagProperties (intIDTag, strName, strDescription, strType, strDefaultValue, strTextID)"
				+ " SELECT MAX(intIDTag), N'TaxID', N'', N'System.Boolean', N'True', N'TaxID' FROM Tag");
			// Both accounts share the person's names; only the company account also gets a firm,
			// and it is given no tax id.
			foreach (string username in new[] { "reg-person", "reg-company" })
			{
				Account account = core.CreateAccount();
				account.Username = username;
				account.Password = "Heslo-reg-1";
				account.IDRole = (int)EnumRole.Customer;
				account.CreateNewSubject();
				account.Subject.ContactAddress.FirstName = "Jana";
				account.Subject.ContactAddress.Surname = "Nováková";
				// the company without its tax id
				if (username == "reg-company")
					account.Subject.CreateNewFirm().CompanyName = "Nováková s.r.o.";
				account.Save();
			}
			string person = string.Empty;
			Assert.StartsWith("True|", _Site.Site.Get("test.aspx", "op=action&name=DoLogin&UserName=reg-person&Password=Heslo-reg-1", ref person));
			// The person misses nothing: TaxID is not asked of a person, and Username is set.
			Assert.Equal(string.Empty, _Site.Site.Get("test.aspx", "op=registration", ref person));
			string company = string.Empty;
			Assert.StartsWith("True|", _Site.Site.Get("test.aspx", "op=action&name=DoLogin&UserName=reg-company&Password=Heslo-reg-1", ref company));
			// The company misses only TaxID, the one obligatory field it lacks.
			Assert.Equal("TaxID", _Site.Site.Get("test.aspx", "op=registration", ref company));
		}

		// Mono compiles a text (Page.ParseControl) only without line pragmas.
		private const string TextDirective = "<%@ Control LinePragmas=\"false\" %>";

		[Fact]
		public void TextIsRenderedOnAPageThatIsNoShopPage()
		{
			// The rendered text comes first, and True shows the page stayed the request's handler.
			Assert.Equal("Dobrý den|True", _Site.Request("op=handler&text=" + Uri.EscapeDataString(TextDirective + "Dobrý den")));
		}

		[Fact]
		public void PageStaysTheHandlerWhenATemplateOrTextFailsToRender()
		{
			// A missing template renders as empty text, and the page still handles the request.
			Assert.Equal("|True", _Site.Request("op=handler&template=" + Uri.EscapeDataString("~/layout/templates/test/missing.ascx")));
			// The shop tag is left unclosed, so the text fails to render and comes back empty.
			Assert.Equal("|True", _Site.Request("op=handler&text=" + Uri.EscapeDataString(TextDirective + "<shop:Evaluate runat=\"server\" Expression=\"2 + 3\">")));
		}

		[Fact]
		public void ActualProductFollowsTheActualProductID()
		{
			// The actual product is set to the first camera, then ActualProductID is set to the
			// second. The product read back must then be the second camera.
			Assert.Equal(_Site.IDCam2.ToString(), _Site.Request("op=product&product=" + _Site.IDCam1 + "&id=" + _Site.IDCam2));
		}
	}
}
