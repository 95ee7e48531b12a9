using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
	/// <summary>
	/// Configuration error that can carry the validation result of the XML document that failed.
	/// </summary>
	public class InvalidConfigurationException : DataConnectorConfigurationException
	{
		private Configurations.Designer.ValidResult _validResult;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public InvalidConfigurationException()
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    public InvalidConfigurationException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="message">Text exceptingu, který předává uživateli objektu System.String.</param>
    /// <param name="validResult">Objekt s informacemi o validitě zadaného XML dokumentu.</param>
    public InvalidConfigurationException(string message,
                                         Configurations.Designer.ValidResult validResult)
      : base(message)
    {
      // Only this constructor sets ValidResult; with the others it stays null.
      ValidResult = validResult;
    }


    public Configurations.Designer.ValidResult ValidResult
    {
      get { return _validResult; }
      set { _validResult = value; }
    }
  }
}
