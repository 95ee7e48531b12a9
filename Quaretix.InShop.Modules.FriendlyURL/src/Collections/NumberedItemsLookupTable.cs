namespace Quaretix.InShop.Modules.FriendlyURL.Collections
{
    /// <summary>
    /// Implementation of tree for storing, retrieving and processing numbered items.
    /// </summary>
    internal class NumberedItemsLookupTable : CaseInsensitiveTreeBase<int>
    {
    }
}
