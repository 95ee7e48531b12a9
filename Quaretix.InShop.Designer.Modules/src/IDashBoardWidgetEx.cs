/*
 * Adds to a dashboard widget a right icon and a settings entry, each with an enabled flag and
 * click callback.
 */
namespace Quaretix.InShop.Designer.Modules
{
  public interface IDashBoardWidgetEx : IDashBoardWidget
  {
    System.Drawing.Image RightIcon { get; }
    bool RightIconEnabled { get; }
    string RightIconToolTip { get; }
    void RightIconClicked();

    bool SettingEnabled { get; }
    void SettingClicked();

    void SettingChanged();
  }
}
