/*
 * Runs every request's URL through a chain of micromodules at BeginRequest and then acts on what
 * they decided. The chain is built once per application from the configuration section, keeping
 * only enabled entries whose Init accepts the application path. Run passes one MicroContext
 * through them in order until one sets EndMicroPipeline. Application_BeginRequest turns the
 * context's Redirection into an internal rewrite, an HTTP redirect, a 404, or a small HTML page
 * that redirects by meta refresh or script. A context with no Url leaves the request untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Configuration;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Hostitel retezce micromodulu (HTTP modul webu, v web.config &lt;modules&gt;): na zacatku
	/// kazdeho pozadavku preda jeho URL micromodulum ze sekce &lt;UrlRewriteMicropipeline&gt;
	/// (v poradi, jen tem, ktere Init prijal, az do EndMicroPipeline) a provede, co urcily:
	/// vnitrni prepis na novou URL, nebo presmerovani prohlizece.
	/// </summary>
	public class UrlRewriteMicropipelineModule : IHttpModule
	{
		/// <summary>
		/// Klic v HttpContext.Items: pozadavek uz retezcem prosel a dalsi pruchod (po prepisu) se vynecha.
		/// </summary>
		public const string BypassItemKey = "UrlRewriteMicropipeline.Bypass";

		private static readonly object _SyncRoot = new object();
		/// <summary>
		/// Shared by all HttpApplication instances, filled lazily under _SyncRoot and never rebuilt
		/// once set.
		/// </summary>
		private static List<IMicromodule> _Micromodules;

		public void Init(HttpApplication application)
		{
			// Init runs for each pooled HttpApplication, so each instance subscribes its own
			// handler while the chain stays static.
			application.BeginRequest += new EventHandler(Application_BeginRequest);
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Micromoduly ze sekce web.config (jednou za aplikaci); modul, jehoz Init vrati false, se nepouzije.
		/// </summary>
		private static List<IMicromodule> Micromodules
		{
			get
			{
				// Double-checked: the outer test skips the lock once the chain is loaded, and the
				// inner one stops threads that waited on the lock from building it again. The list
				// is published only when complete.
				if (_Micromodules == null)
				{
					lock (_SyncRoot)
					{
						if (_Micromodules == null)
						{
							List<IMicromodule> micromodules = new List<IMicromodule>();
							UrlRewriteMicropipelineSection section = UrlRewriteMicropipelineSection.Section;
							if (section != null)
							{
								foreach (MicromoduleConfigurationElement element in section.Micromodules)
								{
									if (!element.Enabled)
										continue;
									// If creation or Init throws, the exception leaves the getter
									// with _Micromodules still null, so the next request tries
									// again.
									IMicromodule micromodule = CreateMicromodule(element);
									if (micromodule.Init(HttpRuntime.AppDomainAppVirtualPath))
										micromodules.Add(micromodule);
								}
							}
							_Micromodules = micromodules;
						}
					}
				}
				return _Micromodules;
			}
		}

		/// <summary>
		/// Instance micromodulu: sestaveni souborem .dll z bin aplikace, jinak jmenem sestaveni.
		/// </summary>
		public static IMicromodule CreateMicromodule(MicromoduleConfigurationElement element)
		{
			// A name ending in .dll is taken as a file in the application's bin directory;
			// anything else is handed to the loader as an assembly name.
			if (element.Assembly.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
				return (IMicromodule)Activator.CreateInstanceFrom(Path.Combine(HttpRuntime.BinDirectory, element.Assembly), element.Type).Unwrap();
			return (IMicromodule)Activator.CreateInstance(element.Assembly, element.Type).Unwrap();
		}

		/// <summary>
		/// Pruchod URL retezcem micromodulu.
		/// </summary>
		public static MicroContext Run(Uri url, string httpMethod)
		{
			MicroContext context = new MicroContext(url, httpMethod);
			foreach (IMicromodule micromodule in Micromodules)
			{
				// Micromodules that are not thread-safe are called under a lock on the instance
				// itself, so only one request at a time runs through each of them.
				if (micromodule.IsThreadSafe)
					micromodule.ProcessRequest(context);
				else
					lock (micromodule)
						micromodule.ProcessRequest(context);
				// The test follows each call, so the micromodule that sets EndMicroPipeline still
				// runs, and its changes stay in the context.
				if (context.EndMicroPipeline)
					break;
			}
			return context;
		}

		private void Application_BeginRequest(object sender, EventArgs e)
		{
			HttpApplication application = (HttpApplication)sender;
			HttpContext http = application.Context;
			// Requests that Rewrite marked are not passed through the chain again.
			if (http.Items[BypassItemKey] != null)
				return;
			MicroContext context = Run(http.Request.Url, http.Request.HttpMethod);
			if (context.Url == null)
				return;
			// A relative result is resolved against the original URL; "cart?id=5" against a URL
			// ending in /shop/item replaces item with cart.
			Uri target = context.Url.IsAbsoluteUri ? context.Url : new Uri(context.OriginalUrl, context.Url);
			switch (context.Redirection)
			{
				case RedirectionType.IISRewriteRewritePath:
				case RedirectionType.ServerTransfer:
					Rewrite(http, target, context);
					break;
				// The controlled types redirect only when EndRequest is set, and otherwise rewrite
				// like the server-side types.
				case RedirectionType.ControlledPermanent:
					if (context.EndRequest)
						Redirect(application, target, 301);
					else
						Rewrite(http, target, context);
					break;
				case RedirectionType.ControlledTemporaryRedirect:
					if (context.EndRequest)
						Redirect(application, target, 302);
					else
						Rewrite(http, target, context);
					break;
				case RedirectionType.Http301Moved:
					Redirect(application, target, 301);
					break;
				case RedirectionType.Http302Found:
				case RedirectionType.ResponseRedirect:
					Redirect(application, target, 302);
					break;
				case RedirectionType.Http307TemporaryRedirect:
					Redirect(application, target, 307);
					break;
				// A 404 ends the request with an empty body, and target is not used.
				case RedirectionType.Http404NotFound:
					http.Response.StatusCode = 404;
					application.CompleteRequest();
					break;
				case RedirectionType.HTMLMeta:
					// The URL is attribute-encoded here and string-encoded with quotes in the
					// script case, so quotes in it cannot end the markup early.
					WritePage(application, "<meta http-equiv=\"refresh\" content=\"0; url=" + HttpUtility.HtmlAttributeEncode(target.ToString()) + "\" />");
					break;
				case RedirectionType.HTMLJavaScript:
					WritePage(application, "<script type=\"text/javascript\">window.location.replace(" + HttpUtility.JavaScriptStringEncode(target.ToString(), true) + ");</script>");
					break;
			}
		}

		private static void Rewrite(HttpContext http, Uri target, MicroContext context)
		{
			// The mark is set before RewritePath so that the rewritten request is not run through
			// the chain.
			if (context.BypassMicropipelineAfterRedirection)
				http.Items[BypassItemKey] = true;
			// Uri.Query starts with '?', which is cut off because RewritePath takes the query
			// string without it.
			string query = target.Query.Length > 0 ? target.Query.Substring(1) : string.Empty;
			// Only the path and query of target are used; scheme, host and fragment are dropped,
			// and the path info is empty.
			http.RewritePath(target.AbsolutePath, string.Empty, query);
		}

		private static void Redirect(HttpApplication application, Uri target, int status)
		{
			HttpResponse response = application.Context.Response;
			// Clear drops anything already buffered, and CompleteRequest then skips the rest of
			// the pipeline, so only the status and the Location header go out.
			response.Clear();
			response.StatusCode = status;
			response.RedirectLocation = target.ToString();
			application.CompleteRequest();
		}

		private static void WritePage(HttpApplication application, string head)
		{
			HttpResponse response = application.Context.Response;
			response.Clear();
			response.ContentType = "text/html";
			response.Write("<html><head>" + head + "</head><body></body></html>");
			application.CompleteRequest();
		}
	}
}
