using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Data connector error raised for a storno that has already been executed.
	/// </summary>
	public class ExecutedStornoException : DataConnectorException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public ExecutedStornoException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public ExecutedStornoException(string message) : base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public ExecutedStornoException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
