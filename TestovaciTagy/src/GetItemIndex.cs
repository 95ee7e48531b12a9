/*
 * Outputs the active collection's current item index as read from SM's ActualCollectionItemIndex,
 * with no conversion or offset.
 */
using InShop.ModuleParameters;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetItemIndex runat=server />")]
   public class GetItemIndex : InShopBaseTagProvider, IPropertyListProvider
   {
      #region DoProcessTag
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         return SM.ActualCollectionItemIndex;
      }
      #endregion
   }
}
