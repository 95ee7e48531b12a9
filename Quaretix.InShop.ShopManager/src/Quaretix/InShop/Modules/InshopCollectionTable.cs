using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Kolekce otevrene tagy kolekci jedne stranky v poradi otevreni. Tagy polozek hledaji svou
  /// kolekci od posledni otevrene (vnorene kolekce maji prednost).
  /// </summary>
  public class InshopCollectionTable
  {
    private readonly List<InshopCollectionItem> _Items = new List<InshopCollectionItem>();

    public int Count
    {
      get { return _Items.Count; }
    }

    public InshopCollectionItem Add(string key, IInShopCollection collection, string item, int pageSize, int pageCount, int pageIndex)
    {
      InshopCollectionItem collItem = new InshopCollectionItem(key, collection, item, pageSize, pageCount, pageIndex);
      _Items.Add(collItem);
      return collItem;
    }

    public void Remove(string key)
    {
      _Items.RemoveAll(i => i.Key == key);
    }

    private InshopCollectionItem find(string key)
    {
      return _Items.Find(i => i.Key == key);
    }

    public IInShopCollection GetCollection(string key)
    {
      InshopCollectionItem item = find(key);
      return item == null ? null : item.Collection;
    }

    public void LockOrUnlock(string key, bool locked)
    {
      InshopCollectionItem item = find(key);
      if (item != null)
        item.Locked = locked;
    }

    /// <summary>
    /// Posledni nezamcena kolekce daneho typu (s withInheritedTypes i odvozeneho).
    /// </summary>
    public IInShopCollection GetCollectionByType(Type type, bool withInheritedTypes)
    {
      for (int i = _Items.Count - 1; i >= 0; i--)
      {
        InshopCollectionItem item = _Items[i];
        if (item.Locked || item.Collection == null)
          continue;
        Type collType = item.Collection.GetType();
        if (collType == type || (withInheritedTypes && type.IsAssignableFrom(collType)))
          return item.Collection;
      }
      return null;
    }

    public IInShopCollection GetCollectionByType(Type type)
    {
      return GetCollectionByType(type, false);
    }

    /// <summary>
    /// Identita posledni nezamcene kolekce, jejiz polozky vypisuje tag daneho nazvu (velikost pismen
    /// se nerozlisuje); null, kdyz zadna neni.
    /// </summary>
    public string GetCollectionIdentity(string tagName)
    {
      for (int i = _Items.Count - 1; i >= 0; i--)
      {
        InshopCollectionItem item = _Items[i];
        if (!item.Locked && string.Equals(item.Item, tagName, StringComparison.OrdinalIgnoreCase))
          return item.Key;
      }
      return null;
    }

    /// <summary>
    /// Identita posledni nezamcene kolekce.
    /// </summary>
    public string GetCollectionIdentity()
    {
      for (int i = _Items.Count - 1; i >= 0; i--)
        if (!_Items[i].Locked)
          return _Items[i].Key;
      return null;
    }

    public InshopCollectionItem GetLastRecord()
    {
      return _Items.Count > 0 ? _Items[_Items.Count - 1] : null;
    }

    public IInShopCollection GetLastCollection()
    {
      InshopCollectionItem item = GetLastRecord();
      return item == null ? null : item.Collection;
    }
  }
}
