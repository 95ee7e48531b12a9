/*
 * Item provider used by ProductInStorerooms, whose CollectionItem returns "GetProductInStoreroom".
 * Both overrides only call the base, so rendering and child creation behave as the base defines
 * them.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.ShopManagerInterface;
using Quaretix.InShop.ShopViews;

namespace Quaretix.InShop.Modules
{
    public class GetProductInStoreroom : InshopBaseCollectionItemProvider {

        protected override void Render(HtmlTextWriter output)
        {
            base.Render(output);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }
}
