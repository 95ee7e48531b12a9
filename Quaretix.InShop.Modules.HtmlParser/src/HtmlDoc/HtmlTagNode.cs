/*
 * Base for nodes under a tag that answer named value queries; by default any name yields an empty
 * string.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class HtmlTagNode : HtmlNode
    {
        internal virtual string getNodeValue(string nodeName)
        {
            return string.Empty;
        }
    }
}
