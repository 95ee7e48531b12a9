/*
 * Outputs SM's ActualCollectionPageCount for the active collection as is, with no clamping.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetPageCount runat=server/>")]
   public class GetPageCount : InShopBaseTagProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         return SM.ActualCollectionPageCount;
      }
   }
}
