using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// ID translation error for an empty or invalid InShop ID; message constructor only.
	/// </summary>
	public class EmptyOrBadInshopIDException : TranslateIDException
	{
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public EmptyOrBadInshopIDException(string message)
      : base(message)
    {
    }
  }
}
