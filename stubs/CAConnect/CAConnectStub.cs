// Stand-in for the shop's CAConnect web service (not among the parts): a plain HTTP listener on
// 127.0.0.1 that answers /inshop/caconnect/service.asmx and /inshop/webservices/caconnect/service.asmx the way the ASMX service answers, namespace
// Quaretix.InShop.CAConnect:
//  - HTTP POST .../GetMainDomain: the main domains given to it at start (string[]), their host names (a port only
//    tells where this stand-in's shop is reached, as the Designer's ShopInfo.getDomain takes the host);
//  - SOAP GetAliases(userName, password): the shop's aliases, "http://<domain>" for each main domain, status OK, and
//    those a test adds (MoreAliases);
//  - SOAP GetSettingDomain / GetDomainRedirection(userName, password, domain): the start settings and redirections
//    of the domains it was sent (all domains for an empty domain);
//  - HTTP POST .../SetValuesDomain (form: userName, password, domain, idLanguage, currency, country, targetcountry,
//    category, filterbycategory, skinuid, defaultdelivery, defaultpayment, others): keeps the domain's start
//    conditions ("LangTextID=..&Currency=..&..."), answers <Result>true</Result>;
//  - SOAP SetDomainRedirection(userName, password, domain, setting): keeps the domain's redirection.
// It listens on the services' paths only, so it can share its port with stubs/ShopWebServices (one shop host).
// A wrong login (when Login "user:password" is set) gives IsLoggedIn false, <Result>false</Result> or a SOAP fault.
// What it is sent lives in memory for the life of the process.
// Start: mono CAConnectStub.exe <port> [--login user:password] <domain> [<domain> ...]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace Stubs.CAConnect
{
	public class CAConnectStub : IDisposable
	{
		public const string ServicePath = "/inshop/caconnect/service.asmx/GetMainDomain";
		public const string ServiceNamespace = "Quaretix.InShop.CAConnect";
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		// the service as the domain checker (113) and as the Designer's shop web services address (ShopInfo) reach it
		private static readonly string[] ServiceBases = { "/inshop/caconnect/service.asmx", "/inshop/webservices/caconnect/service.asmx" };

		private readonly HttpListener listener = new HttpListener();
		private readonly string[] domains;
		private readonly Dictionary<string, string> startConditions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, XmlElement> redirections = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
		private readonly object sync = new object();

		public CAConnectStub(int port, params string[] domains)
		{
			this.domains = domains;
			// only the service's own paths, so that the shop web services stand-in can share the port
			foreach (string service in ServiceBases)
				listener.Prefixes.Add("http://127.0.0.1:" + port + service.Substring(0, service.LastIndexOf('/') + 1));
		}

		/// <summary>
		/// "user:password" the shop's exchange account must give; null accepts any login.
		/// </summary>
		public string Login { get; set; }

		/// <summary>
		/// Further aliases GetAliases lists after those of the main domains: alias name, status (OK, WARNING, ERROR, ...)
		/// and the server's message.
		/// </summary>
		public readonly List<string[]> MoreAliases = new List<string[]>();

		/// <summary>
		/// Start conditions kept for a domain by SetValuesDomain, else null.
		/// </summary>
		public string StartConditions(string domain)
		{
			lock (sync)
				return startConditions.ContainsKey(domain) ? startConditions[domain] : null;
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
				try { Answer(context); }
				catch (Exception) { try { context.Response.Abort(); } catch (Exception) { } }
			}
		}

		private bool LoggedIn(string user, string password)
		{
			return Login == null || Login == user + ":" + password;
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath;
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			int status = 200;
			string answer;
			string service = Array.Find(ServiceBases, b => path.StartsWith(b, StringComparison.OrdinalIgnoreCase));
			if (request.HttpMethod != "POST" || service == null)
			{
				status = 404;
				answer = null;
			}
			else if (string.Compare(path, service + "/GetMainDomain", true) == 0)
			{
				StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"Quaretix.InShop.CAConnect\">");
				foreach (string domain in domains)
					xml.Append("\r\n  <string>").Append(SecurityElement.Escape(domain.Split(':')[0])).Append("</string>");
				xml.Append("\r\n</ArrayOfString>");
				answer = xml.ToString();
			}
			else if (string.Compare(path, service + "/SetValuesDomain", true) == 0)
				answer = SetValuesDomain(HttpUtility.ParseQueryString(body));
			else if (string.Compare(path, service, true) == 0)
				answer = Soap(body, ref status);
			else
			{
				status = 404;
				answer = null;
			}

			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "Not Found");
			response.ContentType = answer == null ? "text/plain" : "text/xml; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		private string SetValuesDomain(NameValueCollection form)
		{
			bool ok = LoggedIn(form["userName"], form["password"]) && !string.IsNullOrEmpty(form["domain"]);
			if (ok)
			{
				string[,] keys = { { "LangTextID", "idLanguage" }, { "Currency", "currency" }, { "Country", "country" },
					{ "TargetCountry", "targetcountry" }, { "LevelTextID", "category" }, { "FilterByCategory", "filterbycategory" },
					{ "SkinUID", "skinuid" }, { "DefaultDelivery", "defaultdelivery" }, { "DefaultPayment", "defaultpayment" } };
				List<string> parts = new List<string>();
				for (int i = 0; i < keys.GetLength(0); i++)
					if (!string.IsNullOrEmpty(form[keys[i, 1]]))
						parts.Add(keys[i, 0] + "=" + form[keys[i, 1]]);
				if (!string.IsNullOrEmpty(form["others"]))
					parts.Add(form["others"]);
				lock (sync)
					startConditions[form["domain"]] = string.Join("&", parts.ToArray());
			}
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<RequestResult xmlns=\"" + ServiceNamespace + "\">\r\n  <Result>" +
				(ok ? "true" : "false") + "</Result>\r\n</RequestResult>";
		}

		private string Soap(string body, ref int status)
		{
			XmlDocument request = new XmlDocument();
			request.LoadXml(body);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("soap", SoapNamespace);
			ns.AddNamespace("c", ServiceNamespace);
			XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
			Func<string, string> arg = name =>
			{
				XmlNode node = call.SelectSingleNode("c:" + name, ns);
				return node != null ? node.InnerText : string.Empty;
			};
			bool loggedIn = LoggedIn(arg("userName"), arg("password"));
			string domain = arg("domain");
			StringBuilder result = new StringBuilder();
			switch (call.LocalName)
			{
				case "GetAliases":
					result.Append("<GetAliasesResult><IsLoggedIn>").Append(loggedIn ? "true" : "false").Append("</IsLoggedIn><ListAliases>");
					if (loggedIn)
						foreach (string d in domains)
							result.Append("<Aliases><AliasName>http://").Append(SecurityElement.Escape(d))
								.Append("</AliasName><StatusDomain>OK</StatusDomain><Message /><IsDeleted>false</IsDeleted></Aliases>");
					if (loggedIn)
						lock (sync)
							foreach (string[] alias in MoreAliases)
								result.Append("<Aliases><AliasName>").Append(SecurityElement.Escape(alias[0])).Append("</AliasName><StatusDomain>").Append(alias[1])
									.Append("</StatusDomain><Message>").Append(SecurityElement.Escape(alias[2])).Append("</Message><IsDeleted>false</IsDeleted></Aliases>");
					result.Append("</ListAliases></GetAliasesResult>");
					break;
				case "GetSettingDomain":
					result.Append("<GetSettingDomainResult><IsLoggedIn>").Append(loggedIn ? "true" : "false").Append("</IsLoggedIn><ListSettingDomain>");
					if (loggedIn)
						lock (sync)
							foreach (KeyValuePair<string, string> item in startConditions)
								if (domain.Length == 0 || string.Compare(domain, item.Key, true) == 0)
									result.Append("<SettingDomains><Domain>").Append(SecurityElement.Escape(item.Key)).Append("</Domain><StrStartConditions>")
										.Append(SecurityElement.Escape(item.Value)).Append("</StrStartConditions></SettingDomains>");
					result.Append("</ListSettingDomain></GetSettingDomainResult>");
					break;
				case "GetDomainRedirection":
					result.Append("<GetDomainRedirectionResult><IsLoggedIn>").Append(loggedIn ? "true" : "false").Append("</IsLoggedIn><ListDomainRedirection>");
					if (loggedIn)
						lock (sync)
							foreach (KeyValuePair<string, XmlElement> item in redirections)
								if (domain.Length == 0 || string.Compare(domain, item.Key, true) == 0)
									result.Append("<DomainRedirectionSetting>").Append(item.Value.InnerXml).Append("</DomainRedirectionSetting>");
					result.Append("</ListDomainRedirection></GetDomainRedirectionResult>");
					break;
				case "SetDomainRedirection":
					if (!loggedIn)
					{
						status = 500;
						return Envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Login failed for " +
							SecurityElement.Escape(arg("userName")) + "</faultstring></soap:Fault>");
					}
					XmlElement setting = (XmlElement)call.SelectSingleNode("c:setting", ns);
					if (setting != null && domain.Length > 0)
						lock (sync)
							redirections[domain] = setting;
					break;
				default:
					status = 500;
					return Envelope("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown method " +
						SecurityElement.Escape(call.LocalName) + "</faultstring></soap:Fault>");
			}
			return Envelope("<" + call.LocalName + "Response xmlns=\"" + ServiceNamespace + "\">" + result + "</" + call.LocalName + "Response>");
		}

		private static string Envelope(string content)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace +
				"\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
				content + "</soap:Body></soap:Envelope>";
		}

		public void Dispose()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			List<string> domains = new List<string>();
			string login = null;
			for (int i = 1; i < args.Length; i++)
			{
				if (args[i] == "--login" && i + 1 < args.Length)
					login = args[++i];
				else
					domains.Add(args[i]);
			}
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: CAConnectStub.exe <port> [--login user:password] <main domain> [<main domain> ...]");
				Environment.Exit(2);
			}
			using (CAConnectStub stub = new CAConnectStub(int.Parse(args[0]), domains.ToArray()))
			{
				stub.Login = login;
				stub.Start();
				Console.WriteLine("CAConnect stand-in listening on http://127.0.0.1:" + args[0] + "/inshop/caconnect/service.asmx and /inshop/webservices/caconnect/service.asmx");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
