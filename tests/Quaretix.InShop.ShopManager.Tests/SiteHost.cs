using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Quaretix.InShop.ShopManager.Tests
{
	/// <summary>
	/// The test site's ASP.NET application (ApplicationHost) in its own application domain: requests of its pages.
	/// </summary>
	public class SiteHost : MarshalByRefObject
	{
		public string Get(string page, string query)
		{
			using (StringWriter output = new StringWriter())
			{
				HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, output));
				return output.ToString();
			}
		}

		/// <summary>
		/// A request that posts a form ("name=value&amp;...", URL-encoded).
		/// </summary>
		public string Post(string page, string query, string form)
		{
			using (StringWriter output = new StringWriter())
			{
				HttpRuntime.ProcessRequest(new FormRequest(page, query, output, form));
				return output.ToString();
			}
		}

		private class FormRequest : SimpleWorkerRequest
		{
			private readonly byte[] _Body;

			public FormRequest(string page, string query, TextWriter output, string form) : base(page, query, output)
			{
				_Body = System.Text.Encoding.UTF8.GetBytes(form);
			}

			public override string GetHttpVerbName()
			{
				return "POST";
			}

			public override string GetKnownRequestHeader(int index)
			{
				if (index == HeaderContentType)
					return "application/x-www-form-urlencoded";
				if (index == HeaderContentLength)
					return _Body.Length.ToString();
				return base.GetKnownRequestHeader(index);
			}

			public override byte[] GetPreloadedEntityBody()
			{
				return _Body;
			}

			public override int GetPreloadedEntityBodyLength()
			{
				return _Body.Length;
			}

			public override bool IsEntireEntityBodyIsPreloaded()
			{
				return true;
			}
		}

		/// <summary>
		/// A request of a visitor who brings his cookies ("name=value; ..."); cookies holds then those the page set. The
		/// page may lie in a folder of the site.
		/// </summary>
		public string Get(string page, string query, ref string cookies)
		{
			using (StringWriter output = new StringWriter())
			{
				VisitorRequest request = new VisitorRequest(page, query, output, cookies);
				HttpRuntime.ProcessRequest(request);
				cookies = request.Cookies;
				return output.ToString();
			}
		}

		private class VisitorRequest : SimpleWorkerRequest
		{
			public string Cookies;
			private readonly string _Page;

			public VisitorRequest(string page, string query, TextWriter output, string cookies) : base(page, query, output)
			{
				Cookies = cookies;
				_Page = "/" + page;
			}

			// a page in a folder of the site (scripts/shop.aspx) is that page, not the folder with a path info
			public override string GetFilePath()
			{
				return _Page;
			}

			public override string GetUriPath()
			{
				return _Page;
			}

			public override string GetPathInfo()
			{
				return string.Empty;
			}

			public override string GetFilePathTranslated()
			{
				return Path.Combine(GetAppPathTranslated(), _Page.Substring(1).Replace('/', Path.DirectorySeparatorChar));
			}

			public override string GetKnownRequestHeader(int index)
			{
				return index == HeaderCookie ? Cookies : base.GetKnownRequestHeader(index);
			}

			public override void SendKnownResponseHeader(int index, string value)
			{
				if (index == HeaderSetCookie)
					SetCookie(value);
				base.SendKnownResponseHeader(index, value);
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				if (string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase))
					SetCookie(value);
				base.SendUnknownResponseHeader(name, value);
			}

			private void SetCookie(string header)
			{
				string cookie = header.Split(';')[0].Trim();
				Cookies = string.IsNullOrEmpty(Cookies) ? cookie : Cookies + "; " + cookie;
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
