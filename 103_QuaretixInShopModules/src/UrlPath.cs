using System;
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
    }
}
