namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// How a tag's end was found in the source. UNOPENED covers a closing tag with no opener, and
    /// CloseTagResult has no equivalent for it.
    /// </summary>
    internal enum ClosingEnum
    {
        UNCLOSED, // M:  <*> - opened, closing not found, SPAN />
        NORMAL_CLOSED, // M:       </*> normal, found opening
        SINGLE, // M:  <* /> - closing in opening, <HR/>,
        AUTO_CLOSED_SINGLE, // M:      </*> - closing for brother, TD</TR>
        AUTO_CLOSED_WITHCHILDREN, // M:       </*> when I find closing tag, but for brother then this tag, but parent -specialii: table</tr></table>
        UNOPENED // M:  unopened tag found            
    }
}
