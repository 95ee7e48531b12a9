using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   /// <summary>
   /// Description of ShopContainer.
   /// </summary>
   [ToolboxData("<{0}:GetContainer runat=server/>")]
   public class GetContainer : InShopBaseTagProvider
   {
   }
}
