/*
 * Item type that GetParamSearchValues names through CollectionItem; it adds nothing to its base
 * provider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetParamSearchItem runat=server />")]
    public class GetParamSearchItem : InshopBaseCollectionItemProvider
    {
        
    }
}
