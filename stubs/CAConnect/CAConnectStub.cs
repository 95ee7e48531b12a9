// Stand-in for the shop's CAConnect web service (not among the parts): a plain HTTP listener on
// 127.0.0.1 that answers POST <prefix>/inshop/caconnect/service.asmx/GetMainDomain the way an
// ASMX service answers a string[] method, with the main domains given to it at start.
// Start: mono CAConnectStub.exe <port> <domain> [<domain> ...]
using System;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace Stubs.CAConnect
{
	public class CAConnectStub : IDisposable
	{
		public const string ServicePath = "/inshop/caconnect/service.asmx/GetMainDomain";

		private readonly HttpListener listener = new HttpListener();
		private readonly string[] domains;

		public CAConnectStub(int port, params string[] domains)
		{
			this.domains = domains;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			byte[] body;
			if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.Equals(ServicePath, StringComparison.OrdinalIgnoreCase))
			{
				response.StatusCode = 404;
				body = Encoding.UTF8.GetBytes("Not Found");
			}
			else
			{
				StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"Quaretix.InShop.CAConnect\">");
				foreach (string domain in domains)
					xml.Append("\r\n  <string>").Append(SecurityElement.Escape(domain)).Append("</string>");
				xml.Append("\r\n</ArrayOfString>");
				response.ContentType = "text/xml; charset=utf-8";
				body = Encoding.UTF8.GetBytes(xml.ToString());
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: CAConnectStub.exe <port> <main domain> [<main domain> ...]");
				Environment.Exit(2);
			}
			string[] domains = new string[args.Length - 1];
			Array.Copy(args, 1, domains, 0, domains.Length);
			using (CAConnectStub stub = new CAConnectStub(int.Parse(args[0]), domains))
			{
				stub.Start();
				Console.WriteLine("CAConnect stand-in listening on http://127.0.0.1:" + args[0] + ServicePath);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
