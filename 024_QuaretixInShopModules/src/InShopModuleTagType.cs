namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Process comes first, so it is 0 and the default value.
    /// </summary>
    public enum InShopModuleTagType
    {
        Process, Collection,
        // names of the later module contract: Outputable and ModuleTagCollection are the two kinds above, the
        // others are new kinds (a tag answered with the parent's identity, an attribute of an item, a property)
        OutputableWithParentIdentity, ModuleTagAttribute, Property,
        Outputable = Process, ModuleTagCollection = Collection
    }
}
