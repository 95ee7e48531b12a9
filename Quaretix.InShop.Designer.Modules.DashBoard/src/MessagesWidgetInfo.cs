/*
 * Registers the messages widget with the dashboard. It creates the MessagesWidgetControl on first
 * access and again after the old one is disposed, places it at the bottom with no icon or caption
 * bar, and passes LoadData and visibility changes on to the control.
 */
using System.Windows.Forms;
using Quaretix.InShop.Designer.Entities.Settings;
using Quaretix.InShop.Designer.Forms;

namespace Quaretix.InShop.Designer.Modules.DashBoard
{
  class MessagesWidgetInfo : IDashBoardWidget
  {
    private MessagesWidgetControl _widgetInstance;
    public Control WidgetInstance
    {
      get
      {
        // Constructing the control loads the message database and fills the panel, so this getter
        // does that work on first access and again after each disposal.
        if (_widgetInstance == null || _widgetInstance.IsDisposed)
          _widgetInstance = new MessagesWidgetControl();
        return _widgetInstance;
      }
    }

    public WidgetPosition Position
    {
      get
      {
        return WidgetPosition.Bottom;
      }
    }

    public System.Drawing.Image MainIcon
    {
      get
      {
        return null;
      }
    }

    public void Refresh()
    {
    }

    public string Name
    {
      get
      {
        return "MessagesWidget";
      }
    }

    public void LoadData()
    {
      (WidgetInstance as IDashBoardWidgetControl).LoadData();
    }

    public bool CaptionBarEnabled
    {
      get
      {
        return false;
      }
    }

    public void TitleClicked()
    {
    }

    public void DashboardVisibilityChanged(bool value)
    {
      // Visibility is passed on only to a live instance, so hiding or showing the dashboard never
      // creates the control through the getter.
      if (_widgetInstance != null && !_widgetInstance.IsDisposed)
        (WidgetInstance as MessagesWidgetControl).DashboardVisibilityChanged(value);
    }
  }
}
