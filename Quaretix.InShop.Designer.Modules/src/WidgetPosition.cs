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

    // the places the home page (114) lays out: Top its top strip, Left a row in its middle, Right the row at its
    // bottom (C2_01 its second column)
    Left,
    Right = Main,
    C2_01 = Main
  }
}
