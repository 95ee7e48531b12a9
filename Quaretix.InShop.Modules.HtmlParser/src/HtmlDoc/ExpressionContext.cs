/*
 * Mutable scan state for getNextPosition: mode, active quote character and bracket depth.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class ExpressionContext
    {
        public ContextType type = ContextType.normal;
        public char quot = '\0';
        public int openedBrackets = 0;
    }
}
