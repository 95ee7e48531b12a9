#region Using directives
#endregion

namespace Quaretix.InShop.Designer.Modules.Menu
{
  /// <summary>
  /// Definuje, jakým mezností nastavené toolbary modul podporuje.
  /// </summary>
  public enum ToolBarVisibility
  {
    /// <summary>
    /// toolbars permanently showed.
    /// </summary>
    Permanent = 1,
    /// <summary>
    /// toolbar is realized only when the module is visible
    /// </summary>
    OnlyIfModuleIsVisible = 2,
    /// <summary>
    /// the module does not support toolbars
    /// </summary>
    Never = 3
  }
}
