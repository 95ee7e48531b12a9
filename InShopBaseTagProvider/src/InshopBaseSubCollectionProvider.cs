using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Collection tag of a collection that belongs to the current item of another one (the
    /// properties of a product in a product list, the sublevels of a level): it hands the
    /// identity of the enclosing collection to the processor; outside collections it is
    /// independent.
    /// </summary>
    public class InshopBaseSubCollectionProvider : InShopBaseCollectionTagProvider
    {
        protected override string GetCollectionIdentity()
        {
            for (Control c = Parent; c != null; c = c.Parent)
            {
                InShopBaseCollectionTagProvider collection = c as InShopBaseCollectionTagProvider;
                if (collection != null && !string.IsNullOrEmpty(collection._TAGIDENT))
                    return collection._TAGIDENT;
            }
            return string.Empty;
        }
    }
}
