using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
  /// <summary>
  /// ID translation error for an empty ID; it has only the message constructor.
  /// </summary>
  public class EmptyIDException : TranslateIDException
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public EmptyIDException(string message)
      : base(message)
    {
    }
  }
}
