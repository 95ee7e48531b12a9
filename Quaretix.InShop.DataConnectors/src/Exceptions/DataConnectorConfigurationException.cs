using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Base for configuration errors: standalone disabled, invalid configuration and unmapped
	/// values.
	/// </summary>
	public class DataConnectorConfigurationException : DataConnectorException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public DataConnectorConfigurationException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public DataConnectorConfigurationException(string message) : base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public DataConnectorConfigurationException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
