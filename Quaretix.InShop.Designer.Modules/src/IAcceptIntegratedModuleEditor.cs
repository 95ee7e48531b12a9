using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// metody, ktere musi editor implementovat, aby ho bylo mozno integrovat do master editoru
  /// </summary>
  public interface IAcceptIntegratedModuleEditor : IMasterEditControl
  {
    /// <summary>
    /// vyvolat, kdyz uzivatel zmeni hodnotu editovaneho itemu
    /// </summary>
    event EventHandler OnItemChanged;

    /// <summary>
    /// Tells the integrated editor whether the master form is adding or editing.
    /// </summary>
    EditorModes EditorMode { get; }

    /// <summary>
    /// reference na masterform, in kterem je editor integrovan. Je readonly
    /// </summary>
    IMasterEditForm MasterEditForm { get; }
  }
}
