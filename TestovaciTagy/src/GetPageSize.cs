/*
 * Tag whose processing ignores the tag name and parameters and returns SM.ActualCollectionPageSize
 * unchanged as the tag value.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetPageSize runat=server/>")]
    public class GetPageSize : InShopBaseTagProvider
    {
        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ActualCollectionPageSize;
        }
    }
}
