using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Base for relation database errors: ID translation, unknown relation table and mapping
	/// conflicts.
	/// </summary>
	public class RelationDatabaseException : DataConnectorException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public RelationDatabaseException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public RelationDatabaseException(string message) : base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public RelationDatabaseException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
