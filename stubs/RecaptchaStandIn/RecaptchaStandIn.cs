// Stand-in for Google's reCAPTCHA verification service (https://www.google.com/recaptcha/api/siteverify), which the
// discussions module (058) asks whether a visitor solved the captcha: an HTTP listener on 127.0.0.1 answering the form
// POST (secret, response, remoteip) of /recaptcha/api/siteverify with the service's JSON answer. It knows one secret
// key and one response token of a solved captcha: success for those, otherwise the service's error codes
// (missing-input-secret, invalid-input-secret, missing-input-response, invalid-input-response). The shop points the
// setting GoogleRecaptcha.VerifyUrl (web.config appSettings) at it.
// Start: mono RecaptchaStandIn.exe <port> <secret key> <response token of a solved captcha>
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Stubs.RecaptchaStandIn
{
	public class RecaptchaStandIn : IDisposable
	{
		public const string VerifyPath = "/recaptcha/api/siteverify";

		private readonly HttpListener _listener = new HttpListener();
		private readonly string _secret;
		private readonly string _solvedResponse;

		public RecaptchaStandIn(int port, string secret, string solvedResponse)
		{
			_secret = secret;
			_solvedResponse = solvedResponse;
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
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
			if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.Equals(VerifyPath, StringComparison.OrdinalIgnoreCase))
			{
				response.StatusCode = 404;
				body = "Not Found";
			}
			else
			{
				NameValueCollection form;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					form = HttpUtility.ParseQueryString(reader.ReadToEnd());
				body = Verify(form["secret"], form["response"]);
				response.ContentType = "application/json; charset=utf-8";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		/// <summary>
		/// The service's answer to a secret key and a response token.
		/// </summary>
		public string Verify(string secret, string token)
		{
			string error = null;
			if (string.IsNullOrEmpty(secret))
				error = "missing-input-secret";
			else if (secret != _secret)
				error = "invalid-input-secret";
			else if (string.IsNullOrEmpty(token))
				error = "missing-input-response";
			else if (token != _solvedResponse)
				error = "invalid-input-response";
			if (error == null)
				return "{\n  \"success\": true,\n  \"challenge_ts\": \"" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") + "\",\n  \"hostname\": \"127.0.0.1\"\n}";
			return "{\n  \"success\": false,\n  \"error-codes\": [\n    \"" + error + "\"\n  ]\n}";
		}

		public void Dispose()
		{
			_listener.Close();
		}

		public static void Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: RecaptchaStandIn.exe <port> <secret key> <response token of a solved captcha>");
				Environment.Exit(2);
			}
			using (RecaptchaStandIn standIn = new RecaptchaStandIn(int.Parse(args[0]), args[1], args[2]))
			{
				standIn.Start();
				Console.WriteLine("reCAPTCHA stand-in listening on http://127.0.0.1:" + args[0] + VerifyPath);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
