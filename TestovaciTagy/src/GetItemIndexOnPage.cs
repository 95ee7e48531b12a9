/*
 * The on-page counterpart of GetItemIndex. It outputs SM's ActualCollectionItemIndexOnPage
 * unchanged through a local variable.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetItemIndexOnPage runat=server />")]
   public class GetItemIndexOnPage : InShopBaseTagProvider, IPropertyListProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         int result = SM.ActualCollectionItemIndexOnPage;
         return result;
      }
   }
}
