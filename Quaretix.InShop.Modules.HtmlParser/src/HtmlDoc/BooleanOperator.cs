/*
 * Names the two ways condition lists combine: AND requires every item, OR requires any.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc {
    enum BooleanOperator {
        AND,
        OR
    }
}
