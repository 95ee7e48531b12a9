/*
 * Turns links into absolute URLs both during a web request and in background work where
 * HttpContext.Current is null. DomainForSeo and SchemeForSeo, when set, override the host and
 * scheme that would come from the request. Without a request they are the only source besides the
 * "http" default. The instance GetAbsoluteUrl overloads choose the domain, application URL,
 * current path and scheme, then pass them to the static five-argument overload, which builds the
 * string.
 */
using System;
using System.Web;

namespace Quaretix.InShop.Modules
{
    public class UrlPath2
    {

        public string DomainForSeo { get; set; }
        public string SchemeForSeo { get; set; }
        public string GetApplicationUrl()
        {
            // prace na pozadi nez nie ma request
            if (HttpContext.Current == null) // nastavimy to ako seo
            {
                // Without a request, the scheme is SchemeForSeo or else "http", and the
                // application root is fixed at "/inshop" under the current domain.
                string scheme = "http";
                if (!String.IsNullOrEmpty(this.SchemeForSeo))
                    scheme = this.SchemeForSeo;

                return scheme + "://" + GetCurrentDomain() + "/inshop";
            }

            return UrlPath.GetApplicationUrl();
        }

        public string GetCurrentDomain()
        {

            // A set DomainForSeo wins even inside a request.
            if (!String.IsNullOrEmpty(DomainForSeo))
                return DomainForSeo;

            // With no request and no SEO domain, the host is empty.
            if (HttpContext.Current == null)
                return string.Empty;

            return UrlPath.GetCurrentDomain();
        }

        public string GetAbsoluteUrl(string relativeUrl, string Domain)
        {
            if (relativeUrl != null && (relativeUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                  || relativeUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                return relativeUrl;
            }
            else if (HttpContext.Current != null && HttpContext.Current.Request != null && relativeUrl != null)
            {

                // The current request path gives the folder that a plain relative link "a.png"
                // resolves against.
                return GetAbsoluteUrl(relativeUrl,   Domain, GetApplicationUrl(), HttpContext.Current.Request.Path);

            }
            else if (relativeUrl != null && (relativeUrl.StartsWith("/") || relativeUrl.StartsWith("~/")))
            {
                // Without a request there is no current path, so only "/" and "~/" links are
                // resolved, with an empty path. Any other link yields null.
                string scheme = "http";
                if (!String.IsNullOrEmpty(this.SchemeForSeo))
                    scheme = this.SchemeForSeo;

                return GetAbsoluteUrl(relativeUrl, Domain, GetApplicationUrl(), string.Empty, scheme);
            }
            else
                return null;
        }

        public string GetAbsoluteUrl(string relativeUrl)  
        {
            return GetAbsoluteUrl(relativeUrl, GetCurrentDomain());

        }

        public string GetAbsoluteUrl(string relativeUrl, string domainUrl, string applicationUrl, string currentPath)
        {
            // The request's own scheme is used when there is a request, but SchemeForSeo still
            // overrides it.
            string scheme = "http";
            if (HttpContext.Current != null)
                scheme = HttpContext.Current.Request.Url.Scheme;

            if (!String.IsNullOrEmpty(this.SchemeForSeo))
                scheme = this.SchemeForSeo;

            return GetAbsoluteUrl(relativeUrl, domainUrl,   applicationUrl, currentPath, scheme);
             
        }

        public static string GetAbsoluteUrl(string relativeUrl, string domainUrl, string applicationUrl, string currentPath, string scheme)
        {
            if (relativeUrl == null)
            {
                return null;
            }
            else
            {

                // A trailing colon is dropped, so "https:" becomes "https" before "://" is
                // appended.
                if (!string.IsNullOrEmpty(scheme) && scheme.EndsWith(":"))
                    scheme = scheme.Substring(0, scheme.Length - 1);

                if (relativeUrl.StartsWith("/"))
                {

                    // Rooted links go directly under the domain: "/img/a.png" on domain "shop/"
                    // gives the scheme plus "://shop/img/a.png".
                    return scheme + "://" + domainUrl.TrimEnd('/') + relativeUrl;
                }
                else if (relativeUrl.StartsWith("~/"))
                {
                    // "~/" links hang off the application URL: "~/img/a.png" with an application
                    // URL ending in "/inshop/" gives ".../inshop/img/a.png".
                    return applicationUrl.TrimEnd('/') + relativeUrl.TrimStart('~');
                }

                // Other links resolve against the folder of currentPath. "/inshop/cat/list.aspx"
                // is cut at its last slash to "/inshop/cat" and trimmed to "inshop/cat", so
                // "a.png" becomes the host plus "/inshop/cat/a.png". An empty path puts the link
                // directly under the host.
                string currentUrl = currentPath;
                int end = currentUrl.LastIndexOf("/");
                if (end >= 0)
                {
                    currentUrl = currentUrl.Substring(0, end);
                }

                currentUrl = currentUrl.Trim('/');
                // A domainUrl that already carries a scheme keeps it; a bare host gets the scheme.
                string hostUrl = domainUrl.Contains("://") ? domainUrl.TrimEnd('/') : scheme + "://" + domainUrl.TrimEnd('/');
                return hostUrl  + "/"+ (currentUrl.Length > 0 ? currentUrl + "/" : "") +relativeUrl;
            }
        }
    }
}
