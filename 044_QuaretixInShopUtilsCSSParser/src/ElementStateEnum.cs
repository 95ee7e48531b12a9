namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// State of a declaration against its saved and inherited (template) values.
    /// </summary>
    public enum ElementStateEnum
    {
        unsaved,
        modified,
        inherited
    }
}
