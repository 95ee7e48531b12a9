using System;

namespace Quaretix.InShop.Designer.Modules
{
     /// <summary>
  /// Mohou byt naroubovany do DashBoard panelu, ktery je na levici aplikace
  /// Umi nasledovat kliknuti uzivatele na dashgroup jako svuj vlastni event.
  /// </summary>
  public interface IDashBoardWidgetControl
  {
    /// <summary>
    /// Must run before any refresh has an effect.
    /// </summary>
    void LoadData();

    /// <summary>
    /// Uzivatel kliknul na klikabli prvek v widgetu
    /// </summary>
    void TitleClicked();

    /// <summary>
    /// Udalost je povolena pokud se do charu mohou vlozit polozky
    /// kerve nejsou dirty ale je pozadovano refresh, napr data aktualizovala
    /// jina forma
    /// </summary>
    event EventHandler NeedToShowChanged;

    /// <summary>
    /// Read after NeedToShowChanged fires to decide whether to display the widget.
    /// </summary>
    bool NeedToShow{ get; }

    IDashBoard DashBoard { get; set; }
  }
}
