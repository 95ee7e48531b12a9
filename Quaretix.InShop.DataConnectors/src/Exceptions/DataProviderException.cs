using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Base for data provider errors: query parsing, inaccessible address and method timeout.
	/// </summary>
	public class DataProviderException : DataConnectorException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public DataProviderException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public DataProviderException(string message)
			: base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public DataProviderException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
