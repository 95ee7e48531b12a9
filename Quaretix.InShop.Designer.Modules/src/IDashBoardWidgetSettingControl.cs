using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Interface rozhraní uživ.kontrolu pro editaci nastavení widgetu na úvodní stránce
  /// </summary>
  public interface IDashBoardWidgetSettingControl
  {
    /// <summary>
    /// Widget, jehož nastavení je editováno
    /// </summary>
    IDashBoardWidget Widget { set; }
  }
}
