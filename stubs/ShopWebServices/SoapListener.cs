// Part of the stand-in for the shop's web services (stubs/ShopWebServices, README "Stand-ins"): a plain HTTP listener
// on 127.0.0.1 that answers SOAP 1.1 document/literal calls the way an ASMX service does. Each service path has its
// own operations (name -> handler taking the request's parameters and returning the result); a handler returns a
// value (string, bool, int, byte[], string[], DateTime), a SoapResult with named child values or a SoapArray of
// values. Cookies carry the session a login sets. Adding a method = registering one more handler on the service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Linq;
using System.Xml.Linq;

namespace Stubs.ShopWebServices
{
	/// <summary>
	/// A structured result (e.g. RequestResult): child elements in the given order.
	/// </summary>
	public class SoapResult : List<KeyValuePair<string, object>>
	{
		public SoapResult Add(string name, object value)
		{
			Add(new KeyValuePair<string, object>(name, value));
			return this;
		}
	}

	/// <summary>
	/// An array result (e.g. CatInfoType[] or long[]): one child element named ItemName per item.
	/// </summary>
	public class SoapArray : List<object>
	{
		public readonly string ItemName;

		public SoapArray(string itemName)
		{
			ItemName = itemName;
		}
	}

	/// <summary>
	/// One call: its operation, parameters (element values by name), session and the service's data folder.
	/// </summary>
	public class SoapRequest
	{
		public string Operation;
		public XElement Body;
		public string Session;
		public Dictionary<string, object> SessionState;

		public string Text(string name)
		{
			XElement e = Body.Element(Body.Name.Namespace + name) ?? Body.Element(name);
			return e == null ? null : e.Value;
		}

		public bool Bool(string name)
		{
			string v = Text(name);
			return v == "true" || v == "1";
		}

		public byte[] Bytes(string name)
		{
			string v = Text(name);
			return string.IsNullOrEmpty(v) ? new byte[0] : Convert.FromBase64String(v);
		}

		public DateTime Date(string name)
		{
			string v = Text(name);
			return string.IsNullOrEmpty(v) ? DateTime.MinValue : DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		public List<string> Strings(string name)
		{
			List<string> result = new List<string>();
			XElement e = Body.Element(Body.Name.Namespace + name) ?? Body.Element(name);
			if (e != null)
				foreach (XElement item in e.Elements())
					result.Add(item.Value);
			return result;
		}
	}

	/// <summary>
	/// A SOAP fault raised by a handler (e.g. a call without a login).
	/// </summary>
	public class SoapFaultException : Exception
	{
		public SoapFaultException(string message) : base(message) { }
	}

	/// <summary>
	/// The operations of one service (one .asmx path) in one XML namespace.
	/// </summary>
	public class SoapService
	{
		public readonly string Address;
		public readonly XNamespace Namespace;
		public readonly Dictionary<string, Func<SoapRequest, object>> Operations = new Dictionary<string, Func<SoapRequest, object>>(StringComparer.OrdinalIgnoreCase);

		public SoapService(string path, string ns)
		{
			Address = path;
			Namespace = ns;
		}
	}

	public class SoapListener : IDisposable
	{
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private readonly HttpListener _listener = new HttpListener();
		private readonly List<SoapService> _services = new List<SoapService>();
		private readonly Dictionary<string, Dictionary<string, object>> _sessions = new Dictionary<string, Dictionary<string, object>>();

		public SoapListener(int port)
		{
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Add(SoapService service)
		{
			_services.Add(service);
		}

		public void Start()
		{
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			string body;
			try
			{
				SoapService service = _services.Find(s => context.Request.Url.AbsolutePath.Equals(s.Address, StringComparison.OrdinalIgnoreCase));
				if (service == null || context.Request.HttpMethod != "POST")
				{
					response.StatusCode = 404;
					body = "Not Found";
				}
				else
				{
					XDocument request;
					using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						request = XDocument.Load(reader);
					XElement call = request.Root.Element(Soap + "Body").Elements().First();
					SoapRequest soap = new SoapRequest() { Operation = call.Name.LocalName, Body = call };
					Cookie cookie = context.Request.Cookies["ASP.NET_SessionId"];
					lock (_sessions)
					{
						if (cookie == null || !_sessions.ContainsKey(cookie.Value))
						{
							soap.Session = Guid.NewGuid().ToString("N");
							_sessions[soap.Session] = new Dictionary<string, object>();
							response.Headers.Add("Set-Cookie", "ASP.NET_SessionId=" + soap.Session + "; path=/");
						}
						else
							soap.Session = cookie.Value;
						soap.SessionState = _sessions[soap.Session];
					}
					Func<SoapRequest, object> handler;
					if (!service.Operations.TryGetValue(soap.Operation, out handler))
						throw new SoapFaultException("Server did not recognize the value of HTTP Header SOAPAction: " + soap.Operation);
					object result;
					lock (service)
						result = handler(soap);
					XElement answer = new XElement(service.Namespace + (soap.Operation + "Response"));
					if (result != null)
						answer.Add(Value(service.Namespace, soap.Operation + "Result", result));
					body = Envelope(answer).ToString(SaveOptions.DisableFormatting);
					response.ContentType = "text/xml; charset=utf-8";
				}
			}
			catch (Exception e)
			{
				response.StatusCode = 500;
				response.ContentType = "text/xml; charset=utf-8";
				body = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message))).ToString(SaveOptions.DisableFormatting);
			}
			byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + body);
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		private static XElement Envelope(XElement content)
		{
			return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content));
		}

		private static XElement Value(XNamespace ns, string name, object value)
		{
			XElement element = new XElement(ns + name);
			if (value is SoapResult)
				foreach (KeyValuePair<string, object> child in (SoapResult)value)
					element.Add(Value(ns, child.Key, child.Value));
			else if (value is SoapArray)
				foreach (object item in (SoapArray)value)
					element.Add(Value(ns, ((SoapArray)value).ItemName, item));
			else if (value is string[])
				foreach (string item in (string[])value)
					element.Add(new XElement(ns + "string", item));
			else if (value is byte[])
				element.Value = Convert.ToBase64String((byte[])value);
			else if (value is bool)
				element.Value = (bool)value ? "true" : "false";
			else if (value is DateTime)
				element.Value = ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
			else if (value != null)
				element.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
			return element;
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
