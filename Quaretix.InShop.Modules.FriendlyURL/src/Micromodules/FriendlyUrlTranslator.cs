/*
 * Asks the initialized friendly-URL manager to translate the request's friendly URL into its
 * native form. On success it stores the result as a relative URL, marks a controlled permanent
 * redirect and stops further micromodules.
 */
using System;
using System.Web;
using System.Web.Security;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;
using Quaretix.InShop.Misc.Exceptions;
using ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  public class FriendlyUrlTranslator : IMicromodule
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
      friendlyURLManager.CheckIsInitialized();

      URLParser currentURL = new URLParser(Context.Url);
      URLParser newURL;
      RedirectionType redirection;

      if (friendlyURLManager.FriendlyURLToNativeURL(currentURL, out redirection, out newURL))
      {
        Context.Redirection = RedirectionType.ControlledPermanent;
        newURL.IsRelative = true;
        // IsRelative is set first so ToString omits scheme and host, which the UriKind.Relative
        // constructor requires.
        Context.Url = new Uri(newURL.ToString(), UriKind.Relative);
        Context.EndMicroPipeline = true;
        Context.BypassMicropipelineAfterRedirection = true;
      }
    }
    #endregion
  }
}
