/*
 * Declares an options type with no members other than an empty parameterless constructor.
 */
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
public class CurrencyRateLoaderOptions
  {
  public CurrencyRateLoaderOptions()
    {
    }
    
  #region Pomocne metody

  #endregion

  #region Pomocne staticke metody

  #endregion
  }
}
