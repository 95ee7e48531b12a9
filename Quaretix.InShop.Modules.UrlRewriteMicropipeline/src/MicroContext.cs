using System;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Kontext jednoho pruchodu retezcem micromodulu: zpracovavana URL a puvodni URL pozadavku.
	/// </summary>
	public class MicroContext
	{
		public Uri Url { get; set; }

		public Uri OriginalUrl { get; private set; }

		/// <summary>
		/// Kontext bez HTTP pozadavku: jen URL (absolutni, nebo relativni k aplikaci).
		/// </summary>
		public static MicroContext CreateSimpleMicroContext(string url)
		{
			MicroContext ctx = new MicroContext();
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				uri = new Uri(new Uri("http://localhost/"), url);
			ctx.Url = uri;
			ctx.OriginalUrl = uri;
			return ctx;
		}
	}
}
