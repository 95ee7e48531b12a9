namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Which level a cached collection tag belongs to (part of its cache key): none, the level
    /// shown, the first level of its branch, or the categorization shown.
    /// </summary>
    public enum EnumCachingByLevel
    {
        None = 0,
        CurrentLevel = 1,
        FirstLevelOfCurrentLevel = 2,
        CategorizationLevels = 3
    }
}
