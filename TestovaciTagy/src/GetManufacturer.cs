/*
 * Item tag named in ManufacturerList's CollectionItem. It adds only a ManufacturerID string, which
 * is null unless set.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetManufacturer runat=server />")]
   public class GetManufacturer : InshopBaseCollectionItemProvider, IPropertyListProvider
   {

      public string ManufacturerID
      {
         get;
         set;
      }
   }

}
