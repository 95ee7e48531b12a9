/*
 * Names four bracket styles, plus a choice for no brackets.
 */
namespace Quaretix.InShop.Utils
{
  #region Enums and supporting classes

  public enum BracketsType
  {
    NoBrackets,
    Parenthesis,
    Brackets,
    Braces,
    Chevrons
  }
  #endregion
}
