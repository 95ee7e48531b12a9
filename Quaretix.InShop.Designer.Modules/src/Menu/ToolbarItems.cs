using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Menu
{
	/// <summary>
	/// uschovava informace o jednotlivych polozkach toolbaru
	/// </summary>
	public class ToolBarItemInfo
	{
		private long toolBarItemID;
		private ToolStripItem toolStripItem;

    private object tag;

		public ToolBarItemInfo(long toolBarItemID, 
      ToolStripItem toolStripItem)
		{
			this.toolBarItemID = toolBarItemID;
			this.toolStripItem = toolStripItem;
      // The ToolStripItem's Tag is overwritten to point back here, so any earlier Tag is lost.
      if (toolStripItem != null)
        toolStripItem.Tag=this;
		}

    /// <summary>
    /// jednoznacne ID menu itemu v ramci 
    /// </summary>
    public long ToolBarItemID
    {
      get { return toolBarItemID; }
    }

    /// <summary>
    /// Instance toolstrip itemu ktery v toolbaru bude zobrazen
    /// </summary>
    public ToolStripItem ToolStripItem
    {
      get { return toolStripItem; }
    }

    /// <summary>
    /// libovolny tag
    /// </summary>
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

	}

  /// <summary>
  /// Kolekce polozek toolbaru
  /// </summary>
  public class ToolBarItems
  {
    private List<ToolBarItemInfo> toolBarItems;
    /// <summary>
    /// Never set by the constructor; it stays 0 until assigned.
    /// </summary>
    private int toolBarID;

    /// <summary>
    /// C-tor
    /// </summary>
    public ToolBarItems()
    {
      toolBarItems = new List<ToolBarItemInfo>();
    }

    /// <summary>
    /// Kolekce polozek toolbaru
    /// </summary>
    public List<ToolBarItemInfo> Items
    {
      get { return toolBarItems; }
    }

    /// <summary>
    /// Vrati polozku s hledanym toolBarItemID. Pokud nenajde, vrati null.
    /// </summary>
    public ToolBarItemInfo GetToolBarItemByItemID(long toolBarItemID)
    {
      ToolBarItemInfo toolBarItem = null;

      // First match wins; returns null when the ID is absent.
      foreach (ToolBarItemInfo toolBarItemInfo in toolBarItems)
      {
        if (toolBarItemInfo.ToolBarItemID == toolBarItemID)
        {
          toolBarItem = toolBarItemInfo;
          break;
        }
      }

      return toolBarItem;
    }

    /// <summary>
    /// ID toolbaru, do ktereho polozky patri
    /// </summary>
    public int ToolBarID
    {
      get { return toolBarID; }
      set { toolBarID = value; }
    }
  }
}
