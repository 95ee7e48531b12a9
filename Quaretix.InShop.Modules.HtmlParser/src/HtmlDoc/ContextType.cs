/*
 * Declares an internal enum with two context states, normal and quotedValue.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    internal enum ContextType
    {
        normal,
        quotedValue,
    }
}
