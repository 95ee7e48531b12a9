using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Raised for transform failures, including from XSLT through
	/// BaseXslExtension.ThrowDataTransformException.
	/// </summary>
	public class DataTransformException : DataConnectorException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public DataTransformException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public DataTransformException(string message) : base(message)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="innerException">Druhý exceptiong.</param>
    public DataTransformException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
