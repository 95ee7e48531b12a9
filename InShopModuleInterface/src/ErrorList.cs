using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Seznam chyb nastalych pri zpracovani pozadavku (IBaseShopManager.ErrorList), v poradi, jak
  /// nastaly.
  /// </summary>
  public class ErrorList : List<Error>
  {
    public void Add(Exception lastException)
    {
      Add(new Error(lastException, null, null));
    }

    public void Add(Exception lastException, string userMessage)
    {
      Add(new Error(lastException, userMessage, null));
    }

    public void Add(Exception lastException, ArrayList userArray)
    {
      Add(new Error(lastException, null, userArray));
    }

    public void Add(Exception lastException, string userMessage, ArrayList userArray)
    {
      Add(new Error(lastException, userMessage, userArray));
    }

    /// <summary>
    /// Prvni chyba, bez chyb null.
    /// </summary>
    public Error GetFirstError()
    {
      return Count > 0 ? this[0] : null;
    }

    /// <summary>
    /// Posledni chyba, bez chyb null.
    /// </summary>
    public Error GetLastError()
    {
      return Count > 0 ? this[Count - 1] : null;
    }

    /// <summary>
    /// Vsechny chyby za sebou, kazda ve tvaru Error.Formated.
    /// </summary>
    public string GetAllErrorsFormated()
    {
      StringBuilder result = new StringBuilder();
      foreach (Error error in this)
        result.Append(error.Formated());
      return result.ToString();
    }
  }
}
