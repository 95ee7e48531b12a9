using System.Collections;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// definuje metody vrací seznam parametrů pro routinu
  /// </summary>
  public interface IPrintSettings
  {
    /// <summary>
    /// Adds this control's print parameters into the table the caller passes in; it does not create
    /// a new table.
    /// </summary>
    void FillSettingsTable(Hashtable settingsTable);
  }
}
