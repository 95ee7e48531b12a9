namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// State of a declaration against its saved and inherited (template) values, ranked: a saved value of the
    /// schema's own above an unsaved change above a value taken over from the template.
    /// </summary>
    public enum ElementStateEnum
    {
        inherited = 0,
        unsaved = 1,
        modified = 2,

        // names the Designer's skin editor (051) uses for the states above: the element tree shows an own saved
        // value in red, an unsaved change in blue, an inherited value in the tree's colour
        None = inherited,
        none = inherited,
        Untracked = inherited,
        Changed = unsaved,
        Modified = unsaved,
        Saved = modified,
        Added = modified,
        Inherited = modified
    }
}
