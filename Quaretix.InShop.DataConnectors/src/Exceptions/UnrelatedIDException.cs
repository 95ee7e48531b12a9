using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// ID translation error for an ID with no relation; message constructor only.
	/// </summary>
	public class UnrelatedIDException : TranslateIDException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
		public UnrelatedIDException(string message) : base(message)
		{
		} // constructor
	} // class
} // namespace
