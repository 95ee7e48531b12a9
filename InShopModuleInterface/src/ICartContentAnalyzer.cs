using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// The shopping cart as the cart's tag processor returns it (GetCart, Property=this): whether
    /// it holds any of the given products.
    /// </summary>
    public interface ICartContentAnalyzer
    {
        bool ContainsAnyItem(List<int> idProducts);
    }
}
