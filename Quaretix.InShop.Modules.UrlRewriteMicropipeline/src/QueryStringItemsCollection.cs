using System;
using System.Collections.Generic;
using System.Web;

namespace Quaretix.InShop.Modules.UrlRewriteMicropipeline
{
	/// <summary>
	/// Parametry dotazu URL (jmeno -&gt; hodnota, jmena bez ohledu na velikost pismen).
	/// </summary>
	public class QueryStringItemsCollection : Dictionary<string, string>
	{
		public QueryStringItemsCollection()
			: base(StringComparer.OrdinalIgnoreCase)
		{
		}

		/// <summary>
		/// Parametry z casti dotazu URL ("?a=1&amp;b=2" nebo "a=1&amp;b=2"); opakovany parametr ma posledni hodnotu.
		/// </summary>
		public QueryStringItemsCollection(string query)
			: this()
		{
			if (string.IsNullOrEmpty(query))
				return;
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int eq = pair.IndexOf('=');
				string name = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				this[name] = eq < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}

		/// <summary>
		/// Cast dotazu URL bez otazniku ("a=1&amp;b=2").
		/// </summary>
		public override string ToString()
		{
			List<string> pairs = new List<string>(Count);
			foreach (KeyValuePair<string, string> item in this)
				pairs.Add(HttpUtility.UrlEncode(item.Key) + "=" + HttpUtility.UrlEncode(item.Value ?? string.Empty));
			return string.Join("&", pairs.ToArray());
		}
	}
}
