using System;
using System.Collections.Generic;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Menu
{
  /// <summary>
  /// Uschovava informace o jednom menu itemu
  /// </summary>
  public class TreeItemInfo
  {
    private Guid moduleID;
    private int itemID;
    private int rank;
    private int parentItemID;
    private string text;
    private string tooltip;
    private Image image;
    private string newInVersion;
    private string updatedInVersion;

    #region properties

    /// <summary>
    /// unikátní id modulu, v rámci menu, tak v rámci modulu
    /// </summary>
    public Guid ModuleID
    {
      get { return moduleID; }
    }

    /// <summary>
    /// Jednoznačné ID prvku
    /// </summary>
    public int ItemID
    {
      get { return itemID; }
    }

    /// <summary>
    /// pokud je true, tak by se prvek ve stromu neměl zobrazit, ale jeho
    /// děti by se vypsat mely jako děti ITemParentID
    /// </summary>
    public bool IsHidden
    {
      // A hidden item is left out of the tree, but its children are listed under its parent.
      get; set;
    }

    /// <summary>
    /// pořadí ve skupině itemů daného rodiče
    /// </summary>
    public int Rank
    {
      get { return rank; }
    }

    /// <summary>
    /// id parenta v systému stromu menu -- pokud je 0, jde o top-level prvek stromu
    /// </summary>
    public int ParentItemID
    {
      // 0 marks a top-level item, so it sorts first among parent groups.
      get { return parentItemID; }
    }

    /// <summary>
    /// Text prvku stromu
    /// </summary>
    public string Text
    {
      get { return text; }
    }

    /// <summary>
    /// Popisek pro panel
    /// </summary>
    public string Tooltip
    {
      get { return tooltip; }
    }

    /// <summary>
    /// Ikona prvku, muze byt null
    /// </summary>
    public Image Image
    {
      get { return image; }
    }

    /// <summary>
    /// Jeste neni vyuzito
    /// </summary>
    public string[] keywords { get; set; }

    /// <summary>
    /// indikuje promenou pouzitou behem initu
    /// </summary>
    public string TempAction{get;set;}

    /// <summary>
    /// nastavi se ve stromu menu, ale lze pouzit libovolne jinde. Da se s tim pak pracovat v ShowLayoutPanel
    /// </summary>
    public bool ModuleHidden { get; set; }

    /// <summary>
    /// verze, ve ktere byla funkce v aplikaci poprve zpristupnenena, nebo null pokud z te skupiny, ze ktere
    /// tato funkce pochazi, nemela nikdy ukazovat hlaseni o nove funkci
    /// </summary>
    public string NewInVersion { get { return newInVersion; } }

    /// <summary>
    /// verze, kdy byla do systemu pridana nove zminena aktualizace
    /// </summary>
    public string UpdatedInVersion { get { return updatedInVersion; } }

    /// <summary>
    /// popis aktualizace - aktualne se pouziva ve starteru, kdyz se hlasi nejaka nova aktualizace
    /// </summary>
    public string UpdatedRemark { get; set; }

    /// <summary>
    /// pomocny priznak - je nastaven na true, kdyz je nastavena novaverze a je vyssi/rovna nez spustena
    /// </summary>
    public bool IsNew { get; set; }

    /// <summary>
    /// pomocny priznak - je nastaven na true, kdyz je nastavena updateverze a je vyssi/rovna nez spustena
    /// </summary>
    public bool IsUpdated { get; set; }
    #endregion

    #region constructors
    /// <summary>
    /// C-tor menu item info instance
    /// </summary>
    public TreeItemInfo(Guid moduleID, int itemID, int parentItemID,
      int rank, string text, string tooltip, Image image)
      : this(moduleID, itemID, parentItemID, rank, text, tooltip, null,image, string.Empty, string.Empty, string.Empty)
    {     
    }

    /// <summary>
    /// C-tor menu item info instance
    /// </summary>
    public TreeItemInfo(Guid moduleID, int itemID, int parentItemID,
      int rank, string text, string tooltip, string[] keywords, Image image)
      : this(moduleID, itemID, parentItemID, rank, text, tooltip, keywords, image, null, null, null)
    {
    }

    /// <summary>
    /// C-tor menu item info instance of an item new in version newInVersion
    /// </summary>
    public TreeItemInfo(Guid moduleID, int itemID, int parentItemID,
      int rank, string text, string tooltip, string[] keywords, Image image, string newInVersion)
      : this(moduleID, itemID, parentItemID, rank, text, tooltip, keywords, image, newInVersion, null, null)
    {
    }

    /// <summary>
    /// C-tor menu item info instance
    /// </summary>
    public TreeItemInfo(Guid moduleID, int itemID, int parentItemID,
      int rank, string text, string tooltip, string[] keywords, Image image, string newInVersion, string updatedInVersion,
      string updateRemark)
    {
      this.itemID = itemID;
      this.moduleID = moduleID;
      this.rank = rank;
      this.parentItemID = parentItemID;
      this.text = text;
      this.tooltip = tooltip;
      this.image = image;
      this.keywords = keywords;
      this.newInVersion = newInVersion;
      this.updatedInVersion = updatedInVersion;
      this.UpdatedRemark = updateRemark;
    }
    #endregion
  }


  /// <summary>
  /// Kolekce menu itemů
  /// </summary>
  public class TreeItems
  {
    private List<TreeItemInfo> treeItems;

    /// <summary>
    /// C-tor
    /// </summary>
    public TreeItems()
    {
      treeItems = new List<TreeItemInfo>();
    }
   
    /// <summary>
    /// Kolekce menučasti
    /// </summary>
    public List<TreeItemInfo> Items
    {
      get { return treeItems; }
    }
   
    /// <summary>
    /// Groups items by parent ID in ascending order, then by Rank within each group. For example,
    /// items (parent 2, rank 1), (parent 0, rank 5), (parent 0, rank 3) become parent 0 ranks 3 and
    /// 5, then parent 2.
    /// </summary>
    public void SortItemsByRank()
    {
      List<TreeItemInfo> sortedList = new List<TreeItemInfo>();
      List<int> parentIDs = new List<int>();
      foreach (TreeItemInfo treeItemInfo in treeItems)
      {
        // Collects distinct parent IDs; the quadratic scans are fine for menu-sized lists.
        if (!parentIDs.Contains(treeItemInfo.ParentItemID))
          parentIDs.Add(treeItemInfo.ParentItemID);
      }
      parentIDs.Sort();
      List<TreeItemInfo> parentList;
      foreach (int parentID in parentIDs)
      {
        parentList = new List<TreeItemInfo>();
        foreach (TreeItemInfo treeItemInfo in treeItems)
        {
          if (treeItemInfo.ParentItemID == parentID)
            parentList.Add(treeItemInfo);
        }
        // List.Sort is unstable, so items with equal Rank may come out in any order.
        parentList.Sort(new TreeItemInfoRankComparer());
        sortedList.AddRange(parentList);
      }
      // The field is replaced with a new list, so a list reference taken earlier from Items keeps
      // the old order.
      treeItems = sortedList;
    }

    private class TreeItemInfoRankComparer : IComparer<TreeItemInfo>
    {
      public int Compare(TreeItemInfo x, TreeItemInfo y)
      {
        if (x.Rank == y.Rank) return 0; 
        else if (x.Rank > y.Rank) return 1;
        else return -1;
      }
    }

  }
}
