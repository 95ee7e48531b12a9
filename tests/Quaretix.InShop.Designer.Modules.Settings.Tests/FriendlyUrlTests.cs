/*
 * Tests the friendly URL module directly, without the Designer. The status page is run on an
 * HttpContext built on a worker request whose remote address differs from its local one, and the
 * page must refuse with 403. The path and URL parsers are built from literal strings and their
 * parts compared. Internal enums and methods of the module's assembly are reached by reflection,
 * by type name, to check which kind of target a code maps to and whether a product key is valid.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using Quaretix.InShop.Modules.FriendlyURL;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// The friendly URLs' module (010) that stands beside the tests: its status page, its path parser and its target
	/// references, without the Designer.
	/// </summary>
	public class FriendlyUrlTests
	{
		/// <summary>
		/// The module's assembly, used to load its internal types by full name.
		/// </summary>
		private static readonly Assembly FriendlyUrl = typeof(FriendlyURLHTTPModule).Assembly;

		/// <summary>
		/// A request of the status page from another computer.
		/// </summary>
		private class RemoteRequest : SimpleWorkerRequest
		{
			/// <summary>
			/// Requests friendlyurlstatus.html in a root application mapped to the temporary
			/// directory, with the query string "LoggingPriority=0", writing the response to
			/// output.
			/// </summary>
			public RemoteRequest(TextWriter output) : base("/", Path.GetTempPath(), "friendlyurlstatus.html", "LoggingPriority=0", output)
			{
			}

			/// <summary>
			/// Remote and local addresses differ, so HttpRequest.IsLocal is false for this request.
			/// </summary>
			public override string GetRemoteAddress()
			{
				return "192.0.2.10";
			}

			public override string GetLocalAddress()
			{
				return "192.0.2.1";
			}
		}

		[Fact]
		public void StatusPageIsNotShownToAnotherComputer()
		{
			StringWriter output = new StringWriter();
			HttpContext context = new HttpContext(new RemoteRequest(output));
			Assert.False(context.Request.IsLocal);
			FriendlyURLHTTPModule.ShowStats(null, context);
			// 403 is Forbidden: the page refuses the remote caller.
			Assert.Equal(403, context.Response.StatusCode);
		}

		[Fact]
		public void OldPathParserGivesTheDocumentOfItsPath()
		{
			PathParserOld parser = new PathParserOld("/foto/kompakty/optio.html");
			Assert.Equal("optio.html", parser.Document);
			// Extension comes without its dot.
			Assert.Equal("html", parser.DocumentItems.Extension);
		}

		[Fact]
		public void PlusInTheQueryStringStaysASpaceAndInThePathAPlus()
		{
			URLParser url = new URLParser("http://obchod.example.cz/inshop/C++/Objektivy.html?hledat=modry+foto&znak=c%2Bd");
			// The path keeps "C++" as written; the query string is returned raw, with "+" and
			// "%2B" left undecoded.
			Assert.Equal("/inshop/C++/Objektivy.html", url.Path);
			Assert.Equal("hledat=modry+foto&znak=c%2Bd", url.QueryString);
		}

		[Fact]
		public void LanguageHasItsKindOfUrlTarget()
		{
			Type kinds = FriendlyUrl.GetType("Quaretix.InShop.Modules.FriendlyURL.UrlTargetKindEnum");
			Type codes = FriendlyUrl.GetType("Quaretix.InShop.Modules.FriendlyURL.TargetTypeCodeEnum");
			// GetUrlTargetKind is static and non-public, so it is called through reflection with
			// the enum value boxed in the argument array.
			MethodInfo kindOf = FriendlyUrl.GetType("Quaretix.InShop.Modules.FriendlyURL.TargetObjectReference")
				.GetMethod("GetUrlTargetKind", BindingFlags.Static | BindingFlags.NonPublic);
			Assert.Equal(Enum.Parse(kinds, "Language"), kindOf.Invoke(null, new[] { Enum.Parse(codes, "Language") }));
		}

		[Fact]
		public void ProductIsAValidKindOfUrlTarget()
		{
			Type kinds = FriendlyUrl.GetType("Quaretix.InShop.Modules.FriendlyURL.UrlTargetKindEnum");
			// Builds the internal key with ID 5 and the Product kind through its two-argument
			// constructor.
			object key = Activator.CreateInstance(FriendlyUrl.GetType("Quaretix.InShop.Modules.FriendlyURL.UrlTargetPrimaryKey"), 5, Enum.Parse(kinds, "Product"));
			Assert.True((bool)key.GetType().GetMethod("IsValid").Invoke(key, null));
		}
	}
}
