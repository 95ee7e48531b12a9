namespace Quaretix.InShop.Utils
{
  /// <summary>
  /// Unknown is 0 and the default; EOL and EOF are the last two values.
  /// </summary>
  public enum TokenKind : int
  {
    Unknown, Word, Number,
    QuotedString, WhiteSpace, Symbol, Remark, EOL, EOF,
    // the spellings the HTML text splitting uses: the same values as WhiteSpace and Symbol
    WHITESPACE = WhiteSpace, SPECIAL = Symbol
  }
}
