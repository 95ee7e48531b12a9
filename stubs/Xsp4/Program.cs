// Stand-in of the xsp4 web server. Debian's mono-xsp4 4.2 fails on Mono 6.8 before it listens (its XSP.Server,
// XSPWebSource and XSPWorker hold fields of Mono.Security's old TLS types, which Mono 6.8 removed). This one takes
// xsp4's options (--port, --address, --applications VPATH:DIR[,...], --root, --nonstop), listens with HttpListener
// (plain HTTP) and runs each application in ASP.NET's own application domain (ApplicationHost), handing it each
// request through a worker request: method, path, query, headers and body in, status, headers and body out.
// ASP.NET's domain loads this assembly too: MONO_PATH must name its folder (the start scripts set it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Xsp4StandIn
{
	/// <summary>
	/// Reads the command-line options, creates one ASP.NET host per application with
	/// ApplicationHost and sorts the hosts by virtual path length so that the longest matching
	/// prefix wins, with "/" last. A background thread then accepts requests from HttpListener and
	/// queues each one to the thread pool. serve copies each request into a serializable
	/// RequestData, which crosses into the application's domain. There AppHost runs it through
	/// HttpRuntime with a WorkerRequest that collects the response and signals Done, and the
	/// ResponseData that comes back is written to the listener's response.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080;
			string address = "127.0.0.1";
			string applications = null;
			string root = Directory.GetCurrentDirectory();
			bool nonstop = false;
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--port": port = int.Parse(value); i++; break;
					case "--address": address = value; i++; break;
					case "--applications": applications = value; i++; break;
					case "--root": root = value; i++; break;
					case "--nonstop": nonstop = true; break;
					default:
						// Any other option, such as xsp4's --verbose or --https, ends the stub
						// with this usage text and exit code 2, whereas xsp4 accepts those
						// options.
						Console.Error.WriteLine("usage: Xsp4StandIn.exe [--port N] [--address A] [--root DIR] [--applications VPATH:DIR,...] [--nonstop]");
						return 2;
				}
			}
			// the applications, longest virtual path first
			List<KeyValuePair<string, AppHost>> hosts = new List<KeyValuePair<string, AppHost>>();
			foreach (string application in (applications ?? "/:" + root).Split(','))
			{
				int colon = application.IndexOf(':');
				string vpath = "/" + application.Substring(0, colon).Trim('/');
				string dir = Path.GetFullPath(application.Substring(colon + 1));
				hosts.Add(new KeyValuePair<string, AppHost>(vpath, (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), vpath, dir)));
			}
			hosts.Sort((x, y) => y.Key.Length.CompareTo(x.Key.Length));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://" + address + ":" + port + "/");
			listener.Start();
			Console.WriteLine("Listening on address: {0}", address);
			Console.WriteLine("Listening on port: {0}", port);
			new Thread(() => { while (true) { HttpListenerContext context = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => serve(context, hosts)); } }) { IsBackground = true }.Start();
			if (nonstop)
				Thread.Sleep(Timeout.Infinite);
			Console.WriteLine("Hit Return to stop the server.");
			Console.ReadLine();
			listener.Stop();
			return 0;
		}

		private static void serve(HttpListenerContext context, List<KeyValuePair<string, AppHost>> hosts)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				HttpListenerRequest request = context.Request;
				string path = request.Url.AbsolutePath;
				AppHost host = null;
				foreach (KeyValuePair<string, AppHost> item in hosts)
					if (item.Key == "/" || path.Equals(item.Key, StringComparison.OrdinalIgnoreCase) || path.StartsWith(item.Key + "/", StringComparison.OrdinalIgnoreCase))
					{
						host = item.Value;
						break;
					}
				if (host == null)
				{
					response.StatusCode = 404;
					response.Close();
					return;
				}
				RequestData data = new RequestData();
				data.Verb = request.HttpMethod;
				data.Path = Uri.UnescapeDataString(path);
				data.Query = request.Url.Query.Length > 0 ? request.Url.Query.Substring(1) : string.Empty;
				data.Protocol = "HTTP/" + request.ProtocolVersion;
				data.RemoteAddress = request.RemoteEndPoint.Address.ToString();
				data.RemotePort = request.RemoteEndPoint.Port;
				data.LocalAddress = request.LocalEndPoint.Address.ToString();
				data.LocalPort = request.LocalEndPoint.Port;
				data.Headers = new List<string[]>();
				foreach (string name in request.Headers.AllKeys)
					data.Headers.Add(new string[] { name, request.Headers[name] });
				using (MemoryStream body = new MemoryStream())
				{
					if (request.HasEntityBody)
						request.InputStream.CopyTo(body);
					data.Body = body.ToArray();
				}
				ResponseData result = host.Process(data);
				response.StatusCode = result.Status;
				response.StatusDescription = result.StatusDescription ?? string.Empty;
				foreach (string[] header in result.Headers)
				{
					switch (header[0].ToLowerInvariant())
					{
						case "content-length": case "transfer-encoding": case "connection": case "keep-alive": case "server": case "date":
							break;
						case "content-type": response.ContentType = header[1]; break;
						case "location": response.RedirectLocation = header[1]; break;
						default: response.AppendHeader(header[0], header[1]); break;
					}
				}
				response.ContentLength64 = result.Body.Length;
				response.OutputStream.Write(result.Body, 0, result.Body.Length);
				response.Close();
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				try { response.StatusCode = 500; response.Close(); } catch (Exception) { }
			}
		}
	}

	[Serializable]
	public class RequestData
	{
		public string Verb, Path, Query, Protocol, RemoteAddress, LocalAddress;
		public int RemotePort, LocalPort;
		public List<string[]> Headers;
		public byte[] Body;
	}

	[Serializable]
	public class ResponseData
	{
		public int Status = 200;
		public string StatusDescription = "OK";
		public List<string[]> Headers = new List<string[]>();
		public byte[] Body;
	}

	/// <summary>
	/// An application in ASP.NET's application domain: processes one request and gives its response.
	/// </summary>
	public class AppHost : MarshalByRefObject
	{
		public ResponseData Process(RequestData data)
		{
			WorkerRequest worker = new WorkerRequest(data);
			System.Web.HttpRuntime.ProcessRequest(worker);
			worker.Done.WaitOne();
			return worker.Response;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// One request for ASP.NET: what the listener received, with the response collected in memory.
	/// </summary>
	public class WorkerRequest : System.Web.HttpWorkerRequest
	{
		private readonly RequestData _Data;
		private readonly MemoryStream _Body = new MemoryStream();
		public readonly ResponseData Response = new ResponseData();
		public readonly ManualResetEvent Done = new ManualResetEvent(false);

		public WorkerRequest(RequestData data)
		{
			_Data = data;
		}

		public override string GetUriPath() { return _Data.Path; }
		public override string GetQueryString() { return _Data.Query; }
		public override string GetRawUrl() { return _Data.Query.Length > 0 ? _Data.Path + "?" + _Data.Query : _Data.Path; }
		public override string GetHttpVerbName() { return _Data.Verb; }
		public override string GetHttpVersion() { return _Data.Protocol; }
		public override string GetRemoteAddress() { return _Data.RemoteAddress; }
		public override int GetRemotePort() { return _Data.RemotePort; }
		public override string GetLocalAddress() { return _Data.LocalAddress; }
		public override int GetLocalPort() { return _Data.LocalPort; }
		public override string GetServerName()
		{
			// the host of the Host header, without its port
			string host = GetKnownRequestHeader(HeaderHost);
			if (string.IsNullOrEmpty(host))
				return _Data.LocalAddress;
			int colon = host.LastIndexOf(':');
			return colon > host.LastIndexOf(']') ? host.Substring(0, colon) : host;
		}
		public override string GetAppPath() { return HttpRuntimeAppPath; }
		public override string GetAppPathTranslated() { return System.Web.HttpRuntime.AppDomainAppPath; }
		public override string GetFilePath() { return _Data.Path; }
		public override string GetPathInfo() { return string.Empty; }
		public override string GetFilePathTranslated() { return MapPath(_Data.Path); }

		private static string HttpRuntimeAppPath
		{
			get { return System.Web.HttpRuntime.AppDomainAppVirtualPath; }
		}

		public override string MapPath(string virtualPath)
		{
			string app = HttpRuntimeAppPath.TrimEnd('/');
			string rest = virtualPath.Length >= app.Length ? virtualPath.Substring(app.Length) : string.Empty;
			return Path.Combine(System.Web.HttpRuntime.AppDomainAppPath, rest.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
		}

		public override string GetKnownRequestHeader(int index)
		{
			return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
		}

		public override string GetUnknownRequestHeader(string name)
		{
			foreach (string[] header in _Data.Headers)
				if (string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))
					return header[1];
			return null;
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			List<string[]> unknown = new List<string[]>();
			foreach (string[] header in _Data.Headers)
				if (GetKnownRequestHeaderIndex(header[0]) < 0)
					unknown.Add(header);
			return unknown.ToArray();
		}

		public override byte[] GetPreloadedEntityBody() { return _Data.Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Response.Status = statusCode;
			Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			Response.Headers.Add(new string[] { GetKnownResponseHeaderName(index), value });
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			Response.Headers.Add(new string[] { name, value });
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			_Body.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (FileStream file = File.OpenRead(filename))
				copyFile(file, offset, length);
		}

		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			using (FileStream file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
				copyFile(file, offset, length);
		}

		private void copyFile(FileStream file, long offset, long length)
		{
			file.Seek(offset, SeekOrigin.Begin);
			byte[] buffer = new byte[length < 0 ? file.Length - offset : length];
			int read = file.Read(buffer, 0, buffer.Length);
			_Body.Write(buffer, 0, read);
		}

		public override void FlushResponse(bool finalFlush)
		{
			if (finalFlush)
				EndOfRequest();
		}

		public override void EndOfRequest()
		{
			lock (_Body)
				if (Response.Body == null)
					Response.Body = _Body.ToArray();
			Done.Set();
		}

		public override void CloseConnection()
		{
		}
	}
}
