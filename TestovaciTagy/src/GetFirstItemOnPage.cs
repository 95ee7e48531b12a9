/*
 * Outputs the position of the first item on the current page, counting from 1.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetFirstItemOnPage runat=server/>")]
   public class GetFirstItemOnPage : InShopBaseTagProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         // Page 3 with a page size of 20 gives (3 - 1) * 20 + 1 = 41.
         return (SM.ActualCollectionPageIndex - 1)*SM.ActualCollectionPageSize + 1;
      }
   }
}
