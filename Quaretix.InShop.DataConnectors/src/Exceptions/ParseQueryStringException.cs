using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Data provider error raised when a query string cannot be parsed.
	/// </summary>
	public class ParseQueryStringException : DataProviderException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ParseQueryStringException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public ParseQueryStringException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
    public ParseQueryStringException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
