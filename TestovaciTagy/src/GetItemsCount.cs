/*
 * Runs the tag through SM.ProcessTag and returns that result as an int.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using InShop.ModuleParameters;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetItemsCount runat=server />")]
   public class GetItemsCount : InShopBaseTagProvider
   {
      protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
      {
         // The value is converted via its ToString form, so a non-numeric result throws
         // FormatException.
         return System.Convert.ToInt32(SM.ProcessTag(tagName, parameters).ToString());
      }
   }
}
