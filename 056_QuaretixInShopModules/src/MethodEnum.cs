using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Caching;

using Quaretix.InShop.ShopManager;

using Global = Quaretix.InShop.GlobalConstants.Global;
using ModuleAttr = Quaretix.InShop.GlobalConstants.ModuleAttributes;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Lower-case names, so ToString() gives "get" and "post".
    /// </summary>
    public enum MethodEnum
    {
        get,
        post
    }
}
