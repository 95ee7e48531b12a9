using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Menu
{
	/// <summary>
	/// Uschovava informace o jednom menu itemu
	/// </summary>
	public class MenuItemInfo
	{
		private Guid moduleID;
		private long menuItemID;
    private long rank;
    private long parentMenuItemID;
		private ToolStripItem toolStripItem;
		private object tag;
    /// <summary>
    /// Defaults to showing the item only while its module is visible, unless the second constructor
    /// overrides it.
    /// </summary>
    private MenuItemVisibility visibility = MenuItemVisibility.OnlyIfModuleIsVisible;

     #region properties

    /// <summary>
    /// unikátní id modulu, v rámci menu, tak v rámci modulu
    /// </summary>
    public Guid ModuleID
    {
      get { return moduleID; }
    }

		/// <summary>
		/// Jednoznačné ID menu itemu v rámci rodičovského menu (parentMenuItem)
		/// </summary>
		public long MenuItemID
		{
			get { return menuItemID; }
		}

    /// <summary>
    /// pořadí ve skupině menu itemů daného rodiče
    /// </summary>
    public long Rank
    {
      get { return rank; }
    }

    /// <summary>
    /// MenuItemID parent menu itemu v systému stromu menu
    /// </summary>
    public long ParentMenuItemID
    {
      get { return parentMenuItemID; }
    }

		/// <summary>
		/// Instance toolstrip itemu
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

    /// <summary>
    /// indikuje viditelnost polozky:
    ///   OnlyIfModuleIsVisible - viditelna jen kdyz je modul viditelny
    ///   MustHide - musi byt skryta. To je  - pokud je nenadrazehne nejaky parent ktery to nastavi
    ///   Visible -- viditelna vzdy
    /// </summary>
    public MenuItemVisibility Visibility
    {
      get { return visibility; }
      set { visibility = value; }
    }
    #endregion

    #region constructors
    /// <summary>
    /// C-tor menu item info instance
    /// </summary>
    public MenuItemInfo(Guid moduleID, long menuItemID, long parentMenuItemID, 
      long rank, ToolStripItem toolStripItem)
    {
      this.menuItemID = menuItemID;
      this.moduleID = moduleID;
      this.rank = rank;
      this.parentMenuItemID = parentMenuItemID;
      this.toolStripItem = toolStripItem;
      if (toolStripItem != null)
        toolStripItem.Tag = this;
    }

    /// <summary>
    /// C-tor menu item info instance
    /// </summary>
    public MenuItemInfo(Guid moduleID, long menuItemID, long parentMenuItemID,
      long rank, ToolStripItem toolStripItem, MenuItemVisibility visibility)
    {
      this.menuItemID = menuItemID;
      this.moduleID = moduleID;
      this.rank = rank;
      this.parentMenuItemID = parentMenuItemID;
      this.toolStripItem = toolStripItem;
      this.visibility = visibility;

      if (toolStripItem != null)
        toolStripItem.Tag = this;
    }
    #endregion
    
  }



  public class MenuItems
  {
    private List<MenuItemInfo> menuItems;

    /// <summary>
    /// C-tor
    /// </summary>
    public MenuItems()
    {
      menuItems = new List<MenuItemInfo>();
    }

    /// <summary>
    /// Kolekce menučasti
    /// </summary>
    public List<MenuItemInfo> Items
    {
      get { return menuItems; }
    }

    /// <summary>
    /// Metoda vrátí zadanou položku kolekce
    /// </summary>
    /// <param name="menuItemID">Menu itemId musi byt jedinecne v ramci seznamu</param>
    public MenuItemInfo GetMenuItemByItemID(long menuItemID)
    {
      MenuItemInfo menuItem = null;


      // Returns the first item with the ID, or null; IDs are expected unique within the list.
      foreach (MenuItemInfo menuItemInfo in menuItems)
       if (menuItemInfo.MenuItemID == menuItemID)
        {
        menuItem = menuItemInfo;
        break;
      }

      return menuItem;
    }

    public void SortItemsByRank()
    {
      // List.Sort uses the comparer below, which orders the items by Rank.
      menuItems.Sort(new MenuItemInfoRankComparer());
    }

    private class MenuItemInfoRankComparer : IComparer<MenuItemInfo>
    {
      public int Compare(MenuItemInfo x, MenuItemInfo y)
      {
        // Rank is compared whether or not the IDs match.
        if (x.MenuItemID == y.MenuItemID)
        {
          if (x.Rank == y.Rank) return 0;
          else if (x.Rank > y.Rank) return 1;
          else return -1;
        }
        return x.Rank.CompareTo(y.Rank);
      }
    }

  }
}
