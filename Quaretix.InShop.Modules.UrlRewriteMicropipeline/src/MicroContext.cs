using System;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Kontext jednoho pruchodu retezcem micromodulu: zpracovavana URL a puvodni URL pozadavku,
	/// co se ma s pozadavkem stat (Redirection) a zda retezec (EndMicroPipeline) ci pozadavek
	/// (EndRequest) konci.
	/// </summary>
	public class MicroContext
	{
		private Uri _Url;
		private QueryStringItemsCollection _QueryStringItems;

		/// <summary>
		/// Zpracovavana URL (absolutni); micromodul ji muze nahradit (i relativni URL, ta se vztahuje k puvodni).
		/// </summary>
		public Uri Url
		{
			get { return _Url; }
			set
			{
				_Url = value;
				_QueryStringItems = null;
			}
		}

		public Uri OriginalUrl { get; private set; }

		/// <summary>
		/// Metoda HTTP pozadavku (GET, POST...).
		/// </summary>
		public string HttpMethod { get; private set; }

		/// <summary>
		/// Co se ma s pozadavkem stat po pruchodu retezcem (pole: micromoduly ho plni jako out parametr).
		/// </summary>
		public RedirectionType Redirection = RedirectionType.None;

		/// <summary>
		/// Dalsi micromoduly se uz nevolaji.
		/// </summary>
		public bool EndMicroPipeline { get; set; }

		/// <summary>
		/// Po presmerovani konci i pozadavek.
		/// </summary>
		public bool EndRequest { get; set; }

		/// <summary>
		/// Pozadavek na novou adresu uz retezcem micromodulu neprochazi.
		/// </summary>
		public bool BypassMicropipelineAfterRedirection { get; set; }

		/// <summary>
		/// Domena pozadavku vyzaduje HTTPS.
		/// </summary>
		public bool HTTPSRequired { get; set; }

		/// <summary>
		/// Parametry dotazu zpracovavane URL (bez dotazu prazdne).
		/// </summary>
		public QueryStringItemsCollection QueryStringItems
		{
			get
			{
				if (_QueryStringItems == null && _Url != null)
				{
					string query = _Url.IsAbsoluteUri ? _Url.Query : (_Url.OriginalString.IndexOf('?') >= 0 ? _Url.OriginalString.Substring(_Url.OriginalString.IndexOf('?')) : string.Empty);
					_QueryStringItems = new QueryStringItemsCollection(query);
				}
				return _QueryStringItems;
			}
		}

		/// <summary>
		/// Kontext pozadavku s URL a metodou HTTP.
		/// </summary>
		public MicroContext(Uri url, string httpMethod)
		{
			_Url = url;
			OriginalUrl = url;
			HttpMethod = httpMethod;
		}

		private MicroContext()
		{
		}

		/// <summary>
		/// Kontext bez HTTP pozadavku: jen URL (absolutni, nebo relativni k aplikaci).
		/// </summary>
		public static MicroContext CreateSimpleMicroContext(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				uri = new Uri(new Uri("http://localhost/"), url);
			return new MicroContext(uri, "GET");
		}
	}
}
