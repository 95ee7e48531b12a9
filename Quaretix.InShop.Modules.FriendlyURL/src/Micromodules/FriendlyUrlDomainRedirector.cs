/*
 * Asks the friendly-URL manager whether the request must move to another host, another protocol,
 * or both. It builds the target from the original URL and redirects, ending pipeline and request,
 * unless a guard blocks it. When both changes apply, the host redirection type is the one used.
 * Separately, an HTTPS request for which the manager reports a required protocol redirection is
 * flagged as HTTPS-required.
 */
using System;
using System.Web;
using System.Web.Security;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DatabaseLayer.Procedures;
using Quaretix.InShop.DatabaseLayer;
using Statistics;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  public class FriendlyUrlDomainRedirector : IMicromodule
  {
    #region IMicromodule Members

    public bool IsThreadSafe
    {
      get { return true; }
    }

    public bool Init(string AppVirtualPath)
    {
      return true;
    }

    public void ProcessRequest(MicroContext Context)
    {
      FriendlyURLManager friendlyURLManager = FriendlyURLManager.Current;

      URLParser currentURL = new URLParser(Context.Url);
      // Set when the raw query string contains "ForcedDebugLog=1" as a substring; it is passed to
      // the manager checks and log writes to force debug output.
      bool test = false;
      
      RedirectionType domainRedirectionType;
      string hostToRedirect;
      RedirectionType protocolRedirectionType;
      string protocolToRedirect;
      int protocolPortToRedirect;
      //
      //

      #region pomoci masky domeny

      #region debug

      if (currentURL.QueryString != null && currentURL.QueryString.Contains("ForcedDebugLog=1")) test = true;
      #endregion

      bool isHostRedirectionRequired = friendlyURLManager.IsNecessaryDomainRedirection(currentURL, out domainRedirectionType, out hostToRedirect, test);
      bool isProtocolRedirectionRequired = friendlyURLManager.IsNecessaryProtocolRedirection(currentURL, out protocolRedirectionType, out protocolToRedirect, out protocolPortToRedirect, test);
      // Both checks have already run, so their out values are set whichever one matched.
      if (isHostRedirectionRequired | isProtocolRedirectionRequired)
      {
        // Starts from Context.OriginalUrl rather than the possibly rewritten Context.Url.
        URLParser redirectedURL = new URLParser(Context.OriginalUrl);
        if (isHostRedirectionRequired)
        {
          redirectedURL.Host = hostToRedirect;
          // Absolute form is needed so the new host appears in the assembled URL.
          redirectedURL.IsRelative = false;
        }
        if (isProtocolRedirectionRequired)
        {
          redirectedURL.Protocol = protocolToRedirect;
          redirectedURL.Port = protocolPortToRedirect;
        }

        // Three guards cancel the redirect: a disableredirect=1 query parameter, an empty target
        // host, and a target whose host and protocol equal the current ones (case-insensitive). In
        // the last case a port-only change is also blocked.
        if (currentURL.QueryStringItems["disableredirect"] == "1")
        {
          friendlyURLManager.DebugLog.Write("Blokuji pokus o presmerovani na jinou domenu - zakaz parametrem.", LoggingPriority.HIGH, test);
        }
        else if (string.IsNullOrEmpty(redirectedURL.Host))
        {
          friendlyURLManager.DebugLog.Write("Blokuji pokus o presmerovani na jinou domenu - prazdny retezec cilove domeny.", LoggingPriority.HIGH, test);
        }
        else if (string.Compare(currentURL.Host, redirectedURL.Host, true) == 0 &&
            string.Compare(currentURL.Protocol, redirectedURL.Protocol, true) == 0)
        {
          // Prevent infinite loop.
          friendlyURLManager.DebugLog.Write("Blokuji pokus o presmerovani domeny z " + currentURL.Host + " na tu samou.", LoggingPriority.HIGH, test);
        }
        else
        {
          String redText = "Presmerovani URL " + currentURL.ToString() + " na " + redirectedURL.ToString() + " pomoci ";
          if (isHostRedirectionRequired)
          {
            // With both redirections required, this branch wins and the protocol redirection type
            // is ignored.
            Context.Redirection = domainRedirectionType;
            redText += "domainRedirection " + domainRedirectionType.ToString();
          }
          else
          {
            Context.Redirection = protocolRedirectionType;
            redText += "protocolRedirection " + protocolRedirectionType.ToString();
          }

          friendlyURLManager.DebugLog.Write(redText, LoggingPriority.HIGH, test);

          // Counts every redirect that is actually issued in the global statistics.
          GlobalStats._Stats.RedirectedRequests.Inc();
          //
          Context.Url = new Uri(redirectedURL.ToString());
          // Ending the request as well as the pipeline means no later micromodule rewrites the
          // redirect target.
          Context.EndMicroPipeline = true;
          Context.EndRequest = true;
        }
      }
      // Uses Context.Url, which may already have been replaced by the redirect above.
      if (Context.Url.Scheme == Uri.UriSchemeHttps)
      {
        ProtocolRedirectionSettings protocolSettings;
        if (friendlyURLManager.IsRequiredProtocolRedirection(currentURL, out protocolSettings))
        {
          Context.HTTPSRequired = true;
        }
      }
      #endregion
    }

    #endregion
  }
}
