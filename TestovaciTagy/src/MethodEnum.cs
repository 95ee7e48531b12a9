/*
 * Declares the two request methods as an enumeration whose member names are lowercase.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Caching;

using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// get is 0 and post is 1. ToString gives the lowercase names "get" and "post".
    /// </summary>
    public enum MethodEnum
    {
        get,
        post
    }
}
