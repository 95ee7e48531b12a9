using System.Collections.Generic;

namespace Quaretix.InShop.Designer.Modules.Menu
{
  /// <summary>
  /// Kolekce ToolBars
  /// </summary>
  public class ToolBars
  {
    private List<ToolBarInfo> toolBars;

    /// <summary>
    /// C-tor
    /// </summary>
    public ToolBars()
    {
      toolBars = new List<ToolBarInfo>();
    }

    /// <summary>
    /// Kolekce obsahujici jednotlive ToolBarInfo objekty
    /// </summary>
    public List<ToolBarInfo> Items
    {
      get { return toolBars; }
    }

    /// <summary>
    /// Vrati instanci ToolBarInfo s hledanou hodnotou toolBarID. Pokud nenajde, vrati null.
    /// </summary>
    /// <param name="toolBarID"></param>
    /// <returns></returns>
    public ToolBarInfo GetToolBarItemByID(int toolBarID)
    {
      ToolBarInfo toolBar = null;

      // Linear search returning the first match; duplicate IDs shadow later entries, and null
      // means not found.
      foreach (ToolBarInfo toolBarItem in toolBars)
      {
        if (toolBarItem.ToolBarID == toolBarID)
        {
          toolBar = toolBarItem;
          break;
        }
      }

      return toolBar;
    }
  }
}
