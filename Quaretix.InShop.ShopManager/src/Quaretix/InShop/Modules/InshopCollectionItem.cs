using System;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Kolekce otevrena tagem kolekce a zapsana do tabulky kolekci ShopManageru: klic (identita),
  /// kolekce, nazev tagu polozky a strankovani.
  /// </summary>
  public class InshopCollectionItem
  {
    public InshopCollectionItem(string key, IInShopCollection collection, string item, int pageSize, int pageCount, int pageIndex)
    {
      Key = key;
      Collection = collection;
      Item = item;
      PageSize = pageSize;
      PageCount = pageCount;
      PageIndex = pageIndex;
    }

    /// <summary>
    /// Identita kolekce, pod kterou ji tagy polozek hledaji.
    /// </summary>
    public string Key { get; private set; }

    public IInShopCollection Collection { get; private set; }

    /// <summary>
    /// Nazev tagu polozky kolekce (napr. GetProduct).
    /// </summary>
    public string Item { get; private set; }

    public int PageSize { get; private set; }

    public int PageCount { get; private set; }

    public int PageIndex { get; private set; }

    /// <summary>
    /// Zamcenou kolekci nevraci hledani podle typu ani identity.
    /// </summary>
    public bool Locked { get; set; }
  }
}
