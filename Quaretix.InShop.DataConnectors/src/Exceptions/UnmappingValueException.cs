using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Configuration error for a value that has no mapping; message constructor only.
	/// </summary>
	public class UnmappingValueException : DataConnectorConfigurationException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public UnmappingValueException(string message) : base(message)
		{
		} // constructor
	} // class
} // namespace
