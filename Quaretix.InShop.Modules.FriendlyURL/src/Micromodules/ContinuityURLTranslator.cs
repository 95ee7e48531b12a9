/*
 * Looks up the request URL in the friendly-URL manager's continuity data. On a match it rewrites
 * the context URL to the object's friendly URL and marks a controlled permanent redirect. Init
 * enables the module only under an "/inshop" application path. ProcessRequest requires the manager
 * to be initialized before the lookup. It logs the outcome at NORMAL priority from a finally
 * block, so the result line is also attempted when the lookup throws.
 */
using System;
using System.Web;
using System.Web.Security;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  /// <summary>
  /// Translator for friendly URLs with Old URL Continuity.
  /// </summary>
  public class ContinuityURLTranslator : IMicromodule
  {
    public static string WebConfigName
    {
      get { return "ContinuityURL"; }
    }

    public bool IsThreadSafe
    {
      get { return true; }
    }

    /// <summary>
    /// Trailing slash is removed before the case-insensitive suffix test, e.g. "/InShop/" becomes
    /// "/InShop", lowercases to "/inshop" and returns true, while "/shop" returns false.
    /// </summary>
    public bool Init(string AppVirtualPath)
    {
      AppVirtualPath = VirtualPathUtility.RemoveTrailingSlash(AppVirtualPath);
      //
      return AppVirtualPath.ToLower().EndsWith("/inshop");
    }

    public void ProcessRequest(MicroContext Context)
    {
      // Get FriendlyURLManager object
      FriendlyURLManager FriendlyURLManager = FriendlyURLManager.Current;
      FriendlyURLManager.CheckIsInitialized();

      // Create micro urls
      URLParser URLParser = new URLParser(Context.Url);
      URLData_Ex URLData = null;

      if (FriendlyURLManager.DebugLogLoggingPriorityTest(LoggingPriority.NORMAL))
      {
        FriendlyURLManager.DebugLog.Write("ContinuityURLTranslator(" + URLParser.ToString() + ") ...");
      }

      bool modulechanged = false;

      try
      {
        // On success URLData supplies the object ID, its RefersTo type (lowercased here) and the
        // query parameters used to build the friendly URL; the redirection type that call writes
        // into Context.Redirection is overwritten further down.
        if (FriendlyURLManager.ContinuityURLToDataURL(URLParser, out URLData))
        {
          // Vytvorime sestaveni adresy
          URLParser Url = new URLParser(FriendlyURLManager.GetUrlForRedirectionToFriendlyUrl(URLData.ID.ToString(),
                                                                                                   URLData.RefersTo.
                                                                                                     ToString().
                                                                                                     ToLower(),
                                                                                                   URLData.QueryStringParamsAsDictionary,
                                                                                                   out Context.
                                                                                                      Redirection));
          // Making the URL relative drops protocol and host, so combining it with the current
          // Context.Url keeps the request's own scheme and host.
          Url.IsRelative = true;
          // sestaveni plne url cilu
          Context.Url = new Uri(Context.Url, Url.ToString());
          //
          // Presmerujeme pozadavek a ukoncime ...
          Context.Redirection = RedirectionType.ControlledPermanent;
          // Later micromodules are skipped and the pipeline ends, but the request itself is not
          // ended here.
          Context.BypassMicropipelineAfterRedirection = true;
          Context.EndMicroPipeline = true;
          Context.EndRequest = false;

          // Selects which of the two log lines the finally block writes.
          modulechanged = true;
        }
      }
      finally
      {
        #region Log

        // Any exception from logging is swallowed, so it can neither hide an exception from the
        // lookup nor fail an otherwise finished request.
        try
        {
          if (FriendlyURLManager.DebugLogLoggingPriorityTest(LoggingPriority.NORMAL))
          {
            if (!string.IsNullOrEmpty(Context.Url.ToString()))
            {
              if (modulechanged)
                FriendlyURLManager.DebugLog.Write("... " + URLParser.ToString() + " => " + Context.Url.ToString());
              else
                FriendlyURLManager.DebugLog.Write("... " + URLParser.ToString() +
                                                  " => continuity not found!");
            }
          }
        }
        catch
        {
        }

        #endregion
      }
    }
  }
}
