/*
 * Outputs the position of the last item on the current page, capped at the total item count when
 * the final page is short.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetLastItemOnPage runat=server/>")]
   public class GetLastItemOnPage : InShopBaseTagProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         int max = SM.ActualCollectionPageIndex * SM.ActualCollectionPageSize;
         // With 45 items and a page size of 20, page 2 gives 40, and page 3 gives 60, which is
         // capped to 45.
         if (max > SM.ActualCollectionItemsCount)
            return SM.ActualCollectionItemsCount;
         else
            return max;
      }
   }
}
