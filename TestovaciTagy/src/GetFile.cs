/*
 * Declares the item type that GetFileList names through CollectionItem, adding nothing to its base
 * provider.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetFile runat=server />")]
    public class GetFile : InshopBaseCollectionItemProvider
    {

    }
}
