/*
 * Declares a plain exception type that adds nothing to Exception.
 */
using System;

namespace Quaretix.InShop.Modules
  {
  public class ECurrenciesListDownloadError : Exception
    {
    //*** Konstruktor ***
    public ECurrenciesListDownloadError() : base()
      {
      }
    }
  }
