/*
 * Enquiry item tag that adds nothing to its base, so all of its behaviour and properties come from
 * InshopBaseCollectionItemProvider.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.Helpers;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using Quaretix.Tags;
using Quaretix.InShop.UserManager;
using System.Security;

namespace Quaretix.InShop.Modules.Enquiry
{
    [ToolboxData("<{0}:GetEnquiry runat=server />")]
    public class GetEnquiry : InshopBaseCollectionItemProvider
    {
    }
}
