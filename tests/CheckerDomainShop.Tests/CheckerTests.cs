/*
 * Starts the built CheckerDomainShop.exe under mono as a child process against a server on a free
 * loopback port, either a CAConnectStub or a one-shot HttpListener, and compares the single line
 * it prints: a message, "&&", then the base URL it was given. The exit code is expected to be 0 in
 * every case, including failures, so the outcome is read only from that text. Each test takes a
 * port from FreePort, starts its server, then runs the checker with the base URL and a domain.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Stubs.CAConnect;
using Xunit;

namespace CheckerDomainShop.Tests
{
	/// <summary>Runs the built CheckerDomainShop.exe as its own process (it ends with Environment.Exit).</summary>
	public class CheckerTests
	{
		/// <summary>
		/// Binding to port 0 lets the system pick a free port; the listener is stopped at once so
		/// the stub or listener can bind it next.
		/// </summary>
		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private static string RunChecker(params string[] args)
		{
			string exe = Path.Combine(Path.GetDirectoryName(typeof(CheckerTests).Assembly.Location), "CheckerDomainShop.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			using (Process process = Process.Start(info))
			{
				// Standard output is read to its end before waiting, so a full pipe cannot hold
				// the child; the wait then allows up to 60 seconds.
				string output = process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(60000));
				Assert.Equal(0, process.ExitCode);
				return output.Trim();
			}
		}

		[Fact]
		public void MatchingDomainPrintsOk()
		{
			int port = FreePort();
			using (CAConnectStub stub = new CAConnectStub(port, "www.obchod.cz", "obchod.cz"))
			{
				stub.Start();
				string baseUrl = "http://127.0.0.1:" + port;
				Assert.Equal("OK&&" + baseUrl, RunChecker(baseUrl, "obchod.cz"));
			}
		}

		[Fact]
		public void OtherDomainPrintsMismatch()
		{
			int port = FreePort();
			using (CAConnectStub stub = new CAConnectStub(port, "www.obchod.cz"))
			{
				stub.Start();
				string baseUrl = "http://127.0.0.1:" + port;
				Assert.Equal("Doména neodpovídá prodejně&&" + baseUrl, RunChecker(baseUrl, "jiny.cz"));
			}
		}

		[Fact]
		public void NothingListeningPrintsConnectFailure()
		{
			string baseUrl = "http://127.0.0.1:" + FreePort();
			string output = RunChecker(baseUrl, "obchod.cz");
			// The connection fails while the request stream is opened, so the runtime's own text is printed.
			Assert.EndsWith("&&" + baseUrl, output);
			Assert.Matches("ConnectFailure|Unable to connect|nelze kontaktovat", output);
		}

		[Fact]
		public void ShopWithoutServicePrintsProtocolErrorText()
		{
			int port = FreePort();
			using (CAConnectStub stub = new CAConnectStub(port, "obchod.cz"))
			{
				stub.Start();
				// The base URL points under /jinde, and the expected text is the one the test's
				// name gives for a shop without the service.
				string baseUrl = "http://127.0.0.1:" + port + "/jinde";
				Assert.Equal("Na této doméně se nenachází vaše prodejna.&&" + baseUrl, RunChecker(baseUrl, "obchod.cz"));
			}
		}

		[Fact]
		public void ErrorPageInsteadOfXmlPrintsTheParseError()
		{
			int port = FreePort();
			string page = "<html><body><h1>Chyba serveru</h1><br></body></html>";
			// The expected text comes from parsing the same page (its unclosed br makes it
			// ill-formed XML), so the assertion follows the runtime's own message wording.
			string expected = null;
			try { new XmlDocument().LoadXml(page); }
			catch (XmlException e) { expected = e.Message; }
			using (HttpListener listener = new HttpListener())
			{
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				// Answers exactly one request, with the HTML page as the body, and then closes the
				// response.
				listener.BeginGetContext(result =>
				{
					HttpListenerResponse response = listener.EndGetContext(result).Response;
					byte[] body = Encoding.UTF8.GetBytes(page);
					response.ContentType = "text/html";
					response.OutputStream.Write(body, 0, body.Length);
					response.Close();
				}, null);
				string baseUrl = "http://127.0.0.1:" + port;
				Assert.Equal(expected + "&&" + baseUrl, RunChecker(baseUrl, "obchod.cz"));
			}
		}

		[Fact]
		public void MissingArgumentsPrintExceptionText()
		{
			string output = RunChecker();
			Assert.EndsWith("&&", output);
			// Without arguments the checker prints the default message of
			// IndexOutOfRangeException; a fresh instance's message is compared so the runtime's
			// language does not matter.
			Assert.Equal(new IndexOutOfRangeException().Message + "&&", output);
		}
	}
}
