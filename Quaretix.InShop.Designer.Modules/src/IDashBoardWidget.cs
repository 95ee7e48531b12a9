using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Mohou byt naroubovany do DashBoard panelu, ktery je na levici aplikace
  /// Umi nasledovat kliknuti uzivatele na dashgroup jako svuj vlastni event.
  /// </summary>
  public interface IDashBoardWidget
  {
    /// <summary>
    /// The control the dashboard hosts for this widget.
    /// </summary>
    Control WidgetInstance { get; }
    WidgetPosition Position { get; }
    System.Drawing.Image MainIcon { get; }

    /// <summary>
    /// Pokud je toto pozadavano DashBoardem, tak je zavolana tato metoda
    /// </summary>
    void Refresh();

    /// <summary>
    /// Name of widget, for example "CalendarUpcomingEvents"
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Refresh will do nothing if LoadData is not called
    /// </summary>
    void LoadData();

    /// <summary>
    /// Controls whether the dashboard shows a caption bar for the widget.
    /// </summary>
    bool CaptionBarEnabled { get; }

    /// <summary>
    /// Uzivatel kliknul na klikabli prvek v widgetu
    /// </summary>
    void TitleClicked();

    /// <summary>
    /// Informs the widget when the dashboard is shown or hidden, for example so it can skip work
    /// while hidden.
    /// </summary>
    void DashboardVisibilityChanged(bool value);
  }
}
