namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Rozhrani pro modul, ktery muze nabzidnout sve widgety (control, ktere jsou zaznamenane na lavem DashBoardu)
  /// </summary>
  public interface IDashBoardWidgetProvider
  {
    /// <summary>
    /// A module may supply several widgets; each is hosted separately.
    /// </summary>
    IDashBoardWidget[] CreateWidgets();
  }
}
