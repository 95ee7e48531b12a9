/*
 * Comment node that renders as <!-- value --> and is left out of simplified copies, because its
 * simple factory returns null.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class HtmlRemark : HtmlText
    {
        public HtmlRemark(string value) : base(value)
        {
            _nodeType = HtmlNodeTypeEnum.REMARK;
        }

        public override string ToString()
        {
            return "<!-- " + value + " -->";
        }
        /// <summary>
        /// Ignores stored raw markup and skips entity encoding.
        /// </summary>
        protected override string getOuterHtml()
        {
            return ToString();
        }
        protected override HtmlNode getNew()
        {
            return new HtmlRemark(value);
        }

        protected override HtmlNode getNewSimple(SimpleHtmlOptions options)
        {
            return null;
        }
    }
}
