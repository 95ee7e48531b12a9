using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Root of all data connector exceptions, so catching this type catches every exception in this
	/// namespace.
	/// </summary>
	public class DataConnectorException : Exception
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public DataConnectorException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public DataConnectorException(string message)
			: base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public DataConnectorException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
