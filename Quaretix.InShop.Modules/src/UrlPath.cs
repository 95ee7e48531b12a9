using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Absolute addresses of the shop taken from the current HTTP request.
    /// </summary>
    public class UrlPath
    {
        /// <summary>
        /// Host of the current request, with the port when it is not the scheme's default one,
        /// e.g. "shop.example.cz" or "127.0.0.1:8080".
        /// </summary>
        public static string GetCurrentDomain()
        {
            Uri url = HttpContext.Current.Request.Url;
            return url.IsDefaultPort ? url.Host : url.Host + ":" + url.Port;
        }

        /// <summary>
        /// Absolute address of the web application root without a trailing slash, e.g.
        /// "http://shop.example.cz/inshop".
        /// </summary>
        public static string GetApplicationUrl()
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.Scheme + "://" + GetCurrentDomain() + request.ApplicationPath.TrimEnd('/');
        }

        /// <summary>
        /// True for an address without a scheme or host (e.g. "image/a.jpg", "/image/a.jpg",
        /// "~/image/a.jpg"); false for "http://...", "//host/..." and "data:" addresses and for an
        /// empty one.
        /// </summary>
        public static bool IsRelativeUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.StartsWith("//") || url.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
                return false;
            return !Uri.IsWellFormedUriString(url, UriKind.Absolute);
        }

        /// <summary>
        /// Absolute address of an application path: "~" and "~/..." (also "~//...") are taken from
        /// the application root, e.g. "~/image/a.jpg" gives "http://shop.example.cz/inshop/image/a.jpg";
        /// any other address is returned as it is.
        /// </summary>
        public static string ResolveAbsoluteUrl(string url)
        {
            if (url == null || !url.StartsWith("~"))
                return url;
            string path = url.Substring(1).TrimStart('/');
            return GetApplicationUrl() + (path.Length > 0 ? "/" + path : string.Empty);
        }

        /// <summary>
        /// Joins parts of a path with single slashes, e.g. ("~/catalogue", "levels", "a.jpg") gives
        /// "~/catalogue/levels/a.jpg"; empty parts are skipped, the first part keeps its start
        /// ("~/", "/", "http://...").
        /// </summary>
        public static string Combine(params string[] parts)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string part in parts)
            {
                if (string.IsNullOrEmpty(part))
                    continue;
                if (sb.Length == 0)
                {
                    sb.Append(part);
                    continue;
                }
                string piece = part.TrimStart('/');
                if (sb[sb.Length - 1] != '/')
                    sb.Append('/');
                sb.Append(piece);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Base address and a relative path joined with one slash; an absolute path is returned as it is.
        /// </summary>
        public static string SimpleCombine(string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(baseUrl) || StartsHttpProtocol(path) || StartsHttpsProtocol(path))
                return path;
            if (string.IsNullOrEmpty(path))
                return baseUrl;
            return baseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }

        public static string UrlEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }

        /// <summary>
        /// "~/..." as a path from the server root ("~/scripts/shop.aspx" in the application /inshop gives
        /// "/inshop/scripts/shop.aspx"); other paths are returned as they are.
        /// </summary>
        public static string MakeVirtualPathAppAbsolute(string path)
        {
            if (path == null || !path.StartsWith("~"))
                return path;
            string appPath = HttpRuntime.AppDomainAppVirtualPath;
            if (string.IsNullOrEmpty(appPath))
                appPath = "/";
            string rest = path.Substring(1).TrimStart('/');
            return appPath.TrimEnd('/') + "/" + rest;
        }

        /// <summary>
        /// Absolute address of a path of the shop (see ResolveAbsoluteUrl); a path from the server root
        /// ("/inshop/...") gets the scheme and host of the request.
        /// </summary>
        public static string GetAbsoluteUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || !IsRelativeUrl(url))
                return url;
            if (url.StartsWith("~"))
                return ResolveAbsoluteUrl(url);
            HttpRequest request = HttpContext.Current.Request;
            if (url.StartsWith("/"))
                return request.Url.Scheme + "://" + GetCurrentDomain() + url;
            return new Uri(request.Url, url).ToString();
        }

        /// <summary>
        /// Absolute address of a path of the shop on the given domain (UrlPath2.GetAbsoluteUrl).
        /// </summary>
        public static string GetAbsoluteUrl(string url, string domain)
        {
            return new UrlPath2().GetAbsoluteUrl(url, domain);
        }

        /// <summary>
        /// Name of the file a URL names ("a/b.png?x=1" gives "b.png").
        /// </summary>
        public static string GetFileName(string url)
        {
            string path = RemoveParameters(url);
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Name of the file a URL names without its extension ("a/b.png" gives "b").
        /// </summary>
        public static string GetFileNameWithoutExtension(string url)
        {
            string name = GetFileName(url);
            string extension = GetExtension(name);
            return name.Substring(0, name.Length - extension.Length);
        }

        /// <summary>
        /// Extension of the file a URL names, with the dot ("a/b.png?x=1" gives ".png"), else empty.
        /// </summary>
        public static string GetExtension(string url)
        {
            string path = RemoveParameters(url);
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            int slash = path.LastIndexOf('/');
            int dot = path.LastIndexOf('.');
            return dot > slash ? path.Substring(dot) : string.Empty;
        }

        /// <summary>
        /// URL without its query string and fragment.
        /// </summary>
        public static string RemoveParameters(string url)
        {
            if (url == null)
                return null;
            int pos = url.IndexOfAny(new char[] { '?', '#' });
            return pos < 0 ? url : url.Substring(0, pos);
        }

        /// <summary>
        /// Parameters of the query string of a URL, decoded (a key without value gets an empty value);
        /// a URL without query gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetQueryParameters(string url)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (url == null)
                return result;
            int pos = url.IndexOf('?');
            if (pos < 0)
                return result;
            string query = url.Substring(pos + 1);
            int hash = query.IndexOf('#');
            if (hash >= 0)
                query = query.Substring(0, hash);
            foreach (string pair in query.Replace("&amp;", "&").Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(eq + 1));
                result[key] = value;
            }
            return result;
        }

        /// <summary>
        /// Query string without "?" from parameters, values taken as they are.
        /// </summary>
        public static string CreateQSFromDictionary(Dictionary<string, string> parameters)
        {
            return CreateQSFromDictionary(parameters, false);
        }

        /// <summary>
        /// Query string without "?" from parameters; with encode, keys and values are URL-encoded.
        /// </summary>
        public static string CreateQSFromDictionary(Dictionary<string, string> parameters, bool encode)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in parameters)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(encode ? HttpUtility.UrlEncode(item.Key) : item.Key);
                sb.Append('=');
                sb.Append(encode ? HttpUtility.UrlEncode(item.Value ?? string.Empty) : item.Value);
            }
            return sb.ToString();
        }

        public static bool StartsHttpProtocol(string url)
        {
            return url != null && url.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
        }

        public static bool StartsHttpsProtocol(string url)
        {
            return url != null && url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }
    }
}
