using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  /// <summary>
  /// Ascending and Descending are the only defined modes.
  /// </summary>
  public enum SortMode
  {
    /// <summary>razeni podle abecedy ve vzestupnem poradi</summary>
    Ascending,
    /// <summary>razeni podle abecedy v sestupnem poradi</summary>
    Descending
  }
}
