namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Kind of an item in the stylesheet list: a rule with declarations or a comment.
    /// </summary>
    public enum StyleType
    {
        Style,
        Comment
    }
}
