/*
 * Declares no members; its behaviour is inherited from InShopBaseTagProvider.
 */
using InShop.ModuleParameters;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
   public class IsFirstItemIndex : InShopBaseTagProvider, IPropertyListProvider
   {
   }

}
