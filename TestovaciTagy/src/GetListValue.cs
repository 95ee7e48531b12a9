/*
 * Declares the item tag that both ValueList and ForTo name as their CollectionItem. All its
 * behaviour is inherited.
 */
using Quaretix.InShop.BusinessLayer;
using System.Web.UI;
using Quaretix.InShop;

namespace Quaretix.InShop.Modules
{
   [ToolboxData("<{0}:GetListValue runat=server />")]
   public class GetListValue : InshopBaseCollectionItemProvider
   {
   }
}
