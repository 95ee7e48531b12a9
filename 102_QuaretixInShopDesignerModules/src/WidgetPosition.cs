namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Dashboard zone in which a widget is placed.
  /// </summary>
  public enum WidgetPosition
  {
    /// <summary>
    /// Widgety ve sloupci vlevo
    /// </summary>
    Top,
    /// <summary>
    /// Widgety ve sloupci vpravo
    /// </summary>
    Main,
    /// <summary>
    /// Widgety ve sloupci v dolní části stránky
    /// </summary>
    Bottom,

    // column names used for the zones above
    Left = Top,
    Right = Main,
    C2_01 = Main
  }
}
