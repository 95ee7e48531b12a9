using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
  /// <summary>
  /// Error from mapping exchange entities; it has no constructor taking an inner exception.
  /// </summary>
  public class ExchangeEntityMapperException : DataConnectorException
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ExchangeEntityMapperException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public ExchangeEntityMapperException(string message)
      : base(message)
    {
    }

  }
}
