/*
 * Runs the captcha handlers and EVBENIAAntiBot inside a real HttpContext, built over an in-memory
 * worker request that keeps the response bytes and carries a fresh in-process session. The static
 * constructor sets the application's virtual root and folder before any context is built. Serve
 * and EncryptChallenge make their context current only for one call and clear it in finally. The
 * tests check the JPEG signature, the code kept in the session under its prefixed key, the
 * encrypted challenge's round trip, and the character rules of random text.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Xunit;

namespace CaptchaGenerator.Tests
{
	/// <summary>Runs the captcha handlers on a real HttpContext over a worker request that keeps the response bytes.</summary>
	public class CaptchaTests
	{
		/// <summary>
		/// Answers as a GET to /scripts/captcha.ashx on the loopback address. Only
		/// SendResponseFromMemory keeps anything (into Body); status, headers and file sends are
		/// dropped, so a test sees only the body bytes.
		/// </summary>
		private class Request : HttpWorkerRequest
		{
			private readonly string query;
			public readonly MemoryStream Body = new MemoryStream();
			public Request(string query) { this.query = query; }
			public override string GetUriPath() { return "/scripts/captcha.ashx"; }
			public override string GetFilePath() { return GetUriPath(); }
			public override string GetAppPath() { return "/"; }
			public override string GetAppPathTranslated() { return AppPath; }
			/// <summary>
			/// Maps a virtual path under AppPath after trimming its leading slash, e.g.
			/// "/web.config" becomes AppPath/web.config.
			/// </summary>
			public override string MapPath(string virtualPath) { return Path.Combine(AppPath, virtualPath.TrimStart('/')); }
			public override string GetQueryString() { return query; }
			/// <summary>
			/// The "?" is added even for an empty query, giving "/scripts/captcha.ashx?".
			/// </summary>
			public override string GetRawUrl() { return GetUriPath() + "?" + query; }
			public override string GetHttpVerbName() { return "GET"; }
			public override string GetHttpVersion() { return "HTTP/1.0"; }
			public override string GetRemoteAddress() { return "127.0.0.1"; }
			public override int GetRemotePort() { return 50000; }
			public override string GetLocalAddress() { return "127.0.0.1"; }
			public override int GetLocalPort() { return 80; }
			public override void SendStatus(int statusCode, string statusDescription) { }
			public override void SendKnownResponseHeader(int index, string value) { }
			public override void SendUnknownResponseHeader(string name, string value) { }
			public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
			public override void SendResponseFromFile(string filename, long offset, long length) { }
			public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
			public override void FlushResponse(bool finalFlush) { }
			public override void EndOfRequest() { }
		}

		/// <summary>The shop's folder: FormsAuthentication reads its web.config (none here, so the machine's) as under IIS.</summary>
		private static readonly string AppPath = Path.GetDirectoryName(typeof(CaptchaTests).Assembly.Location);

		/// <summary>
		/// Stores the application's virtual root and its folder (with a trailing separator) in the
		/// app domain data that the ASP.NET runtime reads for its paths, before any test builds a
		/// context.
		/// </summary>
		static CaptchaTests()
		{
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppPath + Path.DirectorySeparatorChar);
		}

		private static HttpContext NewContext(string query, out Request worker)
		{
			worker = new Request(query);
			HttpContext context = new HttpContext(worker);
			// Every context gets a new session with id "s1", a 20-minute timeout and cookie mode,
			// so no value carries over from an earlier Serve call.
			SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s1",
				new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
				HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			return context;
		}

		/// <summary>Serves one request through the handler as IIS would, with a fresh session; returns the JPEG sent.</summary>
		private static byte[] Serve(IHttpHandler handler, string query, out HttpSessionState session)
		{
			Request worker;
			HttpContext context = NewContext(query, out worker);
			HttpContext.Current = context;
			try
			{
				handler.ProcessRequest(context);
				// Flushing pushes the buffered output through SendResponseFromMemory, so Body
				// holds the whole image before it is read.
				context.Response.Flush();
				Assert.Equal("image/jpeg", context.Response.ContentType);
				session = context.Session;
				byte[] body = worker.Body.ToArray();
				// FF D8 is the JPEG start-of-image marker, so a body of any other format fails
				// here.
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, body.Take(2).ToArray());
				return body;
			}
			finally
			{
				// Cleared even when an assertion throws, so a later test never runs with a stale
				// current context.
				HttpContext.Current = null;
			}
		}

		private static string EncryptChallenge(string code)
		{
			Request worker;
			HttpContext.Current = NewContext("", out worker);
			try
			{
				return new EVBENIAAntiBot().Encrypt(code);
			}
			finally
			{
				HttpContext.Current = null;
			}
		}

		[Fact]
		public void CaptchaServesJpegAndKeepsCodeInSession()
		{
			HttpSessionState session;
			Serve(new captcha(), "", out session);
			// With no prefix the key is "CAPTCHA" and the code is five digits; with prefix=disc
			// the key becomes "disc_CAPTCHA" and the code is seven characters of 2-8 and letters.
			Assert.Matches("^[0-9]{5}$", (string)session["CAPTCHA"]);

			Serve(new captcha(), "prefix=disc", out session);
			Assert.Matches("^[2-8A-Za-z]{7}$", (string)session["disc_CAPTCHA"]);
		}

		[Fact]
		public void EncryptedChallengeRoundTrip()
		{
			string challenge = EncryptChallenge("4821");
			Assert.DoesNotContain("4821", challenge);
			Assert.Equal("4821", new EVBENIAAntiBot().Decrypt(challenge));
			// A string that Encrypt did not make gives null from Decrypt rather than an exception.
			Assert.Null(new EVBENIAAntiBot().Decrypt("00FF00FF"));

			// captcha.ashx draws the code of the challenge but does not make it the session's answer,
			// which the client would already know.
			HttpSessionState session;
			Serve(new captcha(), "prefix=enq&challenge=" + HttpUtility.UrlEncode(challenge), out session);
			Assert.Null(session["enq_CAPTCHA"]);

			// captcha2.ashx reads "<prefix>challenge" and keeps nothing in the session.
			Serve(new captcha2(), "prefix=enq&enqchallenge=" + HttpUtility.UrlEncode(challenge), out session);
			// Count of 0 means no key at all was written, not only that "enq_CAPTCHA" is missing.
			Assert.Equal(0, session.Count);
		}

		[Fact]
		public void RandomTextUsesNoCharacterMoreThanTwice()
		{
			EVBENIAAntiBot bot = new EVBENIAAntiBot { OnlyUpperCase = true };
			string text = bot.GetRandomText(40);
			Assert.Equal(40, text.Length);
			Assert.Matches("^[2-8A-Z]{40}$", text);
			// Each character's group may hold at most two; with 33 possible symbols (7 digits, 26
			// letters) a 40-character text can meet this. The text is the failure message, so a
			// failing run shows it.
			Assert.True(text.GroupBy(c => c).All(g => g.Count() <= 2), text);
		}
	}
}
