/*
 * Collects renamed names per item and language, keyed by a two-int struct with custom equality and
 * hashing on the HashList base. Auto-friendly and friendly names are recorded by separate calls.
 * The first call for a key creates the value with the other name null, and a later call fills in
 * or replaces only its own name.
 */
namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Používá se v metodě CreateContinuityTablesForLanguage. Při čtení z DB ukládám produkty, které nejsou úrovně, 
  /// protože mohou do seznamu přidat další úrovně, pokud projdu spojovací tabulku Specifications. Tady informace
  /// uložím. A pak si je načtu v metodě GetNameTable.
  /// </summary>
  public struct RenamedItemKey
  {
    public int ItemID;
    public int LanguageID;
    public RenamedItemKey(int ItemID, int LanguageID)
    {
      this.ItemID = ItemID;
      this.LanguageID = LanguageID;
    }
  }
  public struct RenamedItemValue
  {
    public int ItemID;
    public int LanguageID;
    public string RenamedAutoFriendlyName;
    public string RenamedFriendlyName;

    public RenamedItemValue(int ItemID, int LanguageID, string RenamedAutoFriendlyName, string RenamedFriendlyName)
    {
      this.ItemID = ItemID;
      this.LanguageID = LanguageID;
      this.RenamedAutoFriendlyName = RenamedAutoFriendlyName;
      this.RenamedFriendlyName = RenamedFriendlyName;
    }
  }
  class RenamedItems : HashList<RenamedItemKey, RenamedItemValue>
  {
    public override bool Equals(RenamedItemKey x, RenamedItemKey y)
    {
      return ((x.ItemID == y.ItemID) && (x.LanguageID == y.LanguageID));
    }

    /// <summary>
    /// The two IDs are added together, so (5,2) and (2,5) share a hash; Equals still tells them
    /// apart.
    /// </summary>
    public override int GetHashCode(RenamedItemKey obj)
    {
      return obj.ItemID.GetHashCode() + obj.LanguageID.GetHashCode();
    }

    public override RenamedItemKey GetKey(RenamedItemKey Value)
    {
      return new RenamedItemKey(Value.ItemID, Value.LanguageID);
    }

    public void AddAutoFriendlyName(int ItemID, int LanguageID, string RenamedAutoFriendlyName)
    {
      RenamedItemKey Key = new RenamedItemKey(ItemID, LanguageID);
      RenamedItemValue Value;
      // The out value is a copy of the struct, so the change is made on that copy and takes effect
      // only through the write-back below. Without the write-back, an update to an existing entry
      // would be lost.
      if (this.TryGetValue(Key, out Value))
        Value.RenamedAutoFriendlyName = RenamedAutoFriendlyName;
      else
        Value = new RenamedItemValue(ItemID, LanguageID, RenamedAutoFriendlyName, null);

      this.ItemsList[Key] = Value;
    }

    public void AddFriendlyName(int ItemID, int LanguageID, string RenamedFriendlyName)
    {
      RenamedItemKey Key = new RenamedItemKey(ItemID, LanguageID);
      RenamedItemValue Value;
      // Same copy-and-write-back pattern as AddAutoFriendlyName; an existing auto-friendly name is
      // kept.
      if (this.TryGetValue(Key, out Value))
        Value.RenamedFriendlyName = RenamedFriendlyName;
      else
        Value = new RenamedItemValue(ItemID, LanguageID, null, RenamedFriendlyName);

      this.ItemsList[Key] = Value;
    }
  }
}
