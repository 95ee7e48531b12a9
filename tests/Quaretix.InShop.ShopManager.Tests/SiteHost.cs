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

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
