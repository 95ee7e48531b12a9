namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Process comes first, so it is 0 and the default value.
    /// </summary>
    public enum InShopModuleTagType
    {
        Process, Collection
    }
}
