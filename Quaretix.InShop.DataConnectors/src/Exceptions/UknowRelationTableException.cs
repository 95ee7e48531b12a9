using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Relation database error for a relation table that is not known.
	/// </summary>
	public class UknowRelationTableException : RelationDatabaseException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public UknowRelationTableException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public UknowRelationTableException(string message) : base(message)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
    public UknowRelationTableException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
