/*
 * Internal micromodule that reports itself thread safe, returns false from Init for every virtual
 * path, and throws NotImplementedException whenever ProcessRequest is called.
 */
using System;
using System.Web;
using System.Web.Security;
using Quaretix.InShop.Modules.FriendlyURL;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline;
using Quaretix.InShop.Modules.UrlRewriteMicropipeline.Micromodules;
using Quaretix.InShop.Misc.Exceptions;

using InShopModuleInterface;
using InShopModuleInterface.ThirdPartyModules;
using Quaretix.InShop.IdManagement;
using DynSql;

namespace Quaretix.InShop.Modules.FriendlyURL.Micromodules
{
  internal class ThirdpartyUrlRewriter : IMicromodule
  {
    #region IMicromodule Members

    public bool IsThreadSafe
    {
      get { return true; }
    }

    public bool Init(string AppVirtualPath)
    {
      return false;
    }

    public void ProcessRequest(MicroContext Context)
    {
      throw new NotImplementedException("ThirdpartyUrlRewriter");
    }

    #endregion
  }
}
