/*
 * Declares two choices: a letter case, or none, and whether to keep, remove or replace something.
 */
namespace Quaretix.InShop.Utils
{
  public enum CharactersCase : int
  {
    Lowercase,
    Uppercase,
    None
  }

  public enum ConversionAction
  {
    KeepUnchanged,
    Remove,
    Replace
  }
}
