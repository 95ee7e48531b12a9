using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Data provider error raised when an address cannot be reached.
	/// </summary>
	public class InaccessibleAddressException : DataProviderException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public InaccessibleAddressException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public InaccessibleAddressException(string message) : base(message)
		{
		} // constructor

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
		public InaccessibleAddressException(string message, Exception innerException)
			: base(message, innerException)
		{
		} // constructor
	} // class
} // namespace
