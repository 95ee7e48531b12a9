#region Using directives
#endregion

namespace Quaretix.InShop.Designer.Modules.Menu
{
  /// <summary>
  /// Defines how the menu will be treated when the module is about to show
  /// </summary>
  public enum MenuItemVisibility
  {
    /// <summary>
    /// The menu is permanently showed.
    /// </summary>
    Permanent = 1,
    /// <summary>
    /// The menu is showed only when the module is visible.
    /// </summary>
    OnlyIfModuleIsVisible = 2,
    /// <summary>
    /// This value is not allowed for this type of menu.
    /// </summary>
    Never = 3,

    // names the modules use for the visibilities above
    Always = Permanent, Visible = Permanent, EnableInAllContexts = Permanent, DesignMode = Permanent,
    InSettingMenu = Permanent, TreeMenu = Permanent
  }
}
