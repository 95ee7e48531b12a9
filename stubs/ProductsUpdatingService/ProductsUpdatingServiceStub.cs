// Stand-in for the vendor's product updating web service (ProductsUpdatingService, which can't be had): a plain HTTP
// listener on 127.0.0.1 that answers the SOAP call GetBestUpdatingFile(applicationName, version, channel) the way the
// Designer's AboutBox client (107, cz.inshop.www) expects: the file of the newest release given at start for that
// application and channel when it is newer than the asked version, else no file ("no newer version").
// Start: mono ProductsUpdatingServiceStub.exe <port> [<application>:<channel>=<version>=<url> ...]   (port 8093 is the client's default)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs.ProductsUpdatingService
{
	public class ProductsUpdatingServiceStub : IDisposable
	{
		public const string ServiceNamespace = "http://www.inshop.cz/";

		private class Release
		{
			public string Application, Channel, Version, Url;
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly List<Release> releases = new List<Release>();

		/// <param name="releases">"application:channel=version=url", e.g. "Inshop50_Manager:public=5.0.120.0=http://127.0.0.1/patch.exe"</param>
		public ProductsUpdatingServiceStub(int port, params string[] releases)
		{
			foreach (string release in releases)
			{
				string[] parts = release.Split(new[] { '=' }, 3);
				string[] target = parts[0].Split(':');
				this.releases.Add(new Release { Application = target[0], Channel = target.Length > 1 ? target[1] : "public", Version = parts[1], Url = parts[2] });
			}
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
			XElement call = null;
			if (context.Request.HttpMethod == "POST")
				try { call = XDocument.Load(context.Request.InputStream).Descendants(XName.Get("GetBestUpdatingFile", ServiceNamespace)).FirstOrDefault(); }
				catch (System.Xml.XmlException) { }
			byte[] body;
			if (call == null)
			{
				response.StatusCode = 400;
				body = Encoding.UTF8.GetBytes("GetBestUpdatingFile SOAP request expected");
			}
			else
			{
				Release best = BestRelease(Value(call, "applicationName"), Value(call, "channel"), Value(call, "version"));
				string result = best == null ? "" : "<GetBestUpdatingFileResult><URL>" + SecurityElement.Escape(best.Url) + "</URL></GetBestUpdatingFileResult>";
				response.ContentType = "text/xml; charset=utf-8";
				body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
					+ "<GetBestUpdatingFileResponse xmlns=\"" + ServiceNamespace + "\">" + result + "</GetBestUpdatingFileResponse></soap:Body></soap:Envelope>");
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		private static string Value(XElement call, string name)
		{
			XElement e = call.Element(XName.Get(name, ServiceNamespace));
			return e == null ? "" : e.Value;
		}

		/// <summary>The newest release of the application in the channel, if it is newer than the version asked about.</summary>
		private Release BestRelease(string application, string channel, string version)
		{
			Release best = null;
			foreach (Release r in releases)
				if (r.Application.Equals(application, StringComparison.OrdinalIgnoreCase) && r.Channel.Equals(channel, StringComparison.OrdinalIgnoreCase)
					&& Compare(r.Version, version) > 0 && (best == null || Compare(r.Version, best.Version) > 0))
					best = r;
			return best;
		}

		/// <summary>Compares dotted versions part by part as numbers (a missing part counts as 0, "-1"/"-2" revisions are below 0).</summary>
		private static int Compare(string a, string b)
		{
			string[] x = a.Split('.'), y = b.Split('.');
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				int c = Part(x, i).CompareTo(Part(y, i));
				if (c != 0) return c;
			}
			return 0;
		}

		private static int Part(string[] parts, int i)
		{
			int value;
			return i < parts.Length && int.TryParse(parts[i], out value) ? value : 0;
		}

		public void Dispose()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: ProductsUpdatingServiceStub.exe <port> [<application>:<channel>=<version>=<url> ...]");
				Environment.Exit(2);
			}
			using (ProductsUpdatingServiceStub stub = new ProductsUpdatingServiceStub(int.Parse(args[0]), args.Skip(1).ToArray()))
			{
				stub.Start();
				Console.WriteLine("ProductsUpdatingService stand-in listening on http://127.0.0.1:" + args[0] + "/ProductsUpdatingService.asmx");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
