using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Třída pro rychlé načtení dvojic klíč a hodnota <see cref="Quaretix.InShop.Modules.FriendlyURL.ItemsTreeValue"/>.
  /// </summary>
  public class ContinutityTablePairs
  {
    /// <summary>
    /// Interní indexačí struktura
    /// </summary>
    internal class KeyIDType : System.IEquatable<KeyIDType>
    {
      /// <summary>
      /// Konstruktor.
      /// </summary>
      public KeyIDType(int ID, ItemTypes ItemType)
      {
        this.ID = ID;
        this.ItemType = ItemType;
      }

      /// <summary>
      /// ID produktu/úrovně.
      /// </summary>
      public int ID { get; private set; }

      /// <summary>
      /// <see cref="Quaretix.InShop.Modules.FriendlyURL.ItemTypes"/>
      /// </summary>
      public ItemTypes ItemType { get; private set; }

      /// <summary>
      /// Vnitřní hashovací funkce.
      /// </summary>
      public override int GetHashCode()
      {
        // The hash ignores ItemType; a level and a product with the same ID share a bucket and are
        // separated by Equals.
        return this.ID;
      }
      /// <summary>
      /// Porovnání dvou indexů.
      /// </summary>
      public override bool Equals(object obj)
      {
        if (obj is KeyIDType)
        {
          return this.Equals(obj as KeyIDType);
        }
        else
        {
          return false;
        }
      }

      /// <summary>
      /// Porovnání dvou indexů.
      /// </summary>
      public bool Equals(KeyIDType obj)
      {
        // Both ID and type must match.
        return ((obj != null) && (obj.ID == ID) && (obj.ItemType == ItemType));
      }
    }

    private Dictionary<KeyIDType, List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>>> _table = null;

    /// <summary>
    /// Konstruktor.
    /// </summary>
    public ContinutityTablePairs(Dictionary<ItemsTreeKey, ItemsTreeValue> dNamesTree)
    {
      this._table = new Dictionary<KeyIDType, List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>>>();
      KeyIDType Key;
      List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>> SubPairs;
      foreach (KeyValuePair<ItemsTreeKey, ItemsTreeValue> KeyValuePair in dNamesTree)
      {
        Key = new KeyIDType(KeyValuePair.Value.ID, KeyValuePair.Value.ItemType);
        // Each (ID, type) gets one list; entries keep the source dictionary's enumeration order.
        if (_table.ContainsKey(Key))
        {
          SubPairs = _table[Key];
        }
        else
        {
          SubPairs = new List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>>();
          _table.Add(Key, SubPairs);
        }
        SubPairs.Add(KeyValuePair);
      }
    }

    /// <summary>
    /// Načte nejbližší dvojice pro úroveň/produkt.
    /// </summary>
    public List<KeyValuePair<ItemsTreeKey, ItemsTreeValue>> GetPairsByIDAndType(int ID, ItemTypes ItemType)
    {
      KeyIDType Key = new KeyIDType(ID, ItemType);
      if (_table.ContainsKey(Key))
      {
        // Returns the stored list itself, so changes made by the caller affect the table.
        return _table[Key];
      }
      else
        return null;
    }
  }
}
