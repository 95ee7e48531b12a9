using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Base for failures in translating IDs through the relation database; EmptyIDException,
	/// EmptyOrBadInshopIDException and UnrelatedIDException derive from it.
	/// </summary>
	public class TranslateIDException : RelationDatabaseException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public TranslateIDException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public TranslateIDException(string message) : base(message)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
    public TranslateIDException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
