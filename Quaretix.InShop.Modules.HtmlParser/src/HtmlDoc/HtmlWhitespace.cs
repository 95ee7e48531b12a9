/*
 * Whitespace text node that behaves like HtmlText, including entity-encoded output and budget
 * handling in truncated copies, but carries its own node type and copies itself as whitespace.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class HtmlWhitespace : HtmlText
    {
        public HtmlWhitespace(string value)
            : base(value)
        {
            _nodeType = HtmlNodeTypeEnum.WHITESPACE;
        }
        public override string ToString()
        {
            return "WHITESPACE: " + value;
        }

        protected override HtmlNode getNew()
        {
            return new HtmlWhitespace(value);
        }

        protected override HtmlNode getNewSimple(SimpleHtmlOptions options)
        {
            return new HtmlWhitespace(value);
        }
    }
}
