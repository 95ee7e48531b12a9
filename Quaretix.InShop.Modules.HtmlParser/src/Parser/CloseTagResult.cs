namespace Quaretix.InShop.Modules.HtmlParser.Parser {
    /// <summary>
    /// How the parser closed a tag; these values mirror the first five members of ClosingEnum.
    /// </summary>
    internal enum CloseTagResult {
        UNCLOSED,
        NORMAL_CLOSED,
        SINGLE,
        AUTO_CLOSED_SINGLE,
        /// <summary>
        /// preserve id - specialne u tabulek, ktere se nemely spravne uzavrit. Polozky pod nim byly take uzavrene a muselo se to zkopirovat i u parenta.
        /// <tr></tr>
        ///     <td></td>
        ///     <td><table></td>
        ///     <td><table><tr></tr><table></td>
        /// <td></td>
        /// </summary>
        AUTO_CLOSED_WITHCHILDREN
    }


}
