using System;
using System.Linq;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Interface provides functionality suitable for UserControls enabling integration into parent control.
  /// </summary>
  public interface IIntegrableEditControl : IMasterEditControl
  {
    /// <summary>
    /// event fired when user changes the data
    /// </summary>
    event EventHandler OnDataChanged;
    /// <summary>
    /// A control as `owner` of integrable control, useful for test correct assign.
    /// Usage: -1- data assoc by integrable control and propagation of OnDataChanged from integrable to owner (son to father)
    /// </summary>
    IMasterEditControl Owner { get; set; }
    /// <summary>
    /// Pokud je control přidán do TabControl, pak se sem tento předává; jinak je null.
    /// Usage: make visible or invisible  when parent attached, say true when active language changes,
    /// as call this TabControl.Visible=false; when IsTabVisible==false
    /// </summary>
    TabControl ParentTabControl { get; set; }
    /// <summary>
    /// Is true when control is visible - when ParentTabControl is not null &amp;&amp; ParentTabControl.Visible==true
    /// </summary>
    bool IsTabVisible { get; }
    /// <summary>
    /// Is true when control is put into readonly mode
    /// </summary>
    bool ReadOnly { get; set; }
  }
}
