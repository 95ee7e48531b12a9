/*
 * Maps a legacy URL, stored in the database for products and levels, to the object's friendly URL
 * and issues a controlled permanent redirect. ProcessRequest passes the request's path and query
 * to GetOldURLTranslatorObjectID. That method returns the object type, id and language id of the
 * first matching row. The language id becomes the langcode parameter of the friendly URL. The
 * connection string is read lazily and cached in the instance, and the outcome is logged at NORMAL
 * priority from a finally block.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  /// <summary>
  /// Translator for old URLs.
  /// </summary>
  public class OldURLTranslator : IMicromodule
  {
    public static string WebConfigName
    {
      get { return "OldURL"; }
    }

    public bool IsThreadSafe
    {
      get { return true; }
    }

    /// <summary>
    /// Enabled only when the application path, without trailing slash and lowercased, ends in
    /// "/inshop".
    /// </summary>
    public bool Init(string AppVirtualPath)
    {
      AppVirtualPath = VirtualPathUtility.RemoveTrailingSlash(AppVirtualPath);
      //
      return AppVirtualPath.ToLower().EndsWith("/inshop");
    }

    private string _ConnectionString = string.Empty;
    public string ConnectionString
    {
      get
      {
        // Reads the accessor only while the cache is empty; an empty result throws instead of
        // proceeding without a connection.
        if (string.IsNullOrEmpty(_ConnectionString))
        {
          // Initial read (ConnectionStringBuilder)
          _ConnectionString = ConnectionStringAccessor.ConnectionString;
          //
          if (string.IsNullOrEmpty(_ConnectionString)) throw new Exception("ConnectionString not available!");
        }
        return _ConnectionString;
      }
    }

    public void ProcessRequest(MicroContext Context)
    {
      FriendlyURLManager FriendlyURLManager = FriendlyURLManager.Current;
      FriendlyURLManager.CheckIsInitialized();

      // Get information from URL
      string url = Context.Url.PathAndQuery;

      if (FriendlyURLManager.DebugLogLoggingPriorityTest(LoggingPriority.NORMAL))
      {
        FriendlyURLManager.DebugLog.Write("OldURLTranslator(" + url + ") ...");
      }

      bool modulechanged = false;

      try
      {
        // PathAndQuery includes the query string, so a stored legacy URL matches only if it
        // carries the same query, e.g. "/old.aspx?id=5".
        if (!string.IsNullOrEmpty(url))
        {
          // Get string data pointed by url. If success, translate url to new URL to be used
          string TargetObjectType;
          string TargetObjectID;
          string TargetLanguageID;

          if (GetOldURLTranslatorObjectID(url, ConnectionString, out TargetObjectType, out TargetObjectID, out TargetLanguageID))
          {
            // Only langcode is passed on; the friendly URL is built from the object id and the
            // lowercased object type.
            Dictionary<string, string> QueryStringParamsAsDictionary = new Dictionary<string, string>();
            QueryStringParamsAsDictionary.Add("langcode", TargetLanguageID);

            URLParser Url = new URLParser(FriendlyURLManager.GetUrlForRedirectionToFriendlyUrl(TargetObjectID,
                                                                                                    TargetObjectType.
                                                                                                      ToLower(),
                                                                                                    QueryStringParamsAsDictionary,
                                                                                                    out Context.
                                                                                                       Redirection));
            // Relative form lets the combination below keep the current scheme and host.
            Url.IsRelative = true;
            // sestaveni plne url cilu
            Context.Url = new Uri(Context.Url, Url.ToString());
            //
            Context.Redirection = RedirectionType.ControlledPermanent;
            // Later micromodules are bypassed and the pipeline ends, while the request continues
            // with the redirect.
            Context.BypassMicropipelineAfterRedirection = true;
            Context.EndMicroPipeline = true;
            Context.EndRequest = false;

            modulechanged = true;
          }
        }
      }
      finally
      {
        #region Log
        // Logging failures are swallowed so they cannot replace an exception from the lookup.
        try
        {
          if (FriendlyURLManager.DebugLogLoggingPriorityTest(LoggingPriority.NORMAL))
          {
            if (!string.IsNullOrEmpty(Context.Url.ToString()))
            {
              if (modulechanged)
                FriendlyURLManager.DebugLog.Write("... " + url + " => " + Context.Url.ToString());
              else
                FriendlyURLManager.DebugLog.Write("... " + url + " => OldURL not found!");
            }
          }
        }
        catch { }
        #endregion
      }
    }

    /// <summary>
    /// Returns true only when a row supplied all three values. Null or empty input returns false
    /// without touching the database. Outputs are always assigned, with empty strings when nothing
    /// matched.
    /// </summary>
    public static bool GetOldURLTranslatorObjectID(string strOldUrl, string DBConnectionString, out string targetObjectType, out string targetObjectID, out string targetLanguageID)
    {
      targetObjectType = String.Empty;
      targetObjectID = String.Empty;
      targetLanguageID = String.Empty;

      // remove ending slash if exists - stejna implementace jako v uriparser.cs
      if (!String.IsNullOrEmpty(strOldUrl))
      {
        // Only one trailing slash is stripped, so both stored spellings match; e.g. "/old/page/"
        // queries "/old/page" and "/old/page/", and "/" queries "" and "/".
        if (strOldUrl[strOldUrl.Length - 1] == '/')
        {
          strOldUrl = strOldUrl.Substring(0, strOldUrl.Length - 1);
        }

        using (DBEngine dbengine = new DBEngine(DBConnectionString))
        {
          //226 - pridano ProductBase.strOldUrl = @OldUrl or ProductBase.strOldUrl = @OldUrlWithSlash do where clausule
          string sqlst = @"SELECT 'Product' as ObjectType, Product.intIDProduct as ID, ProductBase.intIDLanguage as LangID FROM [dbo].[Product] as Product LEFT JOIN [dbo].[ProductBaseLangAttrs] as ProductBase ON ProductBase.intIDProductBase = Product.intIDProductBase WHERE ProductBase.strOldUrl = @OldUrl or ProductBase.strOldUrl = @OldUrlWithSlash UNION SELECT 'Level' as ObjectType, Level.intIDLevel as ID, Level.intIDLanguage as LangID FROM [dbo].[LevelLangAttrs] as Level WHERE [strOldUrl] = @OldUrl or [strOldUrl] = @OldUrlWithSlash";
          // The query unions product rows, matched on the base language attributes, with level
          // rows; each row gives a type literal ("Product" or "Level"), the id and the language
          // id.
          SqlParameter paramOldUrl = new SqlParameter("@OldUrl", strOldUrl);
          SqlParameter paramOldUrlWithSlash = new SqlParameter("@OldUrlWithSlash", strOldUrl + "/");

          SqlDataReader dr = dbengine.ExecuteReader(CommandType.Text, sqlst, paramOldUrl, paramOldUrlWithSlash);

          if (dr != null)
          {
            try
            {
              // Only the first returned row is used; further matches are ignored.
              if (dr.Read())
              {
                // A null in any column leaves the outputs empty, which makes the method return
                // false.
                if (!dr.IsDBNull(0) && !dr.IsDBNull(1) && !dr.IsDBNull(2))
                {
                  targetObjectType = dr.GetString(0);
                  // Ids are read as Int32 and returned as decimal strings.
                  targetObjectID = dr.GetInt32(1).ToString();
                  targetLanguageID = dr.GetInt32(2).ToString();
                }
              }
            }
            finally
            {
              // Closed in finally so the reader is released even when reading throws.
              dr.Close();
            }
          }
        }
      }
      //tato pomocna promenna je tu jen z duvodu, abychom jiz dvakrat nerobili testEmptyString nad stejnymi promennymi.
      bool bEverythingIsSet = false;

      // Requires all three outputs to be non-empty, covering both no row and a row with nulls.
      if (!String.IsNullOrEmpty(targetObjectType) && !string.IsNullOrEmpty(targetObjectID) && !string.IsNullOrEmpty(targetLanguageID))
      {
        bEverythingIsSet = true;
      }
      else
      {
        bEverythingIsSet = false;
      }

      return bEverythingIsSet;
    }
  }
}
