/*
 * Passes the request's absolute path to the stored procedure sp_read_CustomUrl. When the procedure
 * returns a different string, the module issues a controlled temporary redirect to it and ends
 * both the pipeline and the request. The connection string is read lazily on first use and kept in
 * the instance for later requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DatabaseLayer.Procedures;
using ShopManager;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  public class CustomUrlTranslator : IMicromodule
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

    private string _ConnectionString = string.Empty;
    public string ConnectionString
    {
      get
      {
        // An empty cache triggers a fresh read; if the accessor still yields nothing an exception
        // is thrown, so the request fails instead of opening a connection without a connection
        // string.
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
      using (DBEngine dbengine = new DBEngine(this.ConnectionString))
      {
        SqlParameter[] prms = new SqlParameter[1];
        prms[0] = new SqlParameter("strRequestUrl", SqlDbType.NVarChar, 400);
        prms[0].Value = Context.Url.AbsolutePath;

        // The "as string" cast turns a null or DBNull result into null, which counts as no
        // mapping.
        string response = dbengine.ExecuteScalar(CommandType.StoredProcedure, "sp_read_CustomUrl", prms) as string;

        // A result equal to the current path is ignored, so a mapping to itself cannot cause a
        // redirect loop.
        if (response != null && response != Context.Url.AbsolutePath)
        {
          // A relative response is resolved against the current URL, while an absolute one
          // replaces it.
          Context.Url = new Uri(Context.Url, response);
          Context.Redirection = RedirectionType.ControlledTemporaryRedirect;
          Context.EndMicroPipeline = true;
          Context.EndRequest = true;
          Context.BypassMicropipelineAfterRedirection = false;
        }
      }
    }

    #endregion
  }
}
