namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Process comes first, so it is 0 and the default value.
    /// </summary>
    public enum InShopModuleTagType
    {
        Process, Collection,
        // names of the later module contract for the two kinds above: a tag answered with the parent's identity, an
        // attribute of an item and a property give one value as Process does (the module manager processes only
        // these two kinds)
        Outputable = Process, OutputableWithParentIdentity = Process, ModuleTagAttribute = Process, Property = Process,
        ModuleTagCollection = Collection
    }
}
