namespace Quaretix.InShop.Modules.FriendlyURL
{
    /// <summary>
    /// Typ urovne (Level.intType): 1 = specifikace, 2 = ucetni stredisko, 3 = oddeleni, 4 = vsichni (koren).
    /// </summary>
    internal enum LevelType : byte
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4
    }
}
