/*
 * Declares seven public tag categories, from DOCUMENT and BOX through ROW and CELL.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public enum HtmlTagTypeEnum
    {
        DOCUMENT,
        BOX,
        PARAGRAPH,
        INLINE,
        UNKNOWN,
        ROW,
        CELL
    }


}
