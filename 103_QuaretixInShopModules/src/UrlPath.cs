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
    }
}
