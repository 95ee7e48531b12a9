/*
 * Redirects native shop URLs, identified by their query-string parameters, to friendly URLs. It
 * does nothing when the manager is missing or disabled, or for JSONResult requests. It also does
 * nothing when the settings turn redirection off and ForcedRedirectToFriendlyUrl does not force
 * it. Product-detail and change-level actions with an object id take precedence, then action-rule
 * URLs, and last a script rule matched by the request path. The branch that applies sets the URL
 * and ends the pipeline but lets the request continue.
 */
using System;
using System.Web;
using System.Web.Security;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;

using InShopModuleInterface;
using InShopModuleInterface.ThirdPartyModules;
using Quaretix.InShop.IdManagement;
using DynSql;
using BussinesLayer;
using ShopManager;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  public class NativeUrlToFriendlyUrl : IMicromodule
  {
    #region IMicromodule Members

    public bool IsThreadSafe
    {
      get { return true; }
    }

    /// <summary>
    /// Same test as the other translators: "/InShop/" passes, any path not ending in "/inshop"
    /// disables the module.
    /// </summary>
    public bool Init(string AppVirtualPath)
    {
      //
      AppVirtualPath = VirtualPathUtility.RemoveTrailingSlash(AppVirtualPath);
      //
      return AppVirtualPath.ToLower().EndsWith("/inshop");
    }

    public void ProcessRequest(MicroContext Context)
    {
      // Get FriendlyURLManager object
      FriendlyURLManager friendlyURLManager = FriendlyURLManager.Current;
      //
      if (friendlyURLManager == null || !friendlyURLManager.Enabled)
        return;


      QueryStringItemsCollection QSICollection = Context.QueryStringItems;
      if (!friendlyURLManager.Settings.RedirectToFriendlyUrl)
      {
        if (!getForcedRedirectToFriendlyUrlParam(QSICollection))
        {
          return;
        }
      }
      

      bool redirect = false;
      int scriptId = -1;

      bool isJson = getIsJsonParam(QSICollection);
      if (isJson) return;
        
      // True for every path except "/inshop/scripts/shop.aspx" (case-insensitive). Such paths must
      // match a script rule or the module returns at once, while shop.aspx itself goes straight to
      // the query-string checks.
      bool fromScripts = (String.Compare(Context.Url.AbsolutePath, "/inshop/scripts/shop.aspx", true) != 0);
      if (fromScripts)
      {
        if (friendlyURLManager.GetScriptsIDForRedirectionToActionURL(Context.Url.AbsolutePath, out scriptId))
        {
          //if qs is null, try to instantiate new
          if (QSICollection == null) QSICollection = new QueryStringItemsCollection();
          friendlyURLManager.ModifyQueryStringByScriptRedirectionToActionURL(scriptId, QSICollection);
          redirect = true;
        }
        else return; //requested page is not scripts rule
      }

      //only for a GET behavior
      if (String.Compare(Context.HttpMethod, "GET", true) != 0) return;
      //we need qs collection
      if (QSICollection == null || QSICollection.Count == 0) return;
      
      
      // Reached only for GET requests with a non-empty query collection; the parser exposes the
      // action, object id and type, and the remaining parameters.
      NativeUrlQueryStringParser parsedQS = new NativeUrlQueryStringParser(QSICollection);

            

      // Product and level redirects clear the redirect flag so the script-rule branch at the end
      // does not overwrite this URL.
      if (parsedQS.ObjectId != null && (
        parsedQS.Action == InShopActionEnum.DoViewProductDetail || 
        parsedQS.Action == InShopActionEnum.DoChangeLevel 
        ))
      {
        friendlyURLManager.DebugLog.Write("Nativni URL \"" + Context.Url + "\" bude presmerovana na peknou. ObjectIdString=" + parsedQS.ObjectIdString + ", ObjectType=" + parsedQS.ObjectType, LoggingPriority.NORMAL);
        Context.Url = friendlyURLManager.GetUrlForRedirectionToFriendlyUrl(parsedQS.ObjectIdString, parsedQS.ObjectType, parsedQS.OtherParams, out Context.Redirection);
        Context.BypassMicropipelineAfterRedirection = true;
        Context.EndMicroPipeline = true;
        Context.EndRequest = false;

        redirect = false;
      }
      else
      {
        if (!String.IsNullOrEmpty(parsedQS.ActionString))
        {
          Uri redirectedURL;
          RedirectionType redirection;
          int newID;
          // Action rules are tried only when the query names an action; on success the manager
          // supplies URL, redirection type and the rule id used for logging.
          if (friendlyURLManager.GetActionUrlForRedirectionToFriendlyUrl(QSICollection, out redirectedURL, out redirection, out newID))
          {
            friendlyURLManager.DebugLog.Write("Nativni URL \"" + Context.Url + "\" bude presmerovana na peknou. ObjectIdString=" + newID + ", ObjectType=ActionRule", LoggingPriority.NORMAL);
            Context.Url = redirectedURL;
            Context.Redirection = redirection;
            Context.BypassMicropipelineAfterRedirection = true;
            Context.EndMicroPipeline = true;
            Context.EndRequest = false;
            redirect = false;
          }
        }
      }

      // Script-rule fallback runs only when a script rule matched earlier and neither branch above
      // produced a redirect.
      if (redirect && scriptId != -1)
      {
        friendlyURLManager.DebugLog.Write("Nativni URL \"" + Context.Url + "\" bude presmerovana na peknou. ObjectIdString=" + scriptId + ", ObjectType=ScriptRule", LoggingPriority.NORMAL);
        Context.Url = friendlyURLManager.GetUrlForRedirectionToFriendlyUrl(scriptId.ToString(), "scriptrule", QSICollection, out Context.Redirection);
        Context.BypassMicropipelineAfterRedirection = true;
        Context.EndMicroPipeline = true;
        Context.EndRequest = false;
      }
    }

    /// <summary>
    /// True only for the value "1" or a case-insensitive "true"; a null collection, missing key or
    /// e.g. "yes" gives false.
    /// </summary>
    private static bool IsParamEnabledFromQS(QueryStringItemsCollection qs, string paramName)
    {
      string jsonvalue = null;
      if (qs != null && qs.ContainsKey(paramName)) jsonvalue = qs[paramName];
      bool ret = (!string.IsNullOrEmpty(jsonvalue) && (jsonvalue == "1" || jsonvalue.ToLower() == "true"));
      return ret;
    }

    private static bool getIsJsonParam(QueryStringItemsCollection qs)
    {
      return IsParamEnabledFromQS(qs,"JSONResult");
    }

    private static bool getForcedRedirectToFriendlyUrlParam(QueryStringItemsCollection qs)
    {
      return IsParamEnabledFromQS(qs, "ForcedRedirectToFriendlyUrl");
    }
    #endregion
  }
}
